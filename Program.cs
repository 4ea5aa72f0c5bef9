/*
 * Starts the program: loads the admin database, logs the start, then either runs the agent when
 * "/agent" is among the arguments or opens FormMain. The static fields are shared instances that
 * other classes reach through Program; Installation, for example, logs through myDB. In agent
 * mode, myAdminDB also becomes myDB, and the process registers with the server. It then keeps a
 * message loop running without a window so that ShowBalloonTip can reach the tray icon.
 * ShowBalloonTip needs StartAgent to have captured myAgentContext and created myNotifyIcon first.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BelbeTec {
    static class Program {
        /// <summary>
        /// SetDB replaces it; in agent mode it points to the same instance as myAdminDB.
        /// </summary>
        public static DB myDB = new DB();
        public static DB myAdminDB = new DB();
        public static AdminClient myAdmin = new AdminClient();
        public static Communication myCom = new Communication();
        public static Cryptography myCrypt = new Cryptography();
        public static Login myLogin = new Login();
        private static NotifyIcon myNotifyIcon;
        /// <summary>
        /// StartAgent captures it on the thread that then runs Application.Run, so work posted to
        /// it runs on that thread.
        /// </summary>
        private static SynchronizationContext myAgentContext;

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
            // Index 0 of GetCommandLineArgs holds the program path, so the test > 0 counts only a
            // real "/agent" argument; a result of -1 (not found) also fails.
            if (Array.IndexOf(Environment.GetCommandLineArgs(), "/agent") > 0) {
                SetDB(myAdminDB);
                StartAgent();
                return;
            }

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
                if (myNotifyIcon != null) {
                    myNotifyIcon.Dispose();
                }
                Environment.Exit(0);
            } 
            catch (Exception ex) {
                MessageBox.Show("Das Programm konnte nicht richtig beendet werden:" + ex.ToString());
                myAdminDB.Log("Fehler beim Beenden des Programms:", 1);
                myAdminDB.Log(ex.Message, 1);
                myAdminDB.SaveDB();
            }
        }

        /// <summary>
        /// Agent: meldet den PC beim Server und wartet auf dessen Installationen (Agent.Listen beendet das Programm)
        /// </summary>
        private static void StartAgent() {
            myDB.Log("Agent wird gestartet", 1);
            Client myClient = new Client();
            myClient.GrapClientInformations();

            Agent myAgent = new Agent();
            myAgent.IP = myDB.GetSYSValue("IP");
            myAgent.Port = Convert.ToInt32(myDB.GetSYSValue("Port"));
            // On failure, Exit saves the database, disconnects and ends the process through
            // Environment.Exit.
            if (!myAgent.Connect()) {
                myDB.Log("Fehler: Program-0001 Keine Verbindung zum Server " + myAgent.IP + ":" + myAgent.Port, 9);
                Exit();
            }

            // A plain thread has no synchronization context, so a WinForms one is installed before
            // capturing it. Post calls are then queued to the message loop started below.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            myAgentContext = SynchronizationContext.Current;
            myNotifyIcon = new NotifyIcon();
            myNotifyIcon.Icon = SystemIcons.Information;
            myNotifyIcon.Text = "BelbeTec Agent";
            myNotifyIcon.Visible = true;

            myAgent.StartListen();
            myAgent.Send(myCom.SendClientInformations(myClient));
            // Runs a message loop without a form; it keeps the agent alive and processes the
            // posted balloon-tip calls.
            Application.Run();
        }

        public static void ShowBalloonTip(string text, int timeInSeconds = 5) {
            //wird vom Empfangsthread des Agents aufgerufen: an den Thread der Nachrichtenschleife übergeben
            myAgentContext.Post(delegate { BallonTip(text, timeInSeconds); }, null);
        }

        private static void BallonTip(string text, int timeInSeconds = 5) {
            myNotifyIcon.BalloonTipTitle = "BelbeTec";
            myNotifyIcon.BalloonTipText = text;
            // The timeout is given in milliseconds, so the default 5 seconds becomes 5000 ms and
            // the 9999 seconds used by Installation becomes 9,999,000 ms.
            myNotifyIcon.ShowBalloonTip(timeInSeconds * 1000);
        }
    }
}
