/*
 * Drives the readings window through Harness. Each test starts the simulated logger on the stopped
 * example and opens the main window. It then waits for the worker to read the logger, invokes the
 * chart button's handler and takes the Measures window that the handler stores in a private field.
 * The table, the chart and the statistics label are reached through private fields of the window's
 * chartUserControl, so a renamed control fails these tests at run time rather than at build. The
 * changes passed to Harness replace single "key = value" lines of the example memory file; this is
 * how humidity, a second sensor and an invalid reading are brought in.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Zalvalor.Tests
{
    public class ReadingsTests
    {
        static DataGridView Grid(Measures window)
        {
            return (DataGridView)Harness.Field(Harness.Field(window, "chartUserControl"), "dataGridView1");
        }

        static Chart ChartOf(Measures window)
        {
            return (Chart)Harness.Field(Harness.Field(window, "chartUserControl"), "chart1");
        }

        static string Stats(Measures window)
        {
            return ((Label)Harness.Field(Harness.Field(window, "chartUserControl"), "lbl_tempStats")).Text;
        }

        /// <summary>
        /// WaitForLogger comes before the enabled check so that the worker has read the logger
        /// first. The click handler is invoked by reflection rather than by a button press, and
        /// Visible is then polled while messages are pumped.
        /// </summary>
        static Measures OpenReadings(Harness run)
        {
            run.Open();
            run.WaitForLogger();
            Assert.True(run.Get<Button>("chart_btn").Enabled);
            Harness.Click(run.Form, "chart_btn_Click");
            Measures window = run.Get<Measures>("measuresForm");
            run.WaitFor(() => window.Visible);
            return window;
        }

        [Fact]
        public void ReadingsWindowShowsTableColouredByAlarmsChartAndStatsInEitherUnit()
        {
            using (Harness run = new Harness("stopped"))
            {
                Measures window = OpenReadings(run);
                DataGridView grid = Grid(window);
                Chart chart = ChartOf(window);

                Assert.Equal(72, grid.Rows.Count);
                // Times in the memory file are UTC and the grid shows them in local time, so the
                // expected text is converted the same way and the test passes in any time zone.
                Assert.Equal(new DateTime(2026, 12, 12, 8, 5, 0, DateTimeKind.Utc).ToLocalTime().ToString(), grid.Rows[1].Cells[0].Value.ToString());
                Assert.Equal("5.88", grid.Rows[1].Cells[1].Value);
                // Above H (8) red, below L (3) blue.
                Assert.NotNull(grid.Rows[7].Cells[1].FormattedValue);
                Assert.NotNull(grid.Rows[40].Cells[1].FormattedValue);
                Assert.Equal(Color.Red, grid.Rows[7].Cells[1].Style.ForeColor);
                Assert.Equal(Color.Blue, grid.Rows[40].Cells[1].Style.ForeColor);
                Assert.Equal("Temperature: Min: 2.31° | Max:9.31°", Stats(window));
                Assert.Equal(new[] { "Temp" }, chart.Series.Select(s => s.Name));
                Assert.Equal(72, chart.Series[0].Points.Count);
                // Strip lines are compared by their offsets on the Y axis, and these include the
                // two alarm levels, 3 and 8.
                Assert.Equal(new double[] { 1, 3, 8, 10 }, chart.ChartAreas[0].AxisY.StripLines.Select(l => l.IntervalOffset));
                Assert.Equal(0, chart.ChartAreas[0].AxisY.Minimum);
                Assert.Equal(11, chart.ChartAreas[0].AxisY.Maximum);

                ((RadioButton)Harness.Field(Harness.Field(window, "chartUserControl"), "rb_fahrenheit")).Checked = true;

                // Checking Fahrenheit converts the rows already shown, without reopening the
                // window: 5.88 × 9/5 + 32 = 42.584, shown as 42.58. Likewise the minimum of 2.31
                // and the maximum of 9.31 become 36.16 and 48.76.
                Assert.Equal("42.58", grid.Rows[1].Cells[1].Value);
                Assert.NotNull(grid.Rows[7].Cells[1].FormattedValue);
                Assert.Equal(Color.Red, grid.Rows[7].Cells[1].Style.ForeColor);
                Assert.Equal("Temperature: Min: 36.16° | Max:48.76°", Stats(window));
                Assert.Equal(new double[] { 33, 37, 46, 50 }, chart.ChartAreas[0].AxisY.StripLines.Select(l => l.IntervalOffset));
                Assert.Equal(42.58, chart.Series[0].Points[1], 2);
            }
        }

        /// <summary>
        /// Each case changes one memory line. The logger type adds a humidity column and line, and
        /// the second_sensor flag adds a second temperature column and line.
        /// </summary>
        [Theory]
        [InlineData("type = TH30K", new[] { "Date", "Temp", "RH" }, new[] { "Temp", "Humidity" })]
        [InlineData("second_sensor = 1", new[] { "Date", "Temp", "Temp2" }, new[] { "Temp", "Temp EXT" })]
        public void HumidityAndSecondSensorGetTheirColumnAndLine(string change, string[] columns, string[] series)
        {
            using (Harness run = new Harness("stopped", change))
            {
                Measures window = OpenReadings(run);

                Assert.Equal(columns, Grid(window).Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.Equal(series, ChartOf(window).Series.Select(s => s.Name));
            }
        }

        [Fact]
        public void SecondSensorKeepsItsColumnBesideAnInvalidReadingAndGetsStatsWithoutTheLoggers()
        {
            // The reading line puts an invalid first-sensor value beside a valid second one, and
            // stats = 0 is changed so that the logger's own statistics are not used.
            using (Harness run = new Harness("stopped", "second_sensor = 1", "stats = 0", "reading = -256 7.25"))
            {
                Measures window = OpenReadings(run);
                DataGridViewRow row = Grid(window).Rows[0];

                // The invalid first value is shown as N/A, while the second sensor's cell keeps
                // its own value of 7.25.
                Assert.Equal(new object[] { "N/A", "7.25" }, new[] { row.Cells[1].Value, row.Cells[2].Value });
                Assert.Equal("Temperature: Min: -256° | Max:9.31°| Min T2: 0° | Max T2:7.25°", Stats(window));
            }
        }

        [Fact]
        public void DownloadCsvSavesTheReadingsWhereTheDialogSays()
        {
            using (Harness run = new Harness("stopped"))
            {
                Measures window = OpenReadings(run);
                string file = Path.Combine(run.Folder, "readings.csv");
                // Harness's watcher calls this on the UI thread when the save dialog opens
                // modally. It replaces the default file name in the combo box with a path in the
                // test's own folder and presses Save.
                run.OnDialog = dialog =>
                {
                    dialog.Controls.OfType<ComboBox>().First(box => box.Text == "I-PLUG-21004567.csv").Text = file;
                    dialog.Controls.OfType<Button>().First(button => button.Text == "Save").PerformClick();
                };

                // The export ends with a message box, which Harness records and answers, so
                // Messages holds only the completion notice.
                Harness.Click(Harness.Field(window, "chartUserControl"), "btn_export_Click");

                Assert.Equal(new[] { "CSV Export Completed" }, run.Messages);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(74, lines.Length);
                Assert.Equal("GMT;\"Local (GMT " + DateTime.Now.ToString("zzz") + ")\";temperature", lines[1]);
                DateTime first = new DateTime(2026, 12, 12, 8, 5, 0, DateTimeKind.Utc);
                Assert.Equal("2026-12-12 08:05:00 +00:00;" + first.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss zzz") + ";5.88", lines[3]);
            }
        }
    }
}
