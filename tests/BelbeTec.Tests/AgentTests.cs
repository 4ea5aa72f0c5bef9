/*
 * Runs the real program as a separate agent process against a test server and checks what it
 * leaves behind. RunAgent points the agent's own DB at the server's port, starts the process and
 * waits for it to exit, then restores the port. WriteScript creates shell scripts that record the
 * arguments they were called with, so the tests can see which jobs ran and with what parameters.
 * The results are read from the output files, from the server DB and from the agent DB's log
 * table.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace BelbeTec.Tests
{
    /// <summary>
    /// Der Agent läuft als eigener Prozess (er beendet das Programm selbst) mit seiner eigenen DB
    /// </summary>
    public class AgentTests
    {
        private static DB AgentDB()
        {
            DB agentDB = new DB();
            // The agent's DB sits in a fixed folder under the common application data folder, so
            // every test in this class shares it.
            agentDB.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelbeTec") + "/BelbeTec Agent\\DB";
            agentDB.LoadDB();
            return agentDB;
        }

        /// <summary>
        /// Agent mit dem Port des Servers in seiner DB starten; danach gilt wieder sein eigener Port
        /// </summary>
        private static void RunAgent(string Port)
        {
            DB agentDB = AgentDB();
            // The agent's port is kept so the finally block can put it back after the run.
            string agentPort = agentDB.GetSYSValue("Port");
            agentDB.SetSYSValue("Port", Port);
            agentDB.SaveClientDB();
            try
            {
                // The agent is started through mono with the /agent switch. UseShellExecute =
                // false is required to start the executable directly.
                ProcessStartInfo agent = new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "BelbeTec.exe") + "\" /agent");
                agent.UseShellExecute = false;
                Process p = Process.Start(agent);
                // Waits at most 60 seconds. The agent must end on its own, otherwise the test
                // fails.
                Assert.True(p.WaitForExit(60000), "der Agent endet nicht");
            }
            finally
            {
                // The DB is reloaded instead of reusing the earlier copy. The agent process has
                // written to it in the meantime, for example log entries that the first test
                // reads, and saving the stale copy would overwrite them.
                agentDB = AgentDB();
                agentDB.SetSYSValue("Port", agentPort);
                agentDB.SaveClientDB();
            }
        }

        private static string WriteScript(string dir, string name)
        {
            string file = Path.Combine(dir, name + ".sh");
            // The script writes its arguments, joined by $* and wrapped in brackets, to
            // "<script>.out". For example, the parameter "--grüße zwei" gives "[--grüße zwei]\n"
            // and no parameter gives "[]\n".
            File.WriteAllText(file, "#!/bin/sh\necho \"[$*]\" > \"" + file + ".out\"\n");
            // chmod +x is needed because the agent runs the script as a program.
            Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
            return file;
        }

        [Fact]
        public void AgentMeldetDenPCUndFuehrtSeineJobsMitEigenenArgumentenAus()
        {
            DB serverDB = TestDB.New();
            // The first script's name contains a non-ASCII character, so running a job from such a
            // path is covered too.
            string job1 = WriteScript(serverDB.path, "jöb1");
            string job2 = WriteScript(serverDB.path, "job2");
            Installation myInst = new Installation();
            myInst.NewInstallation(job1, "", "", "", "Installation läuft", "1 - Nachricht aus dem Feld Message anzeigen", "Foo", "Acme", "1.0", "", "Installation", "--grüße zwei", myInst.Rules);
            serverDB.UpdateInstallation(myInst);
            myInst = new Installation();
            myInst.NewInstallation(job2, "", "", "", "", "0 - keine Nachricht anzeigen", "Bar", "Acme", "1.0", "", "Installation", "", myInst.Rules);
            serverDB.UpdateInstallation(myInst);
            Server myServer = TestDB.StartServer(serverDB);
            try
            {
                RunAgent(serverDB.GetSYSValue("Port"));
            }
            finally
            {
                myServer.Stop();
            }

            Assert.Equal("[--grüße zwei]\n", File.ReadAllText(job1 + ".out"));
            Assert.Equal("[]\n", File.ReadAllText(job2 + ".out"));
            Assert.Equal(new[] { Environment.MachineName }, serverDB.GetAllHostnames().Cast<string>());
            // Both jobs must end with Status "1" in the server DB.
            Assert.Equal(new[] { "1", "1" }, serverDB.InstallationJobs.Select().Select(r => r["Status"].ToString()));
            // Because job2's parameter is empty, the log text ends in a space before the closing
            // bracket.
            Assert.Contains("Script ausgeführt (" + job2 + " )", AgentDB().Logs.Select().Select(r => r[1].ToString()));
        }

        [Fact]
        public void OhneServerLogtDerAgentDieVerbindungUndEndet()
        {
            // The port comes from FreePort, so nothing is listening there and the agent cannot
            // connect.
            RunAgent(TestDB.FreePort().ToString());

            Assert.StartsWith("Fehler: Program-0001 Keine Verbindung zum Server", AgentDB().Logs.Select().Last()[1].ToString());
        }
    }
}
