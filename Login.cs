/*
 * Holds login state; SetServerDBPath copies the path reported by Program.myDB.
 */
namespace BelbeTec {
    public class Login {
        public bool result;
        public string password;
        public string ServerDBPath;

        public void SetServerDBPath() {
            ServerDBPath = Program.myDB.GetPath();
        }
    }
}
