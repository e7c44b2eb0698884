// Stand-in for the chart of System.Windows.Forms.DataVisualization, which Mono leaves
// unimplemented (NotImplementedException from Chart.BeginInit and ChartAreas.Add). It holds only
// the types and members the program uses, keeps what the program sets and paints it plainly:
// each series as a line between its Y axis Minimum and Maximum, each strip line as a horizontal
// line with its text, and the series names.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisType { Primary, Secondary }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum DateTimeIntervalType { Auto, Number }
    public enum Docking { Top, Right, Bottom, Left }
    public enum IntervalAutoMode { FixedCount, VariableCount }
    public enum LegendStyle { Column, Row, Table }
    public enum SeriesChartType { Line }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class TickMark
    {
        public float Size { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class StripLine
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public int BorderWidth { get; set; }
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; }
    }

    public class Axis
    {
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public int LabelAutoFitMaxFontSize { get; set; }
        public int LabelAutoFitMinFontSize { get; set; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public TickMark MinorTickMark { get; } = new TickMark();
        public double Interval { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
        public List<StripLine> StripLines { get; } = new List<StripLine>();
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
    }

    public class Legend
    {
        public StringAlignment Alignment { get; set; }
        public string DockedToChartArea { get; set; }
        public Docking Docking { get; set; }
        public bool IsDockedInsideChartArea { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The points of a series: the Y values, in order; the X values are not kept, since the
    /// program's series are indexed.
    /// </summary>
    public class DataPointCollection : List<double>
    {
        public void AddXY(object xValue, params object[] yValue)
        {
            Add(Convert.ToDouble(yValue[0]));
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public Color Color { get; set; }
        public bool IsXValueIndexed { get; set; }
        public AxisType YAxisType { get; set; }
        public SeriesChartType ChartType { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Chart : Control, ISupportInitialize
    {
        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();
        public List<Legend> Legends { get; } = new List<Legend>();
        public List<Series> Series { get; } = new List<Series>();

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            Axis axisY = ChartAreas[0].AxisY;
            Rectangle plot = new Rectangle(10, 25, Width - 20, Height - 35);
            Graphics g = e.Graphics;
            g.DrawRectangle(Pens.Gray, plot);

            float nameX = plot.Left;
            foreach (Series s in Series)
            {
                using (Brush brush = new SolidBrush(s.Color))
                    g.DrawString(s.Name, Font, brush, nameX, 5);
                nameX += g.MeasureString(s.Name, Font).Width + 10;
            }

            // A strip line the program left without a colour has no value and is not drawn.
            foreach (StripLine line in axisY.StripLines)
            {
                if (line.BorderColor.IsEmpty) continue;
                float y = ToY(axisY, line.IntervalOffset, plot);
                using (Pen pen = new Pen(line.BorderColor, line.BorderWidth))
                using (Brush brush = new SolidBrush(line.ForeColor))
                {
                    pen.DashStyle = line.BorderDashStyle == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid;
                    g.DrawLine(pen, plot.Left, y, plot.Right, y);
                    g.DrawString(line.Text, Font, brush, plot.Left + 2, y - Font.Height);
                }
            }

            foreach (Series s in Series)
            {
                Axis axis = s.YAxisType == AxisType.Secondary ? ChartAreas[0].AxisY2 : axisY;
                if (double.IsNaN(axis.Minimum) || double.IsNaN(axis.Maximum) || s.Points.Count < 2) continue;
                using (Pen pen = new Pen(s.Color, 1))
                {
                    // A NaN point leaves a gap in the line.
                    for (int i = 1; i < s.Points.Count; i++)
                    {
                        if (double.IsNaN(s.Points[i - 1]) || double.IsNaN(s.Points[i])) continue;
                        g.DrawLine(pen, ToX(i - 1, s.Points.Count, plot), ToY(axis, s.Points[i - 1], plot),
                                        ToX(i, s.Points.Count, plot), ToY(axis, s.Points[i], plot));
                    }
                }
            }
        }

        static float ToX(int index, int count, Rectangle plot)
        {
            return plot.Left + plot.Width * index / (float)(count - 1);
        }

        static float ToY(Axis axis, double value, Rectangle plot)
        {
            return (float)(plot.Bottom - plot.Height * (value - axis.Minimum) / (axis.Maximum - axis.Minimum));
        }
    }
}
