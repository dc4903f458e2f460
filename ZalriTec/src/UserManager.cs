using System.Collections.Generic;

namespace ZalriTec
{
    /// <summary>
    /// The WebDAV users from the config, looked up by id when a request logs in.
    /// </summary>
    class UserManager
    {
        public static readonly UserManager Instance = new UserManager();

        public class User
        {
            public string id;
            public string pw;
            public int dirid;
        }

        readonly Dictionary<string, User> users = new Dictionary<string, User>();

        public void addUser(string id, string pw, int dirid)
        {
            users[id] = new User { id = id, pw = pw, dirid = dirid };
        }

        // The user whose id and password match, else null.
        public User login(string id, string pw)
        {
            User user;
            return users.TryGetValue(id, out user) && user.pw == pw ? user : null;
        }
    }
}
