/*
 * Covers groups and client deletion. Changes travel the same way as in the running program: they
 * are serialized with Communication, parsed back with Recieve, and the parsed object is handed to
 * DB.UpdateGroup or DB.UpdateClient. The tests check that members move between a group and "Nicht
 * zugeordnet", that the default group cannot be deleted, that Recieve copes with messages split
 * into pieces, and that deleting a client removes its rows from the related tables.
 */
using System.Linq;
using Xunit;

namespace BelbeTec.Tests
{
    public class GroupClientTests
    {
        private static Group Receive(Group myGroup)
        {
            Communication com = new Communication();
            // Round trip: SendGroup builds the message, Recieve parses it into com.myGroup. The DB
            // only ever sees the group after this transfer.
            Assert.True(com.Recieve(com.SendGroup(myGroup)));
            return com.myGroup;
        }

        [Fact]
        public void GruppeAnlegenAendernLoeschen()
        {
            DB db = TestDB.New();
            db.UpdateClient(TestDB.NewClient("pc-a", "Windows 10"));
            db.UpdateClient(TestDB.NewClient("pc-b", "Windows 10"));
            db.UpdateClient(TestDB.NewClient("pc-c", "Windows 10"));

            Group myGroup = new Group();
            myGroup.GroupName = "Buchhaltung";
            myGroup.GroupDescription = "Erster Stock";
            myGroup.MemberHostnames.Add("pc-a");
            myGroup.MemberHostnames.Add("pc-b");
            db.UpdateGroup(Receive(myGroup));

            Assert.Equal(new[] { "pc-a", "pc-b" }, db.GetAllClientsByGroup("Buchhaltung").Cast<string>());
            Assert.Equal("Erster Stock", db.GetGroupDescription("Buchhaltung"));

            myGroup.GroupDescription = "Zweiter Stock";
            myGroup.MemberHostnames.Remove("pc-b");
            // pc-b is taken out of the group and must fall back to "Nicht zugeordnet" together
            // with pc-c.
            db.UpdateGroup(Receive(myGroup));

            Assert.Equal(new[] { "pc-a" }, db.GetAllClientsByGroup("Buchhaltung").Cast<string>());
            Assert.Equal("Zweiter Stock", db.GetGroupDescription("Buchhaltung"));
            Assert.Equal(new[] { "pc-b", "pc-c" }, db.GetAllClientsByGroup("Nicht zugeordnet").Cast<string>());

            myGroup.delete = true;
            // Deleting the group must put all three clients back into the default group.
            db.UpdateGroup(Receive(myGroup));

            Assert.Equal(new[] { "Nicht zugeordnet" }, db.GetAllGroupNames().Cast<string>());
            Assert.Equal(3, db.GetAllClientsByGroup("Nicht zugeordnet").Count);
        }

        [Fact]
        public void GruppeKommtInStueckenUndNachEinerFehlerhaftenNachricht()
        {
            Group myGroup = new Group();
            myGroup.GroupName = "Buchhaltung";
            Communication com = new Communication();
            // Element names containing spaces make the XML invalid, so Recieve must return false.
            // The next calls must not be affected by this failure.
            Assert.False(com.Recieve("<Installations><InstallationJob>" + string.Concat(Enumerable.Repeat("<DB Column>x</DB Column>", 13)) + "</InstallationJob></Installations>"));

            string message = com.SendGroup(myGroup);
            // "<Group>" alone is an incomplete message, so Recieve returns false and must hold the
            // fragment. The rest of the message, sent in the next call, then completes the group.
            Assert.False(com.Recieve("<Group>"));
            Assert.True(com.Recieve(message.Substring("<Group>".Length)));
            Assert.Equal("Buchhaltung", com.myGroup.GroupName);
        }

        [Fact]
        public void DieStandardgruppeBleibt()
        {
            DB db = TestDB.New();
            Group myGroup = new Group();
            myGroup.GroupName = "Nicht zugeordnet";
            myGroup.delete = true;

            // The request to delete "Nicht zugeordnet" is passed to the DB directly. The group
            // must still be there afterwards.
            db.UpdateGroup(myGroup);

            Assert.Equal(new[] { "Nicht zugeordnet" }, db.GetAllGroupNames().Cast<string>());
        }

        [Fact]
        public void ClientLoeschenNimmtIhnMitAllenZeilen()
        {
            DB db = TestDB.New();
            db.UpdateClient(TestDB.NewClient("pc-a", "Windows 10", "Foo:Acme:1.0"));
            db.UpdateClient(TestDB.NewClient("pc-b", "Windows 10", "Foo:Acme:1.0", "Bar:Other:3.1"));

            Client myClient = db.GetClientByHostname("pc-b");
            myClient.delete = true;
            Communication com = new Communication();
            Assert.True(com.Recieve(com.SendClientInformations(myClient)));
            db.UpdateClient(com.myClient);

            Assert.Equal(new[] { "pc-a" }, db.GetAllHostnames().Cast<string>());
            Assert.Equal(1, db.ClientGroups.Rows.Count);
            Assert.Equal(1, db.NICs.Rows.Count);
            Assert.Equal(1, db.ClientApps.Rows.Count);
            // Only pc-b had "Bar", so deleting pc-b leaves "Foo" as the single application.
            Assert.Equal(new[] { "Foo" }, db.GetAllApplications("").Cast<string>());
        }
    }
}
