/*
 * Login dialog for the administrator: it connects to the server once, sends the encrypted
 * password, then waits for the server's answer, which the receive thread delivers through
 * ConfirmLogin. A successful login closes the dialog with OK, either at once when the server
 * database loads directly, or later through CompleteLogin. Both callbacks marshal onto the UI
 * thread with BeginInvoke.
 */
using System;
using System.Windows.Forms;

namespace BelbeTec
{
    public partial class FormLogin : Form
    {
        /// <summary>
        /// Stays false until Connect and StartListen succeed, so a failed attempt reconnects on the
        /// next click, while later clicks reuse the open connection.
        /// </summary>
        private bool connected = false;

        public FormLogin()
        {
            InitializeComponent();
            textBoxIP.Text = Program.myAdminDB.GetSYSValue("IP");
            textBoxPort.Text = Program.myAdminDB.GetSYSValue("Port");
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            //Eine Verbindung für alle Versuche: der Empfangsthread des AdminClient bleibt derselbe
            if (!connected)
            {
                Program.myAdmin.IP = textBoxIP.Text;
                // The port is parsed straight into Program.myAdmin.Port, and a non-numeric port
                // short-circuits before Connect is tried.
                if (!int.TryParse(textBoxPort.Text, out Program.myAdmin.Port) || !Program.myAdmin.Connect())
                {
                    labelStatus.Text = "Keine Verbindung zum Server " + textBoxIP.Text + ":" + textBoxPort.Text;
                    return;
                }
                Program.myAdmin.StartListen();
                connected = true;
            }

            // Stays disabled until ConfirmLogin reports a wrong password, so no second request is
            // sent while one is pending.
            buttonLogin.Enabled = false;
            labelStatus.Text = "Anmeldung wird geprüft ...";
            Program.myLogin.password = Program.myCrypt.Crypt(textBoxPassword.Text, Program.myAdminDB);
            Program.myAdmin.Send(Program.myCom.SendLogin(Program.myLogin));
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Program.Exit();
        }

        /// <summary>
        /// Antwort des Servers auf die Anmeldung (wird vom Empfangsthread des AdminClient aufgerufen)
        /// </summary>
        public void ConfirmLogin()
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                if (!Program.myLogin.result)
                {
                    labelStatus.Text = "Anmeldung fehlgeschlagen: das Passwort ist falsch.";
                    buttonLogin.Enabled = true;
                    textBoxPassword.SelectAll();
                    textBoxPassword.Focus();
                }
                else if (Program.myDB.AlternateLoadDB(Program.myAdmin.IP, Program.myLogin.ServerDBPath))
                {
                    CompleteLogin();
                }
                else
                {
                    // The dialog stays open with this message until CompleteLogin is called.
                    labelStatus.Text = "Anmeldung erfolgreich, die Datenbank wird übertragen ...";
                }
            });
        }

        /// <summary>
        /// Die Datenbank des Servers ist geladen
        /// </summary>
        public void CompleteLogin()
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            });
        }
    }
}
