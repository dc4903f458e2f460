/*
 * Runs as a hidden tray application that controls the SYTEBEXScanReceiverSvc Windows service
 * through Service_Controller and keeps the Start/Stop menu check marks in step with the service's
 * real state. On load, if the service is not running, it reads addr.ini, writes scan type, SSL,
 * default user and possibly a host IP into ConfigManager, checks that the FTP and WebDav ports are
 * free, creates Desktop\Scan as the default folder and starts the service. Menu handlers and the
 * public stop and restart methods repeat the status check, port check, folder creation and start
 * steps. Log and svcControl are created in MainForm_Load, and every later handler depends on them.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Net;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;

namespace DaldaVio
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created in MainForm_Load, not in the constructor. It is also handed to the service
        /// controller through LogSet and to each SettingsForm.
        /// </summary>
        LogWriter Log;
        /// <summary>
        /// Set only in MainForm_Load, after the config has loaded. If an exception is thrown before
        /// that point, it stays null, and every status, start and stop path relies on it.
        /// </summary>
        Service_Controller svcControl;

        /// <summary>
        /// Used as the caption of every message box and as the prefix of every log line.
        /// </summary>
        public string productName;
        public string className;
        // ini
        public string addrScanType;
        /// <summary>
        /// This field and the ones around it are filled by GetIniConfig from the ADDRESS_INFO
        /// section of addr.ini. They are read only when the service was not already running at
        /// load.
        /// </summary>
        public string addrSsl;
        public string addrHostIp;
        public string addrFileUserId;
        public string addrFileUserPw;

        /// <summary>
        /// Only builds the designer controls. All runtime setup happens in MainForm_Load.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception inside the try stops the remaining steps. It is logged with its full text
        /// and shown, so the settings form may not open on that run.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Log = new LogWriter();
            productName = Application.ProductName;
            className = GetType().Name;

            try
            {
                // Loads the config once. Its ftpServer and webDavServer values decide the auto-IP
                // step and the port checks below.
                ConfigUtil.ConfigBean c = ConfigUtil.ConfigManager.Instance.loadConfig();

                // The startup folder is saved to user settings so that the service executable path
                // is built from it.
                DaldaVio.Properties.Settings.Default.RootPath = Application.StartupPath;
                DaldaVio.Properties.Settings.Default.Save();

                // SYTEBEX Scan Receiver Service 제어 객체 생성
                string svcPath = DaldaVio.Properties.Settings.Default.RootPath + @"\SYTEBEXScanReceiverSvc.exe";
                svcControl = new Service_Controller("SYTEBEXScanReceiverSvc", svcPath);
                svcControl.LogSet = Log;
                Thread.Sleep(500);

                // When the service is already running, only the check marks are updated. The ini
                // values, IP, port checks and default folder are not touched.
                if (IsSYTEBEXSrv_Started())
                {
                    // SYTEBEX Scan Receiver Service 상태 연계
                    SYTEBEXScanService_State(true);
                }
                else
                {
                    SYTEBEXScanService_State(false);

                    // The return value is ignored. If reading the ini fails, the fields keep their
                    // previous values, which are null on first load, and these are passed to the
                    // setters below.
                    GetIniConfig();

                    // FTP 설정 저장
                    ConfigUtil.ConfigManager.Instance.setScanType(addrScanType);
                    ConfigUtil.ConfigManager.Instance.setSsl(addrSsl);
                    ConfigUtil.ConfigManager.Instance.setDefaultUser(addrFileUserId, addrFileUserPw);

                    string hostIP = c.ftpServer.hostIpAddress;

                    if (c.ftpServer.needAutoIpAddress())
                    {
                        hostIP = addrHostIp;

                        if (string.IsNullOrEmpty(hostIP))
                        {
                            hostIP = GetPhysicalIPAdress();

                            // GetPhysicalIPAdress returns an empty string, never null, on no match
                            // or on error, so this comparison covers its failure case.
                            if (hostIP.Equals(string.Empty))
                                hostIP = GetHostIPAddress1;
                        }

                        // The config is saved here only in the auto-IP case. The default-folder
                        // branch saves again later.
                        ConfigUtil.ConfigManager.Instance.setIp(hostIP).saveConfig();
                    }

                    // FTP 설정 서버 포트 사용 여부 확인 : 서비스 구동 전
                    if (c.ftpServer.use.Equals("true") && !tcpPortCheck(int.Parse(c.ftpServer.port)))
                    {
                        // int.Parse throws on a non-numeric port, and the outer catch handles it.
                        // FTP is checked first. If its port is busy, WebDav is not checked, the
                        // settings dialog opens and the service is not started.
                        MessageBox.Show(string.Format("이미 {0}번 포트가 사용되고 있습니다. FTP 설정 '서버 포트'를 변경해 주십시오.", c.ftpServer.port), productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        settingToolStripMenuItem_Click(sender, e);
                    }
                    else if (c.webDavServer.use.Equals("true") && !tcpPortCheck(int.Parse(c.webDavServer.port)))
                    {
                        MessageBox.Show(string.Format("이미 {0}번 포트가 사용되고 있습니다. WebDav 설정 '서버 포트'를 변경해 주십시오.", c.webDavServer.port), productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        settingToolStripMenuItem_Click(sender, e);
                    }
                    else
                    {
                        // 바탕화면의 Scan 폴더를 기본 폴더로 설정
                        string scanDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Scan");
                        // On this path the default folder is always overwritten with Desktop\Scan,
                        // whatever was configured before.
                        ConfigUtil.ConfigManager.Instance.setDefaultDir(scanDir).saveConfig();

                        // On failure, CreateDirectory has already shown its own message. The
                        // service is not started and the marks stay on Stop.
                        if (CreateDirectory(scanDir))
                        {
                            // SYTEBEX Scan Receiver Service 시작
                            if (svcControl.startService())
                                SYTEBEXScanService_State(true);
                            else
                                SYTEBEXScanService_State(false);
                        }
                    }
                }

                // 등록된 사용자가 없으면 설정 창을 보여준다
                if (c.getUserCount() < 1)
                    showSettingForm();
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack, goes to the log. The user sees
                // only the message.
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}", productName, className, MethodBase.GetCurrentMethod().Name, ex.ToString()));

                MessageBox.Show(ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Together with Opacity 0, the Minimized state and ShowInTaskbar false, this leaves only
        /// the tray icon visible after the first display.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // 실행 후 바로 감춤
            Hide();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Log.Log(string.Format("[{0}] {1}.{2}() - SYTEBEX SCAN RECEIVER Application Close!!", productName, className, MethodBase.GetCurrentMethod().Name));
        }
        
        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScanService_Start(sender, e);
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScanService_Stop();
        }

        private void settingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showSettingForm();
        }

        /// <summary>
        /// A new SettingsForm is always created. It is shown modally only when no open form has the
        /// same Name. Otherwise, Search brings the existing one forward and the new instance is
        /// disposed without ever being shown.
        /// </summary>
        private void showSettingForm()
        {
            using (SettingsForm uForm = new SettingsForm(this, Log))
            {
                if (Search(uForm.Name))
                {
                    uForm.ShowDialog();
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("'SYTEBEX Scan Receiver App'을 끝내시겠습니까?", productName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                TrayIcon.Visible = false;
                Close();
            }
        }

        /// <summary>
        /// Refreshes the check marks each time the pointer enters the service menu, so starts or
        /// stops made outside this app show up before the submenu is used.
        /// </summary>
        private void serviceToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            if (IsSYTEBEXSrv_Started())
            {
                // SYTEBEX Scan Receiver Service 상태 연계
                SYTEBEXScanService_State(true);
            }
            else
            {
                SYTEBEXScanService_State(false);
            }
        }

        /// <summary>
        /// Matches open forms by Name only. It returns false after focusing a match and true when
        /// none exists, so true means "safe to show a new one".
        /// </summary>
        private static bool Search(string formName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (formName.Equals(form.Name))
                {
                    form.BringToFront();	// 이미 띄어진 폼을 화면 앞으로 가져옴
                    form.Focus();
                    return false;
                }
            }
            return true;
        }

        public bool IsSYTEBEXSrv_Started()
        {
            if (svcControl.IsServiceStarted())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Uses getConfig rather than loadConfig, so it works on the config currently held by
        /// ConfigManager. The folder it creates is the configured default folder, not Desktop\Scan.
        /// </summary>
        private void ScanService_Start(object sender, EventArgs e)
        {
            if (IsSYTEBEXSrv_Started())
            {
                MessageBox.Show("서비스가 이미 시작되었습니다.", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // SYTEBEX Scan Receiver Service 상태 연계
                SYTEBEXScanService_State(true);
            }
            else
            {
                ConfigUtil.ConfigBean c = ConfigUtil.ConfigManager.Instance.getConfig();

                // FTP 설정 서버 포트 사용 여부 확인 : 서비스 구동 전
                if (c.ftpServer.use.Equals("true") && !tcpPortCheck(int.Parse(c.ftpServer.port)))
                {
                    MessageBox.Show(string.Format("이미 {0}번 포트가 사용되고 있습니다. FTP 설정 '서버 포트'를 변경해 주십시오.", c.ftpServer.port), productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    settingToolStripMenuItem_Click(sender, e);
                }
                else if (c.webDavServer.use.Equals("true") && !tcpPortCheck(int.Parse(c.webDavServer.port)))
                {
                    MessageBox.Show(string.Format("이미 {0}번 포트가 사용되고 있습니다. WebDav 설정 '서버 포트'를 변경해 주십시오.", c.webDavServer.port), productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    settingToolStripMenuItem_Click(sender, e);
                }
                else
                {
                    // An empty path makes CreateDirectory warn and return false, so nothing is
                    // started and the marks are left unchanged.
                    if (CreateDirectory(c.getDefaultDir().path))
                    {
                        // SYTEBEX Scan Receiver Service 시작
                        if (svcControl.startService())
                        {
                            MessageBox.Show("서비스가 시작되었습니다.", productName, MessageBoxButtons.OK, MessageBoxIcon.None);

                            // SYTEBEX Scan Receiver Service 상태 연계
                            SYTEBEXScanService_State(true);
                        }
                        else
                        {
                            MessageBox.Show("서비스 시작에 실패했습니다.", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            SYTEBEXScanService_State(false);
                        }
                    }
                }
            }
        }

        private void ScanService_Stop()
        {
            // The real status is queried first. If the stop fails, the marks are set back to the
            // running state.
            if (IsSYTEBEXSrv_Started())
            {
                // SYTEBEX Scan Receiver Service 서비스 구동 확인 후 중지시킨다
                if (svcControl.stopService())
                {
                    MessageBox.Show("서비스가 중지되었습니다.", productName, MessageBoxButtons.OK, MessageBoxIcon.None);

                    // SYTEBEX Scan Receiver Service 상태 연계
                    SYTEBEXScanService_State(false);
                }
                else
                {
                    MessageBox.Show("서비스 중지에 실패했습니다.", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // SYTEBEX Scan Receiver Service 상태 연계
                    SYTEBEXScanService_State(true);
                }
            }
            else
            {
                MessageBox.Show("서비스가 이미 중지되었습니다.", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // SYTEBEX Scan Receiver Service 상태 연계
                SYTEBEXScanService_State(false);
            }
        }

        /// <summary>
        /// 스캔 서비스(데몬, SYTEBEXScanReceiverSvc)가 실행중이면 해당 서비스를 중지시킨다.
        /// </summary>
        public void ScanService_Stop(bool isSvcStart)
        {
            // The caller supplies the running state, and no status query is made. With false,
            // nothing happens at all. After a successful stop, it waits 300 ms before returning.
            if (isSvcStart)
            {
                // SYTEBEX Scan Receiver Service 서비스 구동 확인 후 중지시킨다
                if (svcControl.stopService())
                {
                    // SYTEBEX Scan Receiver Service 상태 연계
                    SYTEBEXScanService_State(false);
                    Thread.Sleep(300);
                }
                else
                {
                    MessageBox.Show("서비스 중지에 실패했습니다.", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // SYTEBEX Scan Receiver Service 상태 연계
                    SYTEBEXScanService_State(true);
                }
            }
        }

        /// <summary>
        /// SYTEBEXScanReceiverSvc.exe 서비스가 시작 상태이면 서비스를 중지 후 다시 시작시키고, 중지 상태이면 바로 시작시킨다.
        /// </summary>
        public void ScanService_ReStart()
        {
            // Takes the config before stopping, so the folder path used for the restart is the one
            // held at the time of the call.
            ConfigUtil.ConfigBean c = ConfigUtil.ConfigManager.Instance.getConfig();

            if (IsSYTEBEXSrv_Started())
            {
                // SYTEBEX Scan Receiver Service 서비스 구동 확인 후 중지시킨다
                if (svcControl.stopService())
                {
                    // Waits 500 ms after stopping. If the service still reports as started, it
                    // waits one more 500 ms and then goes on to start regardless, so the total
                    // wait is at most 1 s.
                    Thread.Sleep(500);

                    if (IsSYTEBEXSrv_Started())
                    {
                        Thread.Sleep(500);
                    }

                    // SYTEBEX Scan Receiver Service 폴더 경로 확인 후 없으면 생성한다
                    if (CreateDirectory(c.getDefaultDir().path))
                    {
                        // SYTEBEX Scan Receiver Service 시작시킨다
                        if (svcControl.startService())
                        {
                            // SYTEBEX Scan Receiver Service 상태 연계
                            SYTEBEXScanService_State(true);
                        }
                        else
                        {
                            // SYTEBEX Scan Receiver Service 상태 연계
                            SYTEBEXScanService_State(false);
                        }
                    }
                }
                else
                {
                    // SYTEBEX Scan Receiver Service 상태 연계
                    SYTEBEXScanService_State(true);
                }
            }
            else
            {
                // SYTEBEX Scan Receiver Service 폴더 경로 확인 후 없으면 생성한다
                if (CreateDirectory(c.getDefaultDir().path))
                {
                    // SYTEBEX Scan Receiver Service 서버 서비스 실행되어 있지 않으면 바로 시작시킨다
                    if (svcControl.startService())
                    {
                        // SYTEBEX Scan Receiver Service 상태 연계
                        SYTEBEXScanService_State(true);
                    }
                    else
                    {
                        // SYTEBEX Scan Receiver Service 상태 연계
                        SYTEBEXScanService_State(false);
                    }
                }
            }
        }

        /// <summary>
        /// SYTEBEX Scan Receiver 프로그램과 SYTEBEX Scan Receiver Service 서비스 구동 상태 연계한다
        /// </summary>
        /// <param name="state">'true' - 구동 상태 / 'false' - 중지 상태</param>
        private void SYTEBEXScanService_State(bool state)
        {
            // The two items are always set as opposites, so exactly one of Start or Stop is
            // checked.
            if (state)
            {
                startToolStripMenuItem.Checked = true;
                startToolStripMenuItem.CheckState = CheckState.Checked;
                stopToolStripMenuItem.Checked = false;
                stopToolStripMenuItem.CheckState = CheckState.Unchecked;
            }
            else
            {
                startToolStripMenuItem.Checked = false;
                startToolStripMenuItem.CheckState = CheckState.Unchecked;
                stopToolStripMenuItem.Checked = true;
                stopToolStripMenuItem.CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// 특정 TCP 포트가 사용중인지 확인
        /// </summary>
        public static bool tcpPortCheck(int port)
        {
            bool result = true;
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] ipEndPoints = properties.GetActiveTcpListeners();

            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        private bool CreateDirectory(string path)
        {
            try
            {
                // A null path throws here. The catch then logs it, shows the message and returns
                // false, the same result as any other creation error.
                if (path.Equals(string.Empty))
                {
                    MessageBox.Show("'폴더 경로'를 설정해주십시오.", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // DirectoryInfo.Create also creates missing parent folders. An existing folder is
                // left as it is and counts as success.
                DirectoryInfo dirInfo = new DirectoryInfo(path);

                if (!dirInfo.Exists)
                    dirInfo.Create();
            }
            catch (Exception ex)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}", productName, className, MethodBase.GetCurrentMethod().Name, ex.ToString()));

                MessageBox.Show(ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each IPv4 match overwrites ip, so the last IPv4 address in the DNS list wins, and an
        /// empty string is returned if there is none. It has no try/catch, so DNS errors reach the
        /// caller.
        /// </summary>
        public static string GetHostIPAddress1
        {
            get
            {
                string ip = string.Empty;

                // 로컬PC의 호스트 이름
                IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());

                for (int i = 0; i < ipHost.AddressList.Length; i++)
                {
                    if (ipHost.AddressList[i].AddressFamily.Equals(AddressFamily.InterNetwork))
                    {
                        ip = ipHost.AddressList[i].ToString();
                    }
                }
                return ip;
            }
        }

        /// <summary>
        /// 사용중인 해당 NIC 정보를 가져온다.
        /// </summary>
        /// <returns></returns>
        public string GetPhysicalIPAdress()
        {
            // Returns the first IPv4 unicast address of the first Ethernet or Wi-Fi adapter, in
            // enumeration order, that has a gateway other than 0.0.0.0. Adapter up/down status is
            // not checked.
            try
            {
                foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                {
                    IPInterfaceProperties adapterProperties = n.GetIPProperties();

                    GatewayIPAddressInformationCollection GateWay = adapterProperties.GatewayAddresses;
                    // Gateway 정보가 없는경우, 패스.
                    if (GateWay.Count > 0)
                    {
                        foreach (GatewayIPAddressInformation g in GateWay)
                        {
                            if (!g.Equals(null))
                            {
                                // This is a text comparison. An IPv6 gateway also passes, because
                                // the IPv4 filter is applied only to the adapter's own addresses
                                // below.
                                if (!g.Address.ToString().Equals("0.0.0.0"))
                                {
                                    if (n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || n.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                                    {
                                        foreach (UnicastIPAddressInformation ip in n.GetIPProperties().UnicastAddresses)
                                        {
                                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                                            {
                                                return ip.Address.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}", productName, className, MethodBase.GetCurrentMethod().Name, ex.ToString()));

                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads five keys from a fixed path in the order written. On an exception, only the
        /// message is logged and shown, and it returns false. Fields assigned before the failure
        /// keep their new values, and the rest keep their old ones.
        /// </summary>
        private bool GetIniConfig()
        {
            try
            {
                var ini = new IniFile();
                ini.Load(@"C:\PrintSpool\addr.ini", false);

                addrScanType = ini["ADDRESS_INFO"]["SCANTYPE"].ToString();
                addrSsl = ini["ADDRESS_INFO"]["SSL"].ToString();
                addrHostIp = ini["ADDRESS_INFO"]["HOSTIP"].ToString();
                addrFileUserId = ini["ADDRESS_INFO"]["USERID"].ToString();
                addrFileUserPw = ini["ADDRESS_INFO"]["USERPW"].ToString();

                return true;
            }
            catch (Exception ex)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}", productName, className, MethodBase.GetCurrentMethod().Name, ex.Message));
                MessageBox.Show(ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Chooses the netsh syntax by OS major version: 6 and above uses advfirewall with a rule
        /// name, and anything lower uses the older allowedprogram form. It returns true once netsh
        /// has run to exit. The exit code and output are not inspected.
        /// </summary>
        public bool SetFirewall(string fullpath, string name, bool enable)
        {
            string CMD, CMD1, CMD2;

            if (enable)
            {
                CMD1 = "firewall add allowedprogram \"{0}\" \"{1}\" ENABLE";      //xp
                // For example, with fullpath C:\App\a.exe, name Scan and enable true on major
                // version 10, this becomes: advfirewall firewall add rule name="Scan" dir=in
                // action=allow program="C:\App\a.exe" enable=yes.
                CMD2 = "advfirewall firewall add rule name=\"{1}\" dir=in action=allow program=\"{0}\" enable=yes";      //win7, win8, win10
            }
            else
            {
                // The older delete form takes only the program path, so name is not used in this
                // case.
                CMD1 = "firewall delete allowedprogram \"{0}\"";      //xp
                CMD2 = "advfirewall firewall delete rule name=\"{1}\" program=\"{0}\"";      //win7, win8, win10
            }

            try
            {
                CMD = CMD1;

                // Windows Vista and later report major version 6 or higher, so every newer system
                // takes the advfirewall form.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    CMD = CMD2;
                }

                string COMMAND_LINE = string.Format(CMD, StripQuotes(fullpath), StripQuotes(name));

                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.CreateNoWindow = true;
                processStartInfo.FileName = "netsh.exe";
                processStartInfo.Arguments = COMMAND_LINE;
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;

                using (Process p = new Process())
                {
                    p.EnableRaisingEvents = false;
                    p.StartInfo = processStartInfo;
                    p.Start();

                    // Blocks the calling thread, which is the UI thread when called from a form,
                    // until netsh exits.
                    p.WaitForExit();
                    p.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}", productName, className, MethodBase.GetCurrentMethod().Name, ex.ToString()));

                MessageBox.Show(ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes every double quote so the values stay inside the quoted placeholders of the
        /// netsh format. Null becomes empty, and a"b becomes ab.
        /// </summary>
        private static string StripQuotes(string value)
        {
            return value == null ? string.Empty : value.Replace("\"", string.Empty);
        }
    }
}
