namespace BelbeTec
{
    public class Login
    {
        public string password;
        public bool result;
        public string ServerDBPath;

        /// <summary>
        /// Erhält den Pfad der ServerDB aus der Agent DB
        /// </summary>
        public void SetServerDBPath()
        {
            // ServerDBPath stays null until this method has run.
            ServerDBPath = Program.myDB.GetPath();
        }
    }
}
