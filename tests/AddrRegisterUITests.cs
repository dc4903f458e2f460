/*
 * xUnit builds a new instance for each test, so the constructor resets the stub device's settings
 * every time, and Dispose releases that instance's browser. Login results are checked through the
 * controller's ErrorMsg text, and registrations by reading adrsList. Browser lifetime is checked
 * through FindIE, the log writer under parallel writes, and SetValues's code mapping by reading
 * private fields. The stub's address book is static, so registered entries outlive a single test.
 */
using System;
using System.Reflection;
using AddrRegisterUI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// RUI_Controller against the stand-in browser and the printer's Remote UI (stubs/), whose
    /// account admin/secret and PIN 1234 are set here.
    /// </summary>
    public class AddrRegisterUITests : IDisposable
    {
        readonly RUI_Controller rui = new RUI_Controller { Log = new AddrRegisterUI.LogWriter() };

        public AddrRegisterUITests()
        {
            Environment.SetEnvironmentVariable("RUI_DEVICE_ID", "admin");
            Environment.SetEnvironmentVariable("RUI_DEVICE_PASSWORD", "secret");
            Environment.SetEnvironmentVariable("RUI_DEVICE_PIN", "1234");
            // Environment variables are process-wide, so the switches one test sets are cleared
            // here to keep them from reaching later tests.
            foreach (string name in new[] { "RUI_DEVICE_LOGIN", "RUI_DEVICE_CHANGE_PASSWORD", "RUI_DEVICE_CERTIFICATE" })
                Environment.SetEnvironmentVariable(name, null);
        }

        public void Dispose()
        {
            rui.Dispose();
        }

        /// <summary>
        /// Each attempt uses its own controller, disposed in finally, so every login starts from a
        /// fresh browser. The result reads "True " on success, with nothing after the space.
        /// </summary>
        static string Login(string host, string password, string pin)
        {
            var controller = new RUI_Controller { Log = new AddrRegisterUI.LogWriter() };
            try
            {
                return controller.isRUIWeb(host, "admin", password, pin) + " " + controller.ErrorMsg;
            }
            finally
            {
                controller.Dispose();
            }
        }

        [Fact]
        public void IsRUIWeb_LogsInAndPassesThePin_RefusesWrongAccountPinAndHost()
        {
            // The cases, in order: a correct login, a wrong password, an empty PIN, a wrong PIN,
            // and a host the stub does not serve, which gets the page that cannot be shown. Each
            // failure's message is the one the controller sets.
            Assert.Equal("True ", Login("127.0.0.1", "secret", "1234"));
            Assert.Equal("False 관리자 계정을 확인해 주십시오.", Login("127.0.0.1", "wrong", "1234"));
            Assert.Equal("False 주소록 PIN 번호를 설정해 주십시오.", Login("127.0.0.1", "secret", ""));
            Assert.Equal("False 주소록 PIN 번호를 확인해 주십시오.", Login("127.0.0.1", "secret", "9999"));
            Assert.Equal("False 웹 페이지를 표시할 수 없음", Login("127.0.0.2", "secret", "1234"));

            // An IC card login that lands on the Change Password page goes on to the portal.
            Environment.SetEnvironmentVariable("RUI_DEVICE_LOGIN", "iccard");
            // The stub only checks that this variable is non-empty, so any value turns the Change
            // Password page on.
            Environment.SetEnvironmentVariable("RUI_DEVICE_CHANGE_PASSWORD", "ask");
            Assert.Equal("True ", Login("127.0.0.1", "secret", "1234"));
            // A certificate that IE does not trust is not clicked through, so no account is sent.
            Environment.SetEnvironmentVariable("RUI_DEVICE_CERTIFICATE", "untrusted");
            // With an untrusted certificate, the stub shows IE's certificate error page ahead of
            // the device's pages.
            Assert.Equal("False 웹 페이지 인증서 오류", Login("127.0.0.1", "secret", "1234"));
        }

        [Fact]
        public void AddNewAddress_NameAbsentThenListed_WebDavHttpsAndEmail()
        {
            // The address book persists across tests, so a random six-character suffix keeps the
            // absence check on the next lines true.
            string name = "ScanPC-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            rui.SetValues(name, "1", true, "", "WEBDAV", "127.0.0.1", "/scan", "scan", "pw1");
            Assert.True(rui.isRUIWeb("127.0.0.1", "admin", "secret", "1234"));

            Assert.False(rui.isContainsAddressName(name));
            Assert.True(rui.AddNewAddress("127.0.0.1", "admin", "secret"));
            Assert.True(rui.isContainsAddressName(name));
            // The stub writes each entry as its number followed by the quoted name, e-mail,
            // destination and user, so a file address has an empty e-mail field.
            Assert.Contains(rui.adrsList, a => a.Contains("\"" + name + "\",\"\",\"https://127.0.0.1/scan\",\"scan\""));

            // Type "0" is an e-mail address, so only the e-mail argument matters here.
            rui.SetValues(name + "-mail", "0", false, "scan@example.com", "", "", "", "", "");
            Assert.True(rui.AddNewAddress("127.0.0.1", "admin", "secret"));
            Assert.True(rui.isContainsAddressName(name + "-mail"));
            Assert.Contains(rui.adrsList, a => a.Contains("\"" + name + "-mail\",\"scan@example.com\""));
        }

        // FindIE returns an embedded interop type, which only AddrRegisterUI itself can name.
        static dynamic FindIE(string url)
        {
            // The null target works because FindIE is static; it returns null when no open window
            // shows the given URL.
            return typeof(RUI_Controller).GetMethod("FindIE").Invoke(null, new object[] { url });
        }

        [Fact]
        public void Browser_FindIEListsItUntilDispose_ThenAJobStartsANewOne()
        {
            Assert.True(rui.isRUIWeb("127.0.0.1", "admin", "secret", "1234"));
            // After isRUIWeb the browser stays on the Address Lists page, so FindIE finds it under
            // that URL.
            dynamic ie = FindIE("http://127.0.0.1:8000/address/");
            Assert.NotNull(ie);
            Assert.Contains("Address Lists", (string)ie.LocationName);

            // Dispose quits the window, which drops it from ShellWindows. The second Dispose shows
            // that disposing twice does not throw.
            rui.Dispose();
            Assert.Null(FindIE("http://127.0.0.1:8000/address/"));
            Assert.False(rui.isAliveWebBrowser());
            rui.Dispose();

            // A new job opens a new browser after the old one was disposed.
            Assert.True(rui.isRUIWeb("127.0.0.1", "admin", "secret", "1234"));
            Assert.NotNull(FindIE("http://127.0.0.1:8000/address/"));
        }

        [Fact]
        public void LogWriter_OneWriterFromManyThreads_KeepsEveryLine()
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sytebex-log-" + Guid.NewGuid());
            var log = new AddrRegisterUI.LogWriter(dir);

            System.Threading.Tasks.Parallel.For(0, 800, i => log.Log("line " + i));

            // All 800 concurrent writes must appear as separate lines in the one log file created
            // in the fresh folder.
            Assert.Equal(800, System.IO.File.ReadAllLines(System.IO.Directory.GetFiles(dir)[0]).Length);
        }

        [Fact]
        public void SetValues_MapsTypeProtocolAndSslToTheDeviceCodes()
        {
            // The fields are private instance fields, so they are read by name through reflection.
            Func<string, string> field = name => (string)typeof(RUI_Controller).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rui);
            Action<string, string, bool> set = (type, protocol, ssl) => rui.SetValues("n", type, ssl, "e@x", protocol, "host", "/p", "u", "p");

            set("0", "", false);
            Assert.Equal("2 e@x", field("addressType") + " " + field("emailAddress"));
            set("1", "FTP", true);
            Assert.Equal("7 6 ftps://host", field("addressType") + " " + field("protocol") + " " + field("hostAddress"));
            set("1", "FTP", false);
            Assert.Equal("6 host", field("protocol") + " " + field("hostAddress"));
            set("1", "SMB", true);
            Assert.Equal("7 host", field("protocol") + " " + field("hostAddress"));
            set("1", "WEBDAV", true);
            Assert.Equal("12 https://host", field("protocol") + " " + field("hostAddress"));
            set("1", "WEBDAV", false);
            Assert.Equal("12 http://host", field("protocol") + " " + field("hostAddress"));
        }
    }
}
