/*
 * A form that drives a USB temperature logger. It reads the logger's settings after attach, shows
 * them, lets the user edit them, and writes them back. Work is split between two loops that share
 * flags: the ReadWriteThread worker loops forever and does all device reads and writes, and
 * FormUpdateTimer_Tick runs on the UI thread and repaints the controls whenever the worker sets
 * refreshForm. Buttons only raise flags: WriteSettings for the worker, and
 * getTemperaturesFromDevice for the next timer tick. The duration and interval controls work out
 * MeasuresNumber and SamplingTime into formValues, and the write path takes those two values from
 * there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Threading;



using Zalvalor.Properties;


namespace Zalvalor
{
    using DataManaging;

    public partial class FormManager : Form
    {
        /// <summary>
        /// Copied from DataLogger.SystemStatus at the end of every attached worker pass; the timer
        /// tick reads it to decide on auto export.
        /// </summary>
        DeviceSystemStates SystemStatus;
        FirmwareCommands Firmware;
        /// <summary>
        /// Device clock as seconds after 1970-01-01, read once per settings read; null when the
        /// device returns no timestamp. deviceTimer advances it by one each second.
        /// </summary>
        private uint? device_timestamp;
        Device DataLogger;
        Uploader uploader;
        Measures measuresForm;
        UsbHandle usbHandle;


        /// <summary>
        /// True at start, so the first attached worker pass builds Firmware and DataLogger. It is
        /// set again on every detached pass and after a write, so the next pass reloads the device.
        /// </summary>
        bool ReadSettings = true;
        /// <summary>
        /// Set by the save button, or by a refresh that finds a BLANK device. The worker clears it
        /// after writing, or in its catch block.
        /// </summary>
        bool WriteSettings = false;
        /// <summary>
        /// Set by the upload button and consumed by the next timer tick, so the upload runs on the
        /// UI thread.
        /// </summary>
        bool getTemperaturesFromDevice = false;
        /// <summary>
        /// The timer's own copy of the attach state. A change from true to false is how the tick
        /// knows to clear the form once after a detach.
        /// </summary>
        bool isDeviceAttached = false;
        /// <summary>
        /// Stops auto export from running more than once for the same attachment; it is reset when
        /// the device goes away.
        /// </summary>
        bool isExported = false;
        /// <summary>
        /// Cleared when the device returns no timestamp, and set back to true on detach, so the
        /// next device gets its own check.
        /// </summary>
        bool devicetime_is_supported = true;

        /// <summary>
        /// Replaced in send_labels_Click with the ASCII bytes of the padded comment text.
        /// </summary>
        byte[] firstRow = null;
        byte[] secondRow = null;

        /// <summary>
        /// deviceSettings is only the fallback when DataLogger is null. formValues holds what the
        /// form shows and what the duration or interval calculation produced.
        /// </summary>
        DataloggerSettings  deviceSettings = new DataloggerSettings();
        DataloggerSettings  formValues = new DataloggerSettings();

        /// <summary>
        /// Bounds for the reading interval in seconds: 10 s up to 3599 s, which is 59 min 59 s.
        /// </summary>
        int minSecondsInterval = 10;
        int maxSecondsInterval = 3599; //59minutes 59seconds;
        Language language = new Language();

        WebProxy proxy;
        WebClient webClient;

        /// <summary>
        /// One-second clock for the device time label; FormUpdateTimer_Tick starts it once the
        /// device is READY and has a timestamp.
        /// </summary>
        System.Windows.Forms.Timer deviceTimer = new System.Windows.Forms.Timer();
        private DateTime device_time;
        /// <summary>
        /// Set by the worker after each settings read and cleared by the timer tick that uses it.
        /// This is the only handoff from device reads to the controls.
        /// </summary>
        bool refreshForm = false;


        public FormManager()
        {
            // Init uses the controls and the window Handle, so it must run after
            // InitializeComponent.
            InitializeComponent();
            Init();
        }

        void Init(){
            firstRow = new byte[10];
            secondRow = new byte[10];

            // The language is applied to control texts only here at startup; LanguageClicked asks
            // for a restart instead of relabelling.
            language.set(Zalvalor.Properties.Settings.Default.language);
            refreshLanguage();


            // usbHandle is created before the worker starts, because the worker's first pass reads
            // usbHandle.AttachedState.
            usbHandle = new UsbHandle(Handle);
            ReadWriteThread.RunWorkerAsync();

            // Ticks the menu entry whose text matches the saved language, ignoring case; for
            // example "German" matches "german".
            foreach(ToolStripMenuItem item in languageToolStripMenuItem.DropDownItems){
                if(item.Text.ToLower() == language.SelectedLanguage.ToLower()){
                    item.CheckState = CheckState.Checked;
                }
            }


            exportStatus_lbl.Text = "";
            devicetime_lbl.Text = "";
            software_version_lbl.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Only the handler is attached here; FormUpdateTimer_Tick sets the interval and starts
            // the timer.
            deviceTimer.Tick += new EventHandler(TimerEventProcessor);
            setAutoDownloadInfo();
        }

        /// <summary>
        /// Shows the device clock. It converts the current device_timestamp, taken as UTC seconds
        /// after the epoch, to local time, then stores the value plus one for the next tick. A
        /// timestamp of 60 shows as 00:01:00 UTC in local time, and the next tick shows 61.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            if (device_time != null)
            {
                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                uint? timestamp = device_timestamp;
                device_timestamp = timestamp ==  null ? null  : timestamp + 1;
                device_time = start.AddSeconds(timestamp.Value).ToLocalTime();               
                devicetime_lbl.Text = "[ "+device_time.ToString()+" ]";
            }
            else
            {
                devicetime_lbl.Text = "";
            }
        }

        /// <summary>
        /// An empty download path is replaced by the user's Desktop folder and saved, so later runs
        /// keep it. The labels show ON in green or OFF in red.
        /// </summary>
        private void setAutoDownloadInfo(){
            if( Settings.Default.autodownload_path == "" ){
                Settings.Default.autodownload_path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                Settings.Default.Save();
            }

            downloadLocation_lbl.Text = "Download Location : " + Settings.Default.autodownload_path;
            autodownloadEnabled_lbl.Text = Settings.Default.autodownload_enabled ? "ON" : "OFF";
            autodownloadEnabled_lbl.ForeColor = Settings.Default.autodownload_enabled ? Color.Green : Color.Red;
        }

       private void LanguageClicked(object sender, EventArgs e){
            // A ToolStripMenuItem's ToString returns its Text, so clicking "German" stores
            // "german".
            string selected_language = sender.ToString().ToLower();

            language.set(selected_language);
            Settings.Default.language = selected_language;
            Settings.Default.Save();

            // The choice is already saved before the prompt, so Cancel still applies it at the
            // next launch.
            DialogResult result = MessageBox.Show(language.confirm_restart, language.restart_required, MessageBoxButtons.OKCancel);

            if(result == DialogResult.OK){
                Application.Restart();
            }
        }

        /// <summary>
        /// Builds a new WebClient on every call, using the proxy settings saved at that moment. It
        /// returns false, after showing an error, when building the proxy throws, for example on a
        /// host that doesn't form a valid URI.
        /// </summary>
        public bool initWebClient()
        {
            bool proxy_enabled  = Settings.Default.proxy_enabled;
            string proxy_host   = Settings.Default.proxy_host;
            int proxy_port      = Settings.Default.proxy_port;
            string proxy_user   = Settings.Default.proxy_user;
            string proxy_pwd    = Settings.Default.proxy_pwd;

            webClient = new WebClient(); 
           
            try{
                if( proxy_enabled ){
                    proxy = new WebProxy(proxy_host, proxy_port);
                    proxy.UseDefaultCredentials = false;
                    proxy.Credentials = new NetworkCredential(proxy_user, proxy_pwd);
                    proxy.BypassProxyOnLocal = false;
                    webClient.Proxy = proxy;
                }else{
                    // A null Proxy makes WebClient connect directly, without the system proxy.
                    webClient.Proxy = null;
                }

                return true;
            }catch(Exception)
            {
                MessageBox.Show(language.proxy_error);
                return false;
            }


        }
        
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Listen for operating system messages (WM_DEVICECHANGE).
            if (m.Msg == 0x0219)
            {
                // device is either attached (DBT_DEVICEARRIVAL) or removed (DBT_DEVICEREMOVECOMPLETE):
                if ((int)m.WParam == 0x8000)
                {
                    usbHandle.Connect();
                }
                
                if ((int)m.WParam == 0x8004)
                {
                    usbHandle.Disconnect();
                }
            }
            
            // Every message, device change or not, still goes to the base form so normal window
            // handling goes on.
            base.WndProc(ref m);
        }
        
        
        private void GetTemp_btn_Click(object sender, EventArgs e)
        {
            // Only raises the flag; the next FormUpdateTimer tick does the upload.
            getTemperaturesFromDevice = true;
        }


     
        /// <summary>
        /// The worker body never returns. Each attached pass may do a settings read (when
        /// ReadSettings is set) and then a settings write (when WriteSettings is set). A write sets
        /// ReadSettings again, so the pass after it reloads what the device now holds.
        /// </summary>
        private void ReadWriteThread_DoWork(Object sender, DoWorkEventArgs e)
        {
            DataloggerSettings deviceReadSettings = new DataloggerSettings();
            while (true)
            {
                
                try
                {
                    if (usbHandle.AttachedState)
                    {
                        if (ReadSettings == true)
                        {
                            
                            // Cleared before the device calls, so a throwing read is not retried
                            // on every pass; it is armed again only by a detach or a finished
                            // write.
                            ReadSettings = false;
                            // Command objects are rebuilt from the current USB handles on each
                            // read, so a newly attached device never uses the handles of the one
                            // before.
                            Firmware = new FirmwareCommands(usbHandle.WriteHandleToUSBDevice,usbHandle.ReadHandleToUSBDevice);
                            DataLogger = new Device(Firmware);
                            
                            if(DataLogger != null && DataLogger.SystemStatus == DeviceSystemStates.READY){
                                if(!Firmware.IsBusy()){                                

                                    device_timestamp = Firmware.GETTimestamp();

                                    // A missing timestamp marks device time as unsupported until
                                    // the timer sees a detach.
                                    if(device_timestamp == null){
                                        devicetime_is_supported = false;
                                    }                                    
                                    
                                }
                            }

                            // Tells the UI timer that DataLogger holds fresh values to show.
                            refreshForm = true;

                       }

                        if ( WriteSettings == true)
                        {
                            // Stored readings are erased before writing when the user ticked the
                            // reset box, or when the device reports BLANK.
                            if (EraseTemperatures_chkbx.Checked || Firmware.GETSystemStatus() == DeviceSystemStates.BLANK)
                            {
                                Firmware.EraseTemperatures();
                            }

                            
                            DataLogger.CommentFirstRow  = FirstRow_txtbx.Text;
                            DataLogger.CommentSecondRow = SecondRow_txtbx.Text;

                            // A disabled spin box means the alarm is off and is sent as null.
                            // Enabled values are turned into Celsius by convertForSavingTemp when
                            // Fahrenheit is selected.
                            DataLogger.AlarmHH = chart_hh.Enabled ? convertForSavingTemp(chart_hh.Value) : (int?)null;
                            DataLogger.AlarmH  = chart_h.Enabled  ? convertForSavingTemp(chart_h.Value) : (int?)null;
                            DataLogger.AlarmL  = chart_l.Enabled  ? convertForSavingTemp(chart_l.Value) : (int?)null;
                            DataLogger.AlarmLL = chart_ll.Enabled ? convertForSavingTemp(chart_ll.Value) : (int?)null;
                            // These two come from formValues, which the duration or interval
                            // calculation filled, not straight from the spin boxes.
                            DataLogger.MeasuresNumber = formValues.MeasuresNumber;
                            DataLogger.SamplingTime   = formValues.SamplingTime;
                            // Minutes to seconds: 5 in the box is stored as 300.
                            DataLogger.StartDelay     = (ushort) (startdelay_nud.Value * 60) ;
                            DataLogger.TempMU         = deg_radio_c.Checked ? TempMU.CELSIUS : TempMU.FAHRENHEIT;

                            // Settings and clock are both sent. The success message appears only
                            // when both calls return true; otherwise nothing is shown here.
                            bool response = Firmware.SETSettings(DataLogger.ToByteArray());
                            bool timeResponse =  Firmware.SETCurrentTime();

                            if(response && timeResponse){   
                                MessageBox.Show(language.saved_successfully, "iPlug Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            WriteSettings = false;
                            ReadSettings = true;

                        }
                        // Runs on every attached pass, after any read or write, so the timer sees
                        // the latest status.
                        SystemStatus = DataLogger.SystemStatus;
                    }
                    else
                    {
                        // While detached, each pass sleeps 50 ms and re-arms ReadSettings, so the
                        // next attach builds new device objects.
                        ReadSettings = true;
                        System.Threading.Thread.Sleep(50);
                    }
                    
                }catch(Exception err){
                    Console.WriteLine(err.Message);
                    // A failed write is shown and dropped, so it is not tried again on every pass.
                    if(WriteSettings){
                        WriteSettings = false;
                        MessageBox.Show(err.Message);
                    }
                    // Only a DEVICE_UNKNOWN error drops the attached state. Other exceptions are
                    // written to the console and the loop goes on.
                    if(err.Message == "DEVICE_UNKNOWN"){
                        usbHandle.AttachedState = false;
                        refreshForm = false;
                    }
                }

            }

        }

        

        /// <summary>
        /// Runs on the UI thread every 6 ms. It first clears the form on detach, then starts the
        /// device clock when attached, then applies any refresh the worker asked for, and last runs
        /// a pending upload.
        /// </summary>
        private void FormUpdateTimer_Tick(object sender, EventArgs e)
        {
            if (!usbHandle.AttachedState || usbHandle.AttachedButBroken){
                if(deviceTimer.Enabled){
                    deviceTimer.Stop();
                    devicetime_lbl.Text = ""; 
                }

                // Set to true only on the tick where isDeviceAttached changes from true to false,
                // so the clearing refresh runs once; later detached ticks leave it false.
                refreshForm = isDeviceAttached ? true : false;
                isDeviceAttached = false;
                isExported =  false;
                devicetime_is_supported = true;

                exportStatus_lbl.Text = "";
                StatusBox_lbl.Text = language.not_detected;
                SystemStatus_lbl.Text = language.unknown;
                firmware_version_lbl.Text = "";
                serverResponses_lbl.ForeColor = Color.Black;
            }

             if (usbHandle.AttachedState && !usbHandle.AttachedButBroken){                
                isDeviceAttached = true;
                if(DataLogger != null && DataLogger.SystemStatus == DeviceSystemStates.READY){
                    // Starts the one-second device clock only once, and only when device time is
                    // supported and a timestamp was read.
                    if(!deviceTimer.Enabled && devicetime_is_supported){
                        if(device_timestamp != null){               
                             device_timestamp = device_timestamp + 1;                           
                             deviceTimer.Interval = 1000;
                             deviceTimer.Start();
                        }else{
                            devicetime_lbl.Text = "";
                        }
                    }
                }

             }

            // The full repaint runs only once per worker read, because the flag is cleared right
            // away.
            if(refreshForm)
            {
                
                refreshForm = false; 
                // When DataLogger.Dataflow is set, the method returns after the message. No other
                // control is filled, and a pending upload waits for a later tick.
                if(DataLogger != null && DataLogger.Dataflow){
                    serverResponses_lbl.ForeColor = Color.Red;
                    serverResponses_lbl.Text = language.use_dataflow;
                    return;
                }
                
                // Auto export runs only for a stopped logger, with auto download on, and only once
                // per attachment because of isExported.
                if(isDeviceAttached && DataLogger != null && Zalvalor.Properties.Settings.Default.autodownload_enabled && SystemStatus == DeviceSystemStates.STOPPED &&  !isExported){
                    ExportFiles();
                }

                export_btn.Enabled = (isDeviceAttached && DataLogger.SystemStatus == DeviceSystemStates.STOPPED) ? true : false;

                // hide battery bar
                if(Firmware.GETBattery_Percentage() == null){
                    battery_lbl.Visible = false;
                    battery_bar.Visible = false;
                }else{
                    battery_lbl.Visible = true;
                    // The next line raises readings below 5 to 5, so 3 % shows as 5 and 42 % as
                    // 42.
                    battery_bar.Visible = true;
                    // bar cannot be negative integer
                    battery_bar.Value   = Firmware.GETBattery_Percentage() != null ? Firmware.GETBattery_Percentage().Value <5  ? 5 : Firmware.GETBattery_Percentage().Value  : 0;
                    // Only the text is set here; whether the warning shows is decided below by the
                    // 30 % check.
                    low_battery_lbl.Text = language.low_battery;
                }
                
                // Assing logger settings to form values
                this.formValues.SerialNumber     = (DataLogger == null) ? this.deviceSettings.SerialNumber     : DataLogger.SerialNumber;
                // Each field falls back to deviceSettings only when DataLogger is null. Otherwise
                // the device values overwrite whatever the duration or interval controls had put
                // into formValues.
                this.formValues.MeasuresNumber   = (DataLogger == null) ? this.deviceSettings.MeasuresNumber   : DataLogger.MeasuresNumber;
                this.formValues.SamplingTime     = (DataLogger == null) ? this.deviceSettings.SamplingTime     : DataLogger.SamplingTime;                
                this.formValues.AlarmLL          = (DataLogger == null) ? this.deviceSettings.AlarmLL          : DataLogger.AlarmLL;
                this.formValues.AlarmL           = (DataLogger == null) ? this.deviceSettings.AlarmL           : DataLogger.AlarmL;
                this.formValues.AlarmH           = (DataLogger == null) ? this.deviceSettings.AlarmH           : DataLogger.AlarmH;
                this.formValues.AlarmHH          = (DataLogger == null) ? this.deviceSettings.AlarmHH          : DataLogger.AlarmHH;
                this.formValues.CommentFirstRow  = (DataLogger == null) ? this.deviceSettings.CommentFirstRow  : DataLogger.CommentFirstRow;
                this.formValues.CommentSecondRow = (DataLogger == null) ? this.deviceSettings.CommentSecondRow : DataLogger.CommentSecondRow;  
                this.formValues.StartDelay       = (DataLogger == null) ? this.deviceSettings.StartDelay       : DataLogger.StartDelay; 
                this.formValues.TempMU           = (DataLogger == null) ? this.deviceSettings.TempMU           : DataLogger.TempMU; 
                this.formValues.Multiuse         = (DataLogger == null) ? this.deviceSettings.Multiuse         : DataLogger.Multiuse; 


                if (isDeviceAttached == true)
                {
                    // Runs only for an attached device, whose DataLogger the worker has just
                    // built.
                    StatusBox_lbl.Text = DataLogger.GetDeviceDescription();
                    firmware_version_lbl.Text = "Firmware : v" + DataLogger.FirmwareVersion();
                    displayTripInformation();
                }
                else{
                    // uncheck duration/interval radio boxes
                    duration_radio.Checked = interval_radio.Checked = false;
                    tripInfo_lbl.Text = "";
                    // On detach the most recent readings window opened by chart_btn is closed.
                    if(measuresForm != null){
                        measuresForm.Close();
                    }
                    
                    
                }

                // START SystemStatus and SerialNr
                SystemStatus_lbl.Enabled =  isDeviceAttached;
                // The status label shows the enum member name, for example READY or STOPPED.
                SystemStatus_lbl.Text = (DataLogger == null) ? language.unknown : DataLogger.SystemStatus.ToString();  
                deviceId_lbl.Text = (DataLogger == null) ? "ID : " + language.unknown : "ID : "+ DataLogger.DeviceId;
                formatSerialNumberLabel();

                // Total seconds = readings × interval; 1000 readings at 60 s give 60000 s, shown
                // as 0 days, 16 hours and 40 min.
                double seconds = formValues.MeasuresNumber * formValues.SamplingTime;

                // duration_dd_nud allows at most 999 days, so a longer trip throws
                // ArgumentOutOfRangeException and the three boxes are set to 999 d 23 h 59 min.
                // Setting these values raises duration_ValueChanged, which recalculates only while
                // groupDuration is enabled.
                try{
                    TimeSpan tripDuration  = TimeSpan.FromSeconds(seconds);
                    duration_dd_nud.Value = (decimal) tripDuration.Days;
                    duration_hh_nud.Value = (decimal) tripDuration.Hours;
                    duration_mm_nud.Value = (decimal) tripDuration.Minutes;

                } catch(System.ArgumentOutOfRangeException){
                    duration_dd_nud.Value = duration_dd_nud.Maximum;
                    duration_hh_nud.Value = duration_hh_nud.Maximum;
                    duration_mm_nud.Value = duration_mm_nud.Maximum;
                }catch(Exception){
                }

                // The interval is split into minutes and seconds; 90 s shows as 1 min 30 s.
                TimeSpan readingInterval = TimeSpan.FromSeconds(formValues.SamplingTime);
                interval_mm_nud.Value = readingInterval.Minutes;
                interval_ss_nud.Value = readingInterval.Seconds;

                
                // A box is ticked only for an attached device with that alarm set. Ticking raises
                // the CheckedChanged handlers, which enable the matching spin boxes.
                LLAlert_chk.Checked = isDeviceAttached && formValues.AlarmLL != null ? true:false;
                LAlert_chk.Checked  = isDeviceAttached && formValues.AlarmL  != null ? true:false;
                HAlert_chk.Checked  = isDeviceAttached && formValues.AlarmH  != null ? true:false;
                HHAlert_chk.Checked = isDeviceAttached && formValues.AlarmHH != null ? true:false;

                // HH can be used only while H is ticked, and LL only while L is ticked, as in the
                // CheckedChanged handlers.
                HHAlert_chk.Enabled = HAlert_chk.Checked;
                LLAlert_chk.Enabled = LAlert_chk.Checked;

                // The spin box range comes from the device's alarm limits in Celsius and is
                // converted for Fahrenheit; a limit of 70 would become 158.
                chart_hh.Maximum = chart_h.Maximum = chart_l.Maximum = chart_ll.Maximum = (decimal) DataLogger.Alarm_max;
                chart_hh.Minimum = chart_h.Minimum = chart_l.Minimum = chart_ll.Minimum = (decimal) DataLogger.Alarm_min;

                if (formValues.TempMU == TempMU.FAHRENHEIT)
                {
                    chart_hh.Maximum = chart_h.Maximum = chart_l.Maximum = chart_ll.Maximum = degToF(DataLogger.Alarm_max);
                    chart_hh.Minimum = chart_h.Minimum = chart_l.Minimum = chart_ll.Minimum = degToF(DataLogger.Alarm_min);
                }

                // Each alarm is shown in the device's unit, and unticked ones are set to 0. If a
                // value falls outside the spin box range, the setter throws and the rest of this
                // block is skipped.
                try{
                    chart_ll.Value   = LLAlert_chk.Checked == false ? 0 : (formValues.TempMU == TempMU.CELSIUS ? (decimal) formValues.AlarmLL.Value : degToF(formValues.AlarmLL.Value));
                    chart_l.Value    = LAlert_chk.Checked  == false ? 0 : (formValues.TempMU == TempMU.CELSIUS ? (decimal) formValues.AlarmL.Value : degToF(formValues.AlarmL.Value));
                    chart_h.Value    = HAlert_chk.Checked  == false ? 0 : (formValues.TempMU == TempMU.CELSIUS ? (decimal) formValues.AlarmH.Value : degToF(formValues.AlarmH.Value));
                    chart_hh.Value   = HHAlert_chk.Checked == false ? 0 : (formValues.TempMU == TempMU.CELSIUS ? (decimal) formValues.AlarmHH.Value : degToF(formValues.AlarmHH.Value));
                }
                catch(Exception){

                }

                
                FirstRow_txtbx.Text = formValues.CommentFirstRow;
                SecondRow_txtbx.Text = formValues.CommentSecondRow;
                // The device stores the start delay in seconds; integer division gives whole
                // minutes, so 330 s shows as 5.
                startdelay_nud.Value = (decimal) ( formValues.StartDelay / 60);


                // The handlers are taken off while the radios are set, so loading the unit does
                // not convert spin box values that are already in that unit.
                deg_radio_c.CheckedChanged -= new EventHandler(degree_CheckedChanged);
                deg_radio_f.CheckedChanged -= new EventHandler(degree_CheckedChanged);

                deg_radio_c.Checked = formValues.TempMU == TempMU.CELSIUS;
                deg_radio_f.Checked = formValues.TempMU == TempMU.FAHRENHEIT;

                deg_radio_c.CheckedChanged += new EventHandler(degree_CheckedChanged);
                deg_radio_f.CheckedChanged += new EventHandler(degree_CheckedChanged);

 

                // Only a stopped single-use logger locks its settings; a stopped multi-use one can
                // be reset and set up again.
                bool settingsLocked = DataLogger.SystemStatus == DeviceSystemStates.STOPPED && !DataLogger.isMultiuse();
                if(settingsLocked){
                    groupSettings.Enabled = false;
                    groupDegree.Enabled = false;
                    groupDelay.Enabled = false;
                    groupAlarms.Enabled = false;   
                    save_btn.Enabled = false;
                }else{
                    groupSettings.Enabled = true;
                    groupDegree.Enabled = true;
                    groupDelay.Enabled = true;
                    groupAlarms.Enabled = true;

                    // if battery is below 30%, prevent user from using button "save"
                    if(Firmware.GETBattery_Percentage() != null && Firmware.GETBattery_Percentage() < 30){
                        // Saving is blocked below 30 % battery, and the warning label shows.
                        save_btn.Enabled = false;
                        low_battery_lbl.Visible = true;
                    }else{
                        save_btn.Enabled = true;
                        low_battery_lbl.Visible = false;                     
                    }
                      
                }

                // A stopped multi-use logger can be saved only with the reset box ticked, and only
                // when the battery is not below 30 %.
                if(DataLogger.SystemStatus == DeviceSystemStates.STOPPED && DataLogger.isMultiuse()){
                    if(Firmware.GETBattery_Percentage() != null && Firmware.GETBattery_Percentage() < 30){
                        EraseTemperatures_chkbx.Visible = false; 
                        save_btn.Enabled = false;
                        low_battery_lbl.Visible = true;
                    }else{
                        EraseTemperatures_chkbx.Visible = true;
                        save_btn.Enabled = (EraseTemperatures_chkbx.Checked) ? true : false;
                        low_battery_lbl.Visible = false;
                    }
                    
                }else{
                    EraseTemperatures_chkbx.Visible = false; ;
                }


                // With no device attached, this overrides the choices above.
                if(isDeviceAttached == false){
                    EraseTemperatures_chkbx.Visible = false;
                    save_btn.Enabled = false;
                }


                if (DataLogger.SystemStatus == DeviceSystemStates.READY){
                    serverResponses_lbl.Text = language.iplug_ready;
                }
                else{
                    if(isDeviceAttached && DataLogger.SystemStatus == DeviceSystemStates.STOPPED){
                        GetTemp_btn.Enabled = true;
                        chart_btn.Enabled = true;
                        serverResponses_lbl.Text = language.stopped_info;
                    }else{
                        GetTemp_btn.Enabled = false;
                        chart_btn.Enabled = false;
                        serverResponses_lbl.Text = language.please_connect;
                    }
                }

                // A BLANK logger makes the worker write the current form values on its next pass.
                // A serial number of 0 shows the ID as unknown.
                if (DataLogger.SystemStatus == DeviceSystemStates.BLANK)
                { 
                    WriteSettings = true;
                    if(DataLogger.SerialNumber == 0){
                        serverResponses_lbl.Text = language.configure_iplug;
                        deviceId_lbl.Text = "ID : " + language.unknown;
                    }
                 }
        
                // enable or disable groups; the groups locked above for a stopped single-use
                // logger stay locked.
                groupTimeOption.Enabled = isDeviceAttached;
                // The groups locked above for a stopped single-use logger stay locked here.
                groupSettings.Enabled = isDeviceAttached && !settingsLocked;
                groupDegree.Enabled = isDeviceAttached && !settingsLocked;
                groupDelay.Enabled = isDeviceAttached && !settingsLocked;
                groupAlarms.Enabled = isDeviceAttached && !settingsLocked;
                groupNotes.Enabled = isDeviceAttached;                 

                // Green for READY, red for STOPPED, black for any other state.
                if (DataLogger.SystemStatus == DeviceSystemStates.READY)
                    SystemStatus_lbl.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LimeGreen);
                else
                    if (DataLogger.SystemStatus == DeviceSystemStates.STOPPED)
                        SystemStatus_lbl.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Red);
                    else
                        SystemStatus_lbl.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Black);

                // DataLogger is dropped only after every read of it above; the worker builds a new
                // one on the next attach.
                if(isDeviceAttached == false){
                        DataLogger = null;
                        battery_bar.Value = 0;
                }
             }


             if (getTemperaturesFromDevice == true)
             {
                   getTemperaturesFromDevice = false;

                   // A new Uploader is made for each request, and the WebClient is rebuilt so the
                   // current proxy settings apply.
                   uploader = new Uploader(this.DataLogger);

                   if(initWebClient() == true){ 

                        // On success the upload result is opened; on failure the uploader's error
                        // text is shown.
                        if(uploader.Upload(this.webClient) ){
                            uploader.OpenApp();
                        }else{
                            MessageBox.Show(uploader.Error, language.upload_error);
                        }

                   }
                   
             }

        
        }

        /// <summary>
        /// The save button. The write is handed to the worker only when the enabled alarms pass the
        /// ordering check.
        /// </summary>
        private void send_labels_Click(object sender, EventArgs e)
        {      
            bool noError = AlarmValueSanitize();

             if(noError){
                WriteSettings = true;

                // Each comment is padded with 15 spaces before ASCII encoding; "ab" becomes 17
                // bytes. The text box allows at most 15 characters.
                firstRow = System.Text.Encoding.ASCII.GetBytes((FirstRow_txtbx.Text +"               ").ToCharArray());
                secondRow = System.Text.Encoding.ASCII.GetBytes((SecondRow_txtbx.Text + "               ").ToCharArray());
             }
                     
        }

        private void EraseTemperatures_CheckedChanged(object sender, EventArgs e)
        {
            // Saving a stopped multi-use logger needs the reset box, because the refresh enables
            // save for it only while the box is ticked.
            save_btn.Enabled = (EraseTemperatures_chkbx.Checked) ? true : false; 
        }

        private void HHAlert_chk_CheckedChanged(object sender, EventArgs e)
        {
            chart_hh.Enabled = HHAlert_chk.Checked;
        }

        private void HAlert_chk_CheckedChanged(object sender, EventArgs e)
        {
            // H controls whether HH can be used; the HH box is enabled only when both H and HH are
            // ticked.
            chart_h.Enabled = HAlert_chk.Checked;
            HHAlert_chk.Enabled = HAlert_chk.Checked;
            chart_hh.Enabled = HAlert_chk.Checked & HHAlert_chk.Checked;
        }

        private void LAlert_chk_CheckedChanged(object sender, EventArgs e)
        {
            // L controls whether LL can be used, the same way H does for HH.
            chart_l.Enabled = LAlert_chk.Checked;
            LLAlert_chk.Enabled = LAlert_chk.Checked;
            chart_ll.Enabled = LAlert_chk.Checked & LLAlert_chk.Checked;
        }

        private void LLAlert_chk_CheckedChanged(object sender, EventArgs e)
        {
            chart_ll.Enabled = LLAlert_chk.Checked;
        }

        private void serverResponse_rtb_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Process.Start(e.LinkText);
        }

        /// <summary>
        /// Celsius to whole Fahrenheit, rounding .5 away from zero: 25 gives 77, and 37.5 gives
        /// 99.5, which rounds to 100.
        /// </summary>
        private decimal degToF(float tempC)
        {
            return  Math.Round((decimal) (((tempC * 1.8) + 32)), 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Fahrenheit to whole Celsius: 100 gives 37.78, which rounds to 38; 77 gives 25.
        /// </summary>
        private decimal degToC(float tempF)
        {
            var result = 0.5555555555555556 * (tempF - 32);
            return Math.Round((decimal) result, 0, MidpointRounding.AwayFromZero);
        }


        /// <summary>
        /// Both unit radios share this handler. It fires for the one losing its check too, so only
        /// the newly checked radio acts. Rounding means a round trip can move a value slightly.
        /// </summary>
        private void degree_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton currentRadio = (RadioButton) sender;
            if (currentRadio.Checked == true){

                if (currentRadio.Name == "deg_radio_f"){
                    // The Fahrenheit limits are set before converting, so larger converted values,
                    // such as 100 becoming 212, fit the range.
                    chart_hh.Maximum = chart_h.Maximum = chart_l.Maximum = chart_ll.Maximum = degToF(DataLogger.Alarm_max);
                    chart_hh.Minimum = chart_h.Minimum = chart_l.Minimum = chart_ll.Minimum = degToF(DataLogger.Alarm_min);

                    chart_ll.Value = degToF((float) chart_ll.Value);
                    chart_l.Value = degToF((float) chart_l.Value);
                    chart_h.Value = degToF((float) chart_h.Value);
                    chart_hh.Value = degToF((float) chart_hh.Value);
                 }

                 if (currentRadio.Name == "deg_radio_c"){

                    // The values are converted while the Fahrenheit limits still apply; the
                    // Celsius limits are restored after.
                    chart_ll.Value = degToC((float) chart_ll.Value);
                    chart_l.Value = degToC((float) chart_l.Value);
                    chart_h.Value = degToC((float) chart_h.Value);
                    chart_hh.Value = degToC((float) chart_hh.Value);

                    chart_hh.Maximum = chart_h.Maximum = chart_l.Maximum = chart_ll.Maximum = (decimal) DataLogger.Alarm_max;
                    chart_hh.Minimum = chart_h.Minimum = chart_l.Minimum = chart_ll.Minimum = (decimal) DataLogger.Alarm_min;
                 }

            }
            
        }

        /// <summary>
        /// The device takes alarms in Celsius, so a value entered in Fahrenheit is converted (77
        /// becomes 25); a Celsius value is only cast.
        /// </summary>
        private short convertForSavingTemp(decimal value){
            
            if(deg_radio_f.Checked){
                return (short) degToC((float) value);
            }

            return (short) value;
        }

        private void chart_btn_Click(object sender, EventArgs e)
        {
            // The reference is kept so that a detach can close this window.
            measuresForm = new Measures(DataLogger);
            measuresForm.Show();
        }

        /// <summary>
        /// Shared by both mode radios. It enables the group for the checked mode and recalculates
        /// formValues from its controls.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            groupDuration.Enabled = duration_radio.Checked;
            groupInterval.Enabled = interval_radio.Checked;

            if(groupDuration.Enabled){
                calculateByDuration();
            }

            if(groupInterval.Enabled){
                calculateByInterval();
            }
            
        }

        /// <summary>
        /// Spreads the requested duration over the device's maximum readings. It then trims the
        /// count so the trip is not longer than asked. With 8000 readings, 7 days (604800 s) gives
        /// ceil(75.6) = 76 s. 76 × 8000 = 608000 s exceeds the request by 3200 s, so the count
        /// drops by ceil of 42.1 to 7958 readings.
        /// </summary>
        private void calculateByDuration(){
            NumericUpDown d = duration_dd_nud;
            NumericUpDown h = duration_hh_nud;
            NumericUpDown m = duration_mm_nud;

            decimal durationInSec = (d.Value * 24 * 60 * 60) + (h.Value * 60 * 60) + (m.Value * 60);
            decimal maxReadingsNumber = (decimal) DataLogger.GetMaxReadings();
            decimal readingInterval = Math.Ceiling(durationInSec  / maxReadingsNumber);

            int minimumSeconds = 10;

            // Short durations hit the 10 s floor: 1 hour over 8000 readings gives 1 s, which is
            // raised to 10 s and then trimmed to 360 readings.
            if (readingInterval < minimumSeconds) {
                readingInterval = minimumSeconds;
           }
           
           // calculate total duration in seconds
           decimal durationFRzSec = readingInterval * maxReadingsNumber;
            
            // in case totalDuration is bigger than grater that SECONDS_TOTAL_DURATION, do not overpass it.
            if (durationFRzSec > maxSecondsInterval * maxReadingsNumber) {
                // Capping writes the shorter duration back into the spin boxes. That raises
                // duration_ValueChanged, so the calculation runs again with the capped values.
                durationFRzSec = maxSecondsInterval * maxReadingsNumber;
                readingInterval = durationFRzSec / maxReadingsNumber;
                
                TimeSpan tripDuration  = TimeSpan.FromSeconds((double) durationFRzSec);
                d.Value = (decimal) tripDuration.Days;
                h.Value = (decimal) tripDuration.Hours;
                m.Value = (decimal) tripDuration.Minutes;
                
            }

            // if reading Interval is set to minimum seconds (10)
            // it could be possible to have shorter measurement duration as set by the user
            // reduce number of readings to minimize total duration
            if(durationFRzSec > durationInSec){
                decimal delta =  (durationFRzSec - durationInSec) / readingInterval ;
                maxReadingsNumber = Math.Ceiling((maxReadingsNumber - delta));
            }

            // At least 6 readings are kept; a zero duration would otherwise trim the count to 0.
            this.formValues.MeasuresNumber = (ushort) ( maxReadingsNumber > 6 ? maxReadingsNumber : 6);
            this.formValues.SamplingTime = (ushort) readingInterval ;

            displayTripInformation();
        }

        /// <summary>
        /// Clamps the interval to 10..3599 s and writes the clamped value back into the boxes,
        /// which raises interval_ValueChanged again. Then it uses the device's full reading count:
        /// 0 min 5 s becomes 10 s, and 60 min 0 s becomes 59 min 59 s.
        /// </summary>
        private void calculateByInterval(){
            NumericUpDown m = interval_mm_nud;
            NumericUpDown s = interval_ss_nud;

            decimal interval = (m.Value * 60) + s.Value;

            if(interval < minSecondsInterval){
                interval_mm_nud.Value = 0;
                interval_ss_nud.Value = interval = minSecondsInterval;
            }

            if(interval > maxSecondsInterval){           
                interval_mm_nud.Value = 59;
                interval_ss_nud.Value = 59;

                interval =  maxSecondsInterval;
            }

            decimal totalDuration = interval * DataLogger.GetMaxReadings();
            this.formValues.MeasuresNumber = DataLogger.GetMaxReadings();
            this.formValues.SamplingTime = (ushort) interval;

            displayTripInformation();
        }

        private void duration_ValueChanged(object sender, EventArgs e)
        {
            // Recalculates only while the duration group is enabled, so values written during a
            // refresh with the group off leave formValues unchanged.
            if(groupDuration.Enabled){
                calculateByDuration();
            }
        }

        private void interval_ValueChanged(object sender, EventArgs e)
        {
            // The same guard as duration_ValueChanged, applied to the interval group.
            if(groupInterval.Enabled){
                calculateByInterval();
            }
        }

        /// <summary>
        /// Builds the trip summary from formValues alone. 7958 readings at 76 s make 604808 s,
        /// shown as 7 days 0 hours 0 min, with an interval of 1 min 16 s.
        /// </summary>
        private void displayTripInformation(){

            ushort numberOfMeasures = formValues.MeasuresNumber;
            ushort sampleInterval = formValues.SamplingTime;

            decimal tripDurationInSec = (decimal) (formValues.MeasuresNumber * sampleInterval);
            TimeSpan tripDuration  = TimeSpan.FromSeconds((double) tripDurationInSec);
            TimeSpan measuresInterval = TimeSpan.FromSeconds(sampleInterval);

            String tripLblString = string.Format(language.trip_duration+"\r\n {0} "+language.days+" {1} "+language.hours+" {2} "+ language.min+"\r\n", tripDuration.Days, tripDuration.Hours, tripDuration.Minutes);
            String intervalLblString = string.Format(language.reading_interval+"\r\n {0} "+ language.min+" {1} "+language.sec+"\r\n", measuresInterval.Minutes, measuresInterval.Seconds);
            String totalsLblString = string.Format(language.total_reading_points +": {0}\r\n", numberOfMeasures);

            tripInfo_lbl.Text  = tripLblString + "\r\n" + intervalLblString + "\r\n" + totalsLblString;
        }

        private void formatSerialNumberLabel(){
            serial_lbl.Text = language.serial_number +" : ";
            // Uses isDeviceAttached rather than a null check on DataLogger, so the serial shows
            // only during an attachment.
            serial_lbl.Text += (isDeviceAttached)  ? DataLogger.SerialNumber.ToString() : language.unknown;
        }

        /// <summary>
        /// Applies the loaded language to the control texts. It runs once from Init, before any
        /// device can be attached.
        /// </summary>
        private void refreshLanguage(){
            

            ////////////////////////
            // 
            //  Alert group
            //
            ////////////////////////
            

            groupAlarms.Text = language.alerts;
            LLAlert_chk.Text = language.ll_alarm;
            LAlert_chk.Text  = language.l_alarm;
            HAlert_chk.Text  = language.h_alarm;
            HHAlert_chk.Text = language.hh_alarm;

            ////////////////////////
            // 
            //  SETTINGS GROUP
            //
            ////////////////////////


            save_btn.Text = language.save_settings;
            EraseTemperatures_chkbx.Text = language.reset_device;
            StatusBox_lbl.Text = language.not_detected;
            GetTemp_btn.Text = language.upload_temp;
            label5.Text = language.system_status;
            groupDelay.Text = language.start_delay;
            software_version_lbl.Text = language.version +  System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); 
            chart_btn.Text = language.read_temp;

            ////////////////////////
            // 
            //  TimePeriod and Chart
            //
            ////////////////////////
            

            groupTimeOption.Text    = "Device life";
            interval_radio.Text     = language.by_interval;
            duration_radio.Text     = language.by_duration;

            label12.Text            = language.days;
            label11.Text            = language.hours;
            label1.Text             = language.min;
            label10.Text            = language.min;
            label9.Text             = language.sec;
            label8.Text             = language.min;
            
            ////////////////////////
            // 
            //  Notes
            //
            ////////////////////////         

            groupNotes.Text = language.notes;
            label3.Text     = language.notes_1;   
            label4.Text     = language.notes_2; 

              
            serverResponses_lbl.Text         = language.please_connect;
            settingsMenu.Text                = language.settings;
            languageToolStripMenuItem.Text   = language.language;
            proxySettingsToolStripMenuItem.Text   = language.proxy_settings;
            quitToolStripMenuItem.Text       = language.quit;
            formatSerialNumberLabel();
            if(isDeviceAttached){
                displayTripInformation();
            }
            
        }

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the message loop; the worker's infinite loop does not block the exit.
            Application.Exit();
        }


        private void autoDownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A modal dialog; its closing handler refreshes the download labels, so new settings
            // show at once.
            AutoDownloadSettings autodownloadSettingsForm = new AutoDownloadSettings();
            autodownloadSettingsForm.StartPosition = FormStartPosition.CenterParent;
            autodownloadSettingsForm.FormClosing += new FormClosingEventHandler(this.autodownloadSettingsFormClosed);
            autodownloadSettingsForm.ShowDialog();
        }

        
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            
        }
        
        private void autodownloadSettingsFormClosed(object sender, FormClosingEventArgs e){
            setAutoDownloadInfo();
        }

        private void proxySettingsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // A modal dialog; saved proxy values take effect the next time initWebClient builds a
            // client.
            ProxySettings proxyForm = new ProxySettings();
            proxyForm.StartPosition = FormStartPosition.CenterParent;
            proxyForm.ShowDialog();
        }
        
        /// <summary>
        /// Enabled alarms must be strictly ordered HH &gt; H &gt; L &gt; LL; disabled ones are
        /// skipped. Every enabled pair is compared. The first pair out of order shows a warning and
        /// stops the check. For example, HH 30 with H 30 fails, and so does HH 40 with L 45 while H
        /// is disabled.
        /// </summary>
        private bool AlarmValueSanitize(){    
            bool noError = true;          
            List<decimal?> alarms = new List<decimal?>();
            alarms.Add(chart_hh.Enabled ?  chart_hh.Value : (decimal?) null);
            alarms.Add(chart_h.Enabled ?  chart_h.Value : (decimal?) null);
            alarms.Add(chart_l.Enabled ?  chart_l.Value : (decimal?) null);
            alarms.Add(chart_ll.Enabled ?  chart_ll.Value : (decimal?) null);
            List<string> sNames = new List<string>(){"HH", "H", "L", "LL"};
            int i = 0;
            int j = 0;

        
            for(i = 0; i < 3; i++){
                if( alarms[i] == null) continue;
                for(j = i+1; j <= 3; j++){
                    if(alarms[j]== null) continue;
                    if(alarms[i] <= alarms[j] && alarms[i] != null && alarms[j] != null){ 
                        MessageBox.Show(String.Format(language.alarm_wrong_value, sNames[i], alarms[i], sNames[j], alarms[j]), MessageBoxIcon.Warning.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        noError = false;
                        break;
                    }
                }

                if(noError == false) break;
            }
                 
            return noError;
        }

        private void export_btn_Click(object sender, EventArgs e)
        {
            // The manual export, which uses the same path as auto export.
            ExportFiles();
        }

        /// <summary>
        /// Marks the export as done before trying, so auto export does not repeat even after a
        /// failure. A false return from CSVAuto leaves the label unchanged; only a thrown exception
        /// shows ERROR.
        /// </summary>
        private void ExportFiles(){
            isExported = true;
            try{
                DataManaging.Export export = new DataManaging.Export(DataLogger);
                if(export.CSVAuto()){
                        exportStatus_lbl.Text = "File Export: OK";
                        exportStatus_lbl.ForeColor = System.Drawing.Color.Teal;
                }

                return;
            }catch{
            }

            exportStatus_lbl.Text = "File Export: ERROR";
            exportStatus_lbl.ForeColor = System.Drawing.Color.Red;
        }

    }
}
