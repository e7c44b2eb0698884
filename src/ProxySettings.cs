/*
 * A modal dialog over the five proxy user settings. The constructor copies them into the controls.
 * OK writes all five back, saves them and ends the dialog with DialogResult.OK. Cancel or Esc end
 * it with DialogResult.Cancel and write nothing, so any edits are dropped. The password box masks
 * its text with the system password character.
 */
using System.Windows.Forms;
using Zalvalor.Properties;

namespace Zalvalor
{
    /// <summary>
    /// Edits the proxy the uploads go through. OK saves the values, Cancel leaves them as they
    /// were.
    /// </summary>
    class ProxySettings : System.Windows.Forms.Form
    {
        private CheckBox enabled_chk;
        private Label host_lbl;
        private TextBox host_txtbx;
        private Label port_lbl;
        private NumericUpDown port_nud;
        private Label user_lbl;
        private TextBox user_txtbx;
        private Label pwd_lbl;
        private TextBox pwd_txtbx;
        private Button ok_btn;
        private Button cancel_btn;
        private System.ComponentModel.IContainer components = null;

        public ProxySettings()
        {
            InitializeComponent();
            enabled_chk.Checked = Settings.Default.proxy_enabled;
            host_txtbx.Text = Settings.Default.proxy_host;
            // The control's range is 0 to 65535 here; a stored port outside that range makes this
            // assignment throw ArgumentOutOfRangeException.
            port_nud.Value = Settings.Default.proxy_port;
            user_txtbx.Text = Settings.Default.proxy_user;
            pwd_txtbx.Text = Settings.Default.proxy_pwd;
        }

        private void ok_btn_Click(object sender, System.EventArgs e)
        {
            Settings.Default.proxy_enabled = enabled_chk.Checked;
            Settings.Default.proxy_host = host_txtbx.Text;
            // The decimal Value is cast to int, which drops any fraction; the range 0 to 65535
            // always fits in an int.
            Settings.Default.proxy_port = (int)port_nud.Value;
            Settings.Default.proxy_user = user_txtbx.Text;
            Settings.Default.proxy_pwd = pwd_txtbx.Text;
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.enabled_chk = new System.Windows.Forms.CheckBox();
            this.host_lbl = new System.Windows.Forms.Label();
            this.host_txtbx = new System.Windows.Forms.TextBox();
            this.port_lbl = new System.Windows.Forms.Label();
            this.port_nud = new System.Windows.Forms.NumericUpDown();
            this.user_lbl = new System.Windows.Forms.Label();
            this.user_txtbx = new System.Windows.Forms.TextBox();
            this.pwd_lbl = new System.Windows.Forms.Label();
            this.pwd_txtbx = new System.Windows.Forms.TextBox();
            this.ok_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.port_nud)).BeginInit();
            this.SuspendLayout();
            // 
            // enabled_chk
            // 
            this.enabled_chk.AutoSize = true;
            this.enabled_chk.Location = new System.Drawing.Point(12, 12);
            this.enabled_chk.Name = "enabled_chk";
            this.enabled_chk.TabIndex = 0;
            this.enabled_chk.Text = "Upload through a proxy";
            // 
            // host_lbl
            // 
            this.host_lbl.AutoSize = true;
            this.host_lbl.Location = new System.Drawing.Point(12, 44);
            this.host_lbl.Name = "host_lbl";
            this.host_lbl.TabIndex = 1;
            this.host_lbl.Text = "Host";
            // 
            // host_txtbx
            // 
            this.host_txtbx.Location = new System.Drawing.Point(90, 41);
            this.host_txtbx.Name = "host_txtbx";
            this.host_txtbx.Size = new System.Drawing.Size(180, 20);
            this.host_txtbx.TabIndex = 2;
            // 
            // port_lbl
            // 
            this.port_lbl.AutoSize = true;
            this.port_lbl.Location = new System.Drawing.Point(12, 70);
            this.port_lbl.Name = "port_lbl";
            this.port_lbl.TabIndex = 3;
            this.port_lbl.Text = "Port";
            // 
            // port_nud
            // 
            this.port_nud.Location = new System.Drawing.Point(90, 67);
            this.port_nud.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.port_nud.Name = "port_nud";
            this.port_nud.Size = new System.Drawing.Size(80, 20);
            this.port_nud.TabIndex = 4;
            // 
            // user_lbl
            // 
            this.user_lbl.AutoSize = true;
            this.user_lbl.Location = new System.Drawing.Point(12, 96);
            this.user_lbl.Name = "user_lbl";
            this.user_lbl.TabIndex = 5;
            this.user_lbl.Text = "User";
            // 
            // user_txtbx
            // 
            this.user_txtbx.Location = new System.Drawing.Point(90, 93);
            this.user_txtbx.Name = "user_txtbx";
            this.user_txtbx.Size = new System.Drawing.Size(180, 20);
            this.user_txtbx.TabIndex = 6;
            // 
            // pwd_lbl
            // 
            this.pwd_lbl.AutoSize = true;
            this.pwd_lbl.Location = new System.Drawing.Point(12, 122);
            this.pwd_lbl.Name = "pwd_lbl";
            this.pwd_lbl.TabIndex = 7;
            this.pwd_lbl.Text = "Password";
            // 
            // pwd_txtbx
            // 
            this.pwd_txtbx.Location = new System.Drawing.Point(90, 119);
            this.pwd_txtbx.Name = "pwd_txtbx";
            this.pwd_txtbx.Size = new System.Drawing.Size(180, 20);
            this.pwd_txtbx.TabIndex = 8;
            this.pwd_txtbx.UseSystemPasswordChar = true;
            // 
            // ok_btn
            // 
            this.ok_btn.Location = new System.Drawing.Point(114, 154);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 9;
            this.ok_btn.Text = "OK";
            this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.Location = new System.Drawing.Point(195, 154);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 10;
            this.cancel_btn.Text = "Cancel";
            // 
            // ProxySettings
            // 
            this.AcceptButton = this.ok_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(284, 189);
            this.Controls.Add(this.enabled_chk);
            this.Controls.Add(this.host_lbl);
            this.Controls.Add(this.host_txtbx);
            this.Controls.Add(this.port_lbl);
            this.Controls.Add(this.port_nud);
            this.Controls.Add(this.user_lbl);
            this.Controls.Add(this.user_txtbx);
            this.Controls.Add(this.pwd_lbl);
            this.Controls.Add(this.pwd_txtbx);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.cancel_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxySettings";
            this.Text = "Proxy settings";
            ((System.ComponentModel.ISupportInitialize)(this.port_nud)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
