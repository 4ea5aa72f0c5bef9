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
            Assert.Equal("0000", new Cryptography().DeCrypt(loaded.GetSYSValue("Password"), loaded));
            Assert.Equal(new[] { "pc-a" }, loaded.GetAllClientsByGroup("Nicht zugeordnet").ToArray());
        }
    }
}
