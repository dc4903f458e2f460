/*
 * Tests the ZalriTec WebDAV server, its ServiceMain wrapper, request path mapping, and the user
 * and folder managers. Its static helpers are also used by DaldaVioTests. WebDavConfig saves a
 * fresh config through ConfigManager with a new temporary upload folder. PortAnswers and WaitPort
 * probe a local port over TCP. Client builds an HttpClient that sends Basic credentials.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ConfigUtil;
using Xunit;
using ZalriTec;

namespace Tests
{
    public class ZalriTecTests
    {
        // A WebDAV config over http on the given port, user scan/pw1 on a new folder.
        internal static string WebDavConfig(int port)
        {
            // A new GUID on each call keeps every test's upload folder separate.
            string dir = Path.Combine(Path.GetTempPath(), "sytebex-test-" + Guid.NewGuid().ToString("N"));
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location), "config.xml"));
            ConfigBean c = ConfigManager.Instance.loadConfig();
            ConfigManager.Instance.setScanType("WEBDAV");
            ConfigManager.Instance.setSsl("false");
            ConfigManager.Instance.setDefaultUser("scan", "pw1");
            c.webDavServer.port = port.ToString();
            // The setters return the manager, so the IP, the folder and the save can be chained.
            // The save comes after the port has been set on the bean.
            ConfigManager.Instance.setIp("127.0.0.1").setDefaultDir(dir).saveConfig();
            return dir;
        }

        internal static bool PortAnswers(int port)
        {
            try
            {
                // Connect succeeds only if something listens on the port; a refused connection
                // raises SocketException, which is read as false.
                using (var client = new TcpClient()) { client.Connect("127.0.0.1", port); return true; }
            }
            catch (SocketException) { return false; }
        }

        internal static bool WaitPort(int port, bool answers)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, and stops early once the state
            // matches. The final check gives the result, so a timeout returns false.
            for (int i = 0; i < 100 && PortAnswers(port) != answers; i++) Thread.Sleep(100);
            return PortAnswers(port) == answers;
        }

        internal static HttpClient Client(string user, string pw)
        {
            // The port comes from Constants.SERVER_CONF_PORT, which the test reads only after
            // ServiceMain.LoadConfig has run.
            var client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + Constants.SERVER_CONF_PORT + "/") };
            // The Basic header carries the base64 of "user:pw" encoded as UTF-8.
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + pw)));
            return client;
        }

        [Fact]
        public async System.Threading.Tasks.Task WebDav_PutThenPropfindListsTheFile_WrongPasswordGets401()
        {
            string dir = WebDavConfig(18081);
            // LoadConfig reads the config just saved and must succeed before the server is
            // created.
            Assert.True(new ServiceMain().LoadConfig());
            var server = new ZalriTec.Server.WebDavServer();
            // The server's private logWriter is moved beside the upload folder, so the folder
            // holds only this run's log file.
            var log = (AddrRegisterUI.LogWriter)typeof(ZalriTec.Server.WebDavServer).GetField("logWriter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
            log.DirPath = dir + "-logs";
            // start() blocks while serving, so it runs on a background thread that does not keep
            // the process alive.
            new Thread(() => server.start()) { IsBackground = true }.Start();
            WaitPort(18081, true);
            try
            {
                // The start is logged as a success while the server runs, not when it stops.
                Assert.Contains("Run Server SUCCESS", File.ReadAllText(Directory.GetFiles(log.DirPath)[0]));
                using (HttpClient client = Client("scan", "pw1"))
                {
                    Assert.Equal(HttpStatusCode.Created, (await client.PutAsync("scan1.pdf", new StringContent("PDF"))).StatusCode);
                    var propfind = new HttpRequestMessage(new HttpMethod("PROPFIND"), "");
                    propfind.Headers.Add("Depth", "1");
                    HttpResponseMessage listed = await client.SendAsync(propfind);
                    Assert.Equal(207, (int)listed.StatusCode);
                    // Depth 1 lists the root's children; the uploaded file's href is its path from
                    // the user's root.
                    Assert.Contains("<D:href>/scan1.pdf</D:href>", await listed.Content.ReadAsStringAsync());
                }
                using (HttpClient wrong = Client("scan", "bad"))
                {
                    HttpResponseMessage refused = await wrong.GetAsync("scan1.pdf");
                    Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
                    // The 401 reply carries a WWW-Authenticate header, which tells the client to
                    // send credentials.
                    Assert.True(refused.Headers.WwwAuthenticate.Count > 0);
                }
                // The PUT body is stored in the configured upload folder.
                Assert.Equal("PDF", File.ReadAllText(Path.Combine(dir, "scan1.pdf")));
            }
            finally
            {
                server.stop();
            }
        }

        [Fact]
        public void ServiceMain_StartServesTheConfiguredPort_StopClosesIt()
        {
            WebDavConfig(18082);
            var service = new ServiceMain();

            service.Start();
            Assert.True(WaitPort(18082, true));

            service.Stop();
            // Checked once with no wait, so Stop must have closed the listener before it returned.
            Assert.False(PortAnswers(18082));
        }

        [Fact]
        public void MapPath_KeepsRequestsInsideTheRoot()
        {
            string root = Path.GetFullPath(Path.GetTempPath()).TrimEnd('/') + "/root";

            // MapPath joins the request path to root, and "/" maps to root itself.
            Assert.Equal(root, ZalriTec.Server.WebDavServerStartup.MapPath(root, "/"));
            Assert.Equal(root + "/a/b.pdf", ZalriTec.Server.WebDavServerStartup.MapPath(root, "/a/b.pdf"));
            // A path whose ".." climbs out of root maps to null, even when the result only shares
            // root's prefix as text, as rootother does.
            Assert.Null(ZalriTec.Server.WebDavServerStartup.MapPath(root, "/../etc/passwd"));
            Assert.Null(ZalriTec.Server.WebDavServerStartup.MapPath(root, "/a/../../rootother/x"));
        }

        [Fact]
        public void PerUserHomeFolder_IsTheFolderPlusTheUserId()
        {
            // With a true third argument a user's root is the folder plus the user id; with false
            // it is the folder itself.
            DirManager.Instance.addDir(7, "/scans", true);
            DirManager.Instance.addDir(8, "/shared", false);
            UserManager.Instance.addUser("kim", "pw", 7);
            UserManager.Instance.addUser("lee", "pw", 8);

            Assert.Equal("/scans/kim", DirManager.Instance.getUserRoot(UserManager.Instance.login("kim", "pw")));
            Assert.Equal("/shared", DirManager.Instance.getUserRoot(UserManager.Instance.login("lee", "pw")));
            // A wrong password makes login return null.
            Assert.Null(UserManager.Instance.login("lee", "wrong"));
        }
    }
}
