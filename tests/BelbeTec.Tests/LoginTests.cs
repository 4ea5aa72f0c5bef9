/*
 * Drives FormLogin against a real Server started on a free port. A wrong password must be rejected
 * and the form left open. The right one must close the dialog with OK and load the server's
 * clients and groups into Program.myDB. A separate test checks the message when no server is
 * listening. The last test checks that AdminClient's listening stops using the CPU once the remote
 * side closes the connection.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BelbeTec.Tests
{
    public class LoginTests
    {
        [Fact]
        public void FalschesPasswortAbgelehntRichtigesBringtDieServerDB()
        {
            DB serverDB = TestDB.New();
            for (int i = 0; i < 20; i++)
            {
                // Twenty clients with distinct app versions, plus a long non-ASCII group
                // description, make the login answer large. All of it must arrive unchanged.
                serverDB.UpdateClient(TestDB.NewClient("pc-" + i, "Windows 10", "Foo:Acme:1." + i));
            }
            Group myGroup = new Group();
            myGroup.GroupName = "Büro";
            myGroup.GroupDescription = new string('ä', 1500) + "x" + new string('ö', 1500);
            serverDB.UpdateGroup(myGroup);
            Server myServer = TestDB.StartServer(serverDB);
            Program.SetDB(new DB());

            FormLogin frmLogin = new FormLogin();
            frmLogin.Show();
            try
            {
                frmLogin.Controls["textBoxIP"].Text = serverDB.GetSYSValue("IP");
                frmLogin.Controls["textBoxPort"].Text = serverDB.GetSYSValue("Port");
                frmLogin.Controls["textBoxPassword"].Text = "1234";
                ((Button)frmLogin.Controls["buttonLogin"]).PerformClick();

                // The button click does not set the result by the time it returns, so WaitFor
                // pumps the message loop until the status label changes.
                Assert.True(TestDB.WaitFor(() => frmLogin.Controls["labelStatus"].Text.Contains("fehlgeschlagen")));
                Assert.False(Program.myLogin.result);
                // A failed login must not load any server data into the program's DB.
                Assert.Equal(0, Program.myDB.Client.Rows.Count);
                Assert.True(frmLogin.Visible);

                // "0000" is the default password of a new DB.
                frmLogin.Controls["textBoxPassword"].Text = "0000";
                ((Button)frmLogin.Controls["buttonLogin"]).PerformClick();

                Assert.True(TestDB.WaitFor(() => frmLogin.DialogResult == DialogResult.OK));
                Assert.True(Program.myLogin.result);
                Assert.Equal(20, Program.myDB.Client.Rows.Count);
                Assert.Equal(20, Program.myDB.GetAllClientsByGroup("Nicht zugeordnet").Count);
                Assert.Equal(myGroup.GroupDescription, Program.myDB.GetGroupDescription("Büro"));
            }
            finally
            {
                frmLogin.Dispose();
                // The successful login leaves Program.myAdmin connected, so it is disconnected
                // before the server stops.
                Program.myAdmin.Disconnect();
                myServer.Stop();
            }
        }

        [Fact]
        public void OhneServerWirdDieFehlendeVerbindungGemeldet()
        {
            FormLogin frmLogin = new FormLogin();
            frmLogin.Show();
            try
            {
                frmLogin.Controls["textBoxIP"].Text = "127.0.0.1";
                // Port 1 on the loopback address has no listener, so the connection is refused.
                frmLogin.Controls["textBoxPort"].Text = "1";
                ((Button)frmLogin.Controls["buttonLogin"]).PerformClick();

                // Unlike the login test, the status is already set when PerformClick returns, and
                // the button must be enabled again.
                Assert.StartsWith("Keine Verbindung zum Server 127.0.0.1:1", frmLogin.Controls["labelStatus"].Text);
                Assert.True(frmLogin.Controls["buttonLogin"].Enabled);
                Assert.False(new IPClient { Port = 1 }.Send("<Login></Login>"));
            }
            finally
            {
                frmLogin.Dispose();
            }
        }

        [Fact]
        public void SchliesstDerServerDieVerbindungEndetDasLauschen()
        {
            // Port 0 makes the OS pick a free port. The listener stands in for the server.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            AdminClient myAdmin = new AdminClient();
            myAdmin.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Assert.True(myAdmin.Connect());
            myAdmin.StartListen();
            // The accepted connection is closed at once, so the client's receive side sees the
            // remote end close.
            listener.AcceptSocket().Close();
            listener.Stop();

            // After the thread has had 200 ms to notice the close, the process may use less than
            // 500 ms of CPU in the following second. A receive thread that keeps looping after the
            // close would exceed that.
            Thread.Sleep(200);
            TimeSpan cpu = Process.GetCurrentProcess().TotalProcessorTime;
            Thread.Sleep(1000);
            double used = (Process.GetCurrentProcess().TotalProcessorTime - cpu).TotalMilliseconds;
            myAdmin.Disconnect();
            Assert.True(used < 500, "der Empfangsthread läuft leer: " + used + " ms");
        }
    }
}
