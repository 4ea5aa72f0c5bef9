/*
 * Turns client inventory, database tables, login data, groups and installation jobs into nested
 * tag text and parses such text back into the public fields, joining incoming chunks into whole
 * messages first. Each Send method builds one string whose root tag names the kind of message.
 * Recieve gathers chunks until the text ends with the matching closing tag, strips the root tag
 * and passes the payload to the handler for that kind. GetTAGName and GetArrayList parse one flat
 * level of sibling tags at a time, and nested levels are parsed by calling GetArrayList again on
 * an element's content. Failures are written to the program-wide DB log at level 9 rather than
 * thrown to the caller.
 */
using System;
using System.Collections;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Data;

namespace BelbeTec
{
    /// <summary>
    /// One instance holds the state of a single incoming message, so the chunks of one message must
    /// be passed to Recieve in order and not mixed with chunks of another message.
    /// </summary>
    public class Communication
    {
        /// <summary>
        /// Receive target for ClientInfo messages; SendClientInformations takes its client as a
        /// parameter and does not read this field.
        /// </summary>
        public Client myClient = new Client();

        /// <summary>
        /// Receive target for DB messages; RecieveDB adds rows to its tables and never clears them,
        /// so repeated DB messages pile up rows.
        /// </summary>
        public DB myDB = new DB();

        /// <summary>
        /// Receive target for Login messages; values missing from a message keep what an earlier
        /// message set.
        /// </summary>
        public Login myLogin = new Login();

        /// <summary>
        /// Receive target for Installations messages; its Installations and Rules tables are
        /// cleared on each such message.
        /// </summary>
        public Installation myInst = new Installation();

        /// <summary>
        /// Receive target for Group messages; its member list is cleared on each such message.
        /// </summary>
        public Group myGroup = new Group();

        /// <summary>
        /// Root tag name of the message being gathered or last gathered, such as "DB"; after
        /// Recieve returns true it tells which of the target fields was just updated.
        /// </summary>
        public string ReceiveType = "";

        public Communication()
        {
        }

        //receive steps
        bool ReceiveState = false;
        /// <summary>
        /// Together with ReceiveState and EndTagLength, this buffer keeps a message across calls,
        /// from its first chunk until its closing tag arrives.
        /// </summary>
        string ReceiveMessage = "";
        /// <summary>
        /// Length of the expected closing tag, "&lt;/" plus the name plus "&gt;": 8 for "Login".
        /// </summary>
        int EndTagLength = 0;

