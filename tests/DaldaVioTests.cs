/*
 * Drives the tray application's MainForm, SettingsForm and IpListForm through their private
 * controls. A WinForms timer answers every message box and modal settings window, so the test
 * never waits on a click. Each test writes a config with WebDAV on Port plus an addr.ini, then
 * creates MainForm. At start MainForm reads addr.ini, saves the config and starts the scan
 * service. The test then checks the recorded texts, the saved config and whether the port answers.
 * Dispose stops a running service before disposing the form, so the next test finds the port free.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using ConfigUtil;
using DaldaVio;
using Xunit;

namespace Tests
{
    public class DaldaVioTests : IDisposable
    {
        const int Port = 18090;
        /// <summary>
        /// Holds message box texts and modal settings window names in the order the timer met them;
        /// tests compare the whole list.
        /// </summary>
        readonly List<string> shown = new List<string>();
        /// <summary>
        /// This timer ticks on the UI thread. A modal dialog's own loop still delivers its ticks,
        /// so it can close a dialog whose ShowDialog call is blocking the test.
        /// </summary>
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
        MainForm form;

        public DaldaVioTests()
        {
            // sc.exe (stubs/bin on PATH) keeps this run's services apart.
            Environment.SetEnvironmentVariable("SC_STATE_DIR", Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "sc-state"));
            // Answers every message box (Yes / OK) and closes the settings window when it is shown
            // modally, keeping what they said.
            closer.Tick += (s, e) =>
            {
                // The open forms are copied into a list first, because closing a modal form inside
                // the loop can change Application.OpenForms.
                foreach (Form open in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    // The message box form is matched by type name, and its text is read by
                    // reflection from its private msgbox_text field.
                    if (open.GetType().Name == "MessageBoxForm")
                        shown.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                    else if (open.Modal && open is SettingsForm)
                        shown.Add(open.Name);
                    else
                        continue;
                    // Setting DialogResult on a modal form ends its dialog loop, so the caller's
                    // ShowDialog returns Yes. Any other form hit continue above and stays open.
                    open.DialogResult = DialogResult.Yes;
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Stop();
            if (form != null)
            {
                // The service is stopped here only if it is still running, so Port is free again
                // for the next test.
                if (form.IsSYTEBEXSrv_Started())
                    form.ScanService_Stop(true);
                form.Dispose();
            }
        }

        static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name. A wrong name makes GetField return null, and
            // the GetValue call then throws, failing the test.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // A config with WebDAV on Port and no user or host IP yet, and the printer's addr.ini in the
        // working folder, where C:\PrintSpool\addr.ini is found under MONO_IOMAP.
        static void FreshConfigAndAddrIni(string hostIp)
        {
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location), "config.xml"));
            // loadConfig returns the bean the manager keeps, so setting its port and then calling
            // saveConfig writes Port into the fresh file.
            ConfigManager.Instance.loadConfig().webDavServer.port = Port.ToString();
            ConfigManager.Instance.saveConfig();
            Directory.CreateDirectory("C:/PrintSpool");
            // Writes an ADDRESS_INFO section with SCANTYPE, SSL, HOSTIP, USERID and USERPW.
            // Passing an empty hostIp leaves HOSTIP blank, which lets a test see the adapter's IP
            // chosen automatically.
            File.WriteAllText("C:/PrintSpool/addr.ini", "[ADDRESS_INFO]\nSCANTYPE=WEBDAV\nSSL=false\nHOSTIP=" + hostIp + "\nUSERID=scan\nUSERPW=pw1\n");
        }

        MainForm StartMainForm()
        {
            // The form is kept in the field so Dispose can stop the service even after a failed
            // assertion.
            form = new MainForm();
            form.Show();
            return form;
        }

        [Fact]
        public void StartUp_TakesTheAddrIni_SavesTheConfig_StartsTheService()
        {
            FreshConfigAndAddrIni("127.0.0.1");

            StartMainForm();

            // An empty list means no message box and no settings window came up during start-up.
            Assert.Empty(shown);
            Assert.True(form.IsSYTEBEXSrv_Started());
            ConfigBean saved = ConfigManager.Instance.loadConfig();
            Assert.True(saved.webDavServer.isUse());
            Assert.False(saved.webDavServer.isUseSSL());
            Assert.Equal("127.0.0.1", saved.webDavServer.hostIpAddress);
            Assert.Equal("scan", saved.users[0].id);
            // addr.ini names no folder, so the default dir becomes a Scan folder on the desktop.
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Scan"), saved.getDefaultDir().path);
            // Waits, by polling, until the server listens before the PROPFIND is sent.
            Assert.True(ZalriTecTests.WaitPort(Port, true));
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + Port + "/");
            request.Method = "PROPFIND";
            request.Credentials = new NetworkCredential("scan", "pw1");
            // A 207 Multi-Status reply shows the server accepted the scan/pw1 credentials that
            // came from addr.ini.
            using (var response = (HttpWebResponse)request.GetResponse())
                Assert.Equal(207, (int)response.StatusCode);
        }

        [Fact]
        public void StartUp_WithoutAddrIni_ShowsItsError_StillStartsTheService()
        {
            FreshConfigAndAddrIni("");
            // The file is written and then deleted, so start-up takes the path where addr.ini is
            // missing.
            File.Delete("C:/PrintSpool/addr.ini");

            StartMainForm();

            // There are two entries: first the message box naming addr.ini, then the settings
            // window opened modally after it.
            Assert.Equal(2, shown.Count);
            Assert.Contains("addr.ini", shown[0]);
            Assert.Equal("SettingsForm", shown[1]);
            Assert.True(form.IsSYTEBEXSrv_Started());
        }

        [Fact]
        public void Tray_StopStartStartAgainExit()
        {
            FreshConfigAndAddrIni("127.0.0.1");
            StartMainForm();

            // PerformClick runs each menu item's click handler, as a click in the tray menu would.
            Field<ToolStripMenuItem>(form, "stopToolStripMenuItem").PerformClick();
            Assert.True(ZalriTecTests.WaitPort(Port, false));
            Assert.True(Field<ToolStripMenuItem>(form, "stopToolStripMenuItem").Checked);
            Field<ToolStripMenuItem>(form, "startToolStripMenuItem").PerformClick();
            Assert.True(form.IsSYTEBEXSrv_Started());
            // A second start while the service already runs gives its own message rather than a
            // restart.
            Field<ToolStripMenuItem>(form, "startToolStripMenuItem").PerformClick();
            Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();

            // One text per click, in click order. The last is the exit question; the timer answers
            // it Yes, which disposes the form and hides the tray icon.
            Assert.Equal(new[] { "서비스가 중지되었습니다.", "서비스가 시작되었습니다.", "서비스가 이미 시작되었습니다.", "'SYTEBEX Scan Receiver App'을 끝내시겠습니까?" }, shown);
            Assert.True(form.IsDisposed);
            Assert.False(Field<NotifyIcon>(form, "TrayIcon").Visible);
        }

        [Fact]
        public void Settings_OkSavesAndRestartsOnTheNewPort_EmptyFolderIsRefused()
        {
            FreshConfigAndAddrIni("127.0.0.1");
            StartMainForm();

            // OK in the settings saves the config and restarts the service with the new values.
            using (var settings = new SettingsForm(form, new DaldaVio.LogWriter()))
            {
                settings.Show();
                Field<TextBox>(settings, "textBox_webdav_port").Text = (Port + 1).ToString();
                Field<Button>(settings, "button_ok").PerformClick();
                // A successful OK hides the settings window.
                Assert.False(settings.Visible);
            }
            Assert.Equal((Port + 1).ToString(), ConfigManager.Instance.loadConfig().webDavServer.port);
            Assert.True(ZalriTecTests.WaitPort(Port + 1, true));
            // The old port no longer answers, so the restart released it.
            Assert.False(ZalriTecTests.PortAnswers(Port));

            using (var settings = new SettingsForm(form, new DaldaVio.LogWriter()))
            {
                settings.Show();
                // An empty folder path is refused with one message box, and afterwards the service
                // is not running.
                Field<TextBox>(settings, "textBox_dir").Text = "";
                Field<Button>(settings, "button_ok").PerformClick();
            }
            Assert.Equal(new[] { "'폴더 경로'를 설정해주십시오." }, shown);
            Assert.False(form.IsSYTEBEXSrv_Started());
        }

        [Fact]
        public void IpList_OkHandsTheFirstAdapterToTheSettings()
        {
            FreshConfigAndAddrIni("127.0.0.1");
            StartMainForm();
            using (var settings = new SettingsForm(form, new DaldaVio.LogWriter()))
            using (var ipList = new IpListForm(settings))
            {
                settings.Show();
                Field<TextBox>(settings, "textBox_ip").Text = "";
                ipList.Show();
                // The adapter list is read before OK, so its first address can be compared with
                // what OK writes into the settings' IP box and with MainForm's own choice.
                List<SYTEBEXNetInterface> adapters = ipList.GetPhysicalInterfaceList();
                Field<Button>(ipList, "button_net_ok").PerformClick();

                Assert.NotEmpty(adapters);
                Assert.Equal(form.GetPhysicalIPAdress(), adapters[0].getIpAddress());
                Assert.Equal(adapters[0].getIpAddress(), Field<TextBox>(settings, "textBox_ip").Text);
            }
        }

        [Fact]
        public void PortInUse_StartUpWarnsAndOpensSettings_AutoIpTakesTheAdapter_SettingsStayOpen()
        {
            FreshConfigAndAddrIni("");
            // A listener holds Port, so tcpPortCheck reports false there and true on a free port.
            var listener = new TcpListener(IPAddress.Any, Port);
            listener.Start();
            try
            {
                Assert.False(MainForm.tcpPortCheck(Port));
                Assert.True(MainForm.tcpPortCheck(Port + 2));

                StartMainForm();

                // Start-up shows the port-in-use message naming 18090 and then opens the settings,
                // without starting the service. The blank HOSTIP is still replaced by the
                // adapter's IP in the saved config.
                Assert.Equal(new[] { "이미 18090번 포트가 사용되고 있습니다. WebDav 설정 '서버 포트'를 변경해 주십시오.", "SettingsForm" }, shown);
                Assert.False(form.IsSYTEBEXSrv_Started());
                Assert.Equal(form.GetPhysicalIPAdress(), ConfigManager.Instance.loadConfig().webDavServer.hostIpAddress);

                shown.Clear();
                using (var settings = new SettingsForm(form, new DaldaVio.LogWriter()))
                {
                    settings.Show();
                    Field<Button>(settings, "button_ok").PerformClick();
                    // The port is still taken, so OK shows the same message and leaves the
                    // settings open.
                    Assert.True(settings.Visible);
                }
                Assert.Equal(new[] { "이미 18090번 포트가 사용되고 있습니다. WebDav 설정 '서버 포트'를 변경해 주십시오." }, shown);
            }
            finally
            {
                // The listener is stopped in finally, so the port is free for later tests even if
                // an assertion failed.
                listener.Stop();
            }
        }

        [Fact]
        public void IniFile_ReadsSectionsAndKeys_IgnoringCaseAndComments()
        {
            string path = Path.GetTempFileName();
            // Lines starting with ; or # are skipped, spaces around keys and values are trimmed,
            // and section and key lookups ignore case.
            File.WriteAllText(path, "; printer\n[address_info]\n SCANTYPE = FTP \n# note\nEMPTY=\n[OTHER]\nSCANTYPE=WEBDAV\n");
            var ini = new IniFile();
            ini.Load(path, false);

            Assert.Equal("FTP", ini["ADDRESS_INFO"]["scantype"].ToString());
            Assert.Equal("", ini["ADDRESS_INFO"]["EMPTY"].ToString());
            Assert.Equal("WEBDAV", ini["OTHER"]["SCANTYPE"].ToString());
            // A missing key throws KeyNotFoundException rather than returning an empty value, and
            // loading a missing file throws FileNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => ini["ADDRESS_INFO"]["USERID"]);
            Assert.Throws<FileNotFoundException>(() => ini.Load(path + ".missing", false));
        }
    }
}
