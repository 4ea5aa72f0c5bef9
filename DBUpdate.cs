using System;
using System.IO;
using System.Data;
using System.Management;
using System.Windows.Forms;

namespace BelbeTec
{
    class DBUpdate
    {
        public DBUpdate()
        {
        }

        Version v = new Version();

        public void UpdateDB(DB myDB)
        {
            string AktDBVersion = myDB.GetSYSValue("DBVersion");

            if (AktDBVersion == "")
            {
                myDB.SetSYSValue("DBVersion", "1.0.0.3");
                myDB.SaveDB();
            }

            //Durchführung der Updates an der DB
            if (AktDBVersion == "1.0.0.3")
            {
                UpdateTo103x(myDB);
                myDB.SetSYSValue("DBVersion", "1.0.3.x");
                myDB.SaveDB();
            }
        }

        #region UpdateTo1003

        /// <summary>
        /// Deletes Logs.xml from the database folder and reads Installations.xml through a
        /// ten-column table into myDB.Installations. An empty string is inserted as the fifth
        /// value, so the old User through Date fields move one place right. It then sets the marker
        /// but does not save.
        /// </summary>
        private void UpdateTo1003(DB myDB)
        {
            DataTable dt = new DataTable();

            string DelFile = myDB.path + "\\Logs.xml";
            if (File.Exists(DelFile))
            {
                File.Delete(DelFile);
            }

            DelFile = myDB.path + "\\Installations.xml";
            if (File.Exists(DelFile))
            {
                dt.Columns.Add("I_ID");
                dt.Columns.Add("AV_ID");
                dt.Columns.Add("Typ");
                dt.Columns.Add("Skript");
                dt.Columns.Add("User");
                dt.Columns.Add("Pw");
                dt.Columns.Add("Domain");
                dt.Columns.Add("Message");
                dt.Columns.Add("MessageOption");
                dt.Columns.Add("Date");

                dt.ReadXml(DelFile);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    myDB.Installations.Rows.Add(dt.Rows[i].ItemArray[0], 
                        dt.Rows[i].ItemArray[1],
                        dt.Rows[i].ItemArray[2],
                        dt.Rows[i].ItemArray[3],
                        "",
                        dt.Rows[i].ItemArray[4],
                        dt.Rows[i].ItemArray[5],
                        dt.Rows[i].ItemArray[6],
                        dt.Rows[i].ItemArray[7],
                        dt.Rows[i].ItemArray[8],
                        dt.Rows[i].ItemArray[9]);
                }
            }

            myDB.SetSYSValue("DBVersion", "1.0.0.3");
        }
        #endregion UpdateTo1003

        #region Update to 1.0.3.x
        private void UpdateTo103x(DB myDB)
        {
            //Auf der Agentseite müssen die Programm und Version Strings mittrimmt werden
            //damit Leerzeichen nicht zu falschen identifizierung führen.
            for (int i = 0; i < myDB.Applications.Rows.Count; i++)
            {
                // Columns 1 and 2 are trimmed in place, and a column 2 that is empty after
                // trimming is filled with Unbekannt.
                myDB.Applications.Rows[i][1] = myDB.Applications.Rows[i][1].ToString().Trim();

                myDB.Applications.Rows[i][2] = myDB.Applications.Rows[i][2].ToString().Trim();
                if (myDB.Applications.Rows[i][2].ToString() == "")
                {
                    myDB.Applications.Rows[i][2] = "Unbekannt";
                }
            }
        }
        #endregion Update to 1.0.3.x
    }
}
