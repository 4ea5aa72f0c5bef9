/*
 * Covers how a DB is saved and loaded. A saved DB must reload with its clients, apps, SYS values
 * and the default group. A Client.xml that cannot be read must not be overwritten when the DB is
 * saved again. A repeated client report must keep the stored description. A client file written by
 * SaveToFile must keep the hardware fields.
 */
using System.IO;
using Xunit;

namespace BelbeTec.Tests
{
    public class DBTests
    {
        [Fact]
        public void GespeicherteDBWirdWiederGeladen()
        {
            DB db = TestDB.New();
            db.UpdateClient(TestDB.NewClient("pc-a", "Windows 10", "Foo:Acme:1.0"));
            db.SetSYSValue("Port", "20000");
            db.SaveDB();

            DB loaded = new DB();
            loaded.path = db.path;
            loaded.LoadDB();

            Assert.Equal("pc-a", loaded.GetClientByHostname("pc-a").Hostname);
            Assert.Equal("Foo", loaded.GetClientByHostname("pc-a").Apps.Rows[0][0]);
            Assert.Equal("20000", loaded.GetSYSValue("Port"));
            // A new DB already holds an encrypted default password, which must decrypt to "0000"
            // after the reload.
            Assert.Equal("0000", new Cryptography().DeCrypt(loaded.GetSYSValue("Password"), loaded));
            // A client that was never assigned to a group lands in "Nicht zugeordnet".
            Assert.Equal(new[] { "pc-a" }, loaded.GetAllClientsByGroup("Nicht zugeordnet").ToArray());
        }

        [Fact]
        public void EineUnlesbareDateiWirdBeimSpeichernNichtUeberschrieben()
        {
            DB db = TestDB.New();
            db.UpdateClient(TestDB.NewClient("pc-a", "Windows 10"));
            db.SaveDB();
            string file = db.path + "\\Client.xml";
            // Removing the closing root tag makes Client.xml unreadable XML. The broken text is
            // kept so it can be compared afterwards.
            File.WriteAllText(file, File.ReadAllText(file).Replace("</NewDataSet>", ""));
            string content = File.ReadAllText(file);

            DB loaded = new DB();
            loaded.path = db.path;
            loaded.LoadDB();
            loaded.SaveDB();

            // Loading and saving again must leave the broken file byte for byte unchanged.
            Assert.Equal(content, File.ReadAllText(file));
        }

        [Fact]
        public void ErneuteMeldungBehaeltDieBeschreibung()
        {
            DB db = TestDB.New();
            Client myClient = TestDB.NewClient("pc-a", "Windows 10");
            myClient.Description = "Empfang";
            db.UpdateClient(myClient);
            // The same client is reported a second time. Its description must survive the update
            // and not be reset.
            db.UpdateClient(myClient);

            Assert.Equal("Empfang", db.Client.Rows[0]["ClientDescription"]);
        }

        [Fact]
        public void ClientDateiBehaeltDieHardware()
        {
            Client myClient = TestDB.NewClient("pc-a", "Windows 10", "Foo:Acme:1.0");
            string[] hardware = { "7XK2Q", "16514", "Intel Core i5", "2400", "SSD", "238", "8" };
            myClient.ServiceTag = hardware[0];
            myClient.ServiceExpessCode = hardware[1];
            myClient.CPUName = hardware[2];
            myClient.CPUTakt = hardware[3];
            myClient.HDD = hardware[4];
            myClient.HDDSize = hardware[5];
            myClient.RAMSize = hardware[6];
            string folder = TestDB.New().path;
            // SaveToFile stores the client as "<Hostname>.xml" in the given folder, which is the
            // path LoadFromFile opens next.
            Assert.True(myClient.SaveToFile(folder));

            Client loaded = new Client();
            Assert.True(loaded.LoadFromFile(folder + "\\pc-a.xml"));

            Assert.Equal(hardware, new[] { loaded.ServiceTag, loaded.ServiceExpessCode, loaded.CPUName, loaded.CPUTakt, loaded.HDD, loaded.HDDSize, loaded.RAMSize });
            Assert.Equal("Foo", loaded.Apps.Rows[0][0]);
        }
    }
}
