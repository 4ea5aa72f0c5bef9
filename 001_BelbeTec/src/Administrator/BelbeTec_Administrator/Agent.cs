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
            try
            {
                while (this.server.Connected)
                {
                    data = new byte[1024];
             
                    int length = this.server.Receive(data);

                    if (mycom.Recieve(Encoding.UTF8.GetString(data, 0, length)))
                    {
                        if (mycom.ReceiveType == "Installations")
                        {
                            Installation myInstallation = new Installation();

                            myInstallation = mycom.myInst;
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
