namespace DaldaVio
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_ip = new System.Windows.Forms.Label();
            this.textBox_ip = new System.Windows.Forms.TextBox();
            this.button_ip = new System.Windows.Forms.Button();
            this.checkBox_ftp = new System.Windows.Forms.CheckBox();
            this.label_ftp_port = new System.Windows.Forms.Label();
            this.textBox_ftp_port = new System.Windows.Forms.TextBox();
            this.checkBox_webdav = new System.Windows.Forms.CheckBox();
            this.label_webdav_port = new System.Windows.Forms.Label();
            this.textBox_webdav_port = new System.Windows.Forms.TextBox();
            this.checkBox_ssl = new System.Windows.Forms.CheckBox();
            this.label_dir = new System.Windows.Forms.Label();
            this.textBox_dir = new System.Windows.Forms.TextBox();
            this.button_dir = new System.Windows.Forms.Button();
            this.label_user_id = new System.Windows.Forms.Label();
            this.textBox_user_id = new System.Windows.Forms.TextBox();
            this.label_user_pw = new System.Windows.Forms.Label();
            this.textBox_user_pw = new System.Windows.Forms.TextBox();
            this.alertControler_service = new AlertControler();
            this.label_service = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cencel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_ip
            // 
            this.label_ip.AutoSize = true;
            this.label_ip.Location = new System.Drawing.Point(12, 18);
            this.label_ip.Name = "label_ip";
            this.label_ip.Size = new System.Drawing.Size(80, 12);
            this.label_ip.TabIndex = 0;
            this.label_ip.Text = "호스트 IP";
            // 
            // textBox_ip
            // 
            this.textBox_ip.Location = new System.Drawing.Point(100, 15);
            this.textBox_ip.Name = "textBox_ip";
            this.textBox_ip.Size = new System.Drawing.Size(150, 21);
            this.textBox_ip.TabIndex = 1;
            // 
            // button_ip
            // 
            this.button_ip.Location = new System.Drawing.Point(256, 14);
            this.button_ip.Name = "button_ip";
            this.button_ip.Size = new System.Drawing.Size(50, 23);
            this.button_ip.TabIndex = 2;
            this.button_ip.Text = "IP";
            this.button_ip.UseVisualStyleBackColor = true;
            this.button_ip.Click += new System.EventHandler(this.button_ip_Click);
            // 
            // checkBox_ftp
            // 
            this.checkBox_ftp.AutoSize = true;
            this.checkBox_ftp.Location = new System.Drawing.Point(12, 47);
            this.checkBox_ftp.Name = "checkBox_ftp";
            this.checkBox_ftp.Size = new System.Drawing.Size(85, 16);
            this.checkBox_ftp.TabIndex = 3;
            this.checkBox_ftp.Text = "FTP 사용";
            // 
            // label_ftp_port
            // 
            this.label_ftp_port.AutoSize = true;
            this.label_ftp_port.Location = new System.Drawing.Point(115, 48);
            this.label_ftp_port.Name = "label_ftp_port";
            this.label_ftp_port.Size = new System.Drawing.Size(60, 12);
            this.label_ftp_port.TabIndex = 4;
            this.label_ftp_port.Text = "서버 포트";
            // 
            // textBox_ftp_port
            // 
            this.textBox_ftp_port.Location = new System.Drawing.Point(185, 45);
            this.textBox_ftp_port.Name = "textBox_ftp_port";
            this.textBox_ftp_port.Size = new System.Drawing.Size(65, 21);
            this.textBox_ftp_port.TabIndex = 5;
            // 
            // checkBox_webdav
            // 
            this.checkBox_webdav.AutoSize = true;
            this.checkBox_webdav.Location = new System.Drawing.Point(12, 77);
            this.checkBox_webdav.Name = "checkBox_webdav";
            this.checkBox_webdav.Size = new System.Drawing.Size(85, 16);
            this.checkBox_webdav.TabIndex = 6;
            this.checkBox_webdav.Text = "WebDav 사용";
            // 
            // label_webdav_port
            // 
            this.label_webdav_port.AutoSize = true;
            this.label_webdav_port.Location = new System.Drawing.Point(115, 78);
            this.label_webdav_port.Name = "label_webdav_port";
            this.label_webdav_port.Size = new System.Drawing.Size(60, 12);
            this.label_webdav_port.TabIndex = 7;
            this.label_webdav_port.Text = "서버 포트";
            // 
            // textBox_webdav_port
            // 
            this.textBox_webdav_port.Location = new System.Drawing.Point(185, 75);
            this.textBox_webdav_port.Name = "textBox_webdav_port";
            this.textBox_webdav_port.Size = new System.Drawing.Size(65, 21);
            this.textBox_webdav_port.TabIndex = 8;
            // 
            // checkBox_ssl
            // 
            this.checkBox_ssl.AutoSize = true;
            this.checkBox_ssl.Location = new System.Drawing.Point(256, 77);
            this.checkBox_ssl.Name = "checkBox_ssl";
            this.checkBox_ssl.Size = new System.Drawing.Size(50, 16);
            this.checkBox_ssl.TabIndex = 9;
            this.checkBox_ssl.Text = "SSL";
            // 
            // label_dir
            // 
            this.label_dir.AutoSize = true;
            this.label_dir.Location = new System.Drawing.Point(12, 108);
            this.label_dir.Name = "label_dir";
            this.label_dir.Size = new System.Drawing.Size(80, 12);
            this.label_dir.TabIndex = 10;
            this.label_dir.Text = "폴더 경로";
            // 
            // textBox_dir
            // 
            this.textBox_dir.Location = new System.Drawing.Point(100, 105);
            this.textBox_dir.Name = "textBox_dir";
            this.textBox_dir.Size = new System.Drawing.Size(150, 21);
            this.textBox_dir.TabIndex = 11;
            // 
            // button_dir
            // 
            this.button_dir.Location = new System.Drawing.Point(256, 104);
            this.button_dir.Name = "button_dir";
            this.button_dir.Size = new System.Drawing.Size(50, 23);
            this.button_dir.TabIndex = 12;
            this.button_dir.Text = "...";
            this.button_dir.UseVisualStyleBackColor = true;
            this.button_dir.Click += new System.EventHandler(this.button_dir_Click);
            // 
            // label_user_id
            // 
            this.label_user_id.AutoSize = true;
            this.label_user_id.Location = new System.Drawing.Point(12, 138);
            this.label_user_id.Name = "label_user_id";
            this.label_user_id.Size = new System.Drawing.Size(80, 12);
            this.label_user_id.TabIndex = 13;
            this.label_user_id.Text = "사용자 ID";
            // 
            // textBox_user_id
            // 
            this.textBox_user_id.Location = new System.Drawing.Point(100, 135);
            this.textBox_user_id.Name = "textBox_user_id";
            this.textBox_user_id.Size = new System.Drawing.Size(150, 21);
            this.textBox_user_id.TabIndex = 14;
            // 
            // label_user_pw
            // 
            this.label_user_pw.AutoSize = true;
            this.label_user_pw.Location = new System.Drawing.Point(12, 168);
            this.label_user_pw.Name = "label_user_pw";
            this.label_user_pw.Size = new System.Drawing.Size(80, 12);
            this.label_user_pw.TabIndex = 15;
            this.label_user_pw.Text = "비밀번호";
            // 
            // textBox_user_pw
            // 
            this.textBox_user_pw.Location = new System.Drawing.Point(100, 165);
            this.textBox_user_pw.Name = "textBox_user_pw";
            this.textBox_user_pw.PasswordChar = '*';
            this.textBox_user_pw.Size = new System.Drawing.Size(150, 21);
            this.textBox_user_pw.TabIndex = 16;
            // 
            // alertControler_service
            // 
            this.alertControler_service.Location = new System.Drawing.Point(12, 196);
            this.alertControler_service.Name = "alertControler_service";
            this.alertControler_service.Size = new System.Drawing.Size(16, 16);
            this.alertControler_service.TabIndex = 17;
            // 
            // label_service
            // 
            this.label_service.AutoSize = true;
            this.label_service.Location = new System.Drawing.Point(34, 198);
            this.label_service.Name = "label_service";
            this.label_service.Size = new System.Drawing.Size(100, 12);
            this.label_service.TabIndex = 18;
            this.label_service.Text = "서비스 상태";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(80, 225);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 19;
            this.button_ok.Text = "확 인";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cencel
            // 
            this.button_cencel.Location = new System.Drawing.Point(180, 225);
            this.button_cencel.Name = "button_cencel";
            this.button_cencel.Size = new System.Drawing.Size(75, 23);
            this.button_cencel.TabIndex = 20;
            this.button_cencel.Text = "취 소";
            this.button_cencel.UseVisualStyleBackColor = true;
            this.button_cencel.Click += new System.EventHandler(this.button_cencel_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 260);
            this.Controls.Add(this.label_ip);
            this.Controls.Add(this.textBox_ip);
            this.Controls.Add(this.button_ip);
            this.Controls.Add(this.checkBox_ftp);
            this.Controls.Add(this.label_ftp_port);
            this.Controls.Add(this.textBox_ftp_port);
            this.Controls.Add(this.checkBox_webdav);
            this.Controls.Add(this.label_webdav_port);
            this.Controls.Add(this.textBox_webdav_port);
            this.Controls.Add(this.checkBox_ssl);
            this.Controls.Add(this.label_dir);
            this.Controls.Add(this.textBox_dir);
            this.Controls.Add(this.button_dir);
            this.Controls.Add(this.label_user_id);
            this.Controls.Add(this.textBox_user_id);
            this.Controls.Add(this.label_user_pw);
            this.Controls.Add(this.textBox_user_pw);
            this.Controls.Add(this.alertControler_service);
            this.Controls.Add(this.label_service);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cencel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "설정";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_ip;
        private System.Windows.Forms.TextBox textBox_ip;
        private System.Windows.Forms.Button button_ip;
        private System.Windows.Forms.CheckBox checkBox_ftp;
        private System.Windows.Forms.Label label_ftp_port;
        private System.Windows.Forms.TextBox textBox_ftp_port;
        private System.Windows.Forms.CheckBox checkBox_webdav;
        private System.Windows.Forms.Label label_webdav_port;
        private System.Windows.Forms.TextBox textBox_webdav_port;
        private System.Windows.Forms.CheckBox checkBox_ssl;
        private System.Windows.Forms.Label label_dir;
        private System.Windows.Forms.TextBox textBox_dir;
        private System.Windows.Forms.Button button_dir;
        private System.Windows.Forms.Label label_user_id;
        private System.Windows.Forms.TextBox textBox_user_id;
        private System.Windows.Forms.Label label_user_pw;
        private System.Windows.Forms.TextBox textBox_user_pw;
        private AlertControler alertControler_service;
        private System.Windows.Forms.Label label_service;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cencel;
    }
}
