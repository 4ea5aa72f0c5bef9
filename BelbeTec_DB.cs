/*
 * Keeps an inventory and software-deployment store as string-typed DataTables, written as one XML
 * file per table in a DB directory under common application data. The constructor defines every
 * table's columns from the DBxxx lists and puts all but System and Logs into one DataSet. LoadDB
 * or AlternateLoadDB fill the tables, and SaveDB writes them back. UpdateClient and
 * UpdateInstallation merge incoming Client and Installation objects, giving new rows the last
 * row's ID plus one, then create or restate installation jobs by testing clients against rule
 * lists. Read methods join the tables back into objects, sorted lists, dictionaries and TreeViews,
 * and caught errors become rows in Logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Data;

namespace BelbeTec
{
    public class DB
    {
        /// <summary>
        /// Written as the DBVersion entry of the System table when LoadDefaultConfig builds a fresh
        /// configuration; nothing else in this class reads the field.
        /// </summary>
        private string DBVersion = "1.0.3.x";
        /// <summary>
        /// Local directory for the table files used by LoadDB, SaveDB, SaveClientDB and
        /// DropClientDB, set once by the constructor through GetPath. AlternateLoadDB builds its
        /// share path in a local variable of the same name and leaves this field unchanged, so a
        /// later SaveDB still writes to the local directory.
        /// </summary>
        public string path;
        /// <summary>
        /// Upper bound on Logs rows: once a new entry pushes the count past it, Log deletes row 0,
        /// one row per call.
        /// </summary>
        private int maxLogCount = 1000;
        /// <summary>
        /// Plain-text value that LoadDefaultPassword hands to Cryptography.Crypt; only the result
        /// of that call is kept in the System table, under the name Password.
        /// </summary>
        private string DefaultPasswordPlainText = "0000";

        /// <summary>
        /// All fourteen tables get their columns in the constructor by name only, so every cell
        /// holds a string. IDs such as Client_ID are numeric strings that are compared inside
        /// quoted Select filters and incremented through Convert.ToUInt32. The rest of the class
        /// addresses columns by index, so the order in the DBxxx lists is relied on throughout.
        /// </summary>
        public DataTable Client = new DataTable("Client");
        public DataTable OS = new DataTable("OS");
        public DataTable NICs = new DataTable("NICs");
        public DataTable Groups = new DataTable("Groups");
        public DataTable ClientGroups = new DataTable("ClientGroups");

        /// <summary>
        /// Software is stored in three levels: Applications keyed by DisplayName and Publisher,
        /// AppVersions linking an App_ID to a DisplayVersion, and ClientApps linking an AV_ID to a
        /// Client_ID together with that client's uninstall string. DeleteAV removes a version, and
        /// then its application, once nothing points at them any more.
        /// </summary>
        public DataTable Applications = new DataTable("Applications");
        public DataTable AppVersions = new DataTable("AppVersions");
        public DataTable ClientApps = new DataTable("ClientApps");

        /// <summary>
        /// An installation points at one AppVersions row, and its conditions live in Rules,
        /// attached through InstallationRules. One rule row can serve several installations,
        /// because FindRuleID reuses a stored rule with the same Typ, Operator and Value.
        /// </summary>
        public DataTable Installations = new DataTable("Installations");
        public DataTable Rules = new DataTable("Rules");
        public DataTable InstallationRules = new DataTable("InstallationRules");

        /// <summary>
        /// Holds one job per client and installation, kept unique because both places that insert a
        /// job check FindIJ first. Status holds 0, 1, 2 or 9, which TranslateInstallationStatus
        /// shows as created, transmitted, successful and failed.
        /// </summary>
        public DataTable InstallationJobs = new DataTable("InstallationJobs");

        /// <summary>
        /// Neither table is added to ds, so the ds.AcceptChanges calls after deletions do not touch
        /// their row states. Both are written by SaveDB and by SaveClientDB.
        /// </summary>
        public DataTable System = new DataTable("System");
        public DataTable Logs = new DataTable("Logs");

        /// <summary>
        /// Holds the twelve tables other than System and Logs, so one AcceptChanges call commits
        /// their changes together. Rows marked deleted stay in Rows until then, and reading
        /// ItemArray of such a row throws, which the last-row ID lookups would run into.
        /// </summary>
        public DataSet ds = new DataSet();

        /// <summary>
        /// Set to true after AlternateLoadDB has read all twelve table files from the server share;
        /// this class never sets it back to false.
        /// </summary>
        public bool alternateLoad = false;
        /// <summary>
        /// Holds the file names whose read failed in XMLtoDataTable. DataTableToXML refuses to
        /// write these names for the lifetime of the instance, because nothing removes an entry.
        /// </summary>
        private ArrayList unreadFiles = new ArrayList();

        /// <summary>
        /// Each table receives its column names from the matching DBxxx list. The columns have to
        /// exist before LoadDB runs, because the XML files are read into them.
        /// </summary>
        public DB()
        {
            // GetPath creates the DB directory when it is missing, so merely constructing a DB
            // touches the file system.
            path = GetPath();

            ArrayList al = DBSystem();
            System.Columns.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                System.Columns.Add(al[i].ToString());
            }

            al = DBLogs();
            Logs.Columns.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                Logs.Columns.Add(al[i].ToString());
            }

            al = DBClient();
            Client.Columns.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                Client.Columns.Add(al[i].ToString());
            }

            al = DBOS();
            OS.Columns.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                OS.Columns.Add(al[i].ToString());
            }

            al = DBNICs();
            NICs.Columns.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                NICs.Columns.Add(al[i].ToString());
            }

            al = DBGroups();
            Groups.Columns.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                Groups.Columns.Add(al[i].ToString());
            }

            al = DBClientGroups();
            ClientGroups.Columns.Clear();
            for (int i = 0; i < al.Count; i++)
            {
                ClientGroups.Columns.Add(al[i].ToString());
            }

            al = DBApplications();
            for (int i = 0; i < al.Count; i++)
            {
                Applications.Columns.Add(al[i].ToString());
            }

            al = DBAppVersions();
            for (int i = 0; i < al.Count; i++)
            {
                AppVersions.Columns.Add(al[i].ToString());
            }

            al = DBClientApps();
            for (int i = 0; i < al.Count; i++)
            {
                ClientApps.Columns.Add(al[i].ToString());
            }

            al = DBInstallations();
            for (int i = 0; i < al.Count; i++)
            {
                Installations.Columns.Add(al[i].ToString());
            }

            al = DBRules();
            for (int i = 0; i < al.Count; i++)
            {
                Rules.Columns.Add(al[i].ToString());
            }

            al = DBInstallationRules();
            for (int i = 0; i < al.Count; i++)
            {
                InstallationRules.Columns.Add(al[i].ToString());
            }

            al = DBInstallationJobs();
            for (int i = 0; i < al.Count; i++)
            {
                InstallationJobs.Columns.Add(al[i].ToString());
            }

            ds.Tables.Add(Client);
            ds.Tables.Add(OS);
            ds.Tables.Add(NICs);
            ds.Tables.Add(Groups);
            ds.Tables.Add(ClientGroups);

            ds.Tables.Add(Applications);
            ds.Tables.Add(AppVersions);
            ds.Tables.Add(ClientApps);

            ds.Tables.Add(Installations);
            ds.Tables.Add(Rules);
            ds.Tables.Add(InstallationRules);

            ds.Tables.Add(InstallationJobs);
        }

        /// <summary>
        /// Merges one client report into the tables, or deletes the client when its delete flag is
        /// set. The non-delete path runs in a fixed order: OS, client row, NICs, applications with
        /// versions and client links, group names, removal of apps missing from the report,
        /// restatement of existing jobs, then creation of new jobs. Nothing is written to disk
        /// here. An exception ends the merge, keeps the rows changed so far and is logged.
        /// </summary>
        public void UpdateClient(Client myClient, bool saveDB = true, bool doNOTcount = false)
        {
            // Records the stage reached so that the logged code names it: an exception while
            // adding a ClientApps row logs DB-0004-5c, and one during job generation logs
            // DB-0004-8.
            string step = "0";
            try
            {
                if (myClient.delete)
                {
                    DeleteClient(myClient, saveDB);
                }
                else
                {
                    // An OS row matches only if name, architecture and service pack all equal the
                    // report. Any difference, such as a new service pack, adds another OS row
                    // instead of changing the old one.
                    string os_id = FindOS(myClient.OS, myClient.OS_arc, myClient.OS_SP);
                    if (os_id == "")
                    {
                        // A new ID is the last row's ID plus one, or 1 for an empty table: if the
                        // last OS row has ID 7, the new row gets 8. Every table in this method
                        // uses the same scheme. It depends on rows staying in ascending ID order
                        // and on the last row being readable, which is why deletions are followed
                        // by AcceptChanges.
                        if (OS.Rows.Count == 0)
                        {
                            os_id = "1";
                        }
                        else
                        {
                            os_id = OS.Rows[OS.Rows.Count - 1].ItemArray[0].ToString();
                            os_id = (Convert.ToUInt32(os_id) + 1).ToString();
                        }
                        OS.Rows.Add(os_id, myClient.OS, myClient.OS_arc, myClient.OS_SP, DateTime.Now.ToString());
                    }

                    step = "1";
                    string client_id = FindClient(myClient.Hostname);
                    if (client_id == "")
                    {
                        if (Client.Rows.Count == 0)
                        {
                            client_id = "1";
                        }
                        else
                        {
                            client_id = Client.Rows[Client.Rows.Count - 1].ItemArray[0].ToString();
                            client_id = (Convert.ToUInt32(client_id) + 1).ToString();
                        }
                        // The values follow the DBClient column order. LastPingContact starts
                        // empty, while LastAgentContact and Date get the current time. A new
                        // client is put into group 1, the default group that LoadDefaultGroup
                        // creates.
                        Client.Rows.Add(client_id, myClient.Hostname, "", DateTime.Now.ToString(), os_id, myClient.Username, myClient.Description, DateTime.Now.ToString(), myClient.ServiceTag, myClient.ServiceExpessCode, myClient.CPUName, myClient.CPUTakt, myClient.HDD, myClient.HDDSize, myClient.RAMSize);
                        AddClientToGroup(client_id, "1");
                    }
                    else
                    {
                        // For a known client, the private overload refreshes the OS, user,
                        // hardware fields and both timestamps; the description and hostname
                        // columns keep their stored values.
                        UpdateClient(client_id, os_id, myClient.Username, myClient.ServiceTag, myClient.ServiceExpessCode, myClient.CPUName, myClient.CPUTakt, myClient.HDD, myClient.HDDSize, myClient.RAMSize);
                    }

                    step = "2";
                    // The report's NIC rows carry the IP in column 0 and the MAC in column 1. A
                    // NIC is matched by MAC within this client only, and known NICs are not
                    // updated. A changed IP on an existing MAC is therefore not stored, and NICs
                    // missing from the report stay in the table.
                    for (int i = 0; i < myClient.NICs.Rows.Count; i++)
                    {
                        string nic_id = FindNIC(myClient.NICs.Rows[i].ItemArray[1].ToString(), client_id);
                        if (nic_id == "")
                        {
                            if (NICs.Rows.Count == 0)
                            {
                                nic_id = "1";
                            }
                            else
                            {
                                nic_id = NICs.Rows[NICs.Rows.Count - 1].ItemArray[0].ToString();
                                nic_id = (Convert.ToUInt32(nic_id) + 1).ToString();
                            }
                            NICs.Rows.Add(nic_id, client_id, myClient.NICs.Rows[i].ItemArray[0].ToString(), myClient.NICs.Rows[i].ItemArray[1].ToString(), DateTime.Now.ToString());
                        }
                    }

                    step = "3";
                    // Report app rows are read as 0 DisplayName, 1 Publisher, 2 DisplayVersion and
                    // 3 UninstallString, the same layout GetClientByHostname builds. Each row is
                    // resolved to an application, then to a version of it, then to the link with
                    // this client, and whichever level is missing gets created.
                    for (int i = 0; i < myClient.Apps.Rows.Count; i++)
                    {
                        // With an empty publisher, FindApp matches on the name alone and returns
                        // the first application with that name, whatever its publisher. A new
                        // application row with an empty publisher is created only when no name
                        // matches.
                        string app_id = FindApp(myClient.Apps.Rows[i].ItemArray[0].ToString(), myClient.Apps.Rows[i].ItemArray[1].ToString());
                        if (app_id == "")
                        {
                            if (Applications.Rows.Count == 0)
                            {
                                app_id = "1";
                            }
                            else
                            {
                                app_id = Applications.Rows[Applications.Rows.Count - 1].ItemArray[0].ToString();
                                app_id = (Convert.ToUInt32(app_id) + 1).ToString();
                            }
                            Applications.Rows.Add(app_id, myClient.Apps.Rows[i].ItemArray[0].ToString(), myClient.Apps.Rows[i].ItemArray[1].ToString(), DateTime.Now.ToString());
                        }

                        step = "4";
                        string av_id = FindVersion(app_id, myClient.Apps.Rows[i].ItemArray[2].ToString());
                        if (av_id == "")
                        {
                            if (AppVersions.Rows.Count == 0)
                            {
                                av_id = "1";
                            }
                            else
                            {
                                av_id = AppVersions.Rows[AppVersions.Rows.Count - 1].ItemArray[0].ToString();
                                av_id = (Convert.ToUInt32(av_id) + 1).ToString();
                            }
                            AppVersions.Rows.Add(av_id, app_id, myClient.Apps.Rows[i].ItemArray[2].ToString(), DateTime.Now.ToString());
                        }

                        step = "5";
                        // The uninstall string is stored only when the client link is first
                        // created. A later report with a different string for the same version
                        // leaves the stored one in place.
                        string ca_id = FindCA(av_id, client_id);
                        if (ca_id == "")
                        {
                            step = "5a";
                            if (ClientApps.Rows.Count == 0)
                            {
                                ca_id = "1";
                            }
                            else
                            {
                                step = "5b";
                                ca_id = ClientApps.Rows[ClientApps.Rows.Count - 1].ItemArray[0].ToString();
                                ca_id = (Convert.ToUInt32(ca_id) + 1).ToString();
                            }
                            step = "5c";
                            ClientApps.Rows.Add(ca_id, client_id, av_id, myClient.Apps.Rows[i].ItemArray[3].ToString(), DateTime.Now.ToString());
                        }
                    }

                    // Group names are reloaded here because the Group rules checked during job
                    // generation in step 8 read myClient.Groups.
                    myClient.Groups = GetClientGroups(client_id);

                    step = "6";
                    // This runs after the report's apps were added, so it only drops links whose
                    // exact name, publisher and version no longer appear in the report. Example: a
                    // stored version 1.0 and a reported 1.1 keep the 1.1 link added above and
                    // remove the 1.0 link.
                    FindDeletetApps(client_id, myClient);

                    step = "7";
                    // Existing jobs are judged first against the client's current apps.
                    // GenerateInstallJobsbyClient then adds jobs for newly matching installations
                    // and sets a successful job back to failed when the client needs it again.
                    UpdateClientInstallationJob(myClient, client_id, doNOTcount);

                    step = "8";
                    GenerateInstallJobsbyClient(myClient);

                    step = "9";
                }
            }
            catch (Exception e)
            {
                // The step suffix tells which stage failed; the catch keeps every change made
                // before the exception.
                string GUID = "DB-0004-" + step;
                Log("Fehler: " + GUID + " Fehler beim Update Client: " + e.Message, 9);
            }
        }

        /// <summary>
        /// Merges one installation definition, or deletes it when its delete flag is set. Only row
        /// 0 of myInst.Installations is read, in the layout GetInstallationByID builds: 0 Skript, 1
        /// Domain, 2 User, 3 Pw, 4 Message, 5 MessageOption, 6 DisplayName, 7 Publisher, 8 Version,
        /// 9 I_ID, 10 Typ, 11 Parameter. Rule rows are read as 0 Typ, 1 Operator, 2 Value, 3 R_ID.
        /// The steps run as application and version, installation, rule links, then jobs for all
        /// clients.
        /// </summary>
        public void UpdateInstallation(Installation myInst)
        {
            try
            {
                if (myInst.delete)
                {
                    DeleteInstallation(myInst);
                }
                else
                {
                    //Anwendung überprüfen
                    string App_ID = FindApp(myInst.Installations.Rows[0].ItemArray[6].ToString(), myInst.Installations.Rows[0].ItemArray[7].ToString());
                    // Because the application is created here, an installation can name software
                    // that no client has reported yet.
                    if (App_ID == "")
                    {
                        if (Applications.Rows.Count == 0)
                        {
                            App_ID = "1";
                        }
                        else
                        {
                            App_ID = Applications.Rows[Applications.Rows.Count - 1].ItemArray[0].ToString();
                            App_ID = (Convert.ToUInt32(App_ID) + 1).ToString();
                        }
                        Applications.Rows.Add(App_ID, myInst.Installations.Rows[0].ItemArray[6].ToString(), myInst.Installations.Rows[0].ItemArray[7].ToString(), DateTime.Now.ToString());
                    }

                    //Version überprüfen
                    string Version = myInst.Installations.Rows[0].ItemArray[8].ToString();
                    // The version is taken as given, so an empty version reuses or creates an
                    // AppVersions row whose DisplayVersion is empty.
                    string AV_ID = FindVersion(App_ID, Version);
                    if (AV_ID == "")
                    {
                        if (AppVersions.Rows.Count == 0)
                        {
                            AV_ID = "1";
                        }
                        else
                        {
                            AV_ID = AppVersions.Rows[AppVersions.Rows.Count - 1].ItemArray[0].ToString();
                            AV_ID = (Convert.ToUInt32(AV_ID) + 1).ToString();
                        }
                        AppVersions.Rows.Add(AV_ID, App_ID, Version, DateTime.Now.ToString());
                    }

                    //Installation überprüfen
                    string I_ID = CheckInstID(myInst.Installations.Rows[0].ItemArray[9].ToString());
                    // An empty or unknown I_ID in row 0 makes the installation new; a known one is
                    // overwritten in place by UpdateInst.
                    if (I_ID == "")
                    {
                        if (Installations.Rows.Count == 0)
                        {
                            I_ID = "1";
                        }
                        else
                        {
                            I_ID = Installations.Rows[Installations.Rows.Count - 1].ItemArray[0].ToString();
                            I_ID = (Convert.ToUInt32(I_ID) + 1).ToString();
                        }

                        // The assigned ID is written back into the caller's row because
                        // GenerateInstallJobsbyInstallation reads column 9 of that row, and the
                        // caller can also learn the new ID from it.
                        myInst.Installations.Rows[0][9] = I_ID;

                        // The arguments are reordered into the DBInstallations column order: I_ID,
                        // AV_ID, Typ from column 10, Skript from 0, Parameter from 11, User from
                        // 2, Pw from 3, Domain from 1, Message from 4, MessageOption from 5, then
                        // the date.
                        Installations.Rows.Add(I_ID, AV_ID, myInst.Installations.Rows[0].ItemArray[10].ToString(), myInst.Installations.Rows[0].ItemArray[0].ToString(), myInst.Installations.Rows[0].ItemArray[11].ToString(), myInst.Installations.Rows[0].ItemArray[2].ToString(), myInst.Installations.Rows[0].ItemArray[3].ToString(), myInst.Installations.Rows[0].ItemArray[1].ToString(), myInst.Installations.Rows[0].ItemArray[4].ToString(), myInst.Installations.Rows[0].ItemArray[5].ToString(), DateTime.Now.ToString());
                    }
                    else
                    {
                        UpdateInst(I_ID, AV_ID, myInst.Installations.Rows[0].ItemArray[10].ToString(), myInst.Installations.Rows[0].ItemArray[0].ToString(), myInst.Installations.Rows[0].ItemArray[11].ToString(), myInst.Installations.Rows[0].ItemArray[2].ToString(), myInst.Installations.Rows[0].ItemArray[3].ToString(), myInst.Installations.Rows[0].ItemArray[1].ToString(), myInst.Installations.Rows[0].ItemArray[4].ToString(), myInst.Installations.Rows[0].ItemArray[5].ToString());
                    }

                    //Regeln überprüfen
                    string tempApp = "";
                    for (int i = 0; i < myInst.Rules.Rows.Count; i++)
                    {
                        // A rule keeps its R_ID when the caller supplies one. Otherwise a stored
                        // rule with the same Typ, Operator and Value is reused. Only when neither
                        // gives an ID is a new Rules row added, with its ID written back into
                        // column 3.
                        string R_ID = myInst.Rules.Rows[i].ItemArray[3].ToString();
                        if (R_ID == "")
                        {
                            R_ID = FindRuleID(myInst.Rules.Rows[i].ItemArray[0].ToString(), myInst.Rules.Rows[i].ItemArray[1].ToString(), myInst.Rules.Rows[i].ItemArray[2].ToString());
                        }

                        if (R_ID == "")
                        {
                            if (Rules.Rows.Count == 0)
                            {
                                R_ID = "1";
                            }
                            else
                            {
                                R_ID = Rules.Rows[Rules.Rows.Count - 1].ItemArray[0].ToString();
                                R_ID = (Convert.ToUInt32(R_ID) + 1).ToString();
                            }
                            myInst.Rules.Rows[i][3] = R_ID;

                            // AppVersion rules store this installation's App_ID so that
                            // GetAllRules can list them per application; other rule types leave
                            // App_ID empty. A reused AppVersion rule keeps the App_ID it was
                            // created with.
                            if (myInst.Rules.Rows[i].ItemArray[0].ToString() == "AppVersion")
                            {
                                tempApp = App_ID;
                            }
                            else
                            {
                                tempApp = "";
                            }
                            Rules.Rows.Add(R_ID, myInst.Rules.Rows[i].ItemArray[0].ToString(), myInst.Rules.Rows[i].ItemArray[1].ToString(), myInst.Rules.Rows[i].ItemArray[2].ToString(), tempApp, DateTime.Now.ToString());
                        }

                        // The link is added only when missing, so saving the same installation
                        // again does not duplicate it. Links for rules dropped from myInst.Rules
                        // are not removed here.
                        string IR_ID = FindIR(I_ID, R_ID);
                        if (IR_ID == "")
                        {
                            if (InstallationRules.Rows.Count == 0)
                            {
                                IR_ID = "1";
                            }
                            else
                            {
                                IR_ID = InstallationRules.Rows[InstallationRules.Rows.Count - 1].ItemArray[0].ToString();
                                IR_ID = (Convert.ToUInt32(IR_ID) + 1).ToString();
                            }
                            InstallationRules.Rows.Add(IR_ID, I_ID, R_ID, DateTime.Now.ToString());
                        }
                    }

                    //Installation Jobs generieren
                    GenerateInstallJobsbyInstallation(myInst);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the merge, and the rows changed before it stay as they are.
                string GUID = "DB-0005";
                Log("Fehler: " + GUID + " Fehler beim Update Installation: " + e.Message, 9);
            }
        }

        /// <summary>
        /// Returns the argument unchanged when an Installations row with that I_ID exists, and an
        /// empty string otherwise; the caller treats the empty string as a request for a new ID.
        /// </summary>
        private string CheckInstID(string Inst_ID)
        {
            DataRow[] foundRows = Installations.Select("I_ID='" + FilterLiteral(Inst_ID) + "'");
            if (foundRows.Count() > 0)
            {
                return Inst_ID;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Creates or updates a group by name, then makes MemberHostnames its exact member list.
        /// Listed hosts are moved into the group, and former members that are not listed are moved
        /// to group 1. A delete flag routes to DeleteGroup instead.
        /// </summary>
        public void UpdateGroup(Group myGroup)
        {
            if (myGroup.delete)
            {
                DeleteGroup(myGroup.GroupName);
            }
            else
            {
                string Group_ID = FindGroupID(myGroup.GroupName);
                if (Group_ID == "")
                {
                    // A new group ID reads the last Groups row without an empty check, so this
                    // expects at least one group to exist. LoadDefaultGroup supplies that group
                    // when Groups.xml is missing.
                    Group_ID = Groups.Rows[Groups.Rows.Count - 1].ItemArray[0].ToString();
                    Group_ID = (Convert.ToUInt32(Group_ID) + 1).ToString();
                    Groups.Rows.Add(Group_ID, myGroup.GroupName, myGroup.GroupDescription, DateTime.Now.ToString());
                }
                else
                {
                    UpdateGroup(Group_ID, myGroup.GroupDescription);
                }


                //ClientGroups
                foreach(string h in myGroup.MemberHostnames)
                {
                    // FindCG returns the client's first membership row, and that row is moved to
                    // this group instead of a second row being added. Clients maintained through
                    // this method therefore hold one membership, and a client with none gets a new
                    // row.
                    string Client_ID = FindClient(h);
                    string CG_ID = FindCG(Client_ID);
                    if (CG_ID == "")
                    {
                        CG_ID = ClientGroups.Rows[ClientGroups.Rows.Count - 1].ItemArray[0].ToString();
                        CG_ID = (Convert.ToUInt32(CG_ID) + 1).ToString();
                        ClientGroups.Rows.Add(CG_ID, Group_ID, Client_ID);
                    }
                    else
                    {
                        DataRow[] foundRows = ClientGroups.Select("CG_ID='" + CG_ID + "'");
                        if (foundRows.Count() > 0)
                        {
                            DataRow tmp = foundRows[0];
                            tmp[1] = Group_ID;
                        }

                    }
                }

                // Example: the group held hosts A and B, and MemberHostnames now lists only A. B's
                // membership row is set to group 1, the default group, rather than deleted.
                DataRow[] CGRows = ClientGroups.Select("Group_ID='" + Group_ID + "'");
                for (int g = 0; g < CGRows.Count(); g++)
                {
                    string Client_ID = CGRows[g].ItemArray[2].ToString();
                    //HostnameSuche
                    string Hostname = FindHostname(Client_ID);
                    //in Gruppe suchen
                    int exists = myGroup.MemberHostnames.IndexOf(Hostname);
                    if(exists == -1)
                    {
                        //Gruppe auf 1 setzen
                        CGRows[g][1] = "1";
                    }
                }
            }
        }

        /// <summary>
        /// Walks every client, rebuilds each one from the tables with GetClientByHostname, and adds
        /// a job with Status 0 where the installation applies. It applies when the application's
        /// presence matches the job type and every rule passes. Existing jobs are left untouched
        /// here; GenerateInstallJobsbyClient and UpdateClientInstallationJob change their statuses.
        /// </summary>
        public void GenerateInstallJobsbyInstallation(Installation myInst)
        {
            Client myClient = new Client();
            string Client_ID, IJ_ID;
            string I_ID = myInst.Installations.Rows[0].ItemArray[9].ToString();
            bool appinstalled = false;
            bool uninstall = false;
            for (int i = 0; i < Client.Rows.Count; i++)
            {
                myClient = GetClientByHostname(Client.Rows[i].ItemArray[1].ToString());
                Client_ID = FindClient(myClient.Hostname);
                // Presence is tested by name, publisher and version against the rebuilt client; an
                // empty installation version matches any installed version.
                appinstalled = FindClientApp(myInst.Installations.Rows[0].ItemArray[6].ToString(), myInst.Installations.Rows[0].ItemArray[7].ToString(), myInst.Installations.Rows[0].ItemArray[8].ToString(), myClient);
                if (myInst.Installations.Rows[0].ItemArray[10].ToString() == "Deinstallation")
                {
                    uninstall = true;
                }
                else
                {
                    uninstall = false;
                }

                // A job is needed when presence equals the uninstall flag. With Typ Deinstallation
                // and the app present, true equals true, so the app should be removed. With any
                // other Typ and the app absent, false equals false, so it should be installed.
                // Present with an install job, or absent with an uninstall job, needs nothing.
                if (appinstalled == uninstall)
                {
                    if (CheckRules(myClient, myInst.Rules))
                    {
                        IJ_ID = FindIJ(Client_ID, I_ID);
                        if (IJ_ID == "")
                        {
                            if (InstallationJobs.Rows.Count == 0)
                            {
                                IJ_ID = "1";
                            }
                            else
                            {
                                IJ_ID = InstallationJobs.Rows[InstallationJobs.Rows.Count - 1].ItemArray[0].ToString();
                                IJ_ID = (Convert.ToUInt32(IJ_ID) + 1).ToString();
                            }

                            // Job rows follow DBInstallationJobs: ID, client, installation, Status
                            // 0, StatusCount 0, CreationDate now, SetupDate empty until the job is
                            // fetched, and Date now.
                            InstallationJobs.Rows.Add(IJ_ID, Client_ID, I_ID, "0", "0", DateTime.Now.ToString(), "", DateTime.Now.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-client counterpart of GenerateInstallJobsbyInstallation. It walks every
        /// installation, rebuilding each with GetInstallationByID, and applies the same presence
        /// and rule test to the supplied client object instead of a copy rebuilt from the tables.
        /// </summary>
        public void GenerateInstallJobsbyClient(Client myClient)
        {
            Installation tmpInst;
            string IJ_ID;
            string Client_ID = FindClient(myClient.Hostname);
            //Auf änderungen prüfen
            string I_ID;
            bool appinstalled = false;
            bool uninstall = false;
            for (int i = 0; i < Installations.Rows.Count; i++)
            {
                tmpInst = GetInstallationByID(Installations.Rows[i].ItemArray[0].ToString());
                I_ID = Installations.Rows[i].ItemArray[0].ToString();
                appinstalled = FindClientApp(tmpInst.Installations.Rows[0].ItemArray[6].ToString(), tmpInst.Installations.Rows[0].ItemArray[7].ToString(), tmpInst.Installations.Rows[0].ItemArray[8].ToString(), myClient);
                if (tmpInst.Installations.Rows[0].ItemArray[10].ToString() == "Deinstallation")
                {
                    uninstall = true;
                }
                else
                {
                    uninstall = false;
                }

                if (appinstalled == uninstall)
                {
                    if (CheckRules(myClient, tmpInst.Rules))
                    {
                        //Check exist before write
                        IJ_ID = FindIJ(Client_ID, I_ID);
                        if (IJ_ID == "")
                        {
                            if (InstallationJobs.Rows.Count == 0)
                            {
                                IJ_ID = "1";
                            }
                            else
                            {
                                IJ_ID = InstallationJobs.Rows[InstallationJobs.Rows.Count - 1].ItemArray[0].ToString();
                                IJ_ID = (Convert.ToUInt32(IJ_ID) + 1).ToString();
                            }

                            InstallationJobs.Rows.Add(IJ_ID, Client_ID, I_ID, "0", "0", DateTime.Now.ToString(), "", DateTime.Now.ToString());
                        }
                        else
                        {
                            DataRow[] foundRows = InstallationJobs.Select("IJ_ID='" + IJ_ID + "'");
                            if (foundRows.Count() > 0)
                            {
                                DataRow tmp = foundRows[0];
                                // A job already marked successful (2) that is needed again means
                                // the client's state went back, for instance a deployed app was
                                // removed, so the job is set to failed (9). Jobs in other states
                                // are not changed here.
                                if (tmp[3].ToString() == "2")
                                {
                                    tmp[3] = "9";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restates the open jobs of this client after a new report. GetInstallationJobsByClient is
        /// called with UpdateStatus false, so this fetch does not count as a delivery. It returns
        /// the jobs not yet at Status 2, and column 10 of each row is the installation Typ, which
        /// is read here as msgOption.
        /// </summary>
        public void UpdateClientInstallationJob(Client myClient, string Client_ID, bool doNOTcount = false)
        {
            string Name, Publisher, Version, App_ID, AV_ID, CA_ID, I_ID, msgOption;
            //Finde Installation Jobs für client
            Installation tempInst = GetInstallationJobsByClient(myClient, false);

            //Finde alle installierte Anwendungen
            for (int i = 0; i < tempInst.Installations.Rows.Count; i++)
            {
                Name = tempInst.Installations.Rows[i].ItemArray[6].ToString();
                Publisher = tempInst.Installations.Rows[i].ItemArray[7].ToString();
                Version = tempInst.Installations.Rows[i].ItemArray[8].ToString();
                I_ID = tempInst.Installations.Rows[i].ItemArray[9].ToString();
                msgOption = tempInst.Installations.Rows[i].ItemArray[10].ToString();
                // CA_ID is the client's link to the exact version named by the job, so a different
                // installed version counts as not found.
                App_ID = FindApp(Name, Publisher);
                AV_ID = FindVersion(App_ID, Version);
                //versuche in client - Version
                CA_ID = FindCA(AV_ID, Client_ID);
                string IJ_ID = FindIJ(Client_ID, I_ID);
                DataRow[] foundRows = InstallationJobs.Select("IJ_ID='" + IJ_ID + "'");
                if (foundRows.Count() > 0)
                {
                    DataRow tmp = foundRows[0];
                    // Jobs still at Status 0 are skipped because they have not been handed out
                    // yet.
                    if (tmp[3].ToString() != "0")
                    {
                        // The outcome by case: an install job whose version is found gives 2, and
                        // one not found gives 9. An uninstall job whose version is found gives 9,
                        // and one not found gives 2. With doNOTcount set, the two cases that give
                        // 9 leave the status as it was, so only a success is recorded.
                        if (CA_ID != "")
                        {
                            if (msgOption != "Deinstallation")
                            {
                                tmp[3] = "2";
                            }
                            else
                            {
                                if (doNOTcount == false)//wenn der DoNotCount flag gesetzt ist - keine änderung am Status
                                {
                                    tmp[3] = "9";
                                }
                            }
                        }
                        else
                        {
                            if (msgOption != "Deinstallation")
                            {
                                if (doNOTcount == false)//wenn der DoNotCount flag gesetzt ist - keine änderung am Status
                                {
                                    //noch nicht gefunden
                                    tmp[3] = "9";
                                }
                            }
                            else
                            {
                                tmp[3] = "2";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the client and everything keyed by its Client_ID: app links, together with
        /// versions and applications no other row needs, memberships, NICs and jobs. A hostname
        /// that is not in the table does nothing.
        /// </summary>
        private void DeleteClient(Client myClient, bool saveDB = true)
        {
            string Client_ID = FindClient(myClient.Hostname);
            if (Client_ID != "")
            {
                //löscht ClientApps + AppVerions falls nicht mehr benötigt --> Applications falls nicht mehr benötigt
                DataRow[] foundRows;
                string AV_ID;
                foundRows = ClientApps.Select("Client_ID='" + Client_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    AV_ID = foundRows[i].ItemArray[2].ToString();
                    // The link is deleted before DeleteAV runs because Select skips rows marked
                    // deleted. DeleteAV then sees this client's link as gone when it checks
                    // whether the version is still in use.
                    foundRows[i].Delete();
                    DeleteAV(AV_ID);
                }

                //löscht alle ClientGroups
                foundRows = ClientGroups.Select("Client_ID='" + Client_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    foundRows[i].Delete();
                }

                //löscht NICs
                foundRows = NICs.Select("Client_ID='" + Client_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    foundRows[i].Delete();
                }

                //löscht InsatllationJobs
                foundRows = InstallationJobs.Select("Client_ID='" + Client_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    foundRows[i].Delete();
                }

                //löscht Client
                foundRows = Client.Select("Client_ID='" + Client_ID + "'");
                if (foundRows.Count() > 0)
                {
                    foundRows[0].Delete();
                }

                //gelöschte Zeilen entfernen: die nächste ID wird aus der letzten Zeile gelesen
                ds.AcceptChanges();
            }
        }

        /// <summary>
        /// Removes the installation's jobs, its rule links and its row, then commits. Rules rows,
        /// the version and the application are kept. A row 0 with an empty ID, or no row at all,
        /// does nothing.
        /// </summary>
        private void DeleteInstallation(Installation myInst)
        {
            if (myInst.Installations.Rows.Count > 0)
            {
                string Inst_ID = myInst.Installations.Rows[0].ItemArray[9].ToString();
                if (Inst_ID != "")
                {
                    DataRow[] foundRows;
                    foundRows = InstallationJobs.Select("I_ID='" + FilterLiteral(Inst_ID) + "'");
                    for (int i = 0; i < foundRows.Count(); i++)
                    {
                        foundRows[i].Delete();
                    }

                    foundRows = InstallationRules.Select("I_ID='" + FilterLiteral(Inst_ID) + "'");
                    for (int i = 0; i < foundRows.Count(); i++)
                    {
                        foundRows[i].Delete();
                    }

                    foundRows = Installations.Select("I_ID='" + FilterLiteral(Inst_ID) + "'");
                    if (foundRows.Count() > 0)
                    {
                        foundRows[0].Delete();
                    }
                    ds.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Group 1 cannot be deleted through this path, and an unknown name does nothing. Members
        /// are moved to group 1 before the group row goes, so no membership is left pointing at a
        /// missing group.
        /// </summary>
        private void DeleteGroup(string GroupName)
        {
            string Group_ID = FindGroupID(GroupName);

            if (Group_ID != "" && Group_ID != "1")
            {
                DataRow[] foundRows;
                foundRows = ClientGroups.Select("Group_ID='" + Group_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    foundRows[i][1] = "1";
                }

                foundRows = Groups.Select("Group_ID='" + Group_ID + "'");
                if (foundRows.Count() > 0)
                {
                    foundRows[0].Delete();
                }
                ds.AcceptChanges();
            }
        }

        /// <summary>
        /// Deletes an AppVersions row only when no ClientApps row and no Installations row still
        /// refers to it, and then deletes the application when that was its last version. Example:
        /// app 4 has versions 10 and 11; removing the last use of 10 deletes version 10, while app
        /// 4 stays because 11 remains. Nothing is committed here; both callers run AcceptChanges.
        /// </summary>
        private void DeleteAV(string AV_ID)
        {
            DataRow[] foundRows;
            //löscht ClientApps + AppVerions falls nicht mehr benötigt --> Applications falls nicht mehr benötigt
            foundRows = ClientApps.Select("AV_ID='" + AV_ID + "'");
            if (foundRows.Count() == 0)
            {
                foundRows = Installations.Select("AV_ID='" + AV_ID + "'");
                if (foundRows.Count() == 0)
                {
                    foundRows = AppVersions.Select("AV_ID='" + AV_ID + "'");
                    if (foundRows.Count() > 0)
                    {
                        string App_ID = foundRows[0].ItemArray[1].ToString();
                        foundRows = AppVersions.Select("AV_ID='" + AV_ID + "'");
                        if (foundRows.Count() > 0)
                        {
                            foundRows[0].Delete();
                        }

                        // Select ignores the row deleted just above, so a count of zero means the
                        // application has no versions left.
                        foundRows = AppVersions.Select("App_ID='" + App_ID + "'");
                        if (foundRows.Count() == 0)
                        {
                            //lösche aus Application
                            foundRows = Applications.Select("App_ID='" + App_ID + "'");
                            if (foundRows.Count() > 0)
                            {
                                foundRows[0].Delete();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every rule must pass. The loop stops at the first failing rule, and an empty rule table
        /// passes. Rule order matters for AppVersion rules, which use the application remembered in
        /// RuleApp by the last Application rule that found its app.
        /// </summary>
        private bool CheckRules(Client myClient, DataTable Rules)
        {
            bool result = true;
            for (int i = 0; i < Rules.Rows.Count; i++)
            {
                string Typ = Rules.Rows[i].ItemArray[0].ToString();
                string Operator = Rules.Rows[i].ItemArray[1].ToString();
                string Value = Rules.Rows[i].ItemArray[2].ToString();

                result = CheckRule(myClient, Typ, Operator, Value);

                if (result == false)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Evaluates one rule against a client. For each type, contains means any entry of the
        /// comma-separated Value equals the client's value, wildcard is a case-sensitive substring
        /// test, and = and &lt;&gt; compare exactly. Entries are not trimmed, so in 'A, B' the
        /// second entry is ' B' with a leading space. An unknown type, an unknown operator or a
        /// failed test returns false.
        /// </summary>
        private bool CheckRule(Client myClient, string Typ, string Operator, string Value)
        {
            Version check = new Version();

            if (Typ == "OS")
            {
                if (Operator == "contains")
                {
                    foreach (string os in Value.Split(','))
                    {
                        if (myClient.OS == os)
                        {
                            return true;
                        }
                    }
                }

                if (Operator == "wildcard")
                {
                    if (myClient.OS.Contains(Value))
                    {
                        return true;
                    }
                }

                if (Operator == "=")
                {
                    if (myClient.OS == Value)
                    {
                        return true;
                    }
                }
                else if (Operator == "<>")
                {
                    if (myClient.OS != Value)
                    {
                        return true;
                    }
                }
            }

            // Group rules test the names in myClient.Groups, which UpdateClient and
            // GetClientByHostname fill from ClientGroups. A client object without loaded groups
            // fails = and contains, and passes <>.
            if (Typ == "Group")
            {
                if (Operator == "contains")
                {
                    foreach (string group in Value.Split(','))
                    {
                        if (myClient.Groups.IndexOf(group) >= 0)
                        {
                            return true;
                        }
                    }
                }

                if (Operator == "wildcard")
                {
                    if (findinArrayList(myClient.Groups, Value))
                    {
                        return true;
                    }
                }

                int i = myClient.Groups.IndexOf(Value);
                if (Operator == "=")
                {
                    if (i >= 0)
                    {
                        return true;
                    }
                }
                else if (Operator == "<>")
                {
                    if (i == -1)
                    {
                        return true;
                    }
                }
            }

            // Application rules look only at DisplayName in the client's Apps rows; publisher and
            // version are ignored.
            if (Typ == "Application")
            {
                if (Operator == "contains")
                {
                    foreach (string app in Value.Split(','))
                    {
                        if (CheckRuleFindApp(app, myClient))
                        {
                            return true;
                        }
                    }
                }

                if (Operator == "wildcard")
                {
                    if (CheckRuleFindApp(Value, myClient, true))
                    {
                        return true;
                    }
                } 
                
                // Whenever Value names an application the client has, RuleApp is set to it
                // regardless of operator, and later AppVersion rules read the version of that
                // application. Example: the rules Application = Tool and then AppVersion = 2.0
                // pass for a client with Tool 2.0.
                bool exist = CheckRuleFindApp(Value, myClient);
                if (exist)
                {
                    RuleApp = Value;
                }
                if (Operator == "=")
                {
                    if (exist)
                    {
                        return true;
                    }
                }
                else if (Operator == "<>")
                {
                    if (!exist)
                    {
                        return true;
                    }
                }
            }

            if (Typ == "AppVersion")
            {
                if (Operator == "contains")
                {
                    foreach (string appversion in Value.Split(','))
                    {
                        if (CheckRuleGetAppVersion(RuleApp, myClient) == appversion)
                        {
                            return true;
                        }
                    }
                }

                // Returns the DisplayVersion of the first app row named RuleApp, or an empty
                // string when the client lacks that app; for a missing app, = therefore fails and
                // <> passes.
                string tempversion = CheckRuleGetAppVersion(RuleApp, myClient);
                if (Operator == "=")
                {
                    if (tempversion == Value)
                    {
                        return true;
                    }
                }
                else if (Operator == "<>")
                {
                    if (tempversion != Value)
                    {
                        return true;
                    }
                }
                else if (Operator == ">")
                {
                    // The > branch passes the rule value first and the client version second to
                    // Version.Compare, and the < branch swaps them; the meaning of the result
                    // comes from that class.
                    if (check.Compare(Value, tempversion))
                    {
                        return true;
                    }
                }
                else if (Operator == "<")
                {
                    if (check.Compare(tempversion, Value))
                    {
                        return true;
                    }
                }
                else if (Operator == "wildcard")
                {
                    if (tempversion.Contains(Value))
                    {
                        return true;
                    }
                }
            }

            // Reached by any type or operator not handled above, so a misspelled rule blocks the
            // job.
            return false;
        }

        /// <summary>
        /// Shared between CheckRule calls on this instance and written only when an Application
        /// rule finds its app. It therefore carries over to the next rule, and to the next client,
        /// until it is overwritten.
        /// </summary>
        string RuleApp = "";

        /// <summary>
        /// Matches the name against column 0 of each report row. With wildcard set, the test is a
        /// case-sensitive substring check, so Tool matches Tool Suite but not tool.
        /// </summary>
        private bool CheckRuleFindApp(string App, Client myClient, bool wildcard = false)
        {
            string tempApp = "";
            for (int x = 0; x < myClient.Apps.Rows.Count; x++)
            {
                tempApp = myClient.Apps.Rows[x].ItemArray[0].ToString();
                if (wildcard == false)
                {
                    if (tempApp == App)
                    {
                        return true;
                    }
                }
                else
                {
                    if (tempApp.Contains(App))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// When several versions of the name are installed, the version of the first row is
        /// returned.
        /// </summary>
        private string CheckRuleGetAppVersion(string App, Client myClient)
        {
            for (int x = 0; x < myClient.Apps.Rows.Count; x++)
            {
                if (myClient.Apps.Rows[x].ItemArray[0].ToString() == App)
                {
                    return myClient.Apps.Rows[x].ItemArray[2].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Appends a membership row without checking for an existing one; the ID is the last CG_ID
        /// plus one, or 1 for an empty table.
        /// </summary>
        public void AddClientToGroup(string Client_ID, string Group_ID)
        {
            string CG_ID;
            if (ClientGroups.Rows.Count == 0)
            {
                CG_ID = "1";
            }
            else
            {
                CG_ID = ClientGroups.Rows[ClientGroups.Rows.Count - 1].ItemArray[0].ToString();
                CG_ID = (Convert.ToUInt32(CG_ID) + 1).ToString();
            }
            ClientGroups.Rows.Add(CG_ID, Group_ID, Client_ID, DateTime.Now.ToString());
        }

        /// <summary>
        /// Writes each table to its own XML file under path and returns true only if no write
        /// threw. An exception stops at that table, so files written before it already hold the new
        /// state while later files keep the old one. Names that failed to load are skipped by
        /// DataTableToXML and still count as success.
        /// </summary>
        public bool SaveDB()
        {
            try
            {
                DataTableToXML(System, path + "\\System.xml");
                DataTableToXML(Logs, path + "\\Logs.xml");

                DataTableToXML(Client, path + "\\Client.xml");
                DataTableToXML(OS, path + "\\OS.xml");
                DataTableToXML(NICs, path + "\\NICs.xml");
                DataTableToXML(Groups, path + "\\Groups.xml");
                DataTableToXML(ClientGroups, path + "\\ClientGroups.xml");

                DataTableToXML(Applications, path + "\\Applications.xml");
                DataTableToXML(AppVersions, path + "\\AppVersions.xml");
                DataTableToXML(ClientApps, path + "\\ClientApps.xml");

                DataTableToXML(Installations, path + "\\Installations.xml");
                DataTableToXML(Rules, path + "\\Rules.xml");
                DataTableToXML(InstallationRules, path + "\\InstallationRules.xml");

                DataTableToXML(InstallationJobs, path + "\\InstallationJobs.xml");
                return true;
            }
            catch(Exception e)
            {
                string GUID = "DB-0002";
                Log("Fehler: " + GUID + " Fehler beim Speichern der Datenbank: " + e.Message, 9);
            }
            return false;
        }

        /// <summary>
        /// Writes only System and Logs and leaves the inventory files untouched; the same
        /// DataTableToXML skip applies.
        /// </summary>
        public bool SaveClientDB()
        {
            try
            {
                DataTableToXML(System, path + "\\System.xml");
                DataTableToXML(Logs, path + "\\Logs.xml");
                return true;
            }
            catch(Exception e)
            {
                string GUID = "DB-0003";
                Log("Fehler: " + GUID + " Fehler beim Speichern der Datenbank: " + e.Message, 9);
            }
            return false;
        }

        /// <summary>
        /// Reads each table file that exists into its table, then hands the instance to
        /// DBUpdate.UpdateDB. A missing file leaves its table empty, except that System gets
        /// defaults and Groups gets the default group. A file that cannot be read is logged by
        /// XMLtoDataTable and added to unreadFiles, and loading goes on with the next file.
        /// </summary>
        public void LoadDB()
        {
            DBUpdate dbu = new DBUpdate();

            try
            {
                string FileName;

                FileName = path + "\\System.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(System, FileName);
                }
                else
                {
                    LoadDefaultConfig();
                }

                // Covers a System.xml that exists but gave no rows, for example an empty or
                // unreadable file. When the file was missing, defaults were already added above
                // and this test no longer fires.
                if (System.Rows.Count == 0)
                {
                    LoadDefaultConfig();
                }

                FileName = path + "\\Logs.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(Logs, FileName);
                }

                FileName = path + "\\Client.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(Client, FileName);
                }

                FileName = path + "\\OS.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(OS, FileName);
                }

                FileName = path + "\\NICs.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(NICs, FileName);
                }

                FileName = path + "\\Applications.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(Applications, FileName);
                }

                FileName = path + "\\AppVersions.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(AppVersions, FileName);
                }

                FileName = path + "\\ClientApps.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(ClientApps, FileName);
                }

                FileName = path + "\\Groups.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(Groups, FileName);
                }
                else
                {
                    // The default group is added only when the file is missing; a Groups.xml that
                    // exists but cannot be read leaves Groups empty.
                    LoadDefaultGroup();
                }

                FileName = path + "\\ClientGroups.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(ClientGroups, FileName);
                }

                FileName = path + "\\Installations.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(Installations, FileName);
                }

                FileName = path + "\\Rules.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(Rules, FileName);
                }

                FileName = path + "\\InstallationRules.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(InstallationRules, FileName);
                }

                FileName = path + "\\InstallationJobs.xml";
                if (File.Exists(FileName))
                {
                    XMLtoDataTable(InstallationJobs, FileName);
                }

                dbu.UpdateDB(this);
            }
            catch(Exception e)
            {
                string GUID = "DB-0003";
                Log("Fehler: " + GUID + " Fehler beim Laden der Datenbank: " + e.Message, 9);
            }
        }

        /// <summary>
        /// Fills the twelve inventory and deployment tables from another machine's DB directory
        /// over a UNC share instead of the local files; System and Logs are not read. Unless force
        /// is set, a Script object is asked about the share's Client.xml, and a negative answer
        /// returns false. The first table that fails to read ends the method with false, and the
        /// tables read before it stay filled.
        /// </summary>
        public bool AlternateLoadDB(string IP, string ServerDBPath, bool force = false)
        {
            string FileName;
            Script scr = new Script();

            string path;
            if (ServerDBPath == "")
            {
                path = "\\\\" + IP + "\\c$\\ProgramData\\BelbeTec\\BelbeTec Server\\DB";
            }
            else
            {
                // A local path on the server becomes an administrative share by turning the drive
                // colon into a dollar sign: ServerDBPath D:\Data\DB on host srv gives
                // \\srv\D$\Data\DB. An empty ServerDBPath uses a fixed default location on drive
                // C.
                path = "\\\\" + IP + "\\" + ServerDBPath.Replace(":", "$");
            }

            scr.setScript(path + "\\Client.xml");
            bool UseServerDB = false;

            if (force)
            {
                UseServerDB = true;
            }
            else
            {
                UseServerDB = scr.Exists();
            }

            try
            {
                if (UseServerDB)
                {
                    FileName = path + "\\Client.xml";
                    if (!XMLtoDataTable(Client, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\OS.xml";
                    if (!XMLtoDataTable(OS, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\NICs.xml";
                    if (!XMLtoDataTable(NICs, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\Applications.xml";
                    if (!XMLtoDataTable(Applications, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\AppVersions.xml";
                    if (!XMLtoDataTable(AppVersions, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\ClientApps.xml";
                    if (!XMLtoDataTable(ClientApps, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\Groups.xml";
                    if (!XMLtoDataTable(Groups, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\ClientGroups.xml";
                    if (!XMLtoDataTable(ClientGroups, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\Installations.xml";
                    if (!XMLtoDataTable(Installations, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\Rules.xml";
                    if (!XMLtoDataTable(Rules, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\InstallationRules.xml";
                    if (!XMLtoDataTable(InstallationRules, FileName))
                    {
                        return false;
                    }

                    FileName = path + "\\InstallationJobs.xml";
                    if (!XMLtoDataTable(InstallationJobs, FileName))
                    {
                        return false;
                    }

                    // Reached only after all twelve reads succeeded.
                    alternateLoad = true;
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                string GUID = "DB-0009";
                Log("Fehler: " + GUID + " Fehler beim Alternativen Laden der Datenbank: " + e.Message, 9);
                return false;
            }
        }

        /// <summary>
        /// Empties the rows of the twelve tables in ds while keeping their columns. System and Logs
        /// keep their rows, and no file is changed.
        /// </summary>
        public void ClearDB()
        {
            Client.Clear();
            OS.Clear();
            NICs.Clear();
            Groups.Clear();
            ClientGroups.Clear();

            Applications.Clear();
            AppVersions.Clear();
            ClientApps.Clear();

            Installations.Clear();
            Rules.Clear();
            InstallationRules.Clear();

            InstallationJobs.Clear();
        }

        /// <summary>
        /// Deletes the files of the same twelve tables from path, keeping System.xml, Logs.xml and
        /// the in-memory rows. A failing delete ends the method silently, so the files after it
        /// stay.
        /// </summary>
        public void DropClientDB()
        {
            try
            {
                string FileName;

                FileName = path + "\\Client.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\OS.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\NICs.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\Applications.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\AppVersions.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\ClientApps.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\Groups.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\ClientGroups.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\Installations.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\Rules.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\InstallationRules.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }

                FileName = path + "\\InstallationJobs.xml";
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates group 1, which new clients join and which members fall back to when their group
        /// is deleted or they are dropped from its member list. Its Date cell stays empty.
        /// </summary>
        private void LoadDefaultGroup()
        {
            DataRow row = Groups.NewRow();
            row[0] = "1";
            row[1] = "Nicht zugeordnet";
            row[2] = "Default Grupppe";
            Groups.Rows.Add(row);
        }

        /// <summary>
        /// Stores the encrypted default password through SetSYSValue, which appends it with the
        /// next System ID when no Password row exists.
        /// </summary>
        private void LoadDefaultPassword()
        {
            Cryptography cr = new Cryptography();
            SetSYSValue("Password", cr.Crypt(DefaultPasswordPlainText, this));
        }

        /// <summary>
        /// Writes the table's rows to the file. The skip list is matched by exact file name, so it
        /// only protects names built the same way as when the read failed.
        /// </summary>
        private void DataTableToXML(DataTable tg, string FileName)
        {
            //Eine Datei, die nicht gelesen werden konnte, wird nicht mit der unvollständigen Tabelle überschrieben
            if (unreadFiles.Contains(FileName))
            {
                return;
            }
            tg.WriteXml(FileName);
        }

        /// <summary>
        /// Returns false instead of throwing, so LoadDB keeps loading the other files while
        /// AlternateLoadDB stops at the first failure. In both cases the error is logged as DB-0012
        /// with the file name.
        /// </summary>
        private bool XMLtoDataTable(DataTable tg, string FileName)
        {
            try
            {
                //Über einen FileStream lesen: ReadXml(string) macht aus dem Pfad eine URI und verliert unter Mono die \\ der Dateinamen
                using (FileStream fs = File.OpenRead(FileName))
                {
                    tg.ReadXml(fs);
                }
                return true;
            }
            catch (Exception e)
            {
                string GUID = "DB-0012";
                Log("Fehler: " + GUID + " Fehler beim Lesen von " + FileName + ": " + e.Message, 9);
                unreadFiles.Add(FileName);
                return false;
            }
        }

        /// <summary>
        /// Column order is an index contract: 0 Client_ID, 1 Hostname, 2 LastPingContact, 3
        /// LastAgentContact, 4 OS_ID, 5 User and 7 Date are addressed by number, as are 8 to 14 for
        /// the hardware fields, in UpdateClient, GetClientByHostname and GetAllUserNames.
        /// </summary>
        private ArrayList DBClient()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("Client_ID");
            col.Add("Hostname");
            col.Add("LastPingContact");
            col.Add("LastAgentContact");
            col.Add("OS_ID");
            col.Add("User");
            col.Add("ClientDescription");
            col.Add("Date");

            col.Add("ServiceTag");
            col.Add("ServiceExpressCode");
            col.Add("CPUName");
            col.Add("CPUTakt");
            col.Add("HDDType");
            col.Add("HDDSize");
            col.Add("RAMSize");
            return col;
        }

        /// <summary>
        /// Index 0 is the OS_ID that client rows refer to. GetClientByHostname reads indices 1 to
        /// 3, and GetAllOS lists the distinct values of index 1.
        /// </summary>
        private ArrayList DBOS()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("OS_ID");
            col.Add("OS");
            col.Add("OS_arc");
            col.Add("OS_SP");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// A NIC row belongs to one client through Client_ID. GetClientByHostname copies IP and
        /// MAC, indices 2 and 3, into the client object's NIC rows.
        /// </summary>
        private ArrayList DBNICs()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("NIC_ID");
            col.Add("Client_ID");
            col.Add("IP");
            col.Add("MAC");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// GroupDeSkription is index 2, written by the private UpdateGroup overload and read by
        /// GetGroupDescription. GroupName, index 1, is the key by which the public methods look up
        /// groups.
        /// </summary>
        private ArrayList DBGroups()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("Group_ID");
            col.Add("GroupName");
            col.Add("GroupDeSkription");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// A membership row maps one Client_ID to one Group_ID, where Group_ID 1 is the default
        /// group. AddClientToGroup fills Date, while UpdateGroup leaves it empty when it adds a
        /// row.
        /// </summary>
        private ArrayList DBClientGroups()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("CG_ID");
            col.Add("Group_ID");
            col.Add("Client_ID");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// An application is identified by DisplayName plus Publisher. Its App_ID is referred to by
        /// AppVersions and by AppVersion rules.
        /// </summary>
        private ArrayList DBApplications()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("App_ID");
            col.Add("DisplayName");
            col.Add("Publisher");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// Each row is one version string of one application, and AV_ID is what ClientApps and
        /// Installations point at.
        /// </summary>
        private ArrayList DBAppVersions()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("AV_ID");
            col.Add("App_ID");
            col.Add("DisplayVersion");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// UninstallString, index 3, is read by FindUninstallString when an installation's script
        /// is the [UninstallString] placeholder.
        /// </summary>
        private ArrayList DBClientApps()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("CA_ID");
            col.Add("Client_ID");
            col.Add("AV_ID");
            col.Add("UninstallString");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// The order matters for UpdateInst, which writes indices 1 to 10, and for
        /// GetInstallationByID, which maps them into the Installation layout. Typ Deinstallation
        /// marks an uninstall job.
        /// </summary>
        private ArrayList DBInstallations()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("I_ID");
            col.Add("AV_ID");
            col.Add("Typ");
            col.Add("Skript");
            col.Add("Parameter");
            col.Add("User");
            col.Add("Pw");
            col.Add("Domain");
            col.Add("Message");
            col.Add("MessageOption");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// App_ID is filled only for AppVersion rules, which ties them to one application in
        /// GetAllRules; the other rules are listed for any installation.
        /// </summary>
        private ArrayList DBRules()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("R_ID");
            col.Add("Typ");
            col.Add("Operator");
            col.Add("Value");
            col.Add("App_ID");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// A pure link table between Installations and Rules; FindIR keeps each pair unique.
        /// </summary>
        private ArrayList DBInstallationRules()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("IR_ID");
            col.Add("I_ID");
            col.Add("R_ID");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// Status at index 3 takes 0, 1, 2 or 9. StatusCount at index 4 grows by one each time
        /// GetInstallationJobsByClient hands out the job with UpdateStatus, which also stamps
        /// SetupDate at index 6.
        /// </summary>
        private ArrayList DBInstallationJobs()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("IJ_ID");
            col.Add("Client_ID");
            col.Add("I_ID");
            col.Add("Status");
            col.Add("StatusCount");
            col.Add("CreationDate");
            col.Add("SetupDate");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// Holds name-value pairs, read and written by GetSYSValue and SetSYSValue through SYS_Name
        /// and SYS_Value at indices 1 and 2.
        /// </summary>
        private ArrayList DBSystem()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("SYS_ID");
            col.Add("SYS_Name");
            col.Add("SYS_Value");
            col.Add("Date");
            return col;
        }

        /// <summary>
        /// Log writes the timestamp as DateTime.Now.ToString, so its text follows the current
        /// culture.
        /// </summary>
        private ArrayList DBLogs()
        {
            ArrayList col = new ArrayList();
            col.Clear();
            col.Add("Log_Timestamp");
            col.Add("Log_Value");
            return col;
        }
        
        /// <summary>
        /// Returns the Client_ID of the first row with that hostname, or an empty string.
        /// DataTable.Select compares strings without regard to case unless CaseSensitive is set, so
        /// PC01 and pc01 resolve to the same client.
        /// </summary>
        private string FindClient(string Hostname)
        {
            DataRow[] foundRows;
            foundRows = Client.Select("Hostname='" + FilterLiteral(Hostname) + "'");
            if(foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }

        /// <summary>
        /// Reverse of FindClient. An empty result lets GetAllClientsByGroup skip memberships whose
        /// client is gone.
        /// </summary>
        private string FindHostname(string Client_ID)
        {
            DataRow[] foundRows;
            foundRows = Client.Select("Client_ID='" + Client_ID + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[1].ToString();
            }
            return "";
        }

        /// <summary>
        /// All three parts must match, and FilterLiteral keeps apostrophes inside the quoted filter
        /// values.
        /// </summary>
        private string FindOS(string _OS, string OS_arc, string OS_SP)
        {
            DataRow[] foundRows;
            foundRows = OS.Select("OS='" + FilterLiteral(_OS) + "' AND OS_arc='" + FilterLiteral(OS_arc) + "' AND OS_SP='" + FilterLiteral(OS_SP) + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }

        /// <summary>
        /// The client is part of the key, so the same MAC under two clients gives two NIC rows.
        /// </summary>
        private string FindNIC(string MAC, string Client_ID)
        {
            DataRow[] foundRows;
            foundRows = NICs.Select("MAC='" + FilterLiteral(MAC) + "' AND Client_ID='" + FilterLiteral(Client_ID) + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }

        private string FindApp(string DisplayName, string Publisher)
        {
            DataRow[] foundRows;

            // Example: with rows (Tool, A) and (Tool, B), FindApp(Tool, '') returns the ID of
            // whichever row comes first, while FindApp(Tool, B) returns the second.
            if (Publisher == "")
            {
                foundRows = Applications.Select("DisplayName='" + FilterLiteral(DisplayName) + "'");
                if (foundRows.Count() > 0)
                {
                    DataRow tempRow = foundRows[0];
                    return tempRow.ItemArray[0].ToString();
                }
            }
            else
            {
                foundRows = Applications.Select("DisplayName='" + FilterLiteral(DisplayName) + "' AND Publisher='" + FilterLiteral(Publisher) + "'");
                if (foundRows.Count() > 0)
                {
                    DataRow tempRow = foundRows[0];
                    return tempRow.ItemArray[0].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// A filter that fails to evaluate is logged as DB-0007 with both values and treated as not
        /// found, which makes callers create a new version row.
        /// </summary>
        private string FindVersion(string App_ID, string Version)
        {
            DataRow[] foundRows;
            try
            {
                foundRows = AppVersions.Select("App_ID='" + FilterLiteral(App_ID) + "' AND DisplayVersion='" + FilterLiteral(Version) + "'");
                if (foundRows.Count() > 0)
                {
                    DataRow tempRow = foundRows[0];
                    return tempRow.ItemArray[0].ToString();
                }
            }
            catch (Exception e)
            {
                string GUID = "DB-0007";
                Log("Fehler: " + GUID + " Fehler beim FindVersion App_ID='" + App_ID + "', DisplayVersion='" + Version + " :" + e.Message, 9);
            }
            return "";
        }

        /// <summary>
        /// An error is logged as DB-0008 and treated as no link, so UpdateClient adds one.
        /// </summary>
        private string FindCA(string AV_ID, string Client_ID)
        {
            DataRow[] foundRows;
            try
            {
                foundRows = ClientApps.Select("AV_ID='" + AV_ID + "' AND Client_ID='" + Client_ID + "'");
                if (foundRows.Count() > 0)
                {
                    DataRow tempRow = foundRows[0];
                    return tempRow.ItemArray[0].ToString();
                }
            }
            catch (Exception e)
            {
                string GUID = "DB-0008";
                Log("Fehler: " + GUID + " Fehler beim FindCA (" + AV_ID + " | " + Client_ID + "): " + e.Message, 9);
            }
            return "";
        }

        /// <summary>
        /// Only the first membership row of the client is returned, and UpdateGroup moves that row
        /// between groups.
        /// </summary>
        private string FindCG(string Client_ID)
        {
            DataRow[] foundRows;
            foundRows = ClientGroups.Select("Client_ID='" + Client_ID + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }

        /// <summary>
        /// Both job inserts in this class check this first, which keeps one job per client and
        /// installation.
        /// </summary>
        private string FindIJ(string Client_ID, string I_ID)
        {
            DataRow[] foundRows;
            foundRows = InstallationJobs.Select("Client_ID='" + FilterLiteral(Client_ID) + "' AND I_ID='" + FilterLiteral(I_ID) + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }

        /// <summary>
        /// Keeps each installation-rule pair unique when UpdateInstallation runs again with the
        /// same rules.
        /// </summary>
        private string FindIR(string I_ID, string R_ID)
        {
            DataRow[] foundRows;
            foundRows = InstallationRules.Select("I_ID='" + FilterLiteral(I_ID) + "' AND R_ID='" + FilterLiteral(R_ID) + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }
        
        /// <summary>
        /// Group names are matched without regard to case because of Select's default comparison.
        /// </summary>
        private string FindGroupID(string GroupName)
        {
            DataRow[] foundRows;
            foundRows = Groups.Select("GroupName='" + FilterLiteral(GroupName) + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }

        /// <summary>
        /// An empty result for an unknown ID makes GetClientGroups leave that membership out.
        /// </summary>
        private string FindGroupName(string Group_ID)
        {
            DataRow[] foundRows;
            foundRows = Groups.Select("Group_ID='" + Group_ID + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[1].ToString();
            }
            return "";
        }

        /// <summary>
        /// Rules are shared by content: an identical Typ, Operator and Value reuses the stored
        /// rule, and App_ID is not part of the match.
        /// </summary>
        private string FindRuleID(string Typ, string Operator, string Value)
        {
            DataRow[] foundRows;
            foundRows = Rules.Select("Typ='" + FilterLiteral(Typ) + "' AND Operator='" + FilterLiteral(Operator) + "' AND Value = '" + FilterLiteral(Value) + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                return tempRow.ItemArray[0].ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the stored uninstall string of the client's link to that version, or an empty
        /// string when the client has no such link.
        /// </summary>
        private string FindUninstallString(string Client_ID, string AV_ID, bool silent)
        {
            string result = "";
            DataRow[] foundRows;
            foundRows = ClientApps.Select("Client_ID='" + Client_ID + "' AND AV_ID='" + AV_ID + "'");
            if (foundRows.Count() > 0)
            {
                result = foundRows[0].ItemArray[3].ToString();
            }
            return result;
        }

        /// <summary>
        /// Picks a quiet switch from the first space-separated word: exactly RunDll32 gives /s, and
        /// anything else gives /QN; silent false gives an empty string. The comparison is
        /// case-sensitive, so rundll32 gets /QN.
        /// </summary>
        private string FindUninstallSilentParameter(string UninstallString, bool silent)
        {
            if(silent)
            {
                string firstword = UninstallString.Split(' ')[0];
                if (firstword == "RunDll32")
                {
                    return "/s";
                }
                else
                {
                    return "/QN";
                }
            }
            return "";
        }

        /// <summary>
        /// Searches the client object's own Apps table, not ClientApps, so the result reflects
        /// whatever that object holds, whether a report or a rebuilt copy. An empty DisplayVersion
        /// leaves the version out of the filter.
        /// </summary>
        private bool FindClientApp(string DisplayName, string Publisher, string DisplayVersion, Client myClient)
        {
            DataRow[] foundRows;
            if (DisplayVersion == "")
            {
                foundRows = myClient.Apps.Select("DisplayName='" + FilterLiteral(DisplayName) + "' AND Publisher='" + FilterLiteral(Publisher) + "'");
                if (foundRows.Count() > 0)
                {
                    return true;
                }
            }
            else
            {
                foundRows = myClient.Apps.Select("DisplayName='" + FilterLiteral(DisplayName) + "' AND Publisher='" + FilterLiteral(Publisher) + "' AND DisplayVersion='" + FilterLiteral(DisplayVersion) + "'");
                if (foundRows.Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Goes through the client's rows for that name and publisher and keeps one version. The
        /// first row starts the choice, and the kept version is replaced by the current row's
        /// whenever Version.Compare(kept, current) returns true. One row returns its version, and
        /// no row returns an empty string.
        /// </summary>
        private string FindClientAppVersion(string DisplayName, string Publisher, Client myClient)
        {
            string tempVersion = "";
            string foundVersion = "";
            Version check = new Version();
            DataRow[] foundRows;
            foundRows = myClient.Apps.Select("DisplayName='" + FilterLiteral(DisplayName) + "' AND Publisher='" + FilterLiteral(Publisher) + "'");
            for (int i = 0; i < foundRows.Count(); i++)
            {
                tempVersion = foundRows[i].ItemArray[2].ToString();
                if (foundVersion != "")
                {
                    if (check.Compare(foundVersion, tempVersion))
                    {
                        foundVersion = tempVersion;
                    }
                }
                else
                {
                    foundVersion = tempVersion;
                }
            }

            return foundVersion;
        }

        /// <summary>
        /// Resolves the client's memberships to group names, dropping those whose group row is
        /// missing or whose name is empty. Errors are logged as DB-0006, and the names gathered so
        /// far are returned.
        /// </summary>
        private ArrayList GetClientGroups(string Client_ID)
        {
            ArrayList result = new ArrayList();
            try
            {
                string tempGroup_ID, tempGroupName;

                DataRow tempRow;

                DataRow[] foundRows;
                foundRows = ClientGroups.Select("Client_ID='" + Client_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    tempRow = foundRows[i];
                    tempGroup_ID = tempRow.ItemArray[1].ToString();
                    tempGroupName = "";
                    if (tempGroup_ID != "")
                    {
                        tempGroupName = FindGroupName(tempGroup_ID);
                    }
                    if (tempGroupName != "")
                    {
                        result.Add(tempGroupName);
                    }
                }
            }
            catch (Exception e)
            {
                string GUID = "DB-0006";
                Log("Fehler: " + GUID + " Fehler bei GetClientGroups: " + e.Message, 9);
            }
            return result;
        }

        /// <summary>
        /// Application.CommonAppDataPath ends in a folder named after the application version.
        /// Taking its parent drops that level, so the DB directory stays the same across
        /// application versions; the directory is created when missing.
        /// </summary>
        public string GetPath()
        {
            string tpath;
            tpath = Path.GetDirectoryName(Application.CommonAppDataPath) + "\\DB";
            if (!Directory.Exists(tpath))
            {
                Directory.CreateDirectory(tpath);
            }
            return tpath;
        }

        /// <summary>
        /// Fills a new System table with IDs 1 to 4. LoadDefaultPassword then adds the password
        /// row, which SetSYSValue numbers 5 as the last ID plus one.
        /// </summary>
        private void LoadDefaultConfig()
        {
            System.Rows.Add("1", "IP", "127.0.0.1", DateTime.Now.ToString());
            System.Rows.Add("2", "Port", "18765", DateTime.Now.ToString());
            System.Rows.Add("3", "SearchForNewClientsInNetworkIntervallInMinutes", "97", DateTime.Now.ToString());
            System.Rows.Add("4", "DBVersion", DBVersion, DateTime.Now.ToString());
            LoadDefaultPassword();
        }

        /// <summary>
        /// A linear, case-sensitive scan that returns the first match. An absent name and an empty
        /// value both give an empty string.
        /// </summary>
        public string GetSYSValue(string Name)
        {
            for (int i = 0; i < System.Rows.Count; i++)
            {
                if (System.Rows[i].ItemArray[1].ToString() == Name)
                {
                    return System.Rows[i].ItemArray[2].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Overwrites the value of each row with that name and keeps its original Date. When no
        /// such row exists, it appends a row numbered last ID plus one, which needs at least one
        /// existing row.
        /// </summary>
        public void SetSYSValue(string Name, string Value)
        {
            string tempID = "";
            for (int i = 0; i < System.Rows.Count; i++)
            {
                if (System.Rows[i].ItemArray[1].ToString() == Name)
                {
                    if (System.Rows.Count == 0)
                    {
                        tempID = "1";
                    }
                    else
                    {
                        tempID = System.Rows[i].ItemArray[0].ToString();
                        System.Rows[i][2] = Value;
                    }
                }
            }

            if (tempID == "")
            {
                tempID = System.Rows[System.Rows.Count - 1].ItemArray[0].ToString();
                tempID = (Convert.ToUInt32(tempID) + 1).ToString();
                System.Rows.Add(tempID, Name, Value, DateTime.Now.ToString());
            }
        }

        /// <summary>
        /// Adds a timestamped row and deletes row 0 once the table grows past maxLogCount. Nothing
        /// is saved here; the rows reach disk through SaveDB or SaveClientDB.
        /// </summary>
        public void Log(string Message, int LogLevel = 1)
        {
            try
            {
                Logs.Rows.Add(DateTime.Now.ToString(), Message);

                if (Logs.Rows.Count > maxLogCount)
                {
                    Logs.Rows[0].Delete();
                }
            }
            catch (Exception e)
            {
                string GUID = "DB-0010";
                Log("Fehler: " + GUID + " Fehler beim bereinigen des Logs: " + e.Message, 9);
            }
        }

        /// <summary>
        /// Overwrites OS_ID, User, LastAgentContact, Date and the hardware columns 8 to 14 of the
        /// client row; an unknown Client_ID changes nothing.
        /// </summary>
        private void UpdateClient(string Client_ID, string OS_ID, string Username, string ServiceTag, string ServiceExpessCode, string CPUName, string CPUTakt, string HDD, string HDDSize, string RAMSize)
        {
            DataRow[] foundRows;
            foundRows = Client.Select("Client_ID='" + Client_ID + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                tempRow[4] = OS_ID;
                tempRow[5] = Username;
                tempRow[3] = DateTime.Now.ToString();
                tempRow[7] = DateTime.Now.ToString();

                tempRow[8] = ServiceTag;
                tempRow[9] = ServiceExpessCode;
                tempRow[10] = CPUName;
                tempRow[11] = CPUTakt;
                tempRow[12] = HDD;
                tempRow[13] = HDDSize;
                tempRow[14] = RAMSize;
            }
        }

        /// <summary>
        /// Overwrites every column except I_ID and refreshes Date. The filter value is escaped
        /// because I_ID comes from the caller's row.
        /// </summary>
        private void UpdateInst(string I_ID, string AV_ID, string Typ, string Script, string Parameter, string User, string Pw, string Domain, string Message, string MessageOption)
        {
            DataRow[] foundRows;
            foundRows = Installations.Select("I_ID='" + FilterLiteral(I_ID) + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                tempRow[1] = AV_ID;
                tempRow[2] = Typ;
                tempRow[3] = Script;
                tempRow[4] = Parameter;
                tempRow[5] = User;
                tempRow[6] = Pw;
                tempRow[7] = Domain;
                tempRow[8] = Message;
                tempRow[9] = MessageOption;
                tempRow[10] = DateTime.Now.ToString();
            }
        }

        /// <summary>
        /// Only the description changes; the name is the lookup key and stays as it is.
        /// </summary>
        private void UpdateGroup(string Group_ID, string GroupDescription)
        {
            DataRow[] foundRows;
            foundRows = Groups.Select("Group_ID='" + Group_ID + "'");
            if (foundRows.Count() > 0)
            {
                DataRow tempRow = foundRows[0];
                tempRow[2] = GroupDescription;
            }
        }

        /// <summary>
        /// For each stored link of this client, rebuilds the name, publisher and version and looks
        /// for that exact triple in the report. A missing triple deletes the link, removes the
        /// version and application if unused, and commits at once. The array from Select is a
        /// snapshot, so deleting during the loop does not disturb it. A failure is logged as
        /// DB-0001 with the AV_ID, and the loop continues.
        /// </summary>
        private void FindDeletetApps(string Client_ID, Client myClient)
        {
            string AppDisplayName;
            string AppPublisher;
            string AppVersion;
            string AV_ID;
            string App_ID;

            DataRow[] drCA = ClientApps.Select("Client_ID = '" + Client_ID + "'");
            foreach (DataRow drCArow in drCA)
            {
                AV_ID = drCArow.ItemArray[2].ToString();

                try
                {
                    DataRow[] drAV = AppVersions.Select("AV_ID='" + AV_ID + "'");
                    if(drAV.Count() > 0)
                    {
                        DataRow drAVrow = drAV[0];
                        AppVersion = drAVrow.ItemArray[2].ToString();
                        App_ID = drAVrow.ItemArray[1].ToString();

                        drAV = Applications.Select("App_ID='" + App_ID + "'");
                        if (drAV.Count() > 0)
                        {
                            DataRow drAVrow2 = drAV[0];
                            AppDisplayName = drAVrow2.ItemArray[1].ToString();
                            AppPublisher = drAVrow2.ItemArray[2].ToString();

                            //Suche in client
                            drAV = myClient.Apps.Select("DisplayName='"+FilterLiteral(AppDisplayName)+"' AND Publisher='"+FilterLiteral(AppPublisher)+"' AND DisplayVersion='"+FilterLiteral(AppVersion)+"'");
                            if(drAV.Count() == 0)
                            {
                                //wenn nicht vorhanden dann ClientApp löschen
                                drCArow.Delete();

                                DeleteAV(AV_ID);
                                ds.AcceptChanges();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    string GUID = "DB-0001";
                    Log("Fehler: " + GUID + " Fehler beim Löschen nicht mehr vorhandener Datenbank (" + AV_ID + ") : " + e.Message, 9);
                }
               
            }
        }

        #region public
        /// <summary>
        /// Rebuilds a Client object from the tables. Hostname is set even when no row matches, and
        /// the other fields then keep the Client defaults. Apps rows are filled in the report
        /// layout (0 DisplayName, 1 Publisher, 2 DisplayVersion, 3 UninstallString), so the rule
        /// checks treat stored and reported clients alike.
        /// </summary>
        public Client GetClientByHostname(string Hostname)
        {
            Client result = new Client();

            result.Hostname = Hostname;

            string Client_ID;

            DataRow[] foundRows;
            DataRow tempRow, tempRow2;
            string tempVar;
            foundRows = Client.Select("Hostname='" + FilterLiteral(Hostname) + "'");
            if (foundRows.Count() > 0)
            {
                tempRow = foundRows[0];
                Client_ID = tempRow.ItemArray[0].ToString();
                //Hostname
                result.Username = tempRow.ItemArray[5].ToString();

                tempVar = tempRow.ItemArray[4].ToString();

                DataRow[] foundRows_2;
                foundRows_2 = OS.Select("OS_ID='" + tempVar + "'");
                if (foundRows_2.Count() > 0)
                {
                    tempRow2 = foundRows_2[0];

                    result.OS = tempRow2.ItemArray[1].ToString();
                    result.OS_arc = tempRow2.ItemArray[2].ToString();
                    result.OS_SP = tempRow2.ItemArray[3].ToString();
                }

                result.LastPingContact = tempRow.ItemArray[2].ToString();
                result.LastAgentContact = tempRow.ItemArray[3].ToString();

                result.ServiceTag = tempRow.ItemArray[8].ToString();
                result.ServiceExpessCode = tempRow.ItemArray[9].ToString();
                result.CPUName = tempRow.ItemArray[10].ToString();
                result.CPUTakt = tempRow.ItemArray[11].ToString();
                result.HDD = tempRow.ItemArray[12].ToString();
                result.HDDSize = tempRow.ItemArray[13].ToString();
                result.RAMSize = tempRow.ItemArray[14].ToString();

                foundRows = NICs.Select("Client_ID='" + Client_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    DataRow dr = result.NICs.NewRow();

                    dr[0] = foundRows[i].ItemArray[2].ToString();
                    dr[1] = foundRows[i].ItemArray[3].ToString();

                    result.NICs.Rows.Add(dr);
                }

                foundRows = ClientApps.Select("Client_ID='" + Client_ID + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    DataRow dr = result.Apps.NewRow();
                    string AV_ID = foundRows[i].ItemArray[2].ToString();
                    dr[3] = foundRows[i].ItemArray[3].ToString();

                    DataRow[] foundRows_temp = AppVersions.Select("AV_ID='" + AV_ID + "'");
                    // Name and version are filled only when exactly one matching row is found;
                    // otherwise the row is added with just the uninstall string.
                    if (foundRows_temp.Count() == 1)
                    {
                        string App_ID = foundRows_temp[0].ItemArray[1].ToString();

                        dr[2] = foundRows_temp[0].ItemArray[2].ToString();

                        DataRow[] foundRows_temp_2 = Applications.Select("App_ID='" + App_ID + "'");
                        if (foundRows_temp_2.Count() == 1)
                        {
                            dr[0] = foundRows_temp_2[0].ItemArray[1].ToString();
                            dr[1] = foundRows_temp_2[0].ItemArray[2].ToString();
                        }
                    }

                    result.Apps.Rows.Add(dr);
                }

                foundRows = ClientGroups.Select("Client_ID='" + Client_ID + "'");
                DataRow[] foundRows_3;
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    foundRows_3 = Groups.Select("Group_ID='" + foundRows[i].ItemArray[1].ToString() + "'");
                    for(int x = 0; x < foundRows_3.Count(); x++)
                    {
                        result.Groups.Add(foundRows_3[x].ItemArray[1].ToString());
                    }
                    
                }
            }
            return result;
        }

        /// <summary>
        /// Hostnames in table order, then sorted with the default comparer.
        /// </summary>
        public ArrayList GetAllHostnames()
        {
            ArrayList result = new ArrayList();
            for (int x = 0; x < Client.Rows.Count; x++)
            {
                result.Add(Client.Rows[x].ItemArray[1].ToString());
            }
            result.Sort();
            return result;
        }

        /// <summary>
        /// Maps each group name to its sorted hostnames; Dictionary.Add throws if two groups share
        /// a name.
        /// </summary>
        public Dictionary<string, List<string>> GetAllGroups()
        {
            ArrayList groups = GetAllGroupNames();
            groups.Sort();

            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            foreach (string grp in groups)
            {
                List<string> StringList = new List<string>();
                ArrayList machines = GetAllClientsByGroup(grp);
                machines.Sort();
                foreach (string mach in machines)
                {
                    StringList.Add(mach);
                }
                result.Add(grp, StringList);
            }

            return result;
        }

        /// <summary>
        /// Fills the tree as root, then groups, then hosts. The index i follows the group node just
        /// added, which works because the groups are added under the root in list order.
        /// </summary>
        public void GetAllGroups_TreeView(TreeView X)
        {
            int i = 0;

            X.BeginUpdate();

            X.Nodes.Clear();
            X.Nodes.Add("Gruppen");

            ArrayList groups = GetAllGroupNames();
            groups.Sort();
            
            foreach (string grp in groups)
            {
                X.Nodes[0].Nodes.Add(grp);

                ArrayList machines = GetAllClientsByGroup(grp);
                machines.Sort();

                foreach (string mach in machines)
                {
                    X.Nodes[0].Nodes[i].Nodes.Add(mach);
                }
                i++;
            }

            X.EndUpdate();

        }

        /// <summary>
        /// Names in table order, then sorted; duplicates are kept.
        /// </summary>
        public ArrayList GetAllGroupNames()
        {
            ArrayList result = new ArrayList();
            for(int x=0; x< Groups.Rows.Count; x++)
            {
                result.Add(Groups.Rows[x].ItemArray[1].ToString());
            }
            result.Sort();
            return result;
        }
        
        /// <summary>
        /// Resolves the name to an ID, then lists the hostnames of its memberships, skipping those
        /// whose client row is gone. An unknown name gives an empty ID, which matches only
        /// membership rows with an empty Group_ID.
        /// </summary>
        public ArrayList GetAllClientsByGroup(string Group)
        {
            ArrayList result = new ArrayList();
            string Group_ID = FindGroupID(Group);
            string Client_ID;
            string Hostname;
            DataRow[] drCG = ClientGroups.Select("Group_ID='" + Group_ID + "'");
            for (int x = 0; x < drCG.Count(); x++)
            {
                Client_ID = drCG[x].ItemArray[2].ToString();
                Hostname = FindHostname(Client_ID);
                if (Hostname != "")
                {
                    result.Add(Hostname);
                }
            }
            result.Sort();
            return result;
        }

        /// <summary>
        /// Returns an empty string when the group is unknown.
        /// </summary>
        public string GetGroupDescription(string GroupName)
        {
            string result = "";
            DataRow[] drG = Groups.Select("GroupName='" + FilterLiteral(GroupName) + "'");
            if(drG.Count() > 0)
            {
                result = drG[0][2].ToString();
            }
            return result;
        }

        /// <summary>
        /// Maps each normalised user name to that user's hostnames. The names are capitalised by
        /// Ulcase, and GetAllClientsByUser still finds the stored rows because Select ignores case
        /// by default.
        /// </summary>
        public Dictionary<string, List<string>> GetAllUsers()
        {
            ArrayList users= GetAllUserNames();
            users.Sort();
            
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            foreach (string user in users)
            {
                List<string> StringList = new List<string>();
                ArrayList machines = GetAllClientsByUser(user);

                foreach (string mach in machines)
                {
                    StringList.Add(mach);
                }
                result.Add(user, StringList);
            }
            return result;
        }

        /// <summary>
        /// Builds the same tree shape as the group tree, indexing user nodes by the loop counter,
        /// and returns the TreeView it was given.
        /// </summary>
        public TreeView GetAllUsers_TreeView(TreeView X)
        {
            X.BeginUpdate();

            X.Nodes.Clear();
            X.Nodes.Add("Benutzer");

            ArrayList users = GetAllUserNames();
            users.Sort();
            
            for (int i = 0; i < users.Count; i++)
            {
                string user = users[i].ToString();
                X.Nodes[0].Nodes.Add(user);

                ArrayList machines = GetAllClientsByUser(user);
                machines.Sort();

                foreach (string mach in machines)
                {
                    X.Nodes[0].Nodes[i].Nodes.Add(mach);
                }
            }

            X.EndUpdate();
            return X;
        }

        /// <summary>
        /// Matches the user exactly apart from case, and skips rows with an empty hostname.
        /// </summary>
        public ArrayList GetAllClientsByUser(string User)
        {
            ArrayList result = new ArrayList();
            string Hostname;
            DataRow[] drCG = Client.Select("User='" + FilterLiteral(User) + "'");
            for (int x = 0; x < drCG.Count(); x++)
            {
                Hostname = drCG[x].ItemArray[1].ToString();
                if (Hostname != "")
                {
                    result.Add(Hostname);
                }
            }
            result.Sort();
            return result;
        }

        /// <summary>
        /// Names of the applications with that publisher, sorted; an empty publisher lists only the
        /// applications stored without one.
        /// </summary>
        public ArrayList GetAllSoftwareByPublisher(string Publisher)
        {
            ArrayList result = new ArrayList();
            string Name;
            DataRow[] drCG = Applications.Select("Publisher='" + FilterLiteral(Publisher) + "'");
            for (int x = 0; x < drCG.Count(); x++)
            {
                Name = drCG[x].ItemArray[1].ToString();
                if (Name != "")
                {
                    result.Add(Name);
                }
            }
            result.Sort();
            return result;
        }

        /// <summary>
        /// Distinct users after Ulcase normalisation, so aDMIN and Admin count as one entry, Admin.
        /// Empty user cells are skipped.
        /// </summary>
        public ArrayList GetAllUserNames()
        {
            ArrayList result = new ArrayList();

            string temp;
            for (int x = 0; x < Client.Rows.Count; x++)
            {
                temp = Ulcase(Client.Rows[x].ItemArray[5].ToString());
                if (temp != "")
                {
                    if (result.IndexOf(temp) == -1)
                    {
                        result.Add(temp);
                    }
                }
            }
            result.Sort();
            return result;
        }

        /// <summary>
        /// Makes the first character upper case and the rest lower case: aDMIN gives Admin, and x
        /// gives X. ToUpper and ToLower follow the current culture.
        /// </summary>
        private string Ulcase(string RandomCase)
        {
            if (RandomCase == "")
            {
                return "";
            }
            else
            {
                if(RandomCase.Length == 1)
                {
                    return RandomCase.ToUpper();
                }
                else
                {
                    return RandomCase.Substring(0, 1).ToUpper() + RandomCase.Substring(1, RandomCase.Length - 1).ToLower();
                }
            }
        }

        /// <summary>
        /// Builds one display string per installation from the ID, Typ, Publisher, DisplayName and
        /// DisplayVersion, separated by spaces. With AddID false the ID leads; with AddID true it
        /// is appended in brackets. Example: ID 3, Typ Installation, P, N, 1.0 gives '3
        /// Installation P N 1.0', or 'Installation P N 1.0 (3)'.
        /// GetInstallationByInstallationString parses these strings back.
        /// </summary>
        public ArrayList GetAllInstallations(bool AddID = false)
        {
            ArrayList result = new ArrayList();
            string tempString;
            string AppDisplayName = "";
            string AppDisplayVersion = "";
            string AppPublisher = "";

            for (int x = 0; x < Installations.Rows.Count; x++)
            {
                tempString = "";
                AppDisplayName = "";
                AppDisplayVersion = "";
                AppPublisher = "";
                if (AddID == false)
                {
                    tempString = Installations.Rows[x].ItemArray[0].ToString();
                    tempString += " ";
                }
                tempString += Installations.Rows[x].ItemArray[2].ToString();
                tempString += " ";
                //AV_ID
                DataRow[] drAV = AppVersions.Select("AV_ID='" + Installations.Rows[x].ItemArray[1].ToString() + "'");
                if (drAV.Count() > 0)
                {
                    // AppDisplayName holds the App_ID read from the version row until it is
                    // replaced by the application name below; when the application row is missing,
                    // that ID stays in the string.
                    AppDisplayName = drAV[0].ItemArray[1].ToString();
                    AppDisplayVersion = drAV[0].ItemArray[2].ToString();
                    //App
                    drAV = Applications.Select("App_ID='" + AppDisplayName + "'");
                    if (drAV.Count() > 0)
                    {
                        AppDisplayName = drAV[0].ItemArray[1].ToString();
                        AppPublisher = drAV[0].ItemArray[2].ToString();
                    }
                }

                tempString = tempString + AppPublisher + " " + AppDisplayName + " " + AppDisplayVersion;

                if (AddID == true)
                {
                    tempString = tempString + " (" + Installations.Rows[x].ItemArray[0].ToString() + ")";
                }

                result.Add(tempString);
            }
            return result;
        }

        /// <summary>
        /// Recovers I_ID from a string that GetAllInstallations built with the same AddID value. It
        /// takes the first word, or else the last word with its first and last characters cut off
        /// when it is longer than two. Example: '... 1.0 (12)' gives 12.
        /// </summary>
        public Installation GetInstallationByInstallationString(string InstallatonString, bool AddID = false)
        {
            string I_ID = "";
            if (AddID == false)
            {
                I_ID = InstallatonString.Split(' ')[0];
            }
            else
            {
                string[] temp = InstallatonString.Split(' ');
                I_ID = temp[InstallatonString.Split(' ').Count() - 1];
                if (I_ID.Length > 2)
                {
                    I_ID = I_ID.Substring(1, I_ID.Length - 2);
                }

            }
            return GetInstallationByID(I_ID);
        }

        /// <summary>
        /// Entries are sorted as text, so with AddID false an installation with ID 10 is listed
        /// before one with ID 2.
        /// </summary>
        public void GetAllInstallations_TreeView(TreeView X, bool AddID = false)
        {
            X.BeginUpdate();

            X.Nodes.Clear();
            X.Nodes.Add("Installationen");

            ArrayList installs = GetAllInstallations(AddID);
            installs.Sort();

            foreach (string install in installs)
            {
                X.Nodes[0].Nodes.Add(install);
            }

            X.EndUpdate();
        }

        /// <summary>
        /// Assembles an Installation in the layout UpdateInstallation reads. The installation row
        /// is added only when the ID exists, but rule rows are collected from InstallationRules in
        /// either case. Each rule row carries its R_ID in column 3 and its App_ID in column 4, so
        /// saving it again reuses the same rule instead of creating a copy.
        /// </summary>
        public Installation GetInstallationByID(string I_ID)
        {
            Installation result = new Installation();
            string tempAppDisplayName = "";
            string tempAppDisplayVersion = "";
            string tempAppPublisher = "";

            DataRow[] drI = Installations.Select("I_ID='" + FilterLiteral(I_ID) + "'");
            DataRow tempRow;
            if (drI.Count() > 0)
            {
                tempRow = result.Installations.NewRow();

                tempRow[0] = drI[0].ItemArray[3].ToString(); //Skript
                tempRow[1] = drI[0].ItemArray[7].ToString(); //Domain
                tempRow[2] = drI[0].ItemArray[5].ToString(); //User
                tempRow[3] = drI[0].ItemArray[6].ToString(); //pw
                tempRow[4] = drI[0].ItemArray[8].ToString(); //Message
                tempRow[5] = drI[0].ItemArray[9].ToString(); //MessageOption

                DataRow[] drAV = AppVersions.Select("AV_ID='" + drI[0].ItemArray[1].ToString() + "'");//AV_ID
                if (drAV.Count() > 0)
                {
                    tempAppDisplayName = drAV[0].ItemArray[1].ToString();
                    tempAppDisplayVersion = drAV[0].ItemArray[2].ToString();

                    drAV = Applications.Select("App_ID='" + tempAppDisplayName + "'");
                    if (drAV.Count() > 0)
                    {
                        tempAppDisplayName = drAV[0].ItemArray[1].ToString();
                        tempAppPublisher = drAV[0].ItemArray[2].ToString();
                    }
                }

                tempRow[6] = tempAppDisplayName;
                tempRow[7] = tempAppPublisher;
                tempRow[8] = tempAppDisplayVersion;
                tempRow[9] = I_ID;
                tempRow[10] = drI[0].ItemArray[2].ToString(); //Typ
                tempRow[11] = drI[0].ItemArray[4].ToString(); //Parameter

                result.Installations.Rows.Add(tempRow);
            }

            drI = InstallationRules.Select("I_ID='" + FilterLiteral(I_ID) + "'");
            string tempR_ID;
            for (int x2 = 0; x2 < drI.Count(); x2++)
            {
                DataRow tempRow2 = result.Rules.NewRow();
                tempR_ID = drI[x2].ItemArray[2].ToString();
                tempRow2[3] = tempR_ID;
                DataRow[] drR = Rules.Select("R_ID='" + tempR_ID + "'");
                if (drR.Count() > 0)
                {
                    tempRow2[0] = drR[0].ItemArray[1].ToString();
                    tempRow2[1] = drR[0].ItemArray[2].ToString();
                    tempRow2[2] = drR[0].ItemArray[3].ToString();
                    tempRow2[4] = drR[0].ItemArray[4].ToString();
                }
                result.Rules.Rows.Add(tempRow2);
            }

            return result;
        }

        /// <summary>
        /// Returns the client's jobs that are not yet successful, each turned into an Installation
        /// row with I_ID in column 9 and Typ in column 10. With UpdateStatus, fetching counts as a
        /// delivery: Status 0 becomes 1, StatusCount goes up by one, for example from 3 to 4, and
        /// SetupDate is set to now, for jobs at Status 1 and 9 as well.
        /// </summary>
        public Installation GetInstallationJobsByClient(Client myClient, bool UpdateStatus = true)
        {
            Installation result = new Installation();
            string Client_ID = FindClient(myClient.Hostname);


            DataRow[] foundRows, foundRows2;
            DataRow foundRow;

            string Name = "";
            string Publisher = "";
            string Version = "";

            // The filter excludes Status 2, so jobs at 0, 1 and 9 are returned, and a failed job
            // is handed out again.
            foundRows = InstallationJobs.Select("Client_ID='" + Client_ID + "' AND Status<>'2'");
            for (int i = 0; i < foundRows.Count(); i++)
            {
                if (UpdateStatus == true)
                {
                    if (foundRows[i].ItemArray[3].ToString() == "0")
                    {
                        foundRows[i][3] = "1";
                    }
                    foundRows[i][4] = (Convert.ToUInt32(foundRows[i].ItemArray[4].ToString()) + 1).ToString();
                    foundRows[i][6] = DateTime.Now.ToString();
                }

                foundRows2 = Installations.Select("I_ID='" + foundRows[i].ItemArray[2].ToString() + "'");
                if (foundRows2.Count() > 0)
                {
                    foundRow = foundRows2[0];

                    string AV_ID = foundRow[1].ToString();
                    DataRow[] foundRow2 = AppVersions.Select("AV_ID='" + AV_ID + "'");
                    if (foundRow2.Count() > 0)
                    {
                        Name = foundRow2[0].ItemArray[1].ToString();
                        Version = foundRow2[0].ItemArray[2].ToString();
                        foundRow2 = Applications.Select("App_ID='" + Name + "'");
                        if (foundRow2.Count() > 0)
                        {
                            Name = foundRow2[0].ItemArray[1].ToString();
                            Publisher = foundRow2[0].ItemArray[2].ToString();
                        }
                    }

                    string tempScript = foundRow[3].ToString();
                    string tempParameter = foundRow[4].ToString();

                    // The placeholder script is replaced by the uninstall string stored for this
                    // client. When the installation names no version, the client's installed
                    // version is looked up first so that the matching link can be found.
                    if (tempScript == "[UninstallString]")
                    {
                        string tempNotSilentP = tempParameter;
                        if (Version == "")
                        {
                            Version = FindClientAppVersion(Name, Publisher, myClient);
                            AV_ID = FindVersion(FindApp(Name, Publisher), Version);
                        }
                        tempScript = FindUninstallString(Client_ID, AV_ID, true);
                        //Parameter für silent hinzufügen
                        try
                        {
                            // Element 0 of the split replaces the script. When the split gives two
                            // parts, element 1, trimmed, becomes the parameter, followed by ' /QN
                            // /s' if no parameter is configured, or by the configured parameter
                            // otherwise. Example: element 1 '/X abc' with no configured parameter
                            // gives '/X abc /QN /s'.
                            ArrayList sp = result.SplitUninstallString(tempScript);
                            tempScript = sp[0].ToString();
                            if (sp.Count == 2)
                            {
                                if (tempNotSilentP == "")
                                {
                                    tempParameter = sp[1].ToString().Trim() + " /QN /s";
                                }
                                else
                                {
                                    tempParameter = sp[1].ToString().Trim() + " " + tempNotSilentP.Trim();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            string GUID = "DB-0011";
                            Log("Fehler: " + GUID + " Fehler bei SplitUninstallString: " + tempScript + " - " + e.Message, 9);
                        }
                        
                    }

                    result.Installations.Rows.Add(tempScript, foundRow.ItemArray[7].ToString(), foundRow.ItemArray[5].ToString(), foundRow.ItemArray[6].ToString(), foundRow.ItemArray[8].ToString(), foundRow.ItemArray[9].ToString(), Name, Publisher, Version, foundRow.ItemArray[0].ToString(), foundRow.ItemArray[2].ToString(), tempParameter);
                    
                }
            }
            return result;
        }

        /// <summary>
        /// Lists every job of the client with publisher, name, version, status text, count and
        /// dates, joining jobs to installations, versions and applications in three stages. These
        /// are inner joins, so a job whose installation, version or application row is missing
        /// drops out. The sort is set on DefaultView only, and Rows stay in join order.
        /// </summary>
        public DataTable GetInstallationInfosByClient(Client myClient)
        {
            string Client_ID = FindClient(myClient.Hostname);

            var query = from installationjobs in InstallationJobs.AsEnumerable()
                        join installations in Installations.AsEnumerable() on installationjobs.Field<string>("I_ID") equals installations.Field<string>("I_ID")
                        where installationjobs.Field<string>("Client_ID") == Client_ID
                        select new
                        {
                            AV_ID = installations.Field<string>("AV_ID"),
                            Status = installationjobs.Field<string>("Status"),
                            StatusCount = installationjobs.Field<string>("StatusCount"),
                            CreationDate = installationjobs.Field<string>("CreationDate"),
                            SetupDate = installationjobs.Field<string>("SetupDate"),
                            I_ID= installationjobs.Field<string>("I_ID")
                    };

            DataTable dtApp = new DataTable();

            dtApp.Columns.Add("AV_ID");
            dtApp.Columns.Add("Status");
            dtApp.Columns.Add("StatusCount");
            dtApp.Columns.Add("CreationDate");
            dtApp.Columns.Add("SetupDate");
            dtApp.Columns.Add("I_ID");

            DataRow tempRow;
            foreach (var foo in query)
            {
                tempRow = dtApp.NewRow();

                tempRow[0] = foo.AV_ID;
                tempRow[1] = TranslateInstallationStatus(foo.Status);
                tempRow[2] = foo.StatusCount;
                tempRow[3] = foo.CreationDate;
                tempRow[4] = foo.SetupDate;
                tempRow[5] = foo.I_ID;
                dtApp.Rows.Add(tempRow);
            }

            var query2 = from instthisclient in dtApp.AsEnumerable()
                         join appversions in AppVersions.AsEnumerable() on instthisclient.Field<string>("AV_ID") equals appversions.Field<string>("AV_ID")
                         select new
                         {
                             App_ID = appversions.Field<string>("App_ID"),
                             Status = instthisclient.Field<string>("Status"),
                             StatusCount = instthisclient.Field<string>("StatusCount"),
                             CreationDate = instthisclient.Field<string>("CreationDate"),
                             SetupDate = instthisclient.Field<string>("SetupDate"),
                             DisplayVersion = appversions.Field<string>("DisplayVersion"),
                             I_ID = instthisclient.Field<string>("I_ID")
                         };

            DataTable dtApp3 = new DataTable();

            dtApp3.Columns.Add("App_ID");
            dtApp3.Columns.Add("Status");
            dtApp3.Columns.Add("StatusCount");
            dtApp3.Columns.Add("CreationDate");
            dtApp3.Columns.Add("SetupDate");
            dtApp3.Columns.Add("DisplayVersion");
            dtApp3.Columns.Add("I_ID");

            foreach (var foo in query2)
            {
                tempRow = dtApp3.NewRow();

                tempRow[0] = foo.App_ID;
                tempRow[1] = foo.Status;
                tempRow[2] = foo.StatusCount;
                tempRow[3] = foo.CreationDate;
                tempRow[4] = foo.SetupDate;
                tempRow[5] = foo.DisplayVersion;
                tempRow[6] = foo.I_ID;
                dtApp3.Rows.Add(tempRow);
            }

            var query3 = from instthisclient2 in dtApp3.AsEnumerable()
                         join applications in Applications.AsEnumerable() on instthisclient2.Field<string>("App_ID") equals applications.Field<string>("App_ID")
                         select new
                         {
                             Status = instthisclient2.Field<string>("Status"),
                             StatusCount = instthisclient2.Field<string>("StatusCount"),
                             CreationDate = instthisclient2.Field<string>("CreationDate"),
                             SetupDate = instthisclient2.Field<string>("SetupDate"),
                             DisplayVersion = instthisclient2.Field<string>("DisplayVersion"),
                             DisplayName = applications.Field<string>("DisplayName"),
                             Publisher = applications.Field<string>("Publisher"),
                             ID = instthisclient2.Field<string>("I_ID")
                         };

            DataTable dtApp4 = new DataTable();

            dtApp4.Columns.Add("Publisher");
            dtApp4.Columns.Add("DisplayName");
            dtApp4.Columns.Add("DisplayVersion");
            dtApp4.Columns.Add("Status");
            dtApp4.Columns.Add("StatusCount");
            dtApp4.Columns.Add("CreationDate");
            dtApp4.Columns.Add("SetupDate");
            dtApp4.Columns.Add("ID");

            foreach (var foo in query3)
            {
                tempRow = dtApp4.NewRow();

                tempRow[0] = foo.Publisher;
                tempRow[1] = foo.DisplayName;
                tempRow[2] = foo.DisplayVersion;
                tempRow[3] = foo.Status;
                tempRow[4] = foo.StatusCount;
                tempRow[5] = foo.CreationDate;
                tempRow[6] = foo.SetupDate;
                tempRow[7] = foo.ID;
                dtApp4.Rows.Add(tempRow);
            }
            dtApp4.DefaultView.Sort = "DisplayName";

            return dtApp4;
        }

        /// <summary>
        /// Lists each client's job for the installation in row 0 of myInst, with status text. Jobs
        /// whose client row is gone drop out of the join, and sorting applies to DefaultView only.
        /// </summary>
        public DataTable GetInstallationInfosByInstallationID(Installation myInst)
        {
            string InstID = myInst.Installations.Rows[0].ItemArray[9].ToString();

            var query = from installationjobs in InstallationJobs.AsEnumerable()
                        join client in this.Client.AsEnumerable() on installationjobs.Field<string>("Client_ID") equals client.Field<string>("Client_ID")
                        where installationjobs.Field<string>("I_ID") == InstID
                        select new
                        {
                            Hostname = client.Field<string>("Hostname"),
                            Status = installationjobs.Field<string>("Status"),
                            StatusCount = installationjobs.Field<string>("StatusCount"),
                            CreationDate = installationjobs.Field<string>("CreationDate"),
                            SetupDate = installationjobs.Field<string>("SetupDate")
                        };

            DataTable dtApp = new DataTable();

            dtApp.Columns.Add("Hostname");
            dtApp.Columns.Add("Status");
            dtApp.Columns.Add("StatusCount");
            dtApp.Columns.Add("CreationDate");
            dtApp.Columns.Add("SetupDate");

            DataRow tempRow;
            foreach (var foo in query)
            {
                tempRow = dtApp.NewRow();

                tempRow[0] = foo.Hostname;
                tempRow[1] = TranslateInstallationStatus(foo.Status);
                tempRow[2] = foo.StatusCount;
                tempRow[3] = foo.CreationDate;
                tempRow[4] = foo.SetupDate;

                dtApp.Rows.Add(tempRow);
            }
            dtApp.DefaultView.Sort = "Hostname";
            return dtApp;
        }

        /// <summary>
        /// Unknown codes, including an empty status, show as Undefiniert.
        /// </summary>
        private string TranslateInstallationStatus(string Status)
        {
            if (Status == "0")
            {
                return "Installation erstellt";
            }
            else if (Status == "1")
            {
                return "Installation übermittelt";
            }
            else if (Status == "2")
            {
                return "Installation erfolgreich";
            }
            else if (Status == "9")
            {
                return "Installation fehlgeschlagen";
            }
            return "Undefiniert";
        }

        /// <summary>
        /// Returns all non-AppVersion rules as 'Typ Operator Value', sorted, followed by the
        /// AppVersion rules tied to the named application, each with its R_ID in brackets and
        /// sorted separately. The application is found by name alone, so the first application with
        /// that name is used whatever its publisher.
        /// </summary>
        public ArrayList GetAllRules(string AppDisplayName)
        {
            ArrayList result = new ArrayList();

            ArrayList appspec = new ArrayList();

            string tempString;
            DataRow[] drR;

            drR = Rules.Select("Typ<>'AppVersion'");
            for (int x = 0; x < drR.Count(); x++)
            {
                tempString = drR[x].ItemArray[1].ToString() + " " + drR[x].ItemArray[2].ToString() + " " + drR[x].ItemArray[3].ToString();
                result.Add(tempString);
            }
            result.Sort();

            if (AppDisplayName != "")
            {
                string App_ID = FindApp(AppDisplayName, "");
                if (App_ID != "")
                {
                    drR = Rules.Select("Typ='AppVersion' AND App_ID='" + App_ID + "'");
                    for (int x = 0; x < drR.Count(); x++)
                    {
                        tempString = drR[x].ItemArray[1].ToString() + " " + drR[x].ItemArray[2].ToString() + " " + drR[x].ItemArray[3].ToString() + " (" + drR[x].ItemArray[0].ToString() + ")";
                        appspec.Add(tempString);
                    }
                    appspec.Sort();
                }

                for (int y = 0; y < appspec.Count; y++)
                {
                    result.Add(appspec[y]);
                }
            }

            return result;
        }

        /// <summary>
        /// Joins all applications with all their versions, then keeps the versions linked to this
        /// client. Sorting is set on DefaultView only.
        /// </summary>
        public DataTable GetApplicationsByClient(Client myClient)
        {
            string Client_ID = FindClient(myClient.Hostname);

            var query = from applications in Applications.AsEnumerable()
                        join appversion in AppVersions.AsEnumerable() on applications.Field<string>("App_ID") equals appversion.Field<string>("App_ID")
                        select new
                        {
                            DisplayName = applications.Field<string>("DisplayName"),
                            Publisher = applications.Field<string>("Publisher"),
                            DisplayVersion = appversion.Field<string>("DisplayVersion"),
                            AV_ID = appversion.Field<string>("AV_ID")
                        };

            DataTable dtApp = new DataTable();

            dtApp.Columns.Add("DisplayName");
            dtApp.Columns.Add("Publisher");
            dtApp.Columns.Add("DisplayVersion");
            dtApp.Columns.Add("AV_ID");

            DataRow tempRow;
            foreach (var foo in query)
            {
                tempRow = dtApp.NewRow();

                tempRow[0] = foo.DisplayName;
                tempRow[1] = foo.Publisher;
                tempRow[2] = foo.DisplayVersion;
                tempRow[3] = foo.AV_ID;

                dtApp.Rows.Add(tempRow);
            }

            var query2 = from appv in dtApp.AsEnumerable()
                         join clientversion in ClientApps.AsEnumerable() on appv.Field<string>("AV_ID") equals clientversion.Field<string>("AV_ID")
                         where clientversion.Field<string>("Client_ID") == Client_ID
                         select new
                         {
                             DisplayName = appv.Field<string>("DisplayName"),
                             Publisher = appv.Field<string>("Publisher"),
                             DisplayVersion = appv.Field<string>("DisplayVersion")
                         };

            DataTable dtApp2 = new DataTable();

            dtApp2.Columns.Add("DisplayName");
            dtApp2.Columns.Add("Publisher");
            dtApp2.Columns.Add("DisplayVersion");

            foreach (var foo in query2)
            {
                tempRow = dtApp2.NewRow();

                tempRow[0] = foo.DisplayName;
                tempRow[1] = foo.Publisher;
                tempRow[2] = foo.DisplayVersion;

                dtApp2.Rows.Add(tempRow);
            }
            dtApp2.DefaultView.Sort = "DisplayName";

            return dtApp2;
        }

        /// <summary>
        /// Distinct Skript values of all installations, sorted; GetAllDomains and
        /// GetAllInstallUserNames do the same for Domain and User.
        /// </summary>
        public ArrayList GetAllScripts()
        {
            ArrayList result = new ArrayList();

            for (int x = 0; x < Installations.Rows.Count; x++)
            {
                if (result.IndexOf(Installations.Rows[x].ItemArray[3].ToString()) == -1)
                {
                    result.Add(Installations.Rows[x].ItemArray[3].ToString());
                }
            }

            result.Sort();
            return result;
        }

        public ArrayList GetAllDomains()
        {
            ArrayList result = new ArrayList();

            for (int x = 0; x < Installations.Rows.Count; x++)
            {
                if (result.IndexOf(Installations.Rows[x].ItemArray[7].ToString()) == -1)
                {
                    result.Add(Installations.Rows[x].ItemArray[7].ToString());
                }
            }

            result.Sort();
            return result;
        }

        public ArrayList GetAllInstallUserNames()
        {
            ArrayList result = new ArrayList();

            for (int x = 0; x < Installations.Rows.Count; x++)
            {
                if (result.IndexOf(Installations.Rows[x].ItemArray[5].ToString()) == -1)
                {
                    result.Add(Installations.Rows[x].ItemArray[5].ToString());
                }
            }

            result.Sort();
            return result;
        }

        /// <summary>
        /// An empty publisher lists every application name, not only those without a publisher, and
        /// the names are deduplicated across publishers.
        /// </summary>
        public ArrayList GetAllApplications(string Publisher)
        {
            ArrayList result = new ArrayList();

            if (Publisher != "")
            {
                DataRow[] foundRows;
                foundRows = Applications.Select("Publisher='" + FilterLiteral(Publisher) + "'");
                for (int i = 0; i < foundRows.Count(); i++)
                {
                    if (result.IndexOf(foundRows[i].ItemArray[1].ToString()) == -1)
                    {
                        result.Add(foundRows[i].ItemArray[1].ToString());
                    }
                }
            }
            else
            {
                for (int x = 0; x < Applications.Rows.Count; x++)
                {
                    if (result.IndexOf(Applications.Rows[x].ItemArray[1].ToString()) == -1)
                    {
                        result.Add(Applications.Rows[x].ItemArray[1].ToString());
                    }
                }
            }

            result.Sort();
            return result;
        }

        /// <summary>
        /// Distinct publishers, including an empty entry when any application has none.
        /// </summary>
        public ArrayList GetAllPublisher()
        {
            ArrayList result = new ArrayList();

            for (int x = 0; x < Applications.Rows.Count; x++)
            {
                if (result.IndexOf(Applications.Rows[x].ItemArray[2].ToString()) == -1)
                {
                    result.Add(Applications.Rows[x].ItemArray[2].ToString());
                }
            }

            result.Sort();
            return result;
        }

        /// <summary>
        /// Versions of the application that FindApp returns; with an empty publisher, that is the
        /// first application of that name.
        /// </summary>
        public ArrayList GetAllVersions(string Application, string Publisher)
        {
            string App_ID = FindApp(Application, Publisher);
            ArrayList result = new ArrayList();

            DataRow[] foundRows;
            foundRows = AppVersions.Select("App_ID='" + App_ID + "'");
            for (int i = 0; i < foundRows.Count(); i++)
            {
                if (result.IndexOf(foundRows[i].ItemArray[2].ToString()) == -1)
                {
                    result.Add(foundRows[i].ItemArray[2].ToString());
                }
            }

            result.Sort();
            return result;
        }

        /// <summary>
        /// Builds the tree as root, publishers, applications, versions. Under the empty publisher,
        /// GetAllApplications returns every name, so the check inside the loop keeps only names
        /// that exist without a publisher. z counts the application nodes actually added and is not
        /// advanced for skipped names, so Nodes[z] stays on the node just added.
        /// </summary>
        public void GetAllApplications_TreeView(TreeView X)
        {
            int i = 0;
            int z = 0;

            X.BeginUpdate();

            X.Nodes.Clear();
            X.Nodes.Add("Anwendungen");

            ArrayList pub = GetAllPublisher();
            pub.Sort();

            foreach (string p in pub)
            {
                X.Nodes[0].Nodes.Add(p);

                ArrayList apps = GetAllApplications(p);
                apps.Sort();

                z = 0;

                foreach (string m in apps)
                {
                    //ohne Hersteller: nur die Anwendungen, die selbst keinen Hersteller haben
                    if (p == "" && Applications.Select("DisplayName='" + FilterLiteral(m) + "' AND Publisher=''").Count() == 0)
                    {
                        continue;
                    }
                    X.Nodes[0].Nodes[i].Nodes.Add(m);

                    ArrayList vers = GetAllVersions(m, p);
                    vers.Sort();

                    foreach (string v in vers)
                    {
                        X.Nodes[0].Nodes[i].Nodes[z].Nodes.Add(v);                        
                    }
                    z++;
                }
                i++;
            }

            X.EndUpdate();
        }

        /// <summary>
        /// Distinct OS names only; architecture and service pack are not part of the entry.
        /// </summary>
        public ArrayList GetAllOS()
        {
            ArrayList result = new ArrayList();

            for (int x = 0; x < OS.Rows.Count; x++)
            {
                if (result.IndexOf(OS.Rows[x].ItemArray[1].ToString()) == -1)
                {
                    result.Add(OS.Rows[x].ItemArray[1].ToString());
                }
            }

            result.Sort();
            return result;
        }

        /// <summary>
        /// Maps each publisher, including an empty one, to its application names, one entry per
        /// stored application row.
        /// </summary>
        public Dictionary<string, List<string>> GetPublisherSoftware()
        {
            ArrayList pub = GetAllPublisher();
            pub.Sort();

            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            foreach (string p in pub)
            {
                List<string> StringList = new List<string>();
                ArrayList apps = GetAllSoftwareByPublisher(p);
                
                foreach (string m in apps)
                {
                    StringList.Add(m);
                }
                result.Add(p, StringList);
            }
            return result;
        }

        /// <summary>
        /// Lists clients with installed software, filtered by which arguments are given, tested
        /// left to right on concatenations. All empty lists everything; Application and Version
        /// empty filters by publisher; Version empty filters by application and publisher;
        /// otherwise all three filter. Example: ('', 'N', '') takes the application branch with
        /// Publisher '' and so returns only N stored without a publisher.
        /// </summary>
        public DataTable GetAllApplicationTable(string Publisher, string Application, string Version)
        {
            string P_ID = Publisher + Application + Version;
            string A_ID = Application + Version;

            var query5 = from client in this.Client.AsEnumerable()
                         join clientapps in ClientApps.AsEnumerable() on client.Field<string>("Client_ID") equals clientapps.Field<string>("Client_ID")
                         select new
                         {
                             AV_ID = clientapps.Field<string>("AV_ID"),
                             HostName = client.Field<string>("Hostname"),
                             User = client.Field<string>("User")
                         };

            DataTable dtApp2 = new DataTable();

            dtApp2.Columns.Add("AV_ID");
            dtApp2.Columns.Add("Hostname");
            dtApp2.Columns.Add("User");

            DataRow tempRow;
            foreach (var foo in query5)
            {
                tempRow = dtApp2.NewRow();

                tempRow[0] = foo.AV_ID;
                tempRow[1] = foo.HostName;
                tempRow[2] = foo.User;

                dtApp2.Rows.Add(tempRow);
            }


            var query2 = from instthisclient in dtApp2.AsEnumerable()
                         join appversions in AppVersions.AsEnumerable() on instthisclient.Field<string>("AV_ID") equals appversions.Field<string>("AV_ID")
                         select new
                         {
                             App_ID = appversions.Field<string>("App_ID"),
                             HostName = instthisclient.Field<string>("Hostname"),
                             User = instthisclient.Field<string>("User"),
                             DisplayVersion = appversions.Field<string>("DisplayVersion")
                         };

            DataTable dtApp = new DataTable();

            dtApp.Columns.Add("App_ID");
            dtApp.Columns.Add("HostName");
            dtApp.Columns.Add("User");
            dtApp.Columns.Add("DisplayVersion");

            foreach (var foo in query2)
            {
                tempRow = dtApp.NewRow();

                tempRow[0] = foo.App_ID;
                tempRow[1] = foo.HostName;
                tempRow[2] = foo.User;
                tempRow[3] = foo.DisplayVersion;

                dtApp.Rows.Add(tempRow);
            }


            DataTable dt3 = new DataTable();

            if (P_ID == "")
            {
                var query3 = from instthisclient2 in dtApp.AsEnumerable()
                             join applications in Applications.AsEnumerable() on instthisclient2.Field<string>("App_ID") equals applications.Field<string>("App_ID")
                             select new
                             {
                                 HostName = instthisclient2.Field<string>("HostName"),
                                 User = instthisclient2.Field<string>("User"),
                                 DisplayVersion = instthisclient2.Field<string>("DisplayVersion"),
                                 DisplayName = applications.Field<string>("DisplayName"),
                                 Publisher = applications.Field<string>("Publisher")
                             };

                dt3.Columns.Add("Publisher");
                dt3.Columns.Add("DisplayName");
                dt3.Columns.Add("DisplayVersion");
                dt3.Columns.Add("HostName");
                dt3.Columns.Add("User");

                DataRow tempRow2;
                foreach (var foo in query3)
                {
                    tempRow2 = dt3.NewRow();

                    tempRow2[0] = foo.Publisher;
                    tempRow2[1] = foo.DisplayName;
                    tempRow2[2] = foo.DisplayVersion;
                    tempRow2[3] = foo.HostName;
                    tempRow2[4] = foo.User;

                    dt3.Rows.Add(tempRow2);
                }
            }
            else if (A_ID == "")
            {
                var query4 = from instthisclient2 in dtApp.AsEnumerable()
                             join applications in Applications.AsEnumerable() on instthisclient2.Field<string>("App_ID") equals applications.Field<string>("App_ID")
                             where applications.Field<string>("Publisher") == Publisher
                             select new
                             {
                                 HostName = instthisclient2.Field<string>("HostName"),
                                 User = instthisclient2.Field<string>("User"),
                                 DisplayVersion = instthisclient2.Field<string>("DisplayVersion"),
                                 DisplayName = applications.Field<string>("DisplayName"),
                                 Publisher = applications.Field<string>("Publisher")
                             };

                dt3.Columns.Add("Publisher");
                dt3.Columns.Add("DisplayName");
                dt3.Columns.Add("DisplayVersion");
                dt3.Columns.Add("HostName");
                dt3.Columns.Add("User");

                DataRow tempRow2;
                foreach (var foo in query4)
                {
                    tempRow2 = dt3.NewRow();

                    tempRow2[0] = foo.Publisher;
                    tempRow2[1] = foo.DisplayName;
                    tempRow2[2] = foo.DisplayVersion;
                    tempRow2[3] = foo.HostName;
                    tempRow2[4] = foo.User;

                    dt3.Rows.Add(tempRow2);
                }
            }
            else if (Version == "")
            {
                var query4 = from instthisclient2 in dtApp.AsEnumerable()
                             join applications in Applications.AsEnumerable() on instthisclient2.Field<string>("App_ID") equals applications.Field<string>("App_ID")
                             where applications.Field<string>("DisplayName") == Application && applications.Field<string>("Publisher") == Publisher
                             select new
                             {
                                 HostName = instthisclient2.Field<string>("HostName"),
                                 User = instthisclient2.Field<string>("User"),
                                 DisplayVersion = instthisclient2.Field<string>("DisplayVersion"),
                                 DisplayName = applications.Field<string>("DisplayName"),
                                 Publisher = applications.Field<string>("Publisher")
                             };

                dt3.Columns.Add("Publisher");
                dt3.Columns.Add("DisplayName");
                dt3.Columns.Add("DisplayVersion");
                dt3.Columns.Add("HostName");
                dt3.Columns.Add("User");

                DataRow tempRow2;
                foreach (var foo in query4)
                {
                    tempRow2 = dt3.NewRow();

                    tempRow2[0] = foo.Publisher;
                    tempRow2[1] = foo.DisplayName;
                    tempRow2[2] = foo.DisplayVersion;
                    tempRow2[3] = foo.HostName;
                    tempRow2[4] = foo.User;

                    dt3.Rows.Add(tempRow2);
                }
            }
            else
            {
                var query4 = from instthisclient2 in dtApp.AsEnumerable()
                            join applications in Applications.AsEnumerable() on instthisclient2.Field<string>("App_ID") equals applications.Field<string>("App_ID")
                            where applications.Field<string>("DisplayName") == Application && applications.Field<string>("Publisher") == Publisher && instthisclient2.Field<string>("DisplayVersion") == Version
                            select new
                            {
                                HostName = instthisclient2.Field<string>("HostName"),
                                User = instthisclient2.Field<string>("User"),
                                DisplayVersion = instthisclient2.Field<string>("DisplayVersion"),
                                DisplayName = applications.Field<string>("DisplayName"),
                                Publisher = applications.Field<string>("Publisher")
                            };

                dt3.Columns.Add("Publisher");
                dt3.Columns.Add("DisplayName");
                dt3.Columns.Add("DisplayVersion");
                dt3.Columns.Add("HostName");
                dt3.Columns.Add("User");

                DataRow tempRow2;
                foreach (var foo in query4)
                {
                    tempRow2 = dt3.NewRow();

                    tempRow2[0] = foo.Publisher;
                    tempRow2[1] = foo.DisplayName;
                    tempRow2[2] = foo.DisplayVersion;
                    tempRow2[3] = foo.HostName;
                    tempRow2[4] = foo.User;

                    dt3.Rows.Add(tempRow2);
                }
            }

            dt3.DefaultView.Sort = "DisplayName";

            return dt3;
        }


        #endregion

        /// <summary>
        /// Doubles single quotes for use inside a quoted Select value, so it's becomes it''s, and
        /// turns null into an empty string.
        /// </summary>
        private string FilterLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs a case-sensitive substring test against each entry and returns true at the first
        /// hit.
        /// </summary>
        private bool findinArrayList(ArrayList myList, string Value)
        {
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i].ToString().Contains(Value))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
