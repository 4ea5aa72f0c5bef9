/*
 * Shared helpers for the tests. New gives each test a DB in its own temporary folder. NewClient
 * builds clients from "Name:Hersteller:Version" strings. StartServer runs a Server for a DB on a
 * port that FreePort found free. WaitFor polls a condition while pumping the WinForms message
 * loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelbeTec.Tests
{
    /// <summary>
    /// Hilfen der Tests: eine DB im eigenen temporären Ordner, Clients, der Server-Stand-in auf einem freien Port
    /// </summary>
    static class TestDB
    {
        public static DB New()
        {
            DB db = new DB();
            // The "N" format gives 32 hex digits without hyphens, so each test gets a new, empty
            // folder.
            db.path = Path.Combine(Path.GetTempPath(), "BelbeTecTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(db.path);
            // The tests expect loading from an empty folder to create a DB with defaults, such as
            // the "Nicht zugeordnet" group and the default password.
            db.LoadDB();
            return db;
        }

        /// <summary>
        /// Client mit Anwendungen "Name:Hersteller:Version"
        /// </summary>
        public static Client NewClient(string Hostname, string OS, params string[] Apps)
        {
            Client myClient = new Client();
            myClient.Hostname = Hostname;
            myClient.Username = "user-" + Hostname;
            myClient.OS = OS;
            myClient.OS_arc = "x64";
            myClient.OS_SP = "";
            // Every client gets the same single NIC row.
            myClient.NICs.Rows.Add("10.0.0.1", "001122334455");
            foreach (string app in Apps)
            {
                string[] a = app.Split(':');
                // Each app string must contain at least two colons, otherwise a[2] throws. The
                // uninstall path is the same for every app.
                myClient.Apps.Rows.Add(a[0], a[1], a[2], "C:\\uninstall.exe");
            }
            return myClient;
        }

        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int Port = ((IPEndPoint)free.LocalEndpoint).Port;
            // The port is free only when checked. Another process may take it before the caller
            // binds it.
            free.Stop();
            return Port;
        }

        public static Server StartServer(DB db)
        {
            // The port is written into the DB before the Server is constructed.
            db.SetSYSValue("Port", FreePort().ToString());
            Server myServer = new Server(db);
            myServer.Start();
            return myServer;
        }

        /// <summary>
        /// Nachrichtenschleife laufen lassen, bis die Bedingung erfüllt ist
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is checked once more after the loop, so it still counts if it becomes
            // true exactly at the deadline.
            return condition();
        }
    }
}
