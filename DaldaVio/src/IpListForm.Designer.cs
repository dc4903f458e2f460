namespace DaldaVio
{
    partial class IpListForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.listBox_net = new System.Windows.Forms.ListBox();
            this.button_net_cencel = new System.Windows.Forms.Button();
            this.button_net_ok = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.listBox_net);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(239, 70);
            this.panel1.TabIndex = 28;
            // 
            // listBox_net
            // 
            this.listBox_net.FormattingEnabled = true;
            this.listBox_net.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.listBox_net.ItemHeight = 12;
            this.listBox_net.Location = new System.Drawing.Point(3, 3);
            this.listBox_net.Name = "listBox_net";
            this.listBox_net.Size = new System.Drawing.Size(233, 64);
            this.listBox_net.TabIndex = 0;
            // 
            // button_net_cencel
            // 
            this.button_net_cencel.Location = new System.Drawing.Point(154, 88);
            this.button_net_cencel.Name = "button_net_cencel";
            this.button_net_cencel.Size = new System.Drawing.Size(75, 23);
            this.button_net_cencel.TabIndex = 30;
            this.button_net_cencel.Text = "취 소";
            this.button_net_cencel.UseVisualStyleBackColor = true;
            this.button_net_cencel.Click += new System.EventHandler(this.button_net_cencel_Click);
            // 
            // button_net_ok
            // 
            this.button_net_ok.Location = new System.Drawing.Point(34, 88);
            this.button_net_ok.Name = "button_net_ok";
            this.button_net_ok.Size = new System.Drawing.Size(75, 23);
            this.button_net_ok.TabIndex = 29;
            this.button_net_ok.Text = "확 인";
            this.button_net_ok.UseVisualStyleBackColor = true;
            this.button_net_ok.Click += new System.EventHandler(this.button_net_ok_Click);
            // 
            // IpListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(263, 122);
            this.Controls.Add(this.button_net_cencel);
            this.Controls.Add(this.button_net_ok);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IpListForm";
            this.Text = "IP 목록";
            this.Load += new System.EventHandler(this.IpListForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListBox listBox_net;
        private System.Windows.Forms.Button button_net_cencel;
        private System.Windows.Forms.Button button_net_ok;
    }
}
