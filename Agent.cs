/*
 * Agent side of the TCP connection. StartListen reads the server's messages on a lowest-priority
 * background thread. When Communication reports an "Installations" message, the agent runs that
 * installation, then disconnects and exits the program, so a single such message ends the agent.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BelbeTec
{
    public  class Agent:IPClient
    {
        private Communication mycom = new Communication();


        public void StartListen()
        {
            if (this.server.Connected)
            {
                Thread WorkerThread = new Thread(new ThreadStart(Listen));
                WorkerThread.Priority = ThreadPriority.Lowest;
                WorkerThread.Start();
            }
        }

        private void Listen()
        {
            // A single decoder for the whole loop completes UTF-8 sequences that are split across
            // two receives.
            Decoder mydecoder = Encoding.UTF8.GetDecoder();
            try
            {
                while (this.server.Connected)
                {
                    data = new byte[1024];
             
                    int length = this.server.Receive(data);
                    if (length == 0) { break; }
                    char[] chars = new char[Encoding.UTF8.GetMaxCharCount(length)];

                    if (mycom.Recieve(new string(chars, 0, mydecoder.GetChars(data, 0, length, chars, 0))))
                    {
                        if (mycom.ReceiveType == "Installations")
                        {
                            Installation myInstallation = mycom.myInst;
                            // The installation runs on this worker thread and finishes before the
                            // disconnect and program exit below.
                            myInstallation.RunInstallation();

                            Disconnect();
                            Program.Exit();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
        }
    }
}
