/*
 * Keeps a queue of install and uninstall jobs in the Installations table, one row per job, along
 * with a Rules table of conditions for those jobs. Jobs arrive through NewInstallation, which also
 * swaps in a ready-made rule table, or through FormToInstallation, which parses rule strings one
 * by one; both store the password encrypted. CheckInstallation drops install jobs whose
 * application the client already has. RunInstallation then starts each remaining script under the
 * configured account, waits for it, shows a balloon tip through Program and logs to Program.myDB.
 * SplitUninstallString and GetInstallationString are string helpers for uninstall command lines
 * and for a one-line job label.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;

namespace BelbeTec{
    public class Installation{

        /// <summary>
        /// Other methods read columns by position, not by name, so the order set in the constructor
        /// is fixed: 0 Script, 1 Domain, 2 User, 3 Pw (encrypted), 4 Message, 5 MessageOption, 6
        /// DisplayName, 7 Publisher, 8 DisplayVersion, 9 I_ID, 10 Typ, 11 Parameter.
        /// </summary>
        public DataTable Installations = new DataTable();
        /// <summary>
        /// FormToInstallation writes the positions 0 Type, 1 Operator, 2 Value and 3 R_ID by index,
        /// with 4 App_ID following; NewInstallation replaces this table object as a whole.
        /// </summary>
        public DataTable Rules = new DataTable();
        /// <summary>
        /// Clear resets it to false; no other member of this class reads or writes it.
        /// </summary>
        public bool delete = false;
        Cryptography myCrypt = new Cryptography();
        DB nullDB = new DB();
        /// <summary>
        /// RunInstallation rebuilds it for every row, so a Password or Arguments value from one job
        /// does not carry over to the next.
        /// </summary>
        ProcessStartInfo myprocessinfo = new ProcessStartInfo();

        /// <summary>
        /// Columns added by name are string columns, and each Add appends one, so the order of
        /// these calls defines the index positions used throughout the class.
        /// </summary>
        public Installation() {
            //Spalten der Tabelle festlegen
            Installations.Columns.Clear();
            Installations.Columns.Add("Script");
            Installations.Columns.Add("Domain");
            Installations.Columns.Add("User");
            Installations.Columns.Add("Pw");
            Installations.Columns.Add("Message");
            Installations.Columns.Add("MessageOption");
            Installations.Columns.Add("DisplayName");
            Installations.Columns.Add("Publisher");
            Installations.Columns.Add("DisplayVersion");
            Installations.Columns.Add("I_ID");
            Installations.Columns.Add("Typ");
            Installations.Columns.Add("Parameter");
            //Spalten der Tabelle festlegen
            Rules.Columns.Clear();
            Rules.Columns.Add("Type");
            Rules.Columns.Add("Operator");
            Rules.Columns.Add("Value");
            Rules.Columns.Add("R_ID");
            Rules.Columns.Add("App_ID");
        }

        /// <summary>
        /// Removes every install job whose DisplayName, Publisher and DisplayVersion the client
        /// reports as already present. RunInstallation executes every row that is left, so calling
        /// this first keeps applications that already exist from being installed again.
        /// </summary>
        public void CheckInstallation(Client myClient) {
            //AppNames und Versions aus den Installationen holen
            string AppName, App_Publisher, App_Version;
            string Typ;
            for (int i = 0; i < Installations.Rows.Count; i++) {
                AppName = Installations.Rows[i].ItemArray[6].ToString();
                App_Publisher = Installations.Rows[i].ItemArray[7].ToString();
                App_Version = Installations.Rows[i].ItemArray[8].ToString();
                Typ = Installations.Rows[i].ItemArray[10].ToString();

                // Only rows whose Typ differs from "Deinstallation" are checked. The string
                // comparison is exact, so any other spelling or casing counts as an install.
                if (Typ!= "Deinstallation") {
                    //Check ob es die Version Publisher oder App bereits gibt
                    if (myClient.AppExists(AppName, App_Publisher, App_Version)) {
                        Installations.Rows[i].Delete();
                        Log("Anwendung existiert Bereits: " + App_Publisher + " " + AppName + " " + App_Version, 1);
                        i--; //Da die Zeile gelöscht wurde, muss der Zähler um eins verringert werden.
                    }
                }
            }
        }

        /// <summary>
        /// Führt die Installation aus.
        /// </summary>
        public void RunInstallation() {
            // Jobs run one after another in table order, and each process is waited for before the
            // next row is read. A failure in one row is logged at level 9 with code
            // Installation-0001, and the loop goes on with the next row.
            for (int i = 0; i < Installations.Rows.Count; i++) {
                //Start Script 
                try {
                    myprocessinfo = new ProcessStartInfo();
                    myprocessinfo.FileName = Installations.Rows[i].ItemArray[0].ToString();
                    myprocessinfo.Domain = Installations.Rows[i].ItemArray[1].ToString();
                    myprocessinfo.UserName = Installations.Rows[i].ItemArray[2].ToString();
                    // If the Pw column is empty, no password is set and only the domain and user
                    // name are passed. Otherwise the stored value is decrypted and copied into a
                    // SecureString.
                    if (Installations.Rows[i].ItemArray[3].ToString() != "") {
                        myprocessinfo.Password = SecPW(myCrypt.DeCrypt(Installations.Rows[i].ItemArray[3].ToString(), nullDB));
                    }
                    myprocessinfo.UseShellExecute = false;
                    // The working directory is the folder that holds the script, so relative paths
                    // resolve next to it; findWorkingDirectory supplies a fallback when the path
                    // cannot be resolved.
                    myprocessinfo.WorkingDirectory = findWorkingDirectory(myprocessinfo.FileName);
                    string Parameter = Installations.Rows[i].ItemArray[11].ToString();

                    // An empty Parameter column leaves Arguments at its default empty value.
                    if (Parameter != "") {
                        myprocessinfo.Arguments = Parameter;
                    }

                    // With UseShellExecute false, the process can start under the Domain, UserName
                    // and Password credentials set above.
                    var myprocess = Process.Start(myprocessinfo);

                    // The tip appears right after the process starts. Its text comes from
                    // MessageOption and Message plus a "Publisher DisplayName DisplayVersion"
                    // string such as "Vendor App 2.1".
                    AgentMessage(Installations.Rows[i].ItemArray[5].ToString(), Installations.Rows[i].ItemArray[4].ToString(), Installations.Rows[i].ItemArray[7].ToString() + " " + Installations.Rows[i].ItemArray[6].ToString() + " " + Installations.Rows[i].ItemArray[8].ToString(), true);

                    // Blocks until the script ends; then the process object is disposed and the
                    // run is logged at level 1.
                    myprocess.WaitForExit();
                    myprocess.Dispose();
                    Log("Script ausgeführt (" + Installations.Rows[i].ItemArray[0].ToString() + " " + Installations.Rows[i].ItemArray[11].ToString() + ")", 1);
                } catch (Exception ex) {
                    string newErrorNumber = "Installation-0001";
                    Log("Fehler: " + newErrorNumber + " Fehler beim ausführen des Scripts (" + Installations.Rows[i].ItemArray[0].ToString() + ") : " + ex.Message, 9);
                }
            }
        }

        /// <summary>
        /// Fügt dem aktuellen Installationsobjekt eine neue Installation hinzu
        /// </summary>
        /// <param name="Script">Als Strings werden die zu installierenden Programme übergeben</param>
        /// <param name="User">User für die Installation (AD-Format)</param>
        /// <param name="Pw">Passwort für die Installation (wird verschlüsselt gespeichert)</param>
        public void NewInstallation(string Script, string Domain, string User, string Pw, string Message, string MessageOption, string DisplayName, string Publisher, string DisplayVersion, string I_ID, string Typ, string Parameter, DataTable tg) {
            // The password is encrypted before it goes into the row, and RunInstallation decrypts
            // it just before starting the process.
            Pw = myCrypt.Crypt(Pw, nullDB);
            //Datensatz erstellen
            object[] ia = { Script, Domain, User, Pw, Message, MessageOption, DisplayName, Publisher, DisplayVersion, I_ID, Typ, Parameter };
            DataRow dr = Installations.NewRow();
            dr.ItemArray = ia;
            Installations.Rows.Add(dr);
            // The passed table replaces Rules entirely, so rules from earlier calls are dropped.
            // Both names then refer to the same object, so later changes to tg show up here as
            // well.
            Rules = tg;
        }

        /// <summary>
        /// Unlike NewInstallation, this appends rules parsed from text to the existing Rules table
        /// instead of replacing it. Each entry's ToString must give "Type Operator Value...", with
        /// at least two space-separated words, and may end in a rule id in parentheses.
        /// </summary>
        public void FormToInstallation(string Script, string Domain, string User, string Pw, string Message, string MessageOption, string DisplayName, string Publisher, string DisplayVersion, string I_ID, string Typ, ArrayList StringRules , string Parameter) {

            Pw = myCrypt.Crypt(Pw, nullDB);

            for (int i = 0; i <  StringRules.Count; i++) {
                DataRow dr = Rules.NewRow();
                //StringRules[i] in dr aufschlüsseln
                string[] itemarray = StringRules[i].ToString().Split(' ');
                dr[0] = itemarray[0]; //Type

                dr[1] = itemarray[1]; //Operator

                string lastitem = itemarray[itemarray.Count() - 1].ToString();
                string value = "";
                // A last word of the form "(number)" becomes the R_ID and is left out of the
                // value. Any other last word belongs to the value, and R_ID stays empty.
                int i_RuleId = isRuleID(lastitem);
                if (i_RuleId == -1) {
                    for (int b = 2; b < itemarray.Count(); b++) {
                        value += itemarray[b] + " ";
                    }
                } else {
                    lastitem = i_RuleId.ToString();
                    dr[3] = lastitem; //RuleID
                    for (int b = 2; b < itemarray.Count() - 1; b++) {
                        value += itemarray[b] + " ";
                    }
                }
                // Trim removes the trailing space added after each word. Consecutive spaces in the
                // input produce empty words, so they survive as double spaces inside the value.
                dr[2] = value.Trim(); //Value
                Rules.Rows.Add(dr);
            }

            DataRow dr2 = Installations.NewRow();
            dr2[0] = Script;
            dr2[1] = Domain;
            dr2[2] = User;
            dr2[3] = Pw;
            dr2[4] = Message;
            dr2[5] = MessageOption;
            dr2[6] = DisplayName;
            dr2[7] = Publisher;
            dr2[8] = DisplayVersion;
            dr2[9] = I_ID;
            dr2[10] = Typ;
            dr2[11] = Parameter;
            Installations.Rows.Add(dr2);
        }

        /// <summary>
        /// The first character of MessageOption picks the text. "0" shows nothing, "1" shows
        /// Message alone, and anything else, including an empty option, shows AppMessage with
        /// Message in front when Message is not empty. Example: option "2", Message "Please wait"
        /// and AppMessage "Vendor App 2.1" give "Please wait Vendor App 2.1". Any exception is
        /// logged with code Installation-0002 instead of being thrown.
        /// </summary>
        private void AgentMessage(string MessageOption, string Message, string AppMessage, bool begin) {
            //Hinweis auf die Installation anzeigen, falls gewünscht
            try{
                //In die erste Stelle des MessageOptions-String wird ein 0 geschrieben, wenn kein Hinweis erfolgen soll
                if (MessageOption.Length > 1) {
                    MessageOption = MessageOption.Substring(0, 1);
                }

                if (MessageOption != "0") {
                    // With begin true, the chosen text is requested for 9999 seconds; otherwise a
                    // fixed completion text is shown for 1 second.
                    if (begin) {
                        string msg = "";
                        if (MessageOption == "1") {
                            msg = Message;
                        }
                        else if (Message == "") {
                            msg = AppMessage;
                        }
                        else {
                            msg = Message + " " + AppMessage;
                        }
                        Program.ShowBalloonTip(msg, 9999);
                    }
                    else {
                        Program.ShowBalloonTip("Installation abgeschlossen", 1);
                    }
                }
            }
            catch (Exception ex) {
                string newErrorNumber = "Installation-0002";
                Log("Fehler: " + newErrorNumber + " Fehler beim anzeigen des ToolTip", 9);
            }
        }

        /// <summary>
        /// Copies the decrypted password character by character into a SecureString, the type that
        /// ProcessStartInfo.Password requires; an empty string gives an empty SecureString.
        /// </summary>
        private SecureString SecPW(string Password) {
            SecureString sec = new SecureString();
            int pwLength = Password.ToCharArray().Length;
            for (int i = 0; i < pwLength; i++) {
                sec.AppendChar(Password.ToCharArray()[i]);
            }
            return sec;
        }

        /// <summary>
        /// Each entry is written and the client database is saved at once, so every log line also
        /// costs one save.
        /// </summary>
        private void Log(string Text, int logLevel = 1) {
            Program.myDB.Log(Text, logLevel);
            Program.myDB.SaveClientDB();
        }

        /// <summary>
        /// Returns the number inside a "(n)" word, so "(17)" gives 17. Anything shorter than three
        /// characters, not wrapped in parentheses or not an integer, such as "()", "(x)" or "17",
        /// gives -1. Because -1 also means "no id", "(-1)" is treated as having no id.
        /// </summary>
        private int isRuleID(string R_ID) {
            if (R_ID.Length < 3) {
                return -1;
            }

            if (R_ID.Substring(0, 1) != "(") {
                return -1;
            }

            if (R_ID.Substring(R_ID.Length - 1, 1) != ")") {
                return -1;
            }

            int i_RuleID;
            if (!int.TryParse(R_ID.Substring(1, R_ID.Length - 2), out i_RuleID)) {
                return -1;
            }

            return i_RuleID;
        }

        /// <summary>
        /// Returns the parent folder of the script path. If the lookup throws, for example on an
        /// empty or malformed path, or on a root path that has no parent, the result is C:\.
        /// </summary>
        private string findWorkingDirectory(string FileName) {
            try {
                var info = Directory.GetParent(FileName);
                return info.FullName;
    }
            catch (Exception e) {
                return "C:\\";
            }
        }

        /// <summary>
        /// Removes all rows from both tables but keeps their columns, so the object can be refilled
        /// without rebuilding the layout.
        /// </summary>
        public void Clear() {
            Installations.Clear();
            Rules.Clear();
            delete = false;
        }

        /// <summary>
        /// Splits an uninstall command line into a two-element list: [0] holds the executable, and
        /// [1] holds the parameters, or "" if there are none. If the string starts with a quote,
        /// the executable ends at the next quote; otherwise it ends after the first ".exe", matched
        /// case-sensitively. The string must not be empty, because its first character is read
        /// unconditionally.
        /// </summary>
        public ArrayList SplitUninstallString(string UninstallString) {

            ArrayList FExecutable = new ArrayList {"", ""  };

            //Wenn es exe gibt, dann ist es Eindeutig
            string allChars = "";
            string actChar="";
            string last_4_chars="";
            bool hasQuotes = false;
            int i, i_end;

            i_end = UninstallString.Length;

            #region Exe With First Quote
            if (UninstallString.Substring(0, 1) == "\"") {
                hasQuotes = true;
                UninstallString = UninstallString.Substring(1, (i_end - 1));
                i_end = UninstallString.Length;
            }
            #endregion

            for (i = 0; i < i_end; i++) {
                actChar = UninstallString.Substring(i, 1);
                // last_4_chars holds the four characters ending at the current one, and it is
                // filled only from index 5 on; before that it stays empty.
                if (i > 4) {
                    last_4_chars = UninstallString.Substring(i - 3, 4);
                }

                // The closing quote is not kept. i moves to the character after it, and the
                // parameter start below is one further still, which skips that separator. In the
                // example, i becomes 14 and the parameters start at 15, giving /S.
                if (hasQuotes) {
                    if (actChar == "\"") {
                        FExecutable[0] = allChars;
                        i++;
                        break;
                    }
                } else {
                    if (last_4_chars == ".exe") {
                        allChars += actChar;
                        FExecutable[0] = allChars;
                        i++;
                        break;
                    }
                }
                allChars += actChar;
            }

            if (FExecutable[0] == "") {
                //Kein exe gefunden (letzten Character bei doppelten Anführungszeichen mit aufnehmen)
                FExecutable[0] = allChars;
            }

            // Parameters are taken only when at least one character lies past position i + 1;
            // otherwise slot 1 keeps its initial empty string.
            if (i < i_end - 1) {
                //Rest des Uinstallstrings für Parameter
                int start = i + 1;
                int length = i_end - start;
                FExecutable[1] = UninstallString.Substring(start, length);
            }

            return FExecutable;
        }

        /// <summary>
        /// Builds a label for the first job as "Typ Publisher DisplayName DisplayVersion (I_ID)",
        /// for example "Installation Vendor App 2.1 (5)". The trailing "(n)" has the form that
        /// isRuleID recognises. With no rows, the index access throws and "" is returned.
        /// </summary>
        public string GetInstallationString() {
            try {
                string result = "";
                result += Installations.Rows[0].ItemArray[10].ToString() + " ";
                result += Installations.Rows[0].ItemArray[7].ToString() + " ";
                result += Installations.Rows[0].ItemArray[6].ToString() + " ";
                result += Installations.Rows[0].ItemArray[8].ToString() + " ";
                result += "(";
                result += Installations.Rows[0].ItemArray[9].ToString();
                result += ")";
                return result;
            }
            catch {
                return "";
            }
        }

    }
}
