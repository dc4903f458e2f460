using System.Collections.Generic;
using System.IO;

namespace ZalriTec
{
    /// <summary>
    /// The receiving folders from the config; a user's root is the user's folder.
    /// </summary>
    class DirManager
    {
        public static readonly DirManager Instance = new DirManager();

        readonly Dictionary<int, string> paths = new Dictionary<int, string>();
        readonly Dictionary<int, bool> userHomes = new Dictionary<int, bool>();

        public void addDir(int id, string path, bool isUseUserHome)
        {
            paths[id] = path;
            userHomes[id] = isUseUserHome;
        }

        // The folder's path, plus the user id when the folder is a per-user home.
        public string getUserRoot(UserManager.User user)
        {
            return userHomes[user.dirid] ? Path.Combine(paths[user.dirid], user.id) : paths[user.dirid];
        }
    }
}
