/*
 * Tests the ConfigManager singleton. Each test deletes config.xml beside the ConfigUtil assembly
 * and reloads it, so it starts from the defaults. It then changes values through the manager and
 * checks them on the ConfigBean it holds, or on a fresh load after saving. The manager is one
 * shared instance, so a bean a test keeps reflects setter calls made after it was loaded.
 */
using System.IO;
using ConfigUtil;
using Xunit;

// The tests share one config file, the registry and the ports: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ConfigUtilTests
    {
        /// <summary>
        /// File.Delete does not throw when the file is absent, so Fresh works on a first run as
        /// well as after a saved config.
        /// </summary>
        static ConfigBean Fresh()
        {
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location), "config.xml"));
            return ConfigManager.Instance.loadConfig();
        }

        [Fact]
        public void SaveThenLoad_KeepsTheValues()
        {
            Fresh();
            ConfigManager.Instance.setDefaultUser("scan", "pw1");
            ConfigManager.Instance.setIp("127.0.0.1").setDefaultDir("/tmp/scan").saveConfig();

            ConfigBean c = ConfigManager.Instance.loadConfig();

            Assert.Equal("127.0.0.1", c.webDavServer.hostIpAddress);
            // setIp filled webDavServer's hostIpAddress and also turned off automatic IP, which is
            // read here on ftpServer.
            Assert.False(c.ftpServer.needAutoIpAddress());
            Assert.Equal("/tmp/scan", c.getDefaultDir().path);
            Assert.Equal(1, c.getUserCount());
            Assert.Equal("pw1", c.users[0].pw);
            // The single user's dirid must equal the default directory's id, which ties that user
            // to the folder just set.
            Assert.Equal(c.getDefaultDir().id, c.users[0].dirid);
        }

        [Fact]
        public void Defaults_FtpOn21_WebDavOn443WithSsl_AutoIp()
        {
            ConfigBean c = Fresh();

            Assert.Equal("21", c.ftpServer.port);
            Assert.False(c.ftpServer.isUseSSL());
            Assert.Equal("443", c.webDavServer.port);
            Assert.True(c.webDavServer.isUseSSL());
            Assert.True(c.webDavServer.needAutoIpAddress());
            Assert.Equal(0, c.getUserCount());
            Assert.False(c.getDefaultDir().isUseUserHome());
        }

        [Fact]
        public void ScanTypeAndSsl_ChooseTheServer_OtherValuesChangeNothing()
        {
            ConfigBean c = Fresh();

            // Scan type is picked by name. The next block shows that "SMB" and null leave the
            // current choice, and that a null SSL value or a null user changes nothing.
            ConfigManager.Instance.setScanType("WEBDAV");
            ConfigManager.Instance.setSsl("false");
            Assert.False(c.ftpServer.isUse());
            Assert.True(c.webDavServer.isUse());
            Assert.False(c.webDavServer.isUseSSL());

            ConfigManager.Instance.setScanType("SMB");
            ConfigManager.Instance.setScanType(null);
            ConfigManager.Instance.setSsl(null);
            ConfigManager.Instance.setDefaultUser(null, null);
            Assert.True(c.webDavServer.isUse());
            Assert.False(c.webDavServer.isUseSSL());
            Assert.Equal(0, c.getUserCount());

            ConfigManager.Instance.setScanType("FTP");
            Assert.True(c.ftpServer.isUse());
            Assert.False(c.webDavServer.isUse());
        }
    }
}