        /// <summary>
        /// Takes one chunk of incoming text and returns true only when that chunk completes a
        /// message and it has been handed to its handler; false means still gathering, or an error
        /// was logged and the buffer was dropped.
        /// </summary>
        public bool Recieve(string IPMessage)
        {
            
            // Progress marker appended to the error code, so a log entry such as
            // "Communication-0001-3" shows that the failure happened during Login handling.
            string step = "0";
            string code;
            try
            {

                // An idle instance starts a message only when the chunk begins with a readable
                // tag; any later chunk is appended without checking.
                if (!ReceiveState) {

                    // A chunk of five characters or fewer, such as a lone "<DB>", or one not
                    // starting with "<", yields an empty name and does not start a message.
                    ReceiveType = GetTAGName(IPMessage);
                    if (ReceiveType != "")
                    {
                        ReceiveState = true;
                        ReceiveMessage = IPMessage;
                    }
                } else {
                    ReceiveMessage += IPMessage;
                }

                // Derived from ReceiveType on each call, so it also holds a value when no message
                // has been started.
                EndTagLength = ReceiveType.Length + 3;

                step = "1";

                // Text no longer than the closing tag itself cannot contain both tags, so the tail
                // check is skipped and gathering goes on.
                if (ReceiveMessage.Length > EndTagLength)
                {
                    step = "1b";

                    // Only the last EndTagLength characters are compared, so a message is complete
                    // exactly when the buffer ends with its closing tag, however many chunks it
                    // took.
                    if (IsReceiveEnd(ReceiveMessage.Substring(ReceiveMessage.Length - EndTagLength)))
                    {
                        step = "1c";

                        //Client empfangen
                        if (ReceiveType == "ClientInfo"){
                            // Start skips the opening tag and length drops root name plus three.
                            // For "<Login><DBP>x</DBP></Login>" (27 characters) that is
                            // Substring(7, 19): "<DBP>x</DBP>" followed by "</Login" without its
                            // ">". GetArrayList stops at that leftover, because GetTAGName finds
                            // no ">" in it.
                            RecieveClientInfo(ReceiveMessage.Substring(ReceiveType.Length + 2,ReceiveMessage.Length-ReceiveType.Length-3));
                        }
                        // RecieveClientInfo catches its own exceptions, so a failure inside it is
                        // logged there and this method still returns true.
                        step = "2";

                        //database empfangen
                        if (ReceiveType == "DB")
                        {
                            // RecieveDB, RecieveLogin, RecieveInstallations and RecieveGroups do
                            // not catch, so their exceptions land in the handler below with the
                            // step reached before the call; rows or fields set before the failure
                            // stay in place.
                            RecieveDB(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }
                        step = "3";

                        //Login empfangen
                        if (ReceiveType == "Login")
                        {
                            RecieveLogin(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }
                        step = "4";

                        //Installations empfangen
                        if (ReceiveType == "Installations")
                        {
                            RecieveInstallations(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }
                        step = "5";

                        //Groups empfangen
                        if (ReceiveType == "Group")
                        {
                            RecieveGroups(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }
                        step = "6";

                        // Back to idle, so the next chunk must open a new message with its root
                        // tag.
                        ReceiveState = false;
                        return true;
                    }
                }
            }

            catch (Exception ex)
            {
                 // Step "0" means the failure came before the length check, for example a null
                 // chunk reaching GetTAGName.
                 code = "Communication-0001-"+step;
                 Log("Fehler: " + code + " Communcation Recieve (" + ReceiveType + "):" + ex.Message, 9);
                 // A Login buffer is replaced by the text "<Login>" so its content, which may hold
                 // the PW element, is not written to the log.
                 Log("Fehlerdetails: " + (ReceiveType == "Login" ? "<Login>" : ReceiveMessage) + " (" + EndTagLength + ")", 9);
                 // Dropping the state discards the partial message, so the next chunk has to start
                 // a new one.
                 ReceiveState = false;
            }

            return false;
        }

        /// <summary>
        /// Routes to the static DB held by Program, not to the myDB field of this instance; errors
        /// in this class use level 9.
        /// </summary>
        protected static void Log(string Text, int logLevel = 1)
        {
            BelbeTec.Program.myDB.Log(Text, logLevel);
        }

        //Client informations senden
        public string SendClientInformations(Client myClient)
        {
            // Builds the ClientInfo text that RecieveClientInfo reads. The client sends its user
            // as "User", which the receiver maps to Username.
            string data = "";
            data += "<ClientInfo>";
            data += "<Hostname>"+myClient.Hostname+"</Hostname>";
            data += "<OS>" + myClient.OS + "</OS>";
            data += "<OS_arc>" + myClient.OS_arc + "</OS_arc>";
            data += "<OS_SP>" + myClient.OS_SP + "</OS_SP>";
            data += "<User>" + myClient.Username + "</User>";
            // Stamped with the local time of this call in the current culture's format;
            // RecieveClientInfo has no branch for this tag and skips it.
            data += "<LastAgentContat>" + DateTime.Now.ToString() + "</LastAgentContat>";

            data += "<ServiceTag>" + myClient.ServiceTag + "</ServiceTag>";
            data += "<ServiceExpessCode>" + myClient.ServiceExpessCode + "</ServiceExpessCode>";
            data += "<CPUName>" + myClient.CPUName + "</CPUName>";
            data += "<CPUTakt>" + myClient.CPUTakt + "</CPUTakt>";
            data += "<HDDType>" + myClient.HDD + "</HDDType>";
            data += "<HDDSize>" + myClient.HDDSize + "</HDDSize>";
            data += "<RAMSize>" + myClient.RAMSize + "</RAMSize>";

            data += "<NIC>";
            // Reads the first two cells of each NIC row as IP and MAC, so the table needs at least
            // two columns. IP must come before MAC, because the receiver adds a row when it reads
            // MAC.
            for (int n = 0; n < myClient.NICs.Rows.Count; n++)
            {
                data += "<IP>" + myClient.NICs.Rows[n].ItemArray[0].ToString() + "</IP>";
                data += "<MAC>" + myClient.NICs.Rows[n].ItemArray[1].ToString() + "</MAC>";
            }
            data += "</NIC>";

                data += "<APP>";
                // The first four cells of each app row become DisplayName, Publisher,
                // DisplayVersion and UninstallString; the receiver adds an app row when it reads
                // UninstallString, so that element has to come last.
                for (int n = 0; n < myClient.Apps.Rows.Count; n++)
                {
                    data += "<DisplayName>" + myClient.Apps.Rows[n].ItemArray[0].ToString() + "</DisplayName>";
                    data += "<Publisher>" + myClient.Apps.Rows[n].ItemArray[1].ToString() + "</Publisher>";
                    data += "<DisplayVersion>" + myClient.Apps.Rows[n].ItemArray[2].ToString() + "</DisplayVersion>";
                    data += "<UninstallString>" + myClient.Apps.Rows[n].ItemArray[3].ToString() + "</UninstallString>";
                }
                data += "</APP>";

            // Sent only when set; the receiver resets its flag to false first, so a missing DELETE
            // means no delete.
            if (myClient.delete)
            {
                data += "<DELETE>true</DELETE>";
            }

            data += "</ClientInfo>";

            return data;
        }

        //Datenbank senden
        public string SendDatabase(DB myDB)
        {
            //Clients
            string data = "";
            // Serializes twelve tables as a flat list in which each DBN element names the table
            // for the R elements after it, the order RecieveDB relies on. Each R holds one C per
            // cell, in column order.
            data += "<DB>";
            data += "<DBN>Client</DBN>"; 
            // Fixed cell counts per table: Client 7, OS 4, NICs 4, the next five tables 3,
            // Installations 10, Rules 5, InstallationRules 3, InstallationJobs 7. A table with
            // fewer columns makes ItemArray throw here, and extra columns are not sent.
            for (int n = 0; n < myDB.Client.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.Client.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.Client.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.Client.Rows[n].ItemArray[2].ToString() + "</C><C>" + myDB.Client.Rows[n].ItemArray[3].ToString() +
                "</C><C>" + myDB.Client.Rows[n].ItemArray[4].ToString() + "</C><C>" + myDB.Client.Rows[n].ItemArray[5].ToString() +
                "</C><C>" + myDB.Client.Rows[n].ItemArray[6].ToString() + "</C></R>";
            }

            //Betriebssysteme
            data += "<DBN>OS</DBN>";
            for (int n = 0; n < myDB.OS.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.OS.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.OS.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.OS.Rows[n].ItemArray[2].ToString() + "</C><C>" + myDB.OS.Rows[n].ItemArray[3].ToString()
                     + "</C></R>";
            }

            //NICs
            data += "<DBN>NICs</DBN>";
            for (int n = 0; n < myDB.NICs.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.NICs.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.NICs.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.NICs.Rows[n].ItemArray[2].ToString() + "</C><C>" + myDB.NICs.Rows[n].ItemArray[3].ToString()
                     + "</C></R>";
            }

            //Groups
            data += "<DBN>Groups</DBN>";
            for (int n = 0; n < myDB.Groups.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.Groups.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.Groups.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.Groups.Rows[n].ItemArray[2].ToString() + "</C></R>";
            }

            //ClientGroups
            data += "<DBN>ClientGroups</DBN>";
            for (int n = 0; n < myDB.ClientGroups.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.ClientGroups.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.ClientGroups.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.ClientGroups.Rows[n].ItemArray[2].ToString() + "</C></R>";
            }

            //Apps
            data += "<DBN>Applications</DBN>";
            for (int n = 0; n < myDB.Applications.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.Applications.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.Applications.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.Applications.Rows[n].ItemArray[2].ToString() + "</C></R>";
            }

            // AppVersions and ClientApps carry no heading comment but follow the same DBN then R
            // pattern.
            data += "<DBN>AppVersions</DBN>";
            for (int n = 0; n < myDB.AppVersions.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.AppVersions.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.AppVersions.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.AppVersions.Rows[n].ItemArray[2].ToString() + "</C></R>";
            }
            data += "<DBN>ClientApps</DBN>";
            for (int n = 0; n < myDB.ClientApps.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.ClientApps.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.ClientApps.Rows[n].ItemArray[1].ToString()
                     + "</C><C>" + myDB.ClientApps.Rows[n].ItemArray[2].ToString() + "</C></R>";
            }

            //Installationen
            data += "<DBN>Installations</DBN>";
            for (int n = 0; n < myDB.Installations.Rows.Count; n++)
            {
                // Installations is the widest table, with ten cells, indexes 0 through 9.
                data += "<R><C>" + myDB.Installations.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.Installations.Rows[n].ItemArray[1].ToString()+
                     "</C><C>" + myDB.Installations.Rows[n].ItemArray[2].ToString() + "</C><C>" + myDB.Installations.Rows[n].ItemArray[3].ToString()+
                     "</C><C>" + myDB.Installations.Rows[n].ItemArray[4].ToString() + "</C><C>" + myDB.Installations.Rows[n].ItemArray[5].ToString()+
                     "</C><C>" + myDB.Installations.Rows[n].ItemArray[6].ToString() + "</C><C>" + myDB.Installations.Rows[n].ItemArray[7].ToString() +
                     "</C><C>" + myDB.Installations.Rows[n].ItemArray[8].ToString() + "</C><C>" + myDB.Installations.Rows[n].ItemArray[9].ToString() + "</C></R>";
            }

            //Regeln
            data += "<DBN>Rules</DBN>";
            for (int n = 0; n < myDB.Rules.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.Rules.Rows[n].ItemArray[0].ToString()+ "</C><C>" + myDB.Rules.Rows[n].ItemArray[1].ToString() + 
                         "</C><C>" + myDB.Rules.Rows[n].ItemArray[2].ToString() + "</C><C>" + myDB.Rules.Rows[n].ItemArray[3].ToString() +
                         "</C><C>" + myDB.Rules.Rows[n].ItemArray[4].ToString() + "</C></R>";
            }

            //Instalationsregeln
            data += "<DBN>InstallationRules</DBN>";
            for (int n = 0; n < myDB.InstallationRules.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.InstallationRules.Rows[n].ItemArray[0].ToString()+ "</C><C>" + myDB.InstallationRules.Rows[n].ItemArray[1].ToString() +
                         "</C><C>" + myDB.InstallationRules.Rows[n].ItemArray[2].ToString() + "</C></R>";
            }

            //Installationsjobs
            data += "<DBN>InstallationJobs</DBN>";
            for (int n = 0; n < myDB.InstallationJobs.Rows.Count; n++)
            {
                data += "<R><C>" + myDB.InstallationJobs.Rows[n].ItemArray[0].ToString() + "</C><C>" + myDB.InstallationJobs.Rows[n].ItemArray[1].ToString() +
                         "</C><C>" + myDB.InstallationJobs.Rows[n].ItemArray[2].ToString() + "</C><C>" + myDB.InstallationJobs.Rows[n].ItemArray[3].ToString()+
                         "</C><C>" + myDB.InstallationJobs.Rows[n].ItemArray[4].ToString() + "</C><C>" + myDB.InstallationJobs.Rows[n].ItemArray[5].ToString()+
                         "</C><C>" + myDB.InstallationJobs.Rows[n].ItemArray[6].ToString() + "</C></R>";
            }

            // Empty tables still send their DBN element, so the receiver just sees a name with no
            // rows after it.
            data += "</DB>";

            return data;
        }


        //Login Informationen senden
        public string SendLogin(Login myLogin)
        {
            // Builds the Login text that RecieveLogin reads.
            string data = "";
            data += "<Login>";
            // With an empty password the PW element is left out, and the receiver then keeps
            // whatever password it already held.
            if (myLogin.password != "")
            {
                data += "<PW>" + myLogin.password + "</PW>";
            }

            // The receiver treats only the exact text "OK" as success, so "fail" or any other
            // value reads as false.
            if (myLogin.result)
            {
                data += "<Result>OK</Result>";
            } else {
                data += "<Result>fail</Result>";
            }

            // Always sent, even when empty; an empty DBP element sets ServerDBPath to "" on the
            // receiving side.
            data += "<DBP>"+myLogin.ServerDBPath+"</DBP>";

            data += "</Login>";
            return data;
        }

        //Gruppen senden
        public string SendGroup(Group myGroup)
        {
            // Builds the Group text that RecieveGroups reads; each member becomes its own Hostname
            // element and is added to the list in that order.
            string data = "";
            data += "<Group>";
            data += "<GroupName>" + myGroup.GroupName + "</GroupName>";
            data += "<GroupDescription>" + myGroup.GroupDescription + "</GroupDescription>";
            foreach (string MemberHostname in myGroup.MemberHostnames)
            {
                data += "<Hostname>" + MemberHostname + "</Hostname>";
            }
            // As with clients, DELETE is sent only when set, because the receiver resets the flag
            // before parsing.
            if (myGroup.delete)
            {
                data += "<DELETE>true</DELETE>";
            }
            data += "</Group>";
            return data;
        }

        //Installationen senden
        public string SendInstallation(Installation myInst)
        {
            // Sends every row and every column of both tables, so unlike SendDatabase the cell
            // count follows the table's actual column count.
            string data = "";
            data += "<Installations>";
            
            for(int n= 0;n < myInst.Installations.Rows.Count; n++)
            {
                data += "<InstallationJob>";
                for (int x = 0; x < myInst.Installations.Columns.Count; x++)
                {
                    // Each cell is wrapped in a tag named "DB Column"; GetTAGName reads up to ">",
                    // so the space stays part of the name and the closing tag matches. The
                    // receiver assigns cells by position, not by this name.
                    data += "<DB Column>" + myInst.Installations.Rows[n].ItemArray[x].ToString() + "</DB Column>";
                }
                data += "</InstallationJob>";
            }
            // Rule rows follow all job rows; the receiver tells them apart by the InstallationJob
            // or Rules element around each row.
            for (int n = 0; n < myInst.Rules.Rows.Count; n++)
            {
                data += "<Rules>";
                for (int x = 0; x < myInst.Rules.Columns.Count; x++)
                {
                    data += "<DB Column>" + myInst.Rules.Rows[n].ItemArray[x].ToString() + "</DB Column>";
                }
                data += "</Rules>";
            }

            // The delete flag is added after all rows.
            if (myInst.delete)
            {
                data += "<DELETE>true</DELETE>";
            }

            data += "</Installations>";

            return data;
        }

        
        /// <summary>
        /// Returns the text between a leading "&lt;" and the first "&gt;" after it:
        /// "&lt;Hostname&gt;pc1&lt;/Hostname&gt;" gives "Hostname". Any other input returns an
        /// empty string, which callers take as no tag.
        /// </summary>
        private string GetTAGName(string IPMessage)
        {
            string letter;
            string RValue = "";
            
            // Inputs of five characters or fewer are rejected whole, so even a complete short
            // element such as "<C>a" gives no name.
            if (IPMessage.Length > 5)
            {
                letter = IPMessage.Substring(0, 1);
                if (letter == "<")
                {
                    // Walks one character at a time and stops at the first ">", so the name holds
                    // everything in between, spaces and a leading "/" included.
                    for (int n = 1; n < IPMessage.Length; n++)
                    {
                        letter = IPMessage.Substring(n, 1);
                        if (letter == ">")
                        {
                            return RValue;
                        }
                        RValue += letter;
                    }
                }
            }
            // Also reached when no ">" follows the "<", as with the leftover "</Login" at the end
            // of a payload.
            return "";
        }

        /// <summary>
        /// Recieve passes only the buffer's last ReceiveType.Length + 3 characters, so the length
        /// test always holds there and the result depends on the exact, case-sensitive comparison
        /// below.
        /// </summary>
        private bool IsReceiveEnd(string IPMessage)
        {
            bool b = false;
            try
            {
                int length = ReceiveType.Length + 3;
                if (IPMessage.Length >= length)
                {
                    // The closing tag must have no spaces or attributes; "</DB >" would not end a
                    // DB message.
                    if (IPMessage == "</" + ReceiveType + ">")
                    {
                        b = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string code = "Communication-0002";
                Log("Fehler: " + code + " Communcation IsReceiveEnd:" + ex.Message, 9);
            }
            return b;
        }

        /// <summary>
        /// Splits one flat level of sibling elements into entries of the form name, "¿", content.
        /// Nested elements stay as raw text in the content for a later call.
        /// </summary>
        private ArrayList GetArrayList(string IPMessage)
        {
            string TAGContent;
            string TAGName = "";
            string unknownXML = IPMessage;
            int endTAG;
            ArrayList al = new ArrayList();

            while (unknownXML != "")
            {
                TAGName = GetTAGName(unknownXML);
                // Uses the first matching closing tag after the start, so the content ends there
                // even if an element of the same name is nested inside it.
                endTAG = unknownXML.IndexOf("</" + TAGName + ">");
                // Parsing stops at the first piece without a matching closing tag, such as text
                // between elements or the "</Login" leftover; entries found before it are still
                // returned.
                if (endTAG == -1)
                {
                    break;
                }
                // The content lies between the end of the opening tag and endTAG. For
                // "<OS>Win</OS><User>a</User>", endTAG is 7 and this is Substring(4, 3), which is
                // "Win".
                TAGContent = unknownXML.Substring(TAGName.Length + 2, endTAG - TAGName.Length - 2);

                // Callers split on this separator and keep the text after the name, so content
                // that itself contains "¿" still comes back whole.
                al.Add(TAGName + "¿" + TAGContent);

                // Moves past the closing tag: 7 + 2 + 3 = 12 in the example, leaving
                // "<User>a</User>" for the next pass.
                endTAG = endTAG + TAGName.Length + 3;
                unknownXML = unknownXML.Substring(endTAG);
            }
            return al;
        }

        //Client Informationen empfangen
        private void RecieveClientInfo(string IPMessage)
        {
            // Updates myClient from the payload. Scalar fields missing from the message keep their
            // earlier values, while the delete flag and the NIC and app tables are reset first.
            try
            {
                string TAG;
                string TAGContent;
                ArrayList ClientInfo = GetArrayList(IPMessage);
                ArrayList al2;
                ArrayList al3;
                string DisplayName = "";
                string Publisher = "";
                string DisplayVersion = "";
                string UninstallString = "";
                string IP = "";
                string MAC = "";
                // Reset before parsing, so only a DELETE element in this message marks the client
                // for deletion.
                myClient.delete = false;
                myClient.NICs.Rows.Clear();
                myClient.Apps.Rows.Clear();
                
                for (int n = 0; n < ClientInfo.Count; n++)
                {
                    // The name is the text before the first separator, and the content is
                    // everything after it, found by skipping name length plus one.
                    TAG = ClientInfo[n].ToString().Split('¿').FirstOrDefault();
                    TAGContent = ClientInfo[n].ToString().Substring(TAG.Length + 1);
                    if (TAG == "DELETE")
                    {
                        myClient.delete = true;
                    }
                    if (TAG == "Hostname")
                    {
                        myClient.Hostname = TAGContent;
                    }
                    // Both "Username" and "User" write Username; if both appear, the later one in
                    // the message wins.
                    if (TAG == "Username")
                    {
                        myClient.Username = TAGContent;
                    }
                    if (TAG == "OS")
                    {
                        myClient.OS = TAGContent;
                    }
                    if (TAG == "OS_arc")
                    {
                        myClient.OS_arc = TAGContent;
                    }
                    if (TAG == "OS_SP")
                    {
                        myClient.OS_SP = TAGContent;
                    }
                    if (TAG == "User")
                    {
                        myClient.Username = TAGContent;
                    }
                    if (TAG == "ServiceTag")
                    {
                        myClient.ServiceTag = TAGContent;
                    }
                    if (TAG == "ServiceExpessCode")
                    {
                        myClient.ServiceExpessCode = TAGContent;
                    }
                    if (TAG == "CPUName")
                    {
                        myClient.CPUName = TAGContent;
                    }
                    if (TAG == "CPUTakt")
                    {
                        myClient.CPUTakt = TAGContent;
                    }
                    if (TAG == "HDDType")
                    {
                        myClient.HDD = TAGContent;
                    }
                    if (TAG == "HDDSize")
                    {
                        myClient.HDDSize = TAGContent;
                    }
                    if (TAG == "RAMSize")
                    {
                        myClient.RAMSize = TAGContent;
                    }
                    if (TAG == "APP")
                    {
                        // The APP content is a flat run of the four app fields repeated per app,
                        // so it is parsed as one more level.
                        al2 = GetArrayList(TAGContent);

                        for (int x = 0; x < al2.Count; x++)
                        {
                            TAG = al2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = al2[x].ToString().Substring(TAG.Length + 1);
                            if (TAG == "DisplayName")
                            {
                                DisplayName = TAGContent;
                            }
                            if (TAG == "Publisher")
                            {
                                Publisher = TAGContent;
                            }
                            if (TAG == "DisplayVersion")
                            {
                                DisplayVersion = TAGContent;
                            }
                            if (TAG == "UninstallString")
                            {
                                UninstallString = TAGContent;
                                // An app row is added on each UninstallString; fields missing
                                // before it carry over from the previous app, because the locals
                                // are not reset between apps.
                                myClient.Apps.Rows.Add(new object[] { DisplayName, Publisher,DisplayVersion,UninstallString});
                            }
                        }
                    }
                    // Inside the APP branch TAG is overwritten by the inner loop, so this check
                    // sees an inner name in that pass and only matches on a real NIC element.
                    if (TAG == "NIC")
                    {
                        al3 = GetArrayList(TAGContent);

                        for (int x = 0; x < al3.Count; x++)
                        {
                            TAG = al3[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = al3[x].ToString().Substring(TAG.Length + 1);
                            if (TAG == "IP")
                            {
                                IP = TAGContent;
                            }
                            if (TAG == "MAC")
                            {
                                MAC = TAGContent;
                                // A NIC row is added on each MAC, paired with the most recent IP;
                                // an IP with no MAC after it adds no row.
                                myClient.NICs.Rows.Add(new object[] { IP, MAC });
                            }

                        }
                    }
                    
                }
            }

            catch (Exception ex)
            {
                String code = "Communication-0003";
                Log("Fehler: " + code + " Communcation RecieveClientInfo:" + ex.Message, 9);
            }
        }

        //Datebank Informationen empfangen
        private void RecieveDB(string IPMessage)
        {
            // Adds rows to the tables of myDB without clearing them first, so the receiver's
            // tables must be empty beforehand to end up holding only what was sent.
            string TAG;
            string TAGContent;
            ArrayList alDB = GetArrayList(IPMessage);

            // The current table name. R elements that come before any DBN, or that follow an
            // unknown name, match no branch and are dropped.
            string DBN = "";
            for (int n = 0; n < alDB.Count; n++)
            {
                TAG = alDB[n].ToString().Split('¿').FirstOrDefault();
                TAGContent = alDB[n].ToString().Substring(TAG.Length + 1);

                if (TAG == "DBN")
                {
                    DBN = TAGContent;
                }
                if (TAG == "R")
                {
                    // Each R content is parsed into its C entries, which fill the new row by
                    // position.
                    ArrayList A2 = GetArrayList(TAGContent);

                    if (DBN == "Client")
                    {
                        DataRow myrow = myDB.Client.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            // Cells are set by index in the order received: more C elements than
                            // the table has columns throws, while fewer leave the remaining cells
                            // at their defaults.
                            myrow[x] = TAGContent;
                        }
                        // Rows added before any failure in this message stay in the table.
                        myDB.Client.Rows.Add(myrow);
                    }

                    if (DBN == "OS")
                    {
                        DataRow myrow = myDB.OS.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.OS.Rows.Add(myrow);
                    }

                    if (DBN == "NICs")
                    {
                        DataRow myrow = myDB.NICs.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.NICs.Rows.Add(myrow);
                    }

                    if (DBN == "Groups")
                    {
                        DataRow myrow = myDB.Groups.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.Groups.Rows.Add(myrow);
                    }

                    if (DBN == "ClientGroups")
                    {
                        DataRow myrow = myDB.ClientGroups.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.ClientGroups.Rows.Add(myrow);
                    }

                    if (DBN == "Applications")
                    {
                        DataRow myrow = myDB.Applications.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.Applications.Rows.Add(myrow);
                    }

                    if (DBN == "AppVersions")
                    {
                        DataRow myrow = myDB.AppVersions.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.AppVersions.Rows.Add(myrow);
                    }

                    if (DBN == "ClientApps")
                    {
                        DataRow myrow = myDB.ClientApps.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.ClientApps.Rows.Add(myrow);
                    }

                    if (DBN == "Installations")
                    {
                        DataRow myrow = myDB.Installations.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.Installations.Rows.Add(myrow);
                    }

                    if (DBN == "Rules")
                    {
                        DataRow myrow = myDB.Rules.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.Rules.Rows.Add(myrow);
                    }

                    if (DBN == "InstallationRules")
                    {
                        DataRow myrow = myDB.InstallationRules.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.InstallationRules.Rows.Add(myrow);
                    }

                    if (DBN == "InstallationJobs")
                    {
                        DataRow myrow = myDB.InstallationJobs.NewRow();
                        for (int x = 0; x < A2.Count; x++)
                        {
                            TAG = A2[x].ToString().Split('¿').FirstOrDefault();
                            TAGContent = A2[x].ToString().Substring(TAG.Length + 1);

                            myrow[x] = TAGContent;
                        }
                        myDB.InstallationJobs.Rows.Add(myrow);
                    }

                }
            }
        }

        /// <summary>
        /// Updates myLogin from the payload; only PW, Result and DBP are read, and any absent
        /// element leaves its field as it was.
        /// </summary>
        private void RecieveLogin(string IPMessage)
        {
            string TAG;
            string TAGContent;
            ArrayList alLogin = GetArrayList(IPMessage);

            for (int n = 0; n < alLogin.Count; n++)
            {
                TAG = alLogin[n].ToString().Split('¿').FirstOrDefault();
                TAGContent = alLogin[n].ToString().Substring(TAG.Length + 1);
                if (TAG == "PW")
                {
                    myLogin.password = TAGContent;
                }
                if (TAG == "Result")
                {
                    // An exact, case-sensitive match; "ok" or an empty value gives false.
                    if (TAGContent == "OK")
                    {
                        myLogin.result = true;
                    } else {
                        myLogin.result = false;
                    }
                }
                if (TAG == "DBP")
                {
                    myLogin.ServerDBPath = TAGContent;
                }
            }
        }

        /// <summary>
        /// Updates myGroup from the payload. The member list and delete flag are reset, while name
        /// and description keep earlier values if absent.
        /// </summary>
        private void RecieveGroups(string IPMessage)
        {
            string TAG;
            string TAGContent;
            ArrayList alGroups = GetArrayList(IPMessage);
            // Cleared first so the list holds exactly the Hostname elements of this message, in
            // order and with duplicates kept.
            myGroup.MemberHostnames.Clear();
            myGroup.delete = false;
            for (int n = 0; n < alGroups.Count; n++)
            {
                TAG = alGroups[n].ToString().Split('¿').FirstOrDefault();
                TAGContent = alGroups[n].ToString().Substring(TAG.Length + 1);
                if (TAG == "GroupName")
                {
                    myGroup.GroupName = TAGContent;
                }
                if (TAG == "GroupDescription")
                {
                    myGroup.GroupDescription = TAGContent;
                }
                if (TAG == "Hostname")
                {
                    myGroup.MemberHostnames.Add(TAGContent);
                }
                if (TAG == "DELETE")
                {
                    myGroup.delete = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds myInst from the payload, with each InstallationJob element becoming one
        /// Installations row and each Rules element one Rules row.
        /// </summary>
        private void RecieveInstallations(string IPMessage)
        {
            string TAG;
            string TAGContent;
            ArrayList alInstallations = GetArrayList(IPMessage);
            myInst.delete = false;
            // Both tables are emptied before parsing, so a message with no rows leaves them empty.
            myInst.Installations.Rows.Clear();
            myInst.Rules.Rows.Clear();
            for (int n = 0; n < alInstallations.Count; n++)
            {
                TAG = alInstallations[n].ToString().Split('¿').FirstOrDefault();
                TAGContent = alInstallations[n].ToString().Substring(TAG.Length + 1);

                if (TAG == "InstallationJob")
                {
                    ArrayList alIn = GetArrayList(TAGContent);
                    DataRow dr = myInst.Installations.NewRow();
                    for (int x = 0; x < alIn.Count; x++)
                    {
                        TAG = alIn[x].ToString().Split('¿').FirstOrDefault();
                        TAGContent = alIn[x].ToString().Substring(TAG.Length + 1);
                        // Cells are filled by position, as in RecieveDB; more cells than columns
                        // throws and reaches Recieve's handler with step "4".
                        dr[x] = TAGContent;
                    }
                    myInst.Installations.Rows.Add(dr);
                }

                if (TAG == "Rules")
                {
                    ArrayList alIn = GetArrayList(TAGContent);
                    DataRow dr = myInst.Rules.NewRow();
                    for (int x = 0; x < alIn.Count; x++)
                    {
                        TAG = alIn[x].ToString().Split('¿').FirstOrDefault();
                        TAGContent = alIn[x].ToString().Substring(TAG.Length + 1);
                        dr[x] = TAGContent;
                    }
                    myInst.Rules.Rows.Add(dr);
                }

                // TAG is reassigned inside the row branches, but a DELETE entry has no inner loop,
                // so its name is still intact when checked here.
                if (TAG == "DELETE")
                {
                    myInst.delete = true;
                }
            }
        }
        
    }
}
