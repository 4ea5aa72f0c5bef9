/*
 * Administrator side of the TCP connection. After Connect, StartListen reads the server's messages
 * on a background thread and passes each decoded chunk to a Communication object. When a "Login"
 * or "DB" message arrives, the handler updates Program state and the open FormLogin.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BelbeTec
{
    public class AdminClient : IPClient
    {
        private Communication mycom = new Communication();


        public void StartListen()
        {
            if (this.server.Connected)
            {
                // Starts only when already connected; the lowest-priority worker reads until the
                // socket closes or throws.
                Thread WorkerThread = new Thread(new ThreadStart(Listen));
                WorkerThread.Priority = ThreadPriority.Lowest;
                WorkerThread.Start();
            }
        }

        private void Listen()
        {
            // A single decoder for the whole loop keeps a UTF-8 sequence split across two
            // 1024-byte receives, so the next chunk completes it.
            Decoder mydecoder = Encoding.UTF8.GetDecoder();
            try
            {
                while (this.server.Connected)
                {
                    data = new byte[1024];

                    int length = this.server.Receive(data);
                    // Zero bytes means the server closed the connection, which ends the loop.
                    if (length == 0) { break; }
                    char[] chars = new char[Encoding.UTF8.GetMaxCharCount(length)];
                
                    if (mycom.Recieve(new string(chars, 0, mydecoder.GetChars(data, 0, length, chars, 0))))
                    {
                        if (mycom.ReceiveType == "Login")
                        {

                            Program.myLogin = mycom.myLogin;
                            FormLogin myLogin = Application.OpenForms["FormLogin"] as FormLogin;
                            myLogin.ConfirmLogin();
                        }

                        if (mycom.ReceiveType == "DB")
                        {
                            DB myDB = mycom.myDB;
                            Program.SetDB(myDB);

                            FormLogin myLogin = Application.OpenForms["FormLogin"] as FormLogin;
                            myLogin.CompleteLogin();
                      
                            // The database is saved only after the login form has been told the
                            // login is complete.
                            myDB.SaveClientDB();
                        }
                    }

               }
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
        }

        public  void SendFail()
        {
            MessageBox.Show("Übertragung an den Server fehlgeschlagen, bitte Starten Sie den Client neu");
        }
    }
}
