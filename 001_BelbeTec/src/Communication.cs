/*
 * Reassembles tagged text messages that arrive in fragments, dispatches each complete message by
 * its outer tag name, and builds outgoing messages in the same format. Recieve buffers fragments
 * until the buffer ends with the matching closing tag, then passes the inner text to one Recieve*
 * method, which fills the matching public object (myClient, myDB, myLogin, myInst or myGroup). The
 * Recieve* methods all rely on GetArrayList to split a run of sibling elements into tag/content
 * pairs, nesting calls for inner sections. The Send* methods concatenate element strings in the
 * order and column positions that the receiving methods read back by position.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BelbeTec
{
    /// <summary>
    /// Holds the receive state between calls, so fragments of one message must be fed to Recieve in
    /// order on the same instance.
    /// </summary>
    public class Communication
    {
        /// <summary>
        /// Filled by incoming ClientInfo messages; SendClientInformations serializes its parameter,
        /// which shadows this field, not the field itself.
        /// </summary>
        public Client myClient = new Client();
        /// <summary>
        /// Receives rows from incoming DB messages; logging goes through Program.myDB, not this
        /// instance.
        /// </summary>
        public DB myDB = new DB();
        /// <summary>
        /// Filled by incoming Login messages; fields not present in a message keep their earlier
        /// values.
        /// </summary>
        public Login myLogin = new Login();
        /// <summary>
        /// Its two tables are cleared and refilled by each Installations message.
        /// </summary>
        public Installation myInst = new Installation();
        /// <summary>
        /// Its member list and delete flag are reset by each Group message; name and description
        /// are only overwritten when present.
        /// </summary>
        public Group myGroup = new Group();
        /// <summary>
        /// Tag name of the message being buffered or last completed; after Recieve returns true the
        /// caller reads it to know which object was just filled.
        /// </summary>
        public String ReceiveType = "";
        /// <summary>
        /// Accumulated text of the current message, starting with its opening tag.
        /// </summary>
        private String ReceiveMessage = "";
        /// <summary>
        /// True from the fragment that opened a message until its closing tag arrives or an
        /// exception resets it.
        /// </summary>
        private Boolean ReceiveState = false;
        /// <summary>
        /// Length of "&lt;/" + ReceiveType + "&gt;", kept as a field so the error log can report
        /// it.
        /// </summary>
        private int EndTagLength;

        /// <summary>
        /// Feeds one fragment; returns true only on the call that completes a message and has
        /// dispatched it, false while still buffering, for dropped fragments and after an error.
        /// </summary>
        public Boolean Recieve(String IPMessage)
        {
            // Progress marker appended to the error code, so a logged "Communication-0001-2" shows
            // the failure happened while handling a DB message.
            String step = "0";
            try
            {
                // When idle, a fragment must itself start with an opening tag to begin a message.
                if (ReceiveState == false)
                {
                    // A fragment with no readable opening tag gives an empty type, so it is
                    // dropped while ReceiveMessage still holds the previous message's text.
                    ReceiveType = GetTAGName(IPMessage);
                    if (ReceiveType != "")
                    {
                        ReceiveState = true;
                        ReceiveMessage = IPMessage;
                    }
                }
                else
                {
                    // While buffering, every fragment is appended regardless of its content.
                    ReceiveMessage = ReceiveMessage + IPMessage;
                }
                // Worked example: "ClientInfo" has 10 characters, so the closing tag
                // "</ClientInfo>" is 13 long.
                EndTagLength = ReceiveType.Length + 3;

                step = "1";
                // The buffer must be strictly longer than the closing tag, which also keeps the
                // Substring start below non-negative.
                if (ReceiveMessage.Length > EndTagLength)
                {
                    step = "1b";
                    // Completion needs the buffer to end exactly with the closing tag, so a
                    // fragment that carries text after it, such as the start of the next message,
                    // keeps the message open.
                    if (IsReceiveEnd(ReceiveMessage.Substring(ReceiveMessage.Length - EndTagLength)) == true)
                    {
                        step = "1c";
                        if (ReceiveType == "ClientInfo")
                        {
                            // The inner text starts after "<" + type + ">"; for "<DB>x</DB>" this
                            // takes 7 characters from index 4, giving "x</DB", and GetArrayList
                            // stops at the leftover "</DB" since it finds no closing tag for it.
                            RecieveClientInfo(ReceiveMessage.Substring(ReceiveType.Length+2,ReceiveMessage.Length-ReceiveType.Length-3));
                        }

                        step = "2";
                        if (ReceiveType == "DB")
                        {
                            RecieveDB(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }

                        step = "3";
                        if (ReceiveType == "Login")
                        {
                            RecieveLogin(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }
                        step = "4";
                        if (ReceiveType == "Installations")
                        {
                            RecieveInstallations(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }
                        step = "5";
                        if (ReceiveType == "Group")
                        {
                            RecieveGroups(ReceiveMessage.Substring(ReceiveType.Length + 2, ReceiveMessage.Length - ReceiveType.Length - 3));
                        }

                        step = "6";
                        // Returning to idle makes the next fragment start a new message; a
                        // complete message with an unknown tag also ends here with nothing parsed.
                        ReceiveState = false;
                        
                        return true;
                    }
                }

            }
            catch (Exception e)
            {
                 // Exceptions thrown inside the DB, Login, Installations and Group handlers land
                 // here, since only RecieveClientInfo catches its own.
                 string code = "Communication-0001-" + step;                 
                 Log("Fehler: " + code + " Communcation Recieve (" + ReceiveType + "):" + e.Message, 9);
                 // A Login message body may contain the password, so it is masked in the log
                 // instead of written out.
                 string details = ReceiveType == "Login" ? "***" : ReceiveMessage;
                 Log("Fehlerdetails: " + details + " (" + EndTagLength.ToString() + ")", 9);
                 // Drops the partial message so the next fragment has to begin a new one.
                 ReceiveState = false;
            }
            return false;
        }

        /// <summary>
        /// Writes through the program-wide database object; level 9 is passed for every error
        /// logged in this class.
        /// </summary>
        protected static void Log(String Text, int logLevel=1)
        {
            Program.myDB.Log(Text, logLevel);
        }

        /// <summary>
        /// Builds one ClientInfo message; RecieveClientInfo reads it back, adding NIC and app rows
        /// as their last field arrives.
        /// </summary>
        public String SendClientInformations(Client myClient)
        {
            string returnString = "";
            returnString = returnString + "<ClientInfo>";
            returnString = returnString + "<Hostname>" + myClient.Hostname + "</Hostname>";
            returnString = returnString + "<OS>" + myClient.OS + "</OS>";
            returnString = returnString + "<OS_arc>" + myClient.OS_arc + "</OS_arc>";
            returnString = returnString + "<OS_SP>" + myClient.OS_SP + "</OS_SP>";
            // Sent as "User"; RecieveClientInfo accepts both "User" and "Username" for the same
            // field.
            returnString = returnString + "<User>" + myClient.Username + "</User>";
            // Uses the local clock and current culture format; RecieveClientInfo has no branch for
            // this tag, so the receiving side skips it.
            returnString = returnString + "<LastAgentContat>" + DateTime.Now.ToString() + "</LastAgentContat>";
            returnString = returnString + "<NIC>";
            // Column 0 is sent as IP and column 1 as MAC; the receiver adds a NIC row when it
            // reads MAC, so IP must come first in each pair.
            for (int i = 0; i < myClient.NICs.Rows.Count; i++)
            {
                returnString = returnString + "<IP>" + myClient.NICs.Rows[i].ItemArray[0].ToString() + "</IP>";
                returnString = returnString + "<MAC>" + myClient.NICs.Rows[i].ItemArray[1].ToString() + "</MAC>";
            }
            returnString = returnString + "</NIC>";
            returnString = returnString + "<APP>";
            // The four app columns are sent in a fixed order ending with UninstallString, the tag
            // on which the receiver adds the row.
            for (int i = 0; i < myClient.Apps.Rows.Count; i++)
            {
                returnString = returnString + "<DisplayName>" + myClient.Apps.Rows[i].ItemArray[0].ToString() + "</DisplayName>";
                returnString = returnString + "<Publisher>" + myClient.Apps.Rows[i].ItemArray[1].ToString() + "</Publisher>";
                returnString = returnString + "<DisplayVersion>" + myClient.Apps.Rows[i].ItemArray[2].ToString() + "</DisplayVersion>";
                returnString = returnString + "<UninstallString>" + myClient.Apps.Rows[i].ItemArray[3].ToString() + "</UninstallString>";
            }
            returnString = returnString + "</APP>";

            // Written only when set; receivers reset their delete flag first, so a missing element
            // means false.
            if (myClient.delete)
            {
                returnString = returnString + "<DELETE>true</DELETE>";
            }
            returnString = returnString + "</ClientInfo>";
            return returnString;
        }

        /// <summary>
        /// Serializes a fixed set of tables as a "DBN" name element followed by that table's "R"
        /// rows of "C" cells; RecieveDB assigns cells by position, so column counts and order must
        /// match the table definitions on both sides.
        /// </summary>
        public String SendDatabase(DB myDB)
        {
            string returnString = "";
            returnString = returnString + "<DB>";

            // Client rows carry 7 columns; the counts per table are hard-coded here rather than
            // read from the DataTable.
            returnString = returnString + "<DBN>Client</DBN>";
            for (int i = 0; i < myDB.Client.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.Client.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.Client.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.Client.Rows[i].ItemArray[2].ToString() + "</C>"
                            + "<C>" + myDB.Client.Rows[i].ItemArray[3].ToString() + "</C>"
                            + "<C>" + myDB.Client.Rows[i].ItemArray[4].ToString() + "</C>"
                            + "<C>" + myDB.Client.Rows[i].ItemArray[5].ToString() + "</C>"
                            + "<C>" + myDB.Client.Rows[i].ItemArray[6].ToString() + "</C>"
                     + "</R>";
            }

            returnString = returnString + "<DBN>OS</DBN>";
            for (int i = 0; i < myDB.OS.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.OS.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.OS.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.OS.Rows[i].ItemArray[2].ToString() + "</C>"
                            + "<C>" + myDB.OS.Rows[i].ItemArray[3].ToString() + "</C>"
                     + "</R>";
            }

            returnString = returnString + "<DBN>NICs</DBN>";
            for (int i = 0; i < myDB.NICs.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.NICs.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.NICs.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.NICs.Rows[i].ItemArray[2].ToString() + "</C>"
                            + "<C>" + myDB.NICs.Rows[i].ItemArray[3].ToString() + "</C>"

                     + "</R>";
            }

            returnString = returnString + "<DBN>Groups</DBN>";
            for (int i = 0; i < myDB.Groups.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.Groups.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.Groups.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.Groups.Rows[i].ItemArray[2].ToString() + "</C>"
                     + "</R>";
            }

            returnString = returnString + "<DBN>ClientGroups</DBN>";
            for (int i = 0; i < myDB.ClientGroups.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.ClientGroups.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.ClientGroups.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.ClientGroups.Rows[i].ItemArray[2].ToString() + "</C>"

                     + "</R>";
            }

            returnString = returnString + "<DBN>Applications</DBN>";
            for (int i = 0; i < myDB.Applications.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.Applications.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.Applications.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.Applications.Rows[i].ItemArray[2].ToString() + "</C>"
                     + "</R>";
            }

            returnString = returnString + "<DBN>AppVersions</DBN>";

            for (int i = 0; i < myDB.AppVersions.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.AppVersions.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.AppVersions.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.AppVersions.Rows[i].ItemArray[2].ToString() + "</C>"
                     + "</R>";
            }


            returnString = returnString + "<DBN>ClientApps</DBN>";
            for (int i = 0; i < myDB.ClientApps.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.ClientApps.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.ClientApps.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.ClientApps.Rows[i].ItemArray[2].ToString() + "</C>"

                     + "</R>";
            }

            // Installations rows carry 10 columns, the widest table in this message.
            returnString = returnString + "<DBN>Installations</DBN>";
            for (int i = 0; i < myDB.Installations.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[2].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[3].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[4].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[5].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[6].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[7].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[8].ToString() + "</C>"
                            + "<C>" + myDB.Installations.Rows[i].ItemArray[9].ToString() + "</C>"
                     + "</R>";
            }

            returnString = returnString + "<DBN>Rules</DBN>";
            for (int i = 0; i < myDB.Rules.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.Rules.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.Rules.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.Rules.Rows[i].ItemArray[2].ToString() + "</C>"
                            + "<C>" + myDB.Rules.Rows[i].ItemArray[3].ToString() + "</C>"
                            + "<C>" + myDB.Rules.Rows[i].ItemArray[4].ToString() + "</C>"
                     + "</R>";
            }
            returnString = returnString + "<DBN>InstallationRules</DBN>";
            for (int i = 0; i < myDB.InstallationRules.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.InstallationRules.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.InstallationRules.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.InstallationRules.Rows[i].ItemArray[2].ToString() + "</C>"


                     + "</R>";
            }

            // InstallationJobs is the last table written; RecieveDB adds rows to whichever table
            // name came last, so rows always follow their DBN element.
            returnString = returnString + "<DBN>InstallationJobs</DBN>";
            for (int i = 0; i < myDB.InstallationJobs.Rows.Count; i++)
            {
                returnString = returnString + "<R>"
                            + "<C>" + myDB.InstallationJobs.Rows[i].ItemArray[0].ToString() + "</C>"
                            + "<C>" + myDB.InstallationJobs.Rows[i].ItemArray[1].ToString() + "</C>"
                            + "<C>" + myDB.InstallationJobs.Rows[i].ItemArray[2].ToString() + "</C>"
                            + "<C>" + myDB.InstallationJobs.Rows[i].ItemArray[3].ToString() + "</C>"
                            + "<C>" + myDB.InstallationJobs.Rows[i].ItemArray[4].ToString() + "</C>"
                            + "<C>" + myDB.InstallationJobs.Rows[i].ItemArray[5].ToString() + "</C>"
                            + "<C>" + myDB.InstallationJobs.Rows[i].ItemArray[6].ToString() + "</C>"
                     + "</R>";
            }

            returnString = returnString + "</DB>";
            return returnString;
        }

        /// <summary>
        /// Builds a Login message with the password, the result and the server database path.
        /// </summary>
        public String SendLogin(Login myLogin)
        {
            string returnString = "";
            returnString = returnString + "<Login>";
            // An empty password leaves out the PW element, and RecieveLogin then keeps whatever
            // password it held before.
            if (myLogin.password != "")
            {
                returnString = returnString + "<PW>" + myLogin.password + "</PW>";
            }
            // Encoded as "OK" or "fail"; the receiver treats any text other than exactly "OK" as
            // false.
            if (myLogin.result == true)
            {
                returnString = returnString + "<Result>OK</Result>";
            }
            else
            {
                returnString = returnString + "<Result>fail</Result>";
            }
            returnString = returnString + "<DBP>" + myLogin.ServerDBPath + "</DBP>";
            returnString = returnString + "</Login>";
            return returnString;
        }

        /// <summary>
        /// Builds a Group message with one Hostname element per member, in list order.
        /// </summary>
        public String SendGroup(Group myGroup)
        {
            string returnString = "";
            returnString = returnString + "<Group>";
            returnString = returnString + "<GroupName>" + myGroup.GroupName + "</GroupName>";
            returnString = returnString + "<GroupDescription>" + myGroup.GroupDescription + "</GroupDescription>";

            foreach (String hostname in myGroup.MemberHostnames)
            {
                returnString = returnString + "<Hostname>" + hostname + "</Hostname>";
            }
            if (myGroup.delete)
            {
                returnString = returnString + "<DELETE>true</DELETE>";
            }
            returnString = returnString + "</Group>";

            return returnString;
        }

        /// <summary>
        /// Serializes every column of every row of both tables, wrapping each row in
        /// InstallationJob or Rules and each cell in a "DB Column" element.
        /// </summary>
        public String SendInstallation(Installation myInst)
        {
            string returnString = "";
            returnString = returnString + "<Installations>";
            for (int i = 0; i < myInst.Installations.Rows.Count; i++)
            {
                returnString = returnString + "<InstallationJob>";
                for (int j = 0; j < myInst.Installations.Columns.Count; j++)
                {
                    // The tag name contains a space; GetTAGName reads everything up to ">", so "DB
                    // Column" comes back intact as the tag.
                    returnString = returnString + "<DB Column>" + myInst.Installations.Rows[i].ItemArray[j].ToString() + "</DB Column>";
                }
                returnString = returnString + "</InstallationJob>";
            }
            // Rules rows follow all job rows; the receiver tells them apart by the wrapper tag,
            // not by position.
            for (int i = 0; i < myInst.Rules.Rows.Count; i++)
            {
                returnString = returnString + "<Rules>";
                for (int j = 0; j < myInst.Rules.Columns.Count; j++)
                {
                    returnString = returnString + "<DB Column>" + myInst.Rules.Rows[i].ItemArray[j].ToString() + "</DB Column>";
                }
                returnString = returnString + "</Rules>";
            }
            if (myInst.delete)
            {
                returnString = returnString + "<DELETE>true</DELETE>";
            }
            returnString = returnString + "</Installations>";
            return returnString;
        }

        /// <summary>
        /// Returns the text between a leading "&lt;" and the first "&gt;", or an empty string when
        /// the input doesn't start with "&lt;", has no "&gt;", or is 5 characters or shorter.
        /// </summary>
        private String GetTAGName(String IPMessage)
        {
            string zeichen;
            string tmpTAG = "";
            // Worked example: "<DB>x" has length 5 and yields no tag, while "<DB>xy" yields "DB".
            if (IPMessage.Length > 5)
            {
                zeichen = IPMessage.Substring(0, 1);
                if (zeichen == "<")
                {
                    // Reading starts after the "<"; a closing tag such as "</DB>" would yield
                    // "/DB".
                    for (int i = 1; i < IPMessage.Length; i++)
                    {
                        zeichen = IPMessage.Substring(i, 1);
                        if (zeichen == ">")
                        {
                            return tmpTAG;
                        }
                        else
                        {
                            tmpTAG = tmpTAG + zeichen;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Compares the text Recieve cut from the buffer's end with the closing tag of the current
        /// type; the length check makes a shorter input return false.
        /// </summary>
        private Boolean IsReceiveEnd(String IPMessage)
        {
            Boolean returnState = false;
            try
            {
                int len = ReceiveType.Length + 3;   
                if (IPMessage.Length >= len)
                {                    
                    if (IPMessage == "</" + ReceiveType + ">")
                    {
                        returnState = true;
                    }
                }
            }

            catch (Exception e)
            {
                // Logged and swallowed, so a failure here counts as "not finished yet".
                string code = "Communication-0002";
                Log("Fehler: " + code + " Communcation IsReceiveEnd:" + e.Message,9);
            }
            return returnState;
        }

        /// <summary>
        /// Splits a run of sibling elements into "tag¿content" strings, in order; parsing stops at
        /// the first piece that doesn't start with a tag or has no matching closing tag.
        /// </summary>
        private ArrayList GetArrayList(String IPMessage)
        {
            string tag;
            string content;
            string tmpString = IPMessage;
            int tmpPos;

            ArrayList returnArray = new ArrayList();
            // Each pass consumes one element from the front, so any text between elements stops
            // the loop at the next pass.
            while (tmpString != "")
            {
                tag = GetTAGName(tmpString);
                // Finds the first closing tag of that name, so an inner element with the same name
                // would end the outer one early.
                tmpPos = tmpString.IndexOf("</" + tag + ">");
                if (tmpPos == -1)
                {
                    break;
                }
                // Worked example: for "<IP>1</IP><MAC>2</MAC>" the tag is "IP", the close is at 5,
                // and the content is 1 character from index 4, "1".
                content = tmpString.Substring(tag.Length + 2, tmpPos - tag.Length - 2);
                // Callers take the text before the first "¿" as the tag and everything after it as
                // content.
                returnArray.Add(tag + "¿" + content);
                // Skips past "</" + tag + ">"; in the example 5 + 2 + 3 = 10 leaves
                // "<MAC>2</MAC>".
                tmpPos = tmpPos + tag.Length + 3;
                tmpString = tmpString.Substring(tmpPos);
            }
            return returnArray;
        }

        /// <summary>
        /// Rebuilds the NIC and app tables of myClient from a ClientInfo body and overwrites only
        /// the scalar fields whose tags appear.
        /// </summary>
        private void RecieveClientInfo(String IPMessage)
   
        {
            try
            {
                string tag;
                string content;
                ArrayList myArray = GetArrayList(IPMessage);
                ArrayList myNICArray;
                ArrayList myAPPArray;
                string DisplayName = "";
                string Publisher = "";
                string DisplayVersion = "";
                string UninstallString = "";
                string IP = "";
                string MAC = "";

                // Reset first so the flag is true only when this message carries DELETE.
                myClient.delete = false;

                //clean old database
                myClient.NICs.Rows.Clear();
                // Both tables are rebuilt on every message rather than merged with earlier rows.
                myClient.Apps.Rows.Clear();

                for (int i = 0; i < myArray.Count; i++)
                {
                    tag = myArray[i].ToString().Split('¿').FirstOrDefault();
                    // Taken by Substring rather than Split, so a content that itself contains "¿"
                    // stays whole.
                    content = myArray[i].ToString().Substring(tag.Length + 1);

                    if (tag == "DELETE")
                    {
                        myClient.delete = true;
                    }
                    if (tag == "Hostname")
                    {
                        myClient.Hostname = content;
                    }
                    if (tag == "Username")
                    {
                        myClient.Username = content;
                    }
                    if (tag == "OS")
                    {
                        myClient.OS = content;
                    }
                    if (tag == "OS_arc")
                    {
                        myClient.OS_arc = content;
                    }
                    if (tag == "OS_SP")
                    {
                        myClient.OS_SP = content;
                    }
                    if (tag == "User")
                    {
                        myClient.Username = content;
                    }
                    // The app section is parsed as its own sibling list; tag and content are
                    // reused inside, so the NIC check below sees the last inner tag and can't
                    // match.
                    if (tag == "APP")
                    {
                        myAPPArray = GetArrayList(content);
                        for (int j = 0; j < myAPPArray.Count; j++)
                        {
                            tag = myAPPArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myAPPArray[j].ToString().Substring(tag.Length + 1);
                            if (tag == "DisplayName")
                            {
                                DisplayName = content; ;
                            }
                            if (tag == "Publisher")
                            {
                                Publisher = content; ;
                            }
                            if (tag == "DisplayVersion")
                            {
                                DisplayVersion = content; ;
                            }
                            if (tag == "UninstallString")
                            {
                                UninstallString = content;
                                // A row is added only when UninstallString arrives, using the
                                // latest values of the other three; an app missing a field gets
                                // the previous app's value.
                                myClient.Apps.Rows.Add(new object[] { DisplayName, Publisher, DisplayVersion, UninstallString });
                            }
                        }
                    }
                    // Same pattern as the app section: IP is remembered and the row is added on
                    // MAC.
                    if (tag == "NIC")
                    {
                        myNICArray = GetArrayList(content);
                        for (int j = 0; j < myNICArray.Count; j++)
                        {
                            tag = myNICArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myNICArray[j].ToString().Substring(tag.Length + 1);
                            if (tag == "IP")
                            {
                                IP = content; ;
                            }
                            if (tag == "MAC")
                            {
                                MAC = content;
                                myClient.NICs.Rows.Add(new object[] { IP, MAC });
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the tables keep the rows added before
                // the failure and Recieve still returns true.
                string code = "Communication-0003";
                Log("Fehler: " + code + " Communcation RecieveClientInfo:" + e.Message, 9);
            }
        }

        /// <summary>
        /// Appends rows to the myDB tables without clearing them first, so sending the same
        /// database twice doubles its rows.
        /// </summary>
        private void RecieveDB(String IPMessage)
        {
            string tag;
            string content;
            string DBName = "";
            ArrayList myArray = GetArrayList(IPMessage);
            DataTable myTable = new DataTable();
            ArrayList myColumnArray;
            for (int i = 0; i < myArray.Count; i++)
            {
                tag = myArray[i].ToString().Split('¿').FirstOrDefault();
                content = myArray[i].ToString().Substring(tag.Length + 1);

                // Sets the target table for all following R elements until the next DBN; rows
                // before the first DBN or under an unknown name are dropped.
                if (tag == "DBN")
                {
                    DBName = content;
                }
                if (tag == "R")
                {
                    // Cells are read in order and their tag names aren't checked.
                    myColumnArray = GetArrayList(content);
                    if (DBName == "Client")
                    {
                        System.Data.DataRow myDBRow = myDB.Client.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            // Cell j goes to column j; more cells than columns throws, which
                            // Recieve logs as step "2", with rows already added left in place.
                            myDBRow[j] = content;
                        }
                        // NewRow only creates the row; it joins the table here, after all its
                        // cells are set.
                        myDB.Client.Rows.Add(myDBRow);
                    }
                    if (DBName == "OS")
                    {
                        System.Data.DataRow myDBRow = myDB.OS.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.OS.Rows.Add(myDBRow);
                    }

                    if (DBName == "NICs")
                    {
                        System.Data.DataRow myDBRow = myDB.NICs.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.NICs.Rows.Add(myDBRow);
                    }
                    if (DBName == "Groups")
                    {
                        System.Data.DataRow myDBRow = myDB.Groups.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.Groups.Rows.Add(myDBRow);
                    }
                    if (DBName == "ClientGroups")
                    {
                        System.Data.DataRow myDBRow = myDB.ClientGroups.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.ClientGroups.Rows.Add(myDBRow);
                    }
                    if (DBName == "Applications")
                    {
                        System.Data.DataRow myDBRow = myDB.Applications.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.Applications.Rows.Add(myDBRow);
                    }
                    if (DBName == "AppVersions")
                    {
                        System.Data.DataRow myDBRow = myDB.AppVersions.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.AppVersions.Rows.Add(myDBRow);
                    }
                    if (DBName == "ClientApps")
                    {
                        System.Data.DataRow myDBRow = myDB.ClientApps.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.ClientApps.Rows.Add(myDBRow);
                    }

                    if (DBName == "Installations")
                    {
                        System.Data.DataRow myDBRow = myDB.Installations.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.Installations.Rows.Add(myDBRow);
                    }
                    if (DBName == "Rules")
                    {
                        System.Data.DataRow myDBRow = myDB.Rules.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.Rules.Rows.Add(myDBRow);
                    }
                    if (DBName == "InstallationRules")
                    {
                        System.Data.DataRow myDBRow = myDB.InstallationRules.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.InstallationRules.Rows.Add(myDBRow);
                    }
                    if (DBName == "InstallationJobs")
                    {
                        System.Data.DataRow myDBRow = myDB.InstallationJobs.NewRow();
                        for (int j = 0; j < myColumnArray.Count; j++)
                        {
                            tag = myColumnArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myColumnArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myDB.InstallationJobs.Rows.Add(myDBRow);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the login fields whose tags are present and leaves the others unchanged.
        /// </summary>
        private void RecieveLogin(String IPMessage)
        {
            string tag;
            string content;
            ArrayList myArray = GetArrayList(IPMessage);
            for (int i = 0; i < myArray.Count; i++)
            {
                tag = myArray[i].ToString().Split('¿').FirstOrDefault();
                content = myArray[i].ToString().Substring(tag.Length + 1);
                if (tag == "PW")
                {
                    myLogin.password = content;
                }
                if (tag == "Result")
                {
                    // Only an exact, case-sensitive "OK" sets the result to true.
                    if (content == "OK")
                    {
                        myLogin.result = true;
                    }
                    else
                    {
                        myLogin.result = false;
                    }
                }
                if (tag == "DBP")
                {
                    myLogin.ServerDBPath = content;
                }               
            }
        }

        /// <summary>
        /// Rebuilds the member list and delete flag of myGroup from a Group body.
        /// </summary>
        private void RecieveGroups(String IPMessage)
        {
            string tag;
            string content;
            ArrayList myArray = GetArrayList(IPMessage);

            // Cleared first, so the list holds exactly the Hostname elements of this message,
            // duplicates included.
            myGroup.MemberHostnames.Clear();
            myGroup.delete = false;

            for (int i = 0; i < myArray.Count; i++)
            {
                tag = myArray[i].ToString().Split('¿').FirstOrDefault();
                content = myArray[i].ToString().Substring(tag.Length + 1);
                if (tag == "GroupName")
                {
                    myGroup.GroupName = content;
                }
                if (tag == "GroupDescription")
                {
                    myGroup.GroupDescription = content;
                }
                if (tag == "Hostname")
                {
                    myGroup.MemberHostnames.Add(content);
                }
                if (tag == "DELETE")
                {
                    myGroup.delete = true;
                }
            }
        }

        /// <summary>
        /// Clears both tables and the delete flag, then adds one row per InstallationJob or Rules
        /// element.
        /// </summary>
        private void RecieveInstallations(String IPMessage)
        {
            string tag;
            string content;
            ArrayList myArray = GetArrayList(IPMessage);
            myInst.delete = false;
            myInst.Installations.Rows.Clear();
            myInst.Rules.Rows.Clear();
            for (int i = 0; i < myArray.Count; i++)
            {
                tag = myArray[i].ToString().Split('¿').FirstOrDefault();
                content = myArray[i].ToString().Substring(tag.Length + 1);
                if (tag == "InstallationJob")
                {
                        // Cells are assigned by position j, so the sender's column order must
                        // match this table's columns.
                        ArrayList myJobArray = GetArrayList(content);
                        System.Data.DataRow myDBRow = myInst.Installations.NewRow();
                        for (int j = 0; j < myJobArray.Count; j++)
                        {
                            // tag is reused here, so after this loop it holds the last cell's tag
                            // and the Rules check below doesn't match this element.
                            tag = myJobArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myJobArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myInst.Installations.Rows.Add(myDBRow);
                }
                if (tag == "Rules")
                {
                        // Same positional filling as for jobs, into the Rules table.
                        ArrayList myRuleArray = GetArrayList(content);
                        System.Data.DataRow myDBRow = myInst.Rules.NewRow();
                        for (int j = 0; j < myRuleArray.Count; j++)
                        {
                            tag = myRuleArray[j].ToString().Split('¿').FirstOrDefault();
                            content = myRuleArray[j].ToString().Substring(tag.Length + 1);
                            myDBRow[j] = content;
                        }
                        myInst.Rules.Rows.Add(myDBRow);
                }
                // Set only when the DELETE element is present, since it was reset to false above.
                if (tag == "DELETE")
                {
                    myInst.delete = true;
                }
            }


        }
    }
}
