using System.Collections.Generic;

namespace ConfigUtil
{
    /// <summary>
    /// The settings shared by the app (DaldaVio) and the receiving service (ZalriTec), kept as one
    /// XML file. Flags are the strings "true" / "false", as the callers compare them.
    /// </summary>
    public class ConfigBean
    {
        public ConfigServerBean ftpServer = new ConfigServerBean { use = "true", port = "21", ssl = "false" };
        public ConfigServerBean webDavServer = new ConfigServerBean { use = "true", port = "443", ssl = "true" };
        public List<ConfigUserBean> users = new List<ConfigUserBean>();
        public List<ConfigDirBean> dirs = new List<ConfigDirBean>();

        public class ConfigServerBean
        {
            public string use;
            public string port;
            public string ssl;
            public string hostIpAddress = string.Empty;

            public bool isUse()
            {
                return "true".Equals(use);
            }

            public bool isUseSSL()
            {
                return "true".Equals(ssl);
            }

            // No host IP set: the app picks one at start-up.
            public bool needAutoIpAddress()
            {
                return string.IsNullOrEmpty(hostIpAddress);
            }
        }

        public class ConfigUserBean
        {
            public string id;
            public string pw;
            public int dirid;
        }

        public class ConfigDirBean
        {
            public int id;
            public string path;
            public string userHome = "false";

            // A per-user home folder: each user gets path\id.
            public bool isUseUserHome()
            {
                return "true".Equals(userHome);
            }
        }

        public int getUserCount()
        {
            return users.Count;
        }

        // The first folder is the default one.
        public ConfigDirBean getDefaultDir()
        {
            return dirs[0];
        }
    }
}
