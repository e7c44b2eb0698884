/*
 * Writes a device's Records to a semicolon-separated CSV file, either at a path the user picks in
 * a save dialog or under the configured auto-download folder. Both routes end in CreateCSV, which
 * returns false on any exception instead of throwing. A humidity column is added only for TH20K
 * and TH30K models.
 */
using System.Windows.Forms;
using System.IO;
using Zalvalor.Properties;
using System;


namespace Zalvalor.DataManaging
{
    class Export
    {
        public Device device { get; set; }
		
		public Export(Device device)
		{
			this.device = device;
		}
		
        /// <summary>
        /// Returns null when the user cancels, the CreateCSV result on OK, and false for any other
        /// dialog result.
        /// </summary>
        public bool? CSVFromDialog()
        {
            // Save as...
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Save CSV Export";
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.DefaultExt = "csv";
            saveFileDialog.FileName = String.Format("I-PLUG-{0}.csv", device.SerialNumber);
            var userChoice = saveFileDialog.ShowDialog();

            if (userChoice == DialogResult.Cancel)
                return null;
            else if (userChoice == DialogResult.OK)
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(saveFileDialog.FileName);
                return CreateCSV(fileInfo.FullName);
            }
            else
                return false;
        }

        public bool CreateCSV(string filepath)
        {
            string dtFormatStr = "yyyy-MM-dd HH:mm:ss";

            try
            {
                using (StreamWriter writer = new StreamWriter(filepath))
                {
                    // The first line tells spreadsheet programs to split on ";". The header shows
                    // the machine's current UTC offset, for example "Local (GMT +02:00)".
                    string[] lines = { "\"sep=;\"", string.Format("GMT;\"Local (GMT {0})\";temperature", DateTime.Now.ToLocalTime().ToString("zzz")) };

                    if (hasHumidityCol())
                    {
                        lines[1] += ";humidity";
                    }

                    foreach (var l in lines)
                    {
                        writer.WriteLine(l);
                    }

                    foreach (var r in device.Records)
                    {
                        // Values are rounded to two decimals; a record without a value prints
                        // "N.A.".
                        string temperatureStr = r.Temp.HasValue ? Math.Round(r.Temp.Value, 2).ToString() : "N.A.";

                        // Each row gives the record time in UTC, then in local time, then the
                        // temperature.
                        string line = String.Format("{0};{1};{2}",
                            r.Datetime.ToUniversalTime().ToString(dtFormatStr + " +00:00"),
                            r.Datetime.ToLocalTime().ToString(dtFormatStr + " zzz"),
                            temperatureStr
                            );

                        if (hasHumidityCol())
                        {
                            string humidityStr = r.Humidity.HasValue ? Math.Round(r.Humidity.Value, 2).ToString() : "N.A.";

                            line += String.Format(";{0}", humidityStr);
                        }

                        writer.WriteLine(line);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes to autodownload_path\&lt;serial&gt;\&lt;serial&gt;.csv, creating the folder
        /// first; an existing file there is overwritten.
        /// </summary>
        public Boolean CSVAuto()
        {
            string s_n = device.SerialNumber.ToString();
            string path = Settings.Default.autodownload_path + "\\" + s_n;
            if (!Directory.Exists(path)) // if it doesn't exist, create
                Directory.CreateDirectory(path);

            string autoPath = path + "\\" + device.SerialNumber.ToString() + ".csv";
            return CreateCSV(autoPath);
        }

        public void PDFAuto()
        {

        }

        /// <summary>
        /// Decided by model, with the same rule as Device.hasHumidity.
        /// </summary>
        private Boolean hasHumidityCol()
        {
            return device.DeviceType == DeviceType.TH20K || device.DeviceType == DeviceType.TH30K;
        }

    }
}
