/*
 * Shows a device's logged measurements as a read-only grid and a line chart, with
 * Celsius/Fahrenheit switching and CSV export. Enable stores the device and unit, then calls draw,
 * which loads the sample lists and timestamps once. draw then runs PopulateList and PopulateChart;
 * PopulateList must come first because it sets the alarm range fields the grid's CellFormatting
 * handler reads. A unit change reloads only the temperature lists and rebuilds both views. Grid
 * and chart read the same lists by sample index, so the lists and datetimeList must stay the same
 * length.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Zalvalor.DataManaging;

#pragma warning disable 0168 // Disable warning variable is declared but never used
namespace Zalvalor
{
    internal partial class ChartUserControl : UserControl
    {
        /// <summary>
        /// One timestamp per entry of temperatureList, at the same index. It is filled only on the
        /// first draw and reused after a unit change.
        /// </summary>
        List<DateTime> datetimeList = new List<DateTime>();
        private Device device;
        /// <summary>
        /// Temperatures are held in the current display unit; temperature2List and humidityList
        /// stay null when the device has no such sensor.
        /// </summary>
        List<float> temperatureList;
        List<float> temperature2List;
        List<float> humidityList;
        /// <summary>
        /// Alarm thresholds converted to the display unit by PopulateList; alH/alL are the inner
        /// limits and alHH/alLL the outer ones.
        /// </summary>
        int? alH;
        int? alHH;
        int? alL;
        int? alLL;
        /// <summary>
        /// Limits used to colour grid cells, preferring the inner alarm: with AlarmH null and
        /// AlarmHH 30, rangeH is 30.
        /// </summary>
        int? rangeH;
        int? rangeL;
        private TempMU tempMU;
        /// <summary>
        /// Marker PopulateList writes for unavailable readings; CellFormatting compares against the
        /// same string to skip those cells.
        /// </summary>
        String notAvailable = "N/A";

        public ChartUserControl()
        {
            this.InitializeComponent();
        }

        public void draw()
        {
            try
            {
                // Lists are loaded only on the first call, so later redraws keep the timestamps
                // built here.
                if (this.temperatureList == null)
                {
                    this.temperatureList = this.device.GetTemperatureList(this.device.TempMU);
                    this.temperature2List = this.device.hasSecondSensor ? this.device.GetTemperature2List(this.device.TempMU) : null;
                    this.humidityList = this.device.hasHumidity() ? this.device.GetHumidityList() : null;

                    // Populate datetime
                    for (int i = 0; i < this.temperatureList.Count; i++)
                    {
                        DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        // Seconds after the Unix epoch: with Timestamp() 1000 and SamplingTime 60,
                        // sample 2 falls at 1120.
                        long timeOffeset = (i * this.device.SamplingTime) + this.device.Timestamp();
                        baseTime = baseTime.AddSeconds(timeOffeset);
                        this.datetimeList.Add(baseTime);
                    }
                }

                // Populate view/draw
                this.PopulateList();
                this.PopulateChart();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                MessageBox.Show("Null");
            }

        }

        /// <summary>
        /// Builds a horizontal alarm line at value on the temperature axis; a null value yields a
        /// default StripLine with nothing set, which is still added to the axis.
        /// </summary>
        private StripLine ChartAlarm(int? value, Color color, ChartDashStyle dashStyle)
        {
            StripLine ct = new StripLine();

            if (value.HasValue)
            {
                // Interval 0 draws the strip once rather than repeating it, and a zero StripWidth
                // leaves only the border, so it shows as a line at IntervalOffset.
                ct.Interval = 0;
                ct.IntervalOffset = (double)value;
                ct.StripWidth = 0;
                ct.BorderColor = color;
                ct.BorderDashStyle = dashStyle;
                ct.BorderWidth = 2;
                ct.Text = value + "°"; // number + degree symbol
                ct.ForeColor = color;
            }
            return ct;
        }

        public void PopulateChart()
        {
            // Series are discarded and rebuilt on every call, so repeated unit switches never
            // duplicate points.
            this.chart1.Series.Clear();
            this.chart1.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            this.chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightGray;
            this.chart1.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.LightGray;

            // IsXValueIndexed spaces points by their order, not by the gap between their
            // timestamps.
            Series temp = new Series()
            {
                Name = "Temp",
                Color = Color.Purple,
                IsXValueIndexed = true,
                YAxisType = AxisType.Primary,
                ChartType = SeriesChartType.Line,
            };

            Series humidity = new Series()
            {
                Name = "Humidity",
                Color = Color.Blue,
                IsXValueIndexed = true,
                YAxisType = AxisType.Secondary,
                ChartType = SeriesChartType.Line,
            };

            Series temp2 = new Series()
            {
                Name = "Temp EXT",
                Color = Color.MediumSlateBlue,
                IsXValueIndexed = true,
                YAxisType = AxisType.Primary,
                ChartType = SeriesChartType.Line,
            };

            this.chart1.Series.Add(temp);

            // Min and Max are converted here, but the temperature lists already arrive in the
            // display unit from the device.
            double min = Math.Round(this.device.Min().Value, 2);
            double max = Math.Round(this.device.Max().Value, 2);
            double? minT2 = null;
            double? maxT2 = null;

            if (this.tempMU == TempMU.FAHRENHEIT)
            {
                // Example: a minimum of 20.5 becomes 20.5 × 1.8 + 32 = 68.9.
                min = Math.Round(min * 1.8 + 32, 2);
                max = Math.Round(max * 1.8 + 32, 2);
            }

            if (this.device.hasSecondSensor)
            {
                this.chart1.Series.Add(temp2);
                minT2 = Math.Round(this.device.MinT2.Value, 2);
                maxT2 = Math.Round(this.device.MaxT2.Value, 2);

                if (this.tempMU == TempMU.FAHRENHEIT)
                {
                    minT2 = Math.Round((double)minT2 * 1.8 + 32, 2);
                    maxT2 = Math.Round((double)maxT2 * 1.8 + 32, 2);
                }
            }

            this.lbl_tempStats.Text = "Temperature: Min: " + min + "° | Max:" + max + "°";
            if (this.device.hasSecondSensor)
            {
                this.lbl_tempStats.Text += "| Min T2: " + minT2 + "° | Max T2:" + maxT2 + "°";
            }

            if (this.device.hasHumidity())
            {
                double minRH = Math.Round((double)this.device.MinRH().Value, 2);
                double maxRH = Math.Round((double)this.device.MaxRH().Value, 2);

                this.chart1.ChartAreas[0].AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
                this.chart1.ChartAreas[0].AxisY2.MajorGrid.LineColor = Color.LightGray;
                this.chart1.Series.Add(humidity);
                // The humidity axis is widened to whole percents: 41.3 to 67.8 gives 41 to 68.
                this.chart1.ChartAreas[0].AxisY2.Minimum = Math.Floor(minRH);
                this.chart1.ChartAreas[0].AxisY2.Maximum = Math.Ceiling(maxRH);

                this.lbl_rhStats.Visible = true;
                this.lbl_rhStats.Text = "Humidity: Min " + minRH + "% | Max " + maxRH + "%";
            }

            // These locals shadow the alarm fields with a different mapping: alL and alH here are
            // the outer limits AlarmLL and AlarmHH.
            int? alL = this.device.AlarmLL;
            int? alLWarning = this.device.AlarmL;
            int? alHWarning = this.device.AlarmH;
            int? alH = this.device.AlarmHH;

            if (this.tempMU == TempMU.FAHRENHEIT)
            {
                // The product is cast to int before adding 32, dropping the fraction: 3 gives 5.4,
                // then 5, then 37. Null alarms stay null through the lifted operators.
                alL = (int?)(alL * 1.8) + 32;
                alLWarning = (int?)(alLWarning * 1.8) + 32;
                alHWarning = (int?)(alHWarning * 1.8) + 32;
                alH = (int?)(alH * 1.8) + 32;
            }

            // Old alarm lines are removed first so a unit switch does not stack lines in both
            // units.
            this.chart1.ChartAreas[0].AxisY.StripLines.Clear();
            this.chart1.ChartAreas[0].AxisY.StripLines.Add(this.ChartAlarm(alL, Color.Blue, ChartDashStyle.Solid));
            this.chart1.ChartAreas[0].AxisY.StripLines.Add(this.ChartAlarm(alLWarning, Color.Blue, ChartDashStyle.Dash));
            this.chart1.ChartAreas[0].AxisY.StripLines.Add(this.ChartAlarm(alHWarning, Color.Red, ChartDashStyle.Dash));
            this.chart1.ChartAreas[0].AxisY.StripLines.Add(this.ChartAlarm(alH, Color.Red, ChartDashStyle.Solid));

            // The -9999 starting values ensure the first sample always differs and is plotted.
            float pT1 = -9999F; // prev T1 temperature
            float pT2 = -9999F; // prev T2 temperature
            for (int i = 0; i < this.temperatureList.Count; i++)
            {
                float t1 = this.temperatureList[i];
                // Without a second sensor t2 equals pT2, so only changes in T1 decide whether a
                // point is added.
                float t2 = this.device.hasSecondSensor ? this.temperature2List[i] : pT2;

                // Only samples where a temperature moves by more than 0.01 are plotted; humidity
                // points follow the same indices, so humidity changes alone add no point.
                if ((Math.Abs(pT1 - t1) > 0.01) || (Math.Abs(pT2 - t2) > 0.01))
                {
                    // The -256 reading is plotted as NaN rather than drawn as a value.
                    object t1val = (this.temperatureList[i] == -256) ? (object)Double.NaN : (object)this.temperatureList[i];
                    temp.Points.AddXY(this.datetimeList[i], t1val);

                    if (this.device.hasSecondSensor)
                    {
                        object t2val = (this.temperature2List[i] == -256) ? (object)Double.NaN : (object)this.temperature2List[i];
                        temp2.Points.AddXY(this.datetimeList[i], t2val);
                        pT2 = this.temperature2List[i];
                    }

                    if (this.device.hasHumidity())
                    {
                        humidity.Points.AddXY(this.datetimeList[i], this.humidityList[i]);
                    }
                    pT1 = this.temperatureList[i];
                }
            }

            // Find minimum and maximum of all temperature values and alarms to set the axis range.
            List<decimal> allTempList = new List<decimal>() { (decimal)min, (decimal)max };
            if (alH != null) allTempList.Add((decimal)alH);
            if (alHWarning != null) allTempList.Add((decimal)alHWarning);
            if (alLWarning != null) allTempList.Add((decimal)alLWarning);
            if (alL != null) allTempList.Add((decimal)alL);
            if (minT2 != null) allTempList.Add((decimal)minT2);
            if (maxT2 != null) allTempList.Add((decimal)maxT2);

            // Worked case: values 18.2, 25.7 and alarms 15, 30 give 14 and 31, so every alarm line
            // and extreme stays inside the axis with a one-degree margin.
            decimal minAll = allTempList.Min() - 1;
            decimal maxAll = allTempList.Max() + 1;
            this.chart1.ChartAreas[0].AxisY.Minimum = (double)Math.Floor(minAll);
            this.chart1.ChartAreas[0].AxisY.Maximum = (double)Math.Ceiling(maxAll);

            this.chart1.Invalidate();
        }

        public void PopulateList()
        {
            this.alH = this.device.AlarmH;
            this.alHH = this.device.AlarmHH;
            this.alL = this.device.AlarmL;
            this.alLL = this.device.AlarmLL;
            if (this.tempMU == TempMU.FAHRENHEIT)
            {
                this.alH = (int?)(this.alH * 1.8) + 32;
                this.alHH = (int?)(this.alHH * 1.8) + 32;
                this.alL = (int?)(this.alL * 1.8) + 32;
                this.alLL = (int?)(this.alLL * 1.8) + 32;
            }

            // Inner alarms take priority for cell colouring; the outer one applies only when the
            // inner is not set.
            this.rangeH = this.alH.HasValue ? this.alH : this.alHH;
            this.rangeL = this.alL.HasValue ? this.alL : this.alLL;

            DataTable dt = new DataTable();
            // Column order is Date, Temp, then Temp2 and RH only when present; the styling below
            // relies on this order.
            dt.Columns.Add("Date");
            dt.Columns.Add("Temp");
            if (this.device.hasSecondSensor)
            {
                dt.Columns.Add("Temp2");
            }
            if (this.device.hasHumidity())
            {
                dt.Columns.Add("RH");
            }

            List<object> rowList = new List<object>();
            // Rows cover ValidMeasuresNum() samples, each of which must exist in the loaded lists.
            for (UInt16 i = 0; i < this.device.ValidMeasuresNum(); i++)
            {
                rowList.Clear();
                // The date is recomputed from the device timestamp here rather than read from
                // datetimeList.
                rowList.Add(Device.UnixTimeStampToDateTime(this.device.Timestamp() + (i * this.device.SamplingTime)));
                // An invalid first reading is shown as "N/A"; Temp2 and RH keep their columns.
                if (this.temperatureList[i] > -256) // Not Available if <= -256 
                {
                    rowList.Add(this.temperatureList[i].ToString("0.00")); // Account for floating calc errors
                }
                else
                {
                    rowList.Add(this.notAvailable);
                }
                // Temp2 and RH are written without the -256 check, so they always show the raw
                // number.
                if (this.device.hasSecondSensor) rowList.Add(this.temperature2List[i].ToString("0.00"));
                if (this.device.hasHumidity())
                {
                    rowList.Add(this.humidityList[i].ToString("0.00"));
                }
                // Cells hold formatted strings, which is why CellFormatting converts them back to
                // numbers.
                dt.LoadDataRow(rowList.ToArray(), false);
            }

            this.dataGridView1.DataSource = dt;
            this.dataGridView1.AutoGenerateColumns = true;

            this.dataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridView1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            int count;

            // Set datagridview Temp & RH Columns
            count = 1;
            this.dataGridView1.Columns[count].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dataGridView1.Columns[count].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

            if (this.device.hasSecondSensor)
            {
                count++;
                this.dataGridView1.Columns[count].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.dataGridView1.Columns[count].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dataGridView1.Columns[count].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            if (this.device.hasHumidity())
            {
                // With a humidity column present the Date column shrinks to its content so the
                // value columns keep room.
                this.dataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                count++;
                this.dataGridView1.Columns[count].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.dataGridView1.Columns[count].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dataGridView1.Columns[count].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            foreach (DataGridViewColumn column in this.dataGridView1.Columns)
            {
                // Sorting is turned off because the cells are strings and would sort by text, not
                // by value.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();

            // Only the first temperature column is coloured against the alarm range.
            if (this.dataGridView1.Columns[e.ColumnIndex].Name == "Temp")
            {
                var value = this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                if ((string)value == this.notAvailable)
                {
                    return;
                }

                // A null range compares as false, so only the alarms that are set colour a cell.
                if (this.rangeH != null || this.rangeL != null)
                {
                    // If a value were both above rangeH and below rangeL, the blue style set after
                    // it would win.
                    if (Convert.ToDouble(value) > (double?)this.rangeH)
                    {
                        style.ForeColor = Color.Red;
                        this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = style;
                    }
                    if (Convert.ToDouble(value) < (double?)this.rangeL)
                    {
                        style.ForeColor = Color.Blue;
                        this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = style;
                    }
                }
            }
        }

        private void convertTempMU()
        {
            // Humidity and timestamps are unit-independent and are not reloaded.
            this.temperatureList = this.device.GetTemperatureList(this.tempMU);
            this.temperature2List = this.device.hasSecondSensor ? this.device.GetTemperature2List(this.tempMU) : null;

            this.PopulateList();
            this.PopulateChart();
        }

        private void rb_fahrenheit_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // This handler also runs when its button is unchecked; tempMU is left unchanged then,
            // but both views are rebuilt anyway.
            if (rb.Checked == true)
            {
                this.tempMU = TempMU.FAHRENHEIT;
            }
            this.convertTempMU();
        }

        private void rb_celsius_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked == true)
            {
                this.tempMU = TempMU.CELSIUS;
            }
            this.convertTempMU();
        }
       
        public void Enable(Device device)
        {
            // The device must be set before draw, which reads it throughout.
            this.device = device;
            this.tempMU = device.TempMU;

            // Handlers are detached so setting the button below does not trigger a conversion
            // before draw has loaded any lists.
            this.rb_celsius.CheckedChanged -= this.rb_celsius_CheckedChanged;
            this.rb_fahrenheit.CheckedChanged -= this.rb_fahrenheit_CheckedChanged;
            // Celsius is checked by default in the designer, so only the Fahrenheit case needs
            // setting.
            if (this.tempMU == TempMU.FAHRENHEIT)
            {
                this.rb_fahrenheit.Checked = true;
            }

            this.rb_celsius.CheckedChanged += this.rb_celsius_CheckedChanged;
            this.rb_fahrenheit.CheckedChanged += this.rb_fahrenheit_CheckedChanged;

            this.draw();
        }

        private void copyAlltoClipboard()
        {
            // The grid's copy mode leaves out header text; GetClipboardContent returns null when
            // nothing is selected, which leaves the clipboard untouched.
            this.dataGridView1.SelectAll();
            DataObject dataObj = this.dataGridView1.GetClipboardContent();
            if (dataObj != null)
                Clipboard.SetDataObject(dataObj);
        }

        private void btn_export_Click(object sender, EventArgs e)
        {
            Export export = new Export(this.device);

            bool? success = export.CSVFromDialog();

            // A null result returns without any message; only true or false produce a dialog.
            if (success == null)
                return;

            if (success == true)
                MessageBox.Show("CSV Export Completed", "Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show("CSV Export ERROR", "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);

        }
    }
}
