/*
 * Covers installation instructions and the rules that choose their target clients. ClientsDB
 * builds three clients with different OS and app versions. NewInstallation builds an instruction
 * from rule strings. JobHosts lists the hosts that UpdateInstallation gave a job. The tests also
 * cover editing and deleting an instruction, re-saving a loaded one, checking short script paths,
 * and the FormRules dialog.
 */
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelbeTec.Tests
{
    public class InstallationTests
    {
        private static DB ClientsDB()
        {
            DB db = TestDB.New();
            // Fixture: pc-a runs Windows 10 with Foo 1.0 and Bar 3.1; pc-b runs Windows 7 with Foo
            // 2.0; pc-c runs Windows 10 with Bar 3.1.
            db.UpdateClient(TestDB.NewClient("pc-a", "Windows 10", "Foo:Acme:1.0", "Bar:Other:3.1"));
            db.UpdateClient(TestDB.NewClient("pc-b", "Windows 7", "Foo:Acme:2.0"));
            db.UpdateClient(TestDB.NewClient("pc-c", "Windows 10", "Bar:Other:3.1"));
            return db;
        }

        private static Installation NewInstallation(params string[] Rules)
        {
            Installation myInst = new Installation();
            // The instruction is for Foo by Acme, version 1.5, with parameter "/S". Each rule
            // string has the form "Typ Operator Value".
            myInst.FormToInstallation("\\\\server\\share\\foo.cmd", "", "admin", "pw", "", "0 - keine Nachricht anzeigen", "Foo", "Acme", "1.5", "", "Installation", new ArrayList(Rules), "/S");
            return myInst;
        }

        private static string JobHosts(DB db, Installation myInst)
        {
            DataTable jobs = db.GetInstallationInfosByInstallationID(myInst);
            // Joins the first column of the job rows, in the order of the table's default view,
            // with commas.
            return string.Join(",", jobs.DefaultView.ToTable().Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        [Fact]
        public void AnweisungBekommtJobsNurFuerPassendeClientsUndAppVersionDieApp()
        {
            DB db = ClientsDB();
            Installation myInst = NewInstallation("Application = Foo", "AppVersion = 1.0");

            db.UpdateInstallation(myInst);

            // Both rules must hold. pc-b has Foo but version 2.0, so only pc-a gets a job.
            Assert.Equal("pc-a", JobHosts(db, myInst));
            DataRow appVersionRule = db.Rules.Select("Typ='AppVersion'")[0];
            // The AppVersion rule is linked to Foo's App_ID, and GetAllRules lists it with its
            // R_ID in brackets.
            Assert.Equal(db.Applications.Select("DisplayName='Foo'")[0]["App_ID"], appVersionRule["App_ID"]);
            Assert.Contains("AppVersion = 1.0 (" + appVersionRule["R_ID"] + ")", db.GetAllRules("Foo").Cast<string>());
            // The password is stored encrypted, so it is decrypted before the comparison.
            Assert.Equal("pw", new Cryptography().DeCrypt(db.Installations.Rows[0]["Pw"].ToString(), db));
        }

        [Theory]
        [InlineData("pc-a,pc-c", "OS = Windows 10")]
        [InlineData("pc-b", "OS <> Windows 10")]
        [InlineData("pc-a,pc-b", "OS contains Windows 7,Windows 10", "Application wildcard Fo")]
        [InlineData("pc-a,pc-b,pc-c", "Group = Nicht zugeordnet")]
        [InlineData("pc-b", "Application = Foo", "AppVersion > 1.5")]
        [InlineData("pc-a", "Application = Foo", "AppVersion < 1.5")]
        [InlineData("pc-c", "Application <> Foo")]
        public void RegelnBestimmenDieClients(string Hosts, params string[] Rules)
        {
            DB db = ClientsDB();
            Installation myInst = NewInstallation(Rules);

            db.UpdateInstallation(myInst);

            Assert.Equal(Hosts, JobHosts(db, myInst));
        }

        [Fact]
        public void BearbeitenAendertDieAnweisungUndLoeschenNimmtSieMitJobsUndRegeln()
        {
            DB db = ClientsDB();
            Installation myInst = NewInstallation("Application = Foo");
            db.UpdateInstallation(myInst);

            Installation stored = db.GetInstallationByInstallationString(myInst.GetInstallationString(), true);
            Installation saved = NewInstallation("Application = Foo");
            // The fresh instruction takes over the stored I_ID, so UpdateInstallation treats it as
            // an edit rather than a new instruction.
            saved.Installations.Rows[0]["I_ID"] = stored.Installations.Rows[0]["I_ID"];
            saved.Installations.Rows[0]["Parameter"] = "/S /norestart";
            db.UpdateInstallation(saved);

            Assert.Equal(1, db.Installations.Rows.Count);
            Assert.Equal("/S /norestart", db.Installations.Rows[0]["Parameter"]);
            // The edit must not add a second rule link.
            Assert.Equal(1, db.InstallationRules.Rows.Count);

            saved.delete = true;
            db.UpdateInstallation(saved);

            Assert.Equal(0, db.Installations.Rows.Count);
            Assert.Equal(0, db.InstallationRules.Rows.Count);
            Assert.Equal(0, db.InstallationJobs.Rows.Count);
        }

        [Fact]
        public void GeladeneAnweisungBehaeltBeimSpeichernIhreRegeln()
        {
            DB db = TestDB.New();
            db.UpdateClient(TestDB.NewClient("pc-a", "Windows 10", "Bar:Other:3.1", "Foo:Acme:1.0"));
            db.UpdateInstallation(NewInstallation("AppVersion = 1.0"));

            Installation loaded = db.GetInstallationByID(db.Installations.Rows[0]["I_ID"].ToString());
            // The instruction is loaded by its ID and saved unchanged. It must keep exactly one
            // rule link and reuse the existing R_ID instead of creating a new rule.
            db.UpdateInstallation(loaded);

            Assert.Equal(1, db.InstallationRules.Rows.Count);
            Assert.Equal(db.Rules.Rows[0]["R_ID"], loaded.Rules.Rows[0]["R_ID"]);
        }

        [Fact]
        public void LeeresOderKurzesScriptWirdGeprueftStattAbzubrechen()
        {
            // These texts are empty, a lone quote or a single character. Exists must return false
            // for each of them without throwing.
            foreach (string text in new[] { "", "\"", "a" })
            {
                Script myScript = new Script();
                myScript.setScript(text);
                Assert.False(myScript.Exists());
            }
        }

        [Fact]
        public void FormRulesBietetDieRegelnDerSoftwareUndBautDieNeueRegel()
        {
            // FormRules reads from the global Program.myDB, so the test DB is set there first.
            Program.SetDB(ClientsDB());
            Program.myDB.UpdateInstallation(NewInstallation("Application = Foo", "AppVersion = 1.0", "OS = Windows 10"));
            ListBox used = new ListBox();
            used.Items.Add("Application = Foo");

            FormRules frmRule = new FormRules();
            // The software name is passed with a trailing space. Rules already in the used list,
            // such as "Application = Foo", must not be offered again.
            frmRule.FillRules("Foo ", used.Items);
            frmRule.Show();
            ListBox known = (ListBox)frmRule.Controls["listBoxRules"];
            Assert.Equal(new[] { "OS = Windows 10", "AppVersion = 1.0 (2)" }, known.Items.Cast<string>());

            ComboBox typ = (ComboBox)frmRule.Controls["comboBoxTyp"];
            typ.SelectedItem = "AppVersion";
            ComboBox value = (ComboBox)frmRule.Controls["comboBoxValue"];
            // For AppVersion, the value list offers Foo's versions from the clients (1.0, 2.0) and
            // from the instruction (1.5), sorted.
            Assert.Equal(new[] { "1.0", "1.5", "2.0" }, value.Items.Cast<string>());
            Assert.Empty(frmRule.GetSelectedRules());

            known.SelectedItem = "AppVersion = 1.0 (2)";
            ((ComboBox)frmRule.Controls["comboBoxOperator"]).SelectedItem = ">";
            // The padded value " 2.0 " must end up trimmed in the new rule "AppVersion > 2.0",
            // which is added after the selected known rule.
            value.Text = " 2.0 ";
            ((Button)frmRule.Controls["buttonSave"]).PerformClick();

            Assert.Equal(new[] { "AppVersion = 1.0 (2)", "AppVersion > 2.0" }, frmRule.GetSelectedRules().Cast<string>());
        }
    }
}
