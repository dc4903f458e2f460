/*
 * Keeps one ConfigBean in memory, read from config.xml on the first getConfig. The setters change
 * that cached object only, and nothing reaches the file until saveConfig.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ConfigUtil
{
    /// <summary>
    /// Reads and writes the one config file beside this assembly, so the app and the service, both
    /// in the install folder, share it.
    /// </summary>
    public class ConfigManager
    {
        public static readonly ConfigManager Instance = new ConfigManager();

        /// <summary>
        /// The file sits beside the assembly, so every process loading this assembly from the same
        /// folder uses the same file.
        /// </summary>
        readonly string configPath = Path.Combine(Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location), "config.xml");
        readonly XmlSerializer serializer = new XmlSerializer(typeof(ConfigBean));
        ConfigBean config;

        ConfigManager()
        {
        }

        /// <summary>
        /// Always rereads the file and replaces the cached object, so any unsaved changes are lost.
        /// </summary>
        public ConfigBean loadConfig()
        {
            if (File.Exists(configPath))
            {
                using (var reader = File.OpenRead(configPath))
                    config = (ConfigBean)serializer.Deserialize(reader);
            }
            else
            {
                // Without a file, the defaults hold one folder with id 1 at Desktop\Scan, and
                // nothing is written until saveConfig.
                config = new ConfigBean();
                config.dirs.Add(new ConfigBean.ConfigDirBean { id = 1, path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Scan") });
            }
            return config;
        }

        public ConfigBean getConfig()
        {
            return config ?? loadConfig();
        }

        public void saveConfig()
        {
            // File.Create truncates an existing file before the whole cached config is serialized
            // into it.
            using (var writer = File.Create(configPath))
                serializer.Serialize(writer, getConfig());
        }

        // FTP or WEBDAV chooses the receiving server; any other value changes nothing.
        public void setScanType(string type)
        {
            if (type == null || !(type.Equals("FTP") || type.Equals("WEBDAV")))
                return;
            // For example, "FTP" sets ftp use to "true" and webdav use to "false".
            getConfig().ftpServer.use = type.Equals("FTP") ? "true" : "false";
            getConfig().webDavServer.use = type.Equals("WEBDAV") ? "true" : "false";
        }

        public void setSsl(string value)
        {
            // Only the exact lowercase strings are accepted, and the value goes to both servers.
            if (value == null || !(value.Equals("true") || value.Equals("false")))
                return;
            getConfig().ftpServer.ssl = value;
            getConfig().webDavServer.ssl = value;
        }

        // The default user is the first one, on the default folder.
        public void setDefaultUser(string id, string pw)
        {
            if (string.IsNullOrEmpty(id))
                return;
            ConfigBean c = getConfig();
            // With no users, one is created; otherwise only the first user is overwritten.
            if (c.users.Count == 0)
                c.users.Add(new ConfigBean.ConfigUserBean());
            c.users[0].id = id;
            c.users[0].pw = pw;
            // getDefaultDir reads dirs[0], so this throws ArgumentOutOfRangeException when the
            // config has no folders.
            c.users[0].dirid = c.getDefaultDir().id;
        }

        /// <summary>
        /// Returns this so calls can chain, as in setIp(...).setDefaultDir(...).saveConfig().
        /// </summary>
        public ConfigManager setIp(string ip)
        {
            getConfig().ftpServer.hostIpAddress = ip;
            getConfig().webDavServer.hostIpAddress = ip;
            return this;
        }

        public ConfigManager setDefaultDir(string path)
        {
            getConfig().getDefaultDir().path = path;
            return this;
        }
    }
}
