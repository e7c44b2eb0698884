namespace Zalvalor
{
    partial class FormManager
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManager));
            this.SystemStatus_lbl = new System.Windows.Forms.Label();
            this.ReadWriteThread = new System.ComponentModel.BackgroundWorker();
            this.FormUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.groupAlarms = new System.Windows.Forms.GroupBox();
            this.LLAlert_chk = new System.Windows.Forms.CheckBox();
            this.LAlert_chk = new System.Windows.Forms.CheckBox();
            this.HAlert_chk = new System.Windows.Forms.CheckBox();
            this.HHAlert_chk = new System.Windows.Forms.CheckBox();
            this.chart_l = new System.Windows.Forms.NumericUpDown();
            this.chart_h = new System.Windows.Forms.NumericUpDown();
            this.chart_hh = new System.Windows.Forms.NumericUpDown();
            this.chart_ll = new System.Windows.Forms.NumericUpDown();
            this.save_btn = new System.Windows.Forms.Button();
            this.groupSettings = new System.Windows.Forms.GroupBox();
            this.devicetime_lbl = new System.Windows.Forms.Label();
            this.serial_lbl = new System.Windows.Forms.Label();
            this.EraseTemperatures_chkbx = new System.Windows.Forms.CheckBox();
            this.deviceId_lbl = new System.Windows.Forms.Label();
            this.StatusBox_lbl = new System.Windows.Forms.Label();
            this.GetTemp_btn = new System.Windows.Forms.Button();
            this.groupDegree = new System.Windows.Forms.GroupBox();
            this.deg_radio_f = new System.Windows.Forms.RadioButton();
            this.deg_radio_c = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.startdelay_nud = new System.Windows.Forms.NumericUpDown();
            this.groupDelay = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.deviceName_lbl = new System.Windows.Forms.Label();
            this.software_version_lbl = new System.Windows.Forms.Label();
            this.chart_btn = new System.Windows.Forms.Button();
            this.groupTimeOption = new System.Windows.Forms.GroupBox();
            this.interval_radio = new System.Windows.Forms.RadioButton();
            this.duration_radio = new System.Windows.Forms.RadioButton();
            this.groupDuration = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.duration_mm_nud = new System.Windows.Forms.NumericUpDown();
            this.duration_hh_nud = new System.Windows.Forms.NumericUpDown();
            this.duration_dd_nud = new System.Windows.Forms.NumericUpDown();
            this.groupInterval = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.interval_ss_nud = new System.Windows.Forms.NumericUpDown();
            this.interval_mm_nud = new System.Windows.Forms.NumericUpDown();
            this.groupNotes = new System.Windows.Forms.GroupBox();
            this.SecondRow_txtbx = new System.Windows.Forms.TextBox();
            this.FirstRow_txtbx = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tripInfo_lbl = new System.Windows.Forms.Label();
            this.serverResponses_lbl = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.settingsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.italianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dutchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.russianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.proxySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoDownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.battery_lbl = new System.Windows.Forms.Label();
            this.firmware_version_lbl = new System.Windows.Forms.Label();
            this.low_battery_lbl = new System.Windows.Forms.Label();
            this.groupExport = new System.Windows.Forms.GroupBox();
            this.exportStatus_lbl = new System.Windows.Forms.Label();
            this.export_btn = new System.Windows.Forms.Button();
            this.autodownloadEnabled_lbl = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.downloadLocation_lbl = new System.Windows.Forms.Label();
            this.battery_bar = new NewProgressBar();
            this.groupAlarms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_l)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_h)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_hh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_ll)).BeginInit();
            this.groupSettings.SuspendLayout();
            this.groupDegree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startdelay_nud)).BeginInit();
            this.groupDelay.SuspendLayout();
            this.groupTimeOption.SuspendLayout();
            this.groupDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.duration_mm_nud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.duration_hh_nud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.duration_dd_nud)).BeginInit();
            this.groupInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.interval_ss_nud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interval_mm_nud)).BeginInit();
            this.groupNotes.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.groupExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // SystemStatus_lbl
            // 
            this.SystemStatus_lbl.ForeColor = System.Drawing.Color.Black;
            this.SystemStatus_lbl.Location = new System.Drawing.Point(190, 59);
            this.SystemStatus_lbl.Name = "SystemStatus_lbl";
            this.SystemStatus_lbl.Size = new System.Drawing.Size(100, 15);
            this.SystemStatus_lbl.TabIndex = 25;
            this.SystemStatus_lbl.Text = "Unknown";
            this.SystemStatus_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ReadWriteThread
            // 
            this.ReadWriteThread.WorkerReportsProgress = true;
            this.ReadWriteThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ReadWriteThread_DoWork);
            // 
            // FormUpdateTimer
            // 
            this.FormUpdateTimer.Enabled = true;
            this.FormUpdateTimer.Interval = 6;
            this.FormUpdateTimer.Tick += new System.EventHandler(this.FormUpdateTimer_Tick);
            // 
            // groupAlarms
            // 
            this.groupAlarms.Controls.Add(this.LLAlert_chk);
            this.groupAlarms.Controls.Add(this.LAlert_chk);
            this.groupAlarms.Controls.Add(this.HAlert_chk);
            this.groupAlarms.Controls.Add(this.HHAlert_chk);
            this.groupAlarms.Controls.Add(this.chart_l);
            this.groupAlarms.Controls.Add(this.chart_h);
            this.groupAlarms.Controls.Add(this.chart_hh);
            this.groupAlarms.Controls.Add(this.chart_ll);
            this.groupAlarms.Enabled = false;
            this.groupAlarms.Location = new System.Drawing.Point(12, 321);
            this.groupAlarms.Name = "groupAlarms";
            this.groupAlarms.Size = new System.Drawing.Size(166, 128);
            this.groupAlarms.TabIndex = 111;
            this.groupAlarms.TabStop = false;
            this.groupAlarms.Text = "Alarms";
            // 
            // LLAlert_chk
            // 
            this.LLAlert_chk.AutoSize = true;
            this.LLAlert_chk.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LLAlert_chk.ForeColor = System.Drawing.Color.Blue;
            this.LLAlert_chk.Location = new System.Drawing.Point(90, 73);
            this.LLAlert_chk.Name = "LLAlert_chk";
            this.LLAlert_chk.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LLAlert_chk.Size = new System.Drawing.Size(62, 17);
            this.LLAlert_chk.TabIndex = 89;
            this.LLAlert_chk.Text = "LL Alert";
            this.LLAlert_chk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LLAlert_chk.UseVisualStyleBackColor = true;
            this.LLAlert_chk.CheckedChanged += new System.EventHandler(this.LLAlert_chk_CheckedChanged);
            // 
            // LAlert_chk
            // 
            this.LAlert_chk.AutoSize = true;
            this.LAlert_chk.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LAlert_chk.ForeColor = System.Drawing.Color.Navy;
            this.LAlert_chk.Location = new System.Drawing.Point(90, 20);
            this.LAlert_chk.Name = "LAlert_chk";
            this.LAlert_chk.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LAlert_chk.Size = new System.Drawing.Size(56, 17);
            this.LAlert_chk.TabIndex = 87;
            this.LAlert_chk.Text = "L Alert";
            this.LAlert_chk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LAlert_chk.UseVisualStyleBackColor = true;
            this.LAlert_chk.CheckedChanged += new System.EventHandler(this.LAlert_chk_CheckedChanged);
            // 
            // HAlert_chk
            // 
            this.HAlert_chk.AutoSize = true;
            this.HAlert_chk.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.HAlert_chk.ForeColor = System.Drawing.Color.Maroon;
            this.HAlert_chk.Location = new System.Drawing.Point(10, 20);
            this.HAlert_chk.Name = "HAlert_chk";
            this.HAlert_chk.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.HAlert_chk.Size = new System.Drawing.Size(58, 17);
            this.HAlert_chk.TabIndex = 85;
            this.HAlert_chk.Text = "H Alert";
            this.HAlert_chk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.HAlert_chk.UseVisualStyleBackColor = true;
            this.HAlert_chk.CheckedChanged += new System.EventHandler(this.HAlert_chk_CheckedChanged);
            // 
            // HHAlert_chk
            // 
            this.HHAlert_chk.AutoSize = true;
            this.HHAlert_chk.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.HHAlert_chk.ForeColor = System.Drawing.Color.Red;
            this.HHAlert_chk.Location = new System.Drawing.Point(10, 73);
            this.HHAlert_chk.Name = "HHAlert_chk";
            this.HHAlert_chk.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.HHAlert_chk.Size = new System.Drawing.Size(63, 17);
            this.HHAlert_chk.TabIndex = 82;
            this.HHAlert_chk.Text = "HHAlert";
            this.HHAlert_chk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.HHAlert_chk.UseVisualStyleBackColor = true;
            this.HHAlert_chk.CheckedChanged += new System.EventHandler(this.HHAlert_chk_CheckedChanged);
            // 
            // chart_l
            // 
            this.chart_l.Enabled = false;
            this.chart_l.Location = new System.Drawing.Point(91, 43);
            this.chart_l.Maximum = new decimal(new int[] { 125, 0, 0, 0 });
            this.chart_l.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.chart_l.Name = "chart_l";
            this.chart_l.Size = new System.Drawing.Size(65, 20);
            this.chart_l.TabIndex = 88;
            // 
            // chart_h
            // 
            this.chart_h.Enabled = false;
            this.chart_h.Location = new System.Drawing.Point(10, 42);
            this.chart_h.Maximum = new decimal(new int[] { 125, 0, 0, 0 });
            this.chart_h.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.chart_h.Name = "chart_h";
            this.chart_h.Size = new System.Drawing.Size(65, 20);
            this.chart_h.TabIndex = 86;
            // 
            // chart_hh
            // 
            this.chart_hh.Enabled = false;
            this.chart_hh.Location = new System.Drawing.Point(10, 95);
            this.chart_hh.Maximum = new decimal(new int[] { 125, 0, 0, 0 });
            this.chart_hh.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.chart_hh.Name = "chart_hh";
            this.chart_hh.Size = new System.Drawing.Size(65, 20);
            this.chart_hh.TabIndex = 84;
            // 
            // chart_ll
            // 
            this.chart_ll.Enabled = false;
            this.chart_ll.Location = new System.Drawing.Point(90, 95);
            this.chart_ll.Maximum = new decimal(new int[] { 125, 0, 0, 0 });
            this.chart_ll.Minimum = new decimal(new int[] { 40, 0, 0, -2147483648 });
            this.chart_ll.Name = "chart_ll";
            this.chart_ll.Size = new System.Drawing.Size(65, 20);
            this.chart_ll.TabIndex = 90;
            // 
            // save_btn
            // 
            this.save_btn.Enabled = false;
            this.save_btn.Location = new System.Drawing.Point(331, 92);
            this.save_btn.Name = "save_btn";
            this.save_btn.Size = new System.Drawing.Size(178, 34);
            this.save_btn.TabIndex = 90;
            this.save_btn.Text = "Save settings";
            this.save_btn.UseVisualStyleBackColor = true;
            this.save_btn.Click += new System.EventHandler(this.send_labels_Click);
            // 
            // groupSettings
            // 
            this.groupSettings.Controls.Add(this.devicetime_lbl);
            this.groupSettings.Controls.Add(this.serial_lbl);
            this.groupSettings.Enabled = false;
            this.groupSettings.Location = new System.Drawing.Point(12, 87);
            this.groupSettings.Name = "groupSettings";
            this.groupSettings.Size = new System.Drawing.Size(310, 39);
            this.groupSettings.TabIndex = 48;
            this.groupSettings.TabStop = false;
            // 
            // devicetime_lbl
            // 
            this.devicetime_lbl.ForeColor = System.Drawing.Color.Teal;
            this.devicetime_lbl.Location = new System.Drawing.Point(172, 16);
            this.devicetime_lbl.Name = "devicetime_lbl";
            this.devicetime_lbl.Size = new System.Drawing.Size(132, 13);
            this.devicetime_lbl.TabIndex = 161;
            this.devicetime_lbl.Text = "[ devicetime ]";
            this.devicetime_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // serial_lbl
            // 
            this.serial_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.serial_lbl.AutoSize = true;
            this.serial_lbl.Location = new System.Drawing.Point(6, 16);
            this.serial_lbl.Name = "serial_lbl";
            this.serial_lbl.Size = new System.Drawing.Size(128, 13);
            this.serial_lbl.TabIndex = 56;
            this.serial_lbl.Text = "Serial Number : Unknown";
            // 
            // EraseTemperatures_chkbx
            // 
            this.EraseTemperatures_chkbx.AutoSize = true;
            this.EraseTemperatures_chkbx.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.EraseTemperatures_chkbx.Location = new System.Drawing.Point(371, 132);
            this.EraseTemperatures_chkbx.Name = "EraseTemperatures_chkbx";
            this.EraseTemperatures_chkbx.Size = new System.Drawing.Size(89, 17);
            this.EraseTemperatures_chkbx.TabIndex = 54;
            this.EraseTemperatures_chkbx.TabStop = false;
            this.EraseTemperatures_chkbx.Text = "Reset device";
            this.EraseTemperatures_chkbx.UseVisualStyleBackColor = true;
            this.EraseTemperatures_chkbx.Visible = false;
            this.EraseTemperatures_chkbx.CheckedChanged += new System.EventHandler(this.EraseTemperatures_CheckedChanged);
            // 
            // deviceId_lbl
            // 
            this.deviceId_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceId_lbl.Location = new System.Drawing.Point(339, 41);
            this.deviceId_lbl.Name = "deviceId_lbl";
            this.deviceId_lbl.Size = new System.Drawing.Size(170, 15);
            this.deviceId_lbl.TabIndex = 50;
            this.deviceId_lbl.Text = "ID :  012345678912";
            this.deviceId_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StatusBox_lbl
            // 
            this.StatusBox_lbl.AutoSize = true;
            this.StatusBox_lbl.BackColor = System.Drawing.SystemColors.Control;
            this.StatusBox_lbl.ForeColor = System.Drawing.Color.Teal;
            this.StatusBox_lbl.Location = new System.Drawing.Point(61, 42);
            this.StatusBox_lbl.Name = "StatusBox_lbl";
            this.StatusBox_lbl.Size = new System.Drawing.Size(67, 13);
            this.StatusBox_lbl.TabIndex = 21;
            this.StatusBox_lbl.Text = "not detected";
            this.StatusBox_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GetTemp_btn
            // 
            this.GetTemp_btn.Enabled = false;
            this.GetTemp_btn.Location = new System.Drawing.Point(331, 326);
            this.GetTemp_btn.Name = "GetTemp_btn";
            this.GetTemp_btn.Size = new System.Drawing.Size(178, 55);
            this.GetTemp_btn.TabIndex = 104;
            this.GetTemp_btn.Text = "Upload Temperatures";
            this.GetTemp_btn.UseVisualStyleBackColor = true;
            this.GetTemp_btn.Click += new System.EventHandler(this.GetTemp_btn_Click);
            // 
            // groupDegree
            // 
            this.groupDegree.Controls.Add(this.deg_radio_f);
            this.groupDegree.Controls.Add(this.deg_radio_c);
            this.groupDegree.Enabled = false;
            this.groupDegree.Location = new System.Drawing.Point(12, 131);
            this.groupDegree.Name = "groupDegree";
            this.groupDegree.Size = new System.Drawing.Size(166, 50);
            this.groupDegree.TabIndex = 113;
            this.groupDegree.TabStop = false;
            // 
            // deg_radio_f
            // 
            this.deg_radio_f.AutoSize = true;
            this.deg_radio_f.Location = new System.Drawing.Point(80, 21);
            this.deg_radio_f.Name = "deg_radio_f";
            this.deg_radio_f.Size = new System.Drawing.Size(75, 17);
            this.deg_radio_f.TabIndex = 116;
            this.deg_radio_f.TabStop = true;
            this.deg_radio_f.Text = "Fahrenheit";
            this.deg_radio_f.UseVisualStyleBackColor = true;
            this.deg_radio_f.CheckedChanged += new System.EventHandler(this.degree_CheckedChanged);
            // 
            // deg_radio_c
            // 
            this.deg_radio_c.AutoSize = true;
            this.deg_radio_c.Location = new System.Drawing.Point(10, 21);
            this.deg_radio_c.Name = "deg_radio_c";
            this.deg_radio_c.Size = new System.Drawing.Size(58, 17);
            this.deg_radio_c.TabIndex = 115;
            this.deg_radio_c.TabStop = true;
            this.deg_radio_c.Text = "Celsius";
            this.deg_radio_c.UseVisualStyleBackColor = true;
            this.deg_radio_c.CheckedChanged += new System.EventHandler(this.degree_CheckedChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(190, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 15);
            this.label5.TabIndex = 114;
            this.label5.Text = "System status";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // startdelay_nud
            // 
            this.startdelay_nud.Location = new System.Drawing.Point(11, 21);
            this.startdelay_nud.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.startdelay_nud.Name = "startdelay_nud";
            this.startdelay_nud.Size = new System.Drawing.Size(45, 20);
            this.startdelay_nud.TabIndex = 129;
            // 
            // groupDelay
            // 
            this.groupDelay.Controls.Add(this.label1);
            this.groupDelay.Controls.Add(this.startdelay_nud);
            this.groupDelay.Enabled = false;
            this.groupDelay.Location = new System.Drawing.Point(184, 131);
            this.groupDelay.Name = "groupDelay";
            this.groupDelay.Size = new System.Drawing.Size(138, 50);
            this.groupDelay.TabIndex = 131;
            this.groupDelay.TabStop = false;
            this.groupDelay.Text = "Start delay";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(62, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 14);
            this.label1.TabIndex = 145;
            this.label1.Text = "min";
            // 
            // deviceName_lbl
            // 
            this.deviceName_lbl.AutoSize = true;
            this.deviceName_lbl.Location = new System.Drawing.Point(14, 42);
            this.deviceName_lbl.Name = "deviceName_lbl";
            this.deviceName_lbl.Size = new System.Drawing.Size(47, 13);
            this.deviceName_lbl.TabIndex = 132;
            this.deviceName_lbl.Text = "Device :";
            // 
            // software_version_lbl
            // 
            this.software_version_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.software_version_lbl.Font = new System.Drawing.Font("Times New Roman", 7F);
            this.software_version_lbl.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.software_version_lbl.Location = new System.Drawing.Point(12, 614);
            this.software_version_lbl.Name = "software_version_lbl";
            this.software_version_lbl.Size = new System.Drawing.Size(495, 12);
            this.software_version_lbl.TabIndex = 133;
            this.software_version_lbl.Text = "Version ";
            this.software_version_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chart_btn
            // 
            this.chart_btn.Enabled = false;
            this.chart_btn.Location = new System.Drawing.Point(331, 393);
            this.chart_btn.Name = "chart_btn";
            this.chart_btn.Size = new System.Drawing.Size(177, 55);
            this.chart_btn.TabIndex = 138;
            this.chart_btn.Text = "Read temperature";
            this.chart_btn.UseVisualStyleBackColor = true;
            this.chart_btn.Click += new System.EventHandler(this.chart_btn_Click);
            // 
            // groupTimeOption
            // 
            this.groupTimeOption.Controls.Add(this.interval_radio);
            this.groupTimeOption.Controls.Add(this.duration_radio);
            this.groupTimeOption.Controls.Add(this.groupDuration);
            this.groupTimeOption.Controls.Add(this.groupInterval);
            this.groupTimeOption.Enabled = false;
            this.groupTimeOption.Location = new System.Drawing.Point(12, 188);
            this.groupTimeOption.Name = "groupTimeOption";
            this.groupTimeOption.Size = new System.Drawing.Size(310, 117);
            this.groupTimeOption.TabIndex = 146;
            this.groupTimeOption.TabStop = false;
            this.groupTimeOption.Text = "Device life";
            // 
            // interval_radio
            // 
            this.interval_radio.AutoSize = true;
            this.interval_radio.Location = new System.Drawing.Point(186, 24);
            this.interval_radio.Name = "interval_radio";
            this.interval_radio.Size = new System.Drawing.Size(92, 17);
            this.interval_radio.TabIndex = 148;
            this.interval_radio.Text = "Set by interval";
            this.interval_radio.UseVisualStyleBackColor = true;
            this.interval_radio.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // duration_radio
            // 
            this.duration_radio.AutoSize = true;
            this.duration_radio.Location = new System.Drawing.Point(10, 24);
            this.duration_radio.Name = "duration_radio";
            this.duration_radio.Size = new System.Drawing.Size(96, 17);
            this.duration_radio.TabIndex = 147;
            this.duration_radio.Text = "Set by duration";
            this.duration_radio.UseVisualStyleBackColor = true;
            this.duration_radio.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // groupDuration
            // 
            this.groupDuration.Controls.Add(this.label12);
            this.groupDuration.Controls.Add(this.label11);
            this.groupDuration.Controls.Add(this.label10);
            this.groupDuration.Controls.Add(this.duration_mm_nud);
            this.groupDuration.Controls.Add(this.duration_hh_nud);
            this.groupDuration.Controls.Add(this.duration_dd_nud);
            this.groupDuration.Enabled = false;
            this.groupDuration.Location = new System.Drawing.Point(10, 42);
            this.groupDuration.Name = "groupDuration";
            this.groupDuration.Size = new System.Drawing.Size(163, 64);
            this.groupDuration.TabIndex = 144;
            this.groupDuration.TabStop = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 42);
            this.label12.Margin = new System.Windows.Forms.Padding(0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 14);
            this.label12.TabIndex = 147;
            this.label12.Text = "days";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(64, 42);
            this.label11.Margin = new System.Windows.Forms.Padding(0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 14);
            this.label11.TabIndex = 146;
            this.label11.Text = "hours";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(113, 42);
            this.label10.Margin = new System.Windows.Forms.Padding(0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 14);
            this.label10.TabIndex = 145;
            this.label10.Text = "min";
            // 
            // duration_mm_nud
            // 
            this.duration_mm_nud.Location = new System.Drawing.Point(113, 19);
            this.duration_mm_nud.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.duration_mm_nud.Name = "duration_mm_nud";
            this.duration_mm_nud.Size = new System.Drawing.Size(43, 20);
            this.duration_mm_nud.TabIndex = 116;
            this.duration_mm_nud.ValueChanged += new System.EventHandler(this.duration_ValueChanged);
            // 
            // duration_hh_nud
            // 
            this.duration_hh_nud.Location = new System.Drawing.Point(64, 19);
            this.duration_hh_nud.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.duration_hh_nud.Name = "duration_hh_nud";
            this.duration_hh_nud.Size = new System.Drawing.Size(43, 20);
            this.duration_hh_nud.TabIndex = 115;
            this.duration_hh_nud.ValueChanged += new System.EventHandler(this.duration_ValueChanged);
            // 
            // duration_dd_nud
            // 
            this.duration_dd_nud.Location = new System.Drawing.Point(10, 19);
            this.duration_dd_nud.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.duration_dd_nud.Name = "duration_dd_nud";
            this.duration_dd_nud.Size = new System.Drawing.Size(48, 20);
            this.duration_dd_nud.TabIndex = 114;
            this.duration_dd_nud.ValueChanged += new System.EventHandler(this.duration_ValueChanged);
            // 
            // groupInterval
            // 
            this.groupInterval.Controls.Add(this.label9);
            this.groupInterval.Controls.Add(this.label8);
            this.groupInterval.Controls.Add(this.interval_ss_nud);
            this.groupInterval.Controls.Add(this.interval_mm_nud);
            this.groupInterval.Enabled = false;
            this.groupInterval.Location = new System.Drawing.Point(186, 44);
            this.groupInterval.Name = "groupInterval";
            this.groupInterval.Size = new System.Drawing.Size(110, 64);
            this.groupInterval.TabIndex = 145;
            this.groupInterval.TabStop = false;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.Location = new System.Drawing.Point(60, 39);
            this.label9.Margin = new System.Windows.Forms.Padding(0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 14);
            this.label9.TabIndex = 145;
            this.label9.Text = "sec";
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.Location = new System.Drawing.Point(11, 39);
            this.label8.Margin = new System.Windows.Forms.Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 14);
            this.label8.TabIndex = 144;
            this.label8.Text = "min";
            // 
            // interval_ss_nud
            // 
            this.interval_ss_nud.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.interval_ss_nud.InterceptArrowKeys = false;
            this.interval_ss_nud.Location = new System.Drawing.Point(60, 19);
            this.interval_ss_nud.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.interval_ss_nud.Name = "interval_ss_nud";
            this.interval_ss_nud.Size = new System.Drawing.Size(43, 20);
            this.interval_ss_nud.TabIndex = 117;
            this.interval_ss_nud.ValueChanged += new System.EventHandler(this.interval_ValueChanged);
            // 
            // interval_mm_nud
            // 
            this.interval_mm_nud.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.interval_mm_nud.Location = new System.Drawing.Point(11, 19);
            this.interval_mm_nud.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.interval_mm_nud.Name = "interval_mm_nud";
            this.interval_mm_nud.Size = new System.Drawing.Size(43, 20);
            this.interval_mm_nud.TabIndex = 116;
            this.interval_mm_nud.ValueChanged += new System.EventHandler(this.interval_ValueChanged);
            // 
            // groupNotes
            // 
            this.groupNotes.Controls.Add(this.SecondRow_txtbx);
            this.groupNotes.Controls.Add(this.FirstRow_txtbx);
            this.groupNotes.Controls.Add(this.label3);
            this.groupNotes.Controls.Add(this.label4);
            this.groupNotes.Enabled = false;
            this.groupNotes.Location = new System.Drawing.Point(184, 321);
            this.groupNotes.Name = "groupNotes";
            this.groupNotes.Size = new System.Drawing.Size(138, 127);
            this.groupNotes.TabIndex = 147;
            this.groupNotes.TabStop = false;
            this.groupNotes.Text = "Notes";
            // 
            // SecondRow_txtbx
            // 
            this.SecondRow_txtbx.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SecondRow_txtbx.Location = new System.Drawing.Point(9, 95);
            this.SecondRow_txtbx.MaxLength = 15;
            this.SecondRow_txtbx.Name = "SecondRow_txtbx";
            this.SecondRow_txtbx.Size = new System.Drawing.Size(112, 20);
            this.SecondRow_txtbx.TabIndex = 96;
            // 
            // FirstRow_txtbx
            // 
            this.FirstRow_txtbx.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.FirstRow_txtbx.Location = new System.Drawing.Point(9, 42);
            this.FirstRow_txtbx.MaxLength = 15;
            this.FirstRow_txtbx.Name = "FirstRow_txtbx";
            this.FirstRow_txtbx.Size = new System.Drawing.Size(112, 20);
            this.FirstRow_txtbx.TabIndex = 95;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 93;
            this.label3.Text = "Comment 1";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 94;
            this.label4.Text = "Comment 2";
            // 
            // tripInfo_lbl
            // 
            this.tripInfo_lbl.BackColor = System.Drawing.Color.White;
            this.tripInfo_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tripInfo_lbl.Location = new System.Drawing.Point(331, 195);
            this.tripInfo_lbl.Name = "tripInfo_lbl";
            this.tripInfo_lbl.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tripInfo_lbl.Size = new System.Drawing.Size(178, 110);
            this.tripInfo_lbl.TabIndex = 150;
            // 
            // serverResponses_lbl
            // 
            this.serverResponses_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serverResponses_lbl.Location = new System.Drawing.Point(12, 562);
            this.serverResponses_lbl.Name = "serverResponses_lbl";
            this.serverResponses_lbl.Size = new System.Drawing.Size(495, 45);
            this.serverResponses_lbl.TabIndex = 106;
            this.serverResponses_lbl.Text = "Please connect I-Plug";
            this.serverResponses_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.LightGray;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(6, 5, 0, 5);
            this.menuStrip.Size = new System.Drawing.Size(520, 29);
            this.menuStrip.TabIndex = 154;
            this.menuStrip.Text = "menuStrip1";
            // 
            // settingsMenu
            // 
            this.settingsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageToolStripMenuItem,
            this.proxySettingsToolStripMenuItem,
            this.autoDownloadToolStripMenuItem,
            this.toolStripMenuItem1,
            this.quitToolStripMenuItem});
            this.settingsMenu.Name = "settingsMenu";
            this.settingsMenu.Size = new System.Drawing.Size(61, 19);
            this.settingsMenu.Text = "Settings";
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.germanToolStripMenuItem,
            this.italianToolStripMenuItem,
            this.frenchToolStripMenuItem,
            this.dutchToolStripMenuItem,
            this.russianToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.languageToolStripMenuItem.Text = "Language";
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.LanguageClicked);
            // 
            // germanToolStripMenuItem
            // 
            this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
            this.germanToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.germanToolStripMenuItem.Text = "German";
            this.germanToolStripMenuItem.Click += new System.EventHandler(this.LanguageClicked);
            // 
            // italianToolStripMenuItem
            // 
            this.italianToolStripMenuItem.Name = "italianToolStripMenuItem";
            this.italianToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.italianToolStripMenuItem.Text = "Italian";
            this.italianToolStripMenuItem.Click += new System.EventHandler(this.LanguageClicked);
            // 
            // frenchToolStripMenuItem
            // 
            this.frenchToolStripMenuItem.Name = "frenchToolStripMenuItem";
            this.frenchToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.frenchToolStripMenuItem.Text = "French";
            this.frenchToolStripMenuItem.Click += new System.EventHandler(this.LanguageClicked);
            // 
            // dutchToolStripMenuItem
            // 
            this.dutchToolStripMenuItem.Name = "dutchToolStripMenuItem";
            this.dutchToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.dutchToolStripMenuItem.Text = "Dutch";
            this.dutchToolStripMenuItem.Click += new System.EventHandler(this.LanguageClicked);
            // 
            // russianToolStripMenuItem
            // 
            this.russianToolStripMenuItem.Name = "russianToolStripMenuItem";
            this.russianToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.russianToolStripMenuItem.Text = "Russian";
            this.russianToolStripMenuItem.Click += new System.EventHandler(this.LanguageClicked);
            // 
            // proxySettingsToolStripMenuItem
            // 
            this.proxySettingsToolStripMenuItem.Name = "proxySettingsToolStripMenuItem";
            this.proxySettingsToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.proxySettingsToolStripMenuItem.Text = "Proxy settings";
            this.proxySettingsToolStripMenuItem.Click += new System.EventHandler(this.proxySettingsToolStripMenuItem1_Click);
            // 
            // autoDownloadToolStripMenuItem
            // 
            this.autoDownloadToolStripMenuItem.Name = "autoDownloadToolStripMenuItem";
            this.autoDownloadToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.autoDownloadToolStripMenuItem.Text = "Auto download";
            this.autoDownloadToolStripMenuItem.Click += new System.EventHandler(this.autoDownloadToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(153, 6);
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.quitToolStripMenuItem.Text = "Quit";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // battery_lbl
            // 
            this.battery_lbl.AutoSize = true;
            this.battery_lbl.Location = new System.Drawing.Point(330, 61);
            this.battery_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.battery_lbl.Name = "battery_lbl";
            this.battery_lbl.Size = new System.Drawing.Size(40, 13);
            this.battery_lbl.TabIndex = 156;
            this.battery_lbl.Text = "Battery";
            this.battery_lbl.Visible = false;
            // 
            // firmware_version_lbl
            // 
            this.firmware_version_lbl.AutoSize = true;
            this.firmware_version_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firmware_version_lbl.Location = new System.Drawing.Point(14, 61);
            this.firmware_version_lbl.Name = "firmware_version_lbl";
            this.firmware_version_lbl.Size = new System.Drawing.Size(55, 13);
            this.firmware_version_lbl.TabIndex = 157;
            this.firmware_version_lbl.Text = "fw version";
            // 
            // low_battery_lbl
            // 
            this.low_battery_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.low_battery_lbl.ForeColor = System.Drawing.Color.Red;
            this.low_battery_lbl.Location = new System.Drawing.Point(331, 152);
            this.low_battery_lbl.Name = "low_battery_lbl";
            this.low_battery_lbl.Size = new System.Drawing.Size(178, 37);
            this.low_battery_lbl.TabIndex = 158;
            this.low_battery_lbl.Text = "Low battery level";
            this.low_battery_lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.low_battery_lbl.Visible = false;
            // 
            // groupExport
            // 
            this.groupExport.Controls.Add(this.exportStatus_lbl);
            this.groupExport.Controls.Add(this.export_btn);
            this.groupExport.Controls.Add(this.autodownloadEnabled_lbl);
            this.groupExport.Controls.Add(this.label2);
            this.groupExport.Controls.Add(this.downloadLocation_lbl);
            this.groupExport.Location = new System.Drawing.Point(12, 456);
            this.groupExport.Name = "groupExport";
            this.groupExport.Size = new System.Drawing.Size(496, 96);
            this.groupExport.TabIndex = 159;
            this.groupExport.TabStop = false;
            // 
            // exportStatus_lbl
            // 
            this.exportStatus_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exportStatus_lbl.AutoSize = true;
            this.exportStatus_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportStatus_lbl.Location = new System.Drawing.Point(7, 58);
            this.exportStatus_lbl.Name = "exportStatus_lbl";
            this.exportStatus_lbl.Size = new System.Drawing.Size(103, 20);
            this.exportStatus_lbl.TabIndex = 162;
            this.exportStatus_lbl.Text = "Export status";
            // 
            // export_btn
            // 
            this.export_btn.Enabled = false;
            this.export_btn.Location = new System.Drawing.Point(319, 42);
            this.export_btn.Name = "export_btn";
            this.export_btn.Size = new System.Drawing.Size(171, 47);
            this.export_btn.TabIndex = 161;
            this.export_btn.Text = "Export Data";
            this.export_btn.UseVisualStyleBackColor = true;
            this.export_btn.Click += new System.EventHandler(this.export_btn_Click);
            // 
            // autodownloadEnabled_lbl
            // 
            this.autodownloadEnabled_lbl.AutoSize = true;
            this.autodownloadEnabled_lbl.BackColor = System.Drawing.SystemColors.Control;
            this.autodownloadEnabled_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autodownloadEnabled_lbl.ForeColor = System.Drawing.Color.Teal;
            this.autodownloadEnabled_lbl.Location = new System.Drawing.Point(90, 38);
            this.autodownloadEnabled_lbl.Name = "autodownloadEnabled_lbl";
            this.autodownloadEnabled_lbl.Size = new System.Drawing.Size(79, 13);
            this.autodownloadEnabled_lbl.TabIndex = 160;
            this.autodownloadEnabled_lbl.Text = "not detected";
            this.autodownloadEnabled_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Auto Download : ";
            // 
            // downloadLocation_lbl
            // 
            this.downloadLocation_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.downloadLocation_lbl.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.downloadLocation_lbl.Location = new System.Drawing.Point(5, 10);
            this.downloadLocation_lbl.Name = "downloadLocation_lbl";
            this.downloadLocation_lbl.Size = new System.Drawing.Size(480, 19);
            this.downloadLocation_lbl.TabIndex = 0;
            this.downloadLocation_lbl.Text = "Dowload Location : ";
            this.downloadLocation_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // battery_bar
            // 
            this.battery_bar.Location = new System.Drawing.Point(373, 64);
            this.battery_bar.Name = "battery_bar";
            this.battery_bar.Size = new System.Drawing.Size(132, 10);
            this.battery_bar.TabIndex = 155;
            this.battery_bar.Visible = false;
            // 
            // FormManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(520, 635);
            this.Controls.Add(this.groupExport);
            this.Controls.Add(this.low_battery_lbl);
            this.Controls.Add(this.firmware_version_lbl);
            this.Controls.Add(this.battery_lbl);
            this.Controls.Add(this.battery_bar);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.tripInfo_lbl);
            this.Controls.Add(this.groupNotes);
            this.Controls.Add(this.groupTimeOption);
            this.Controls.Add(this.chart_btn);
            this.Controls.Add(this.software_version_lbl);
            this.Controls.Add(this.deviceName_lbl);
            this.Controls.Add(this.groupDelay);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupDegree);
            this.Controls.Add(this.groupAlarms);
            this.Controls.Add(this.serverResponses_lbl);
            this.Controls.Add(this.GetTemp_btn);
            this.Controls.Add(this.deviceId_lbl);
            this.Controls.Add(this.groupSettings);
            this.Controls.Add(this.SystemStatus_lbl);
            this.Controls.Add(this.StatusBox_lbl);
            this.Controls.Add(this.save_btn);
            this.Controls.Add(this.EraseTemperatures_chkbx);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(Customization.ICON_NAME)));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Customization.COMPANY_NAME + " - " + Customization.SOFTWARE_NAME;
            this.groupAlarms.ResumeLayout(false);
            this.groupAlarms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_l)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_h)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_hh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart_ll)).EndInit();
            this.groupSettings.ResumeLayout(false);
            this.groupSettings.PerformLayout();
            this.groupDegree.ResumeLayout(false);
            this.groupDegree.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startdelay_nud)).EndInit();
            this.groupDelay.ResumeLayout(false);
            this.groupTimeOption.ResumeLayout(false);
            this.groupTimeOption.PerformLayout();
            this.groupDuration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.duration_mm_nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.duration_hh_nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.duration_dd_nud)).EndInit();
            this.groupInterval.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.interval_ss_nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interval_mm_nud)).EndInit();
            this.groupNotes.ResumeLayout(false);
            this.groupNotes.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.groupExport.ResumeLayout(false);
            this.groupExport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label SystemStatus_lbl;
        private System.ComponentModel.BackgroundWorker ReadWriteThread;
        private System.Windows.Forms.Timer FormUpdateTimer;
        private System.Windows.Forms.Button save_btn;
        private System.Windows.Forms.GroupBox groupSettings;
        private System.Windows.Forms.CheckBox EraseTemperatures_chkbx;
        private System.Windows.Forms.Label deviceId_lbl;
        private System.Windows.Forms.Label StatusBox_lbl;
        private System.Windows.Forms.Label serial_lbl;
        private System.Windows.Forms.Button GetTemp_btn;
        private System.Windows.Forms.GroupBox groupAlarms;
        private System.Windows.Forms.CheckBox LLAlert_chk;
        private System.Windows.Forms.CheckBox LAlert_chk;
        private System.Windows.Forms.CheckBox HAlert_chk;
        private System.Windows.Forms.CheckBox HHAlert_chk;
        private System.Windows.Forms.NumericUpDown chart_l;
        private System.Windows.Forms.NumericUpDown chart_h;
        private System.Windows.Forms.NumericUpDown chart_hh;
        private System.Windows.Forms.NumericUpDown chart_ll;
        private System.Windows.Forms.GroupBox groupDegree;
        private System.Windows.Forms.RadioButton deg_radio_f;
        private System.Windows.Forms.RadioButton deg_radio_c;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown startdelay_nud;
        private System.Windows.Forms.GroupBox groupDelay;
        private System.Windows.Forms.Label deviceName_lbl;
        private System.Windows.Forms.Label software_version_lbl;
        private System.Windows.Forms.Button chart_btn;
        private System.Windows.Forms.GroupBox groupTimeOption;
        private System.Windows.Forms.GroupBox groupDuration;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown duration_mm_nud;
        private System.Windows.Forms.NumericUpDown duration_hh_nud;
        private System.Windows.Forms.NumericUpDown duration_dd_nud;
        private System.Windows.Forms.GroupBox groupInterval;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown interval_ss_nud;
        private System.Windows.Forms.NumericUpDown interval_mm_nud;
        private System.Windows.Forms.RadioButton interval_radio;
        private System.Windows.Forms.RadioButton duration_radio;
        private System.Windows.Forms.GroupBox groupNotes;
        private System.Windows.Forms.TextBox SecondRow_txtbx;
        private System.Windows.Forms.TextBox FirstRow_txtbx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label tripInfo_lbl;
        private System.Windows.Forms.Label serverResponses_lbl;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem settingsMenu;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem germanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem italianToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frenchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dutchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem proxySettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem russianToolStripMenuItem;
        private NewProgressBar battery_bar;
        private System.Windows.Forms.Label battery_lbl;
        private System.Windows.Forms.Label firmware_version_lbl;
        private System.Windows.Forms.Label low_battery_lbl;
        private System.Windows.Forms.ToolStripMenuItem autoDownloadToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupExport;
        private System.Windows.Forms.Label downloadLocation_lbl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label autodownloadEnabled_lbl;
        private System.Windows.Forms.Button export_btn;
        private System.Windows.Forms.Label exportStatus_lbl;
        private System.Windows.Forms.Label devicetime_lbl;
    }
}
