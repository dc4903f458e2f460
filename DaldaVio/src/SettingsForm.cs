/*
 * The settings dialog fills its controls from the shared ConfigManager config when it loads.
 * Picking an IP opens IpListForm, which hands its choice back through setIpAddress. OK stops the
 * scan service so its ports are free, checks the ports, writes the fields into the cached config,
 * saves it and restarts the service. Cancel writes nothing.
 */
using ConfigUtil;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DaldaVio
{
    /// <summary>
    /// 설정 창: 호스트 IP, FTP / WebDav 사용과 포트, 폴더 경로, 사용자를 설정하고 서비스에 적용한다.
    /// </summary>
    public partial class SettingsForm : Form
    {
        private MainForm mainForm;
        private LogWriter Log;

        public SettingsForm(MainForm mainForm, LogWriter log)
        {
            InitializeComponent();
            this.mainForm = mainForm;
            Log = log;
        }

        /// <summary>
        /// IP 목록 창에서 선택한 IP를 받는다.
        /// </summary>
        public void setIpAddress(string ip)
        {
            textBox_ip.Text = ip;
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            ConfigBean c = ConfigManager.Instance.getConfig();

            // IP가 설정되어 있지 않으면 시작할 때와 같은 순서로 찾는다
            string hostIP = c.webDavServer.hostIpAddress;
            // A found IP only fills the text box; it is stored in the config only when OK is
            // pressed.
            if (c.webDavServer.needAutoIpAddress())
            {
                hostIP = mainForm.GetPhysicalIPAdress();
                if (hostIP.Equals(string.Empty))
                    hostIP = MainForm.GetHostIPAddress1;
            }

            textBox_ip.Text = hostIP;
            checkBox_ftp.Checked = c.ftpServer.isUse();
            textBox_ftp_port.Text = c.ftpServer.port;
            checkBox_webdav.Checked = c.webDavServer.isUse();
            textBox_webdav_port.Text = c.webDavServer.port;
            // The SSL box shows only the WebDav setting, and OK writes it back only to
            // webDavServer.ssl.
            checkBox_ssl.Checked = c.webDavServer.isUseSSL();
            textBox_dir.Text = c.getDefaultDir().path;
            // With no users the ID and password boxes stay blank.
            if (c.getUserCount() > 0)
            {
                textBox_user_id.Text = c.users[0].id;
                textBox_user_pw.Text = c.users[0].pw;
            }

            // 서비스 구동 상태 표시
            alertControler_service.BackColor = mainForm.IsSYTEBEXSrv_Started() ? Color.LimeGreen : Color.Red;
        }

        private void button_ip_Click(object sender, EventArgs e)
        {
            // The list form gets this form so it can call setIpAddress; ShowDialog blocks until it
            // closes.
            using (IpListForm ipForm = new IpListForm(this))
            {
                ipForm.ShowDialog();
            }
        }

        private void button_dir_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Browsing starts at the path already in the box.
                dialog.SelectedPath = textBox_dir.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                    textBox_dir.Text = dialog.SelectedPath;
            }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // 서비스가 포트를 사용하고 있으므로 중지 후 포트 사용 여부를 확인한다
                mainForm.ScanService_Stop(mainForm.IsSYTEBEXSrv_Started());

                // int.Parse throws FormatException on non-numeric text, and the catch below shows
                // it in a message box.
                if (checkBox_ftp.Checked && !MainForm.tcpPortCheck(int.Parse(textBox_ftp_port.Text)))
                {
                    MessageBox.Show(string.Format("이미 {0}번 포트가 사용되고 있습니다. FTP 설정 '서버 포트'를 변경해 주십시오.", textBox_ftp_port.Text), mainForm.productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (checkBox_webdav.Checked && !MainForm.tcpPortCheck(int.Parse(textBox_webdav_port.Text)))
                {
                    MessageBox.Show(string.Format("이미 {0}번 포트가 사용되고 있습니다. WebDav 설정 '서버 포트'를 변경해 주십시오.", textBox_webdav_port.Text), mainForm.productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // This is the same object ConfigManager caches, so these writes are what
                // saveConfig serializes.
                ConfigBean c = ConfigManager.Instance.getConfig();
                c.ftpServer.use = checkBox_ftp.Checked ? "true" : "false";
                c.ftpServer.port = textBox_ftp_port.Text;
                c.webDavServer.use = checkBox_webdav.Checked ? "true" : "false";
                c.webDavServer.port = textBox_webdav_port.Text;
                c.webDavServer.ssl = checkBox_ssl.Checked ? "true" : "false";
                // An empty ID leaves the stored user unchanged.
                ConfigManager.Instance.setDefaultUser(textBox_user_id.Text, textBox_user_pw.Text);
                // setIp sets the host IP on both servers and setDefaultDir sets the first folder's
                // path before the whole config is written.
                ConfigManager.Instance.setIp(textBox_ip.Text).setDefaultDir(textBox_dir.Text).saveConfig();

                // 변경된 설정으로 서비스를 다시 시작한다
                mainForm.ScanService_ReStart();
                // Reached only when every step succeeded; after an exception the dialog stays
                // open.
                Close();
            }
            catch (Exception ex)
            {
                // The log line names the product, this class and this method.
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}", mainForm.productName, GetType().Name, MethodBase.GetCurrentMethod().Name, ex.ToString()));
                MessageBox.Show(ex.Message, mainForm.productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button_cencel_Click(object sender, EventArgs e)
        {
            // Closes without touching the config, since fields are copied into it only in the OK
            // handler.
            Close();
        }
    }
}
