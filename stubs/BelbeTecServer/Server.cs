// Stand-in für den BelbeTec Server. Der Server gehört nicht zu diesem Repository (er steuert andere
// Rechner); dieser Ersatz lässt Administrator und Agent gegen die eigene DB und Communication des
// Programms laufen: Anmeldung, Clients registrieren, Installationsanweisungen und Gruppen speichern,
// Installationsjobs je Client ausliefern. Kein Netzwerkscan, keine Pings.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BelbeTec
{
    public class Server
    {
        private DB myDB;
        private TcpListener listener;

        public Server(DB newDB)
        {
            myDB = newDB;
        }

        static void Main()
        {
            DB myDB = new DB();
            myDB.LoadDB();
            myDB.SaveDB();

            Server myServer = new Server(myDB);
            myServer.Start();
            Console.WriteLine("BelbeTec Server (Stand-in) auf " + myDB.GetSYSValue("IP") + ":" + myDB.GetSYSValue("Port") + ", DB: " + myDB.path);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Parse(myDB.GetSYSValue("IP")), Convert.ToInt32(myDB.GetSYSValue("Port")));
            listener.Start();
            Thread acceptThread = new Thread(Accept);
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Socket client = listener.AcceptSocket();
                    Thread clientThread = new Thread(delegate () { Serve(client); });
                    clientThread.IsBackground = true;
                    clientThread.Start();
                }
            }
            catch (SocketException)
            {
                //Listener wurde beendet
            }
        }

        /// <summary>
        /// Eine Verbindung: jede vollständig empfangene Nachricht wird beantwortet
        /// </summary>
        private void Serve(Socket client)
        {
            Communication com = new Communication();
            byte[] data = new byte[1024];
            Decoder decoder = Encoding.UTF8.GetDecoder();
            try
            {
                int length;
                while ((length = client.Receive(data)) > 0)
                {
                    char[] chars = new char[Encoding.UTF8.GetMaxCharCount(length)];
                    if (com.Recieve(new string(chars, 0, decoder.GetChars(data, 0, length, chars, 0))))
                    {
                        Answer(com, client);
                    }
                }
            }
            catch (Exception ex)
            {
                lock (myDB)
                {
                    myDB.Log("Fehler: Server-0001 Fehler bei der Verbindung: " + ex.Message, 9);
                }
            }
            client.Close();
        }

        private void Answer(Communication com, Socket client)
        {
            lock (myDB)
            {
                if (com.ReceiveType == "ClientInfo")
                {
                    myDB.UpdateClient(com.myClient);
                    client.Send(Encoding.UTF8.GetBytes(com.SendInstallation(myDB.GetInstallationJobsByClient(com.myClient))));
                    myDB.SaveDB();
                }

                if (com.ReceiveType == "Login")
                {
                    Cryptography myCrypt = new Cryptography();
                    com.myLogin.result = myCrypt.DeCrypt(com.myLogin.password, myDB) == myCrypt.DeCrypt(myDB.GetSYSValue("Password"), myDB);
                    com.myLogin.SetServerDBPath();
                    client.Send(Encoding.UTF8.GetBytes(com.SendLogin(com.myLogin)));
                    myDB.Log("Anmeldung " + (com.myLogin.result ? "erfolgreich" : "abgelehnt"), 1);
                    if (com.myLogin.result)
                    {
                        //Der Empfänger liest eine Nachricht je Empfang: die DB folgt als eigenes Stück
                        Thread.Sleep(500);
                        client.Send(Encoding.UTF8.GetBytes(com.SendDatabase(myDB)));
                    }
                }

                if (com.ReceiveType == "Installations")
                {
                    myDB.UpdateInstallation(com.myInst);
                    myDB.SaveDB();
                }

                if (com.ReceiveType == "Group")
                {
                    myDB.UpdateGroup(com.myGroup);
                    myDB.SaveDB();
                }
            }
        }
    }
}
