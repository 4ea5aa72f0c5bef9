using System;
using System.Windows.Forms;

namespace BelbeTec {
    static class Program {
        public static DB myDB = new DB();
        public static DB myAdminDB = new DB();
        public static AdminClient myAdmin = new AdminClient();
        public static Communication myCom = new Communication();
        public static Cryptography myCrypt = new Cryptography();
        public static Login myLogin = new Login();

        public static void SetDB(DB newDB) {
            myDB = newDB;
        }

        /// <summary>
        /// Der Haupteinstiegspunkt fürs Programm
        /// </summary>
        [STAThread]
        static void Main() {
            myAdminDB.LoadDB();

            myAdminDB.Log("Admin Client wird gestartet", 1);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Environment.GetCommandLineArgs();

            try {

                //Software in Form einbetten
                Application.Run(new FormMain());
            }
            catch (Exception exmain) {
                myAdminDB.Log("Fehler beim Login:", 1);
                myAdminDB.Log(exmain.Message, 1);
                myAdminDB.SaveDB();
            }

        }

        public static void Exit() {
            try {
                myAdminDB.SaveDB();
                myAdmin.Disconnect();
                Environment.Exit(0);
            } 
            catch (Exception ex) {
                MessageBox.Show("Das Programm konnte nicht richtig beendet werden:" + ex.ToString());
                myAdminDB.Log("Fehler beim Beenden des Programms:", 1);
                myAdminDB.Log(ex.Message, 1);
                myAdminDB.SaveDB();
            }
        }

        public static void ShowBalloonTip(string text, int timeInSeconds = 5) {

        }

        private static void BallonTip(string text, int timeInSeconds = 5) {

        }
    }
}
