/*
 * A modal dialog for two user settings: the automatic export switch and its download folder. The
 * constructor copies both settings into the controls. OK writes them back, saves them and ends the
 * dialog with DialogResult.OK. Cancel or Esc end it with DialogResult.Cancel and write nothing, so
 * any edits are dropped.
 */
using System.Windows.Forms;
using Zalvalor.Properties;

namespace Zalvalor
{
    /// <summary>
    /// Edits autodownload_enabled and autodownload_path. OK saves them, Cancel leaves them as
    /// they were.
    /// </summary>
    class AutoDownloadSettings : System.Windows.Forms.Form
    {
        private CheckBox enabled_chk;
        private Label path_lbl;
        private TextBox path_txtbx;
        private Button browse_btn;
        private Button ok_btn;
        private Button cancel_btn;
        private System.ComponentModel.IContainer components = null;

        public AutoDownloadSettings()
        {
            InitializeComponent();
            // This runs after InitializeComponent, which creates the controls; before that call
            // these fields are null.
            enabled_chk.Checked = Settings.Default.autodownload_enabled;
            path_txtbx.Text = Settings.Default.autodownload_path;
        }

        /// <summary>
        /// Seeds the picker with the typed path so it opens there; on any result other than OK the
        /// text box keeps its value.
        /// </summary>
        private void browse_btn_Click(object sender, System.EventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.SelectedPath = path_txtbx.Text;
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    path_txtbx.Text = folderDialog.SelectedPath;
                }
            }
        }

        private void ok_btn_Click(object sender, System.EventArgs e)
        {
            Settings.Default.autodownload_enabled = enabled_chk.Checked;
            Settings.Default.autodownload_path = path_txtbx.Text;
            // Save persists every changed user setting, not only these two.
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
            this.path_lbl = new System.Windows.Forms.Label();
            this.path_txtbx = new System.Windows.Forms.TextBox();
            this.browse_btn = new System.Windows.Forms.Button();
            this.ok_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // enabled_chk
            // 
            this.enabled_chk.AutoSize = true;
            this.enabled_chk.Location = new System.Drawing.Point(12, 12);
            this.enabled_chk.Name = "enabled_chk";
            this.enabled_chk.TabIndex = 0;
            this.enabled_chk.Text = "Export a stopped logger automatically";
            // 
            // path_lbl
            // 
            this.path_lbl.AutoSize = true;
            this.path_lbl.Location = new System.Drawing.Point(12, 42);
            this.path_lbl.Name = "path_lbl";
            this.path_lbl.TabIndex = 1;
            this.path_lbl.Text = "Download folder";
            // 
            // path_txtbx
            // 
            this.path_txtbx.Location = new System.Drawing.Point(12, 60);
            this.path_txtbx.Name = "path_txtbx";
            this.path_txtbx.Size = new System.Drawing.Size(290, 20);
            this.path_txtbx.TabIndex = 2;
            // 
            // browse_btn
            // 
            this.browse_btn.Location = new System.Drawing.Point(308, 58);
            this.browse_btn.Name = "browse_btn";
            this.browse_btn.Size = new System.Drawing.Size(30, 23);
            this.browse_btn.TabIndex = 3;
            this.browse_btn.Text = "...";
            this.browse_btn.Click += new System.EventHandler(this.browse_btn_Click);
            // 
            // ok_btn
            // 
            this.ok_btn.Location = new System.Drawing.Point(182, 96);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 4;
            this.ok_btn.Text = "OK";
            this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.Location = new System.Drawing.Point(263, 96);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 5;
            this.cancel_btn.Text = "Cancel";
            // 
            // AutoDownloadSettings
            // 
            this.AcceptButton = this.ok_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(350, 131);
            this.Controls.Add(this.enabled_chk);
            this.Controls.Add(this.path_lbl);
            this.Controls.Add(this.path_txtbx);
            this.Controls.Add(this.browse_btn);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.cancel_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoDownloadSettings";
            this.Text = "Auto download";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
