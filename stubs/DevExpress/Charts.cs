// Stand-in for DevExpress.XtraCharts: a ChartControl that paints its series with GDI+ on an XY diagram: bar series side
// by side on the primary axis, line/spline series (optionally on a secondary Y axis), title, legend, axis titles and
// point labels; CalcHitInfo finds the point under the mouse. Plain WinForms-based code, only what WorkBreakdown uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    #region Enums

    public enum ViewType { Bar, StackedBar, Line, Spline, Point, Area, Pie }
    public enum ScaleType { Auto, Qualitative, Numerical, DateTime }
    public enum FillMode { Empty, Solid, Gradient, Hatch }
    public enum DateTimeFormat { General, ShortDate, LongDate, ShortTime, LongTime, FullDateTime, MonthAndDay, MonthAndYear, QuarterAndYear, Custom }
    public enum DateTimeMeasurementUnit { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
    public enum LegendAlignmentHorizontal { LeftOutside, Left, Center, Right, RightOutside }
    public enum LegendAlignmentVertical { TopOutside, Top, Center, Bottom, BottomOutside }
    public enum LegendDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }

    #endregion

    #region Series and points

    /// <summary>A point: its argument (category) and values.</summary>
    public class SeriesPoint
    {
        public SeriesPoint(object oArgument, params object[] arrValues)
        {
            Argument = oArgument;
            Values = (arrValues ?? new object[0]).Select(ToDouble).ToArray();
        }

        public SeriesPoint(object oArgument, params double[] arrValues) { Argument = oArgument; Values = arrValues ?? new double[0]; }

        public object Argument { get; set; }
        public double[] Values { get; set; }
        public object Tag { get; set; }
        internal bool IsEmpty { get { return Values.Length == 0 || double.IsNaN(Values[0]); } }

        internal static double ToDouble(object o)
        {
            if (o == null || o is DBNull) return double.NaN;
            return double.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out double d)
                || double.TryParse(Convert.ToString(o), out d) ? d : double.NaN;
        }
    }

    public class SeriesPointCollection : List<SeriesPoint>
    {
        public void AddRange(SeriesPoint[] arrPoints) { base.AddRange(arrPoints); }
    }

    /// <summary>Value labels of a series.</summary>
    public class SeriesLabel
    {
        public bool Visible { get; set; } = true;
        public Color TextColor { get; set; } = Color.Black;
    }

    /// <summary>A named set of points drawn with a view (bars or a line).</summary>
    public class Series
    {
        private SeriesViewBase oView;

        public Series() : this("", ViewType.Bar) { }
        public Series(string sName, ViewType eType)
        {
            Name = sName ?? "";
            // ViewType values other than Line and Spline, including StackedBar, Point, Area and
            // Pie, all give a side-by-side bar view in this stub, while DevExpress creates a view
            // of the matching kind.
            oView = eType == ViewType.Spline ? new SplineSeriesView() : eType == ViewType.Line ? (SeriesViewBase)new LineSeriesView() : new SideBySideBarSeriesView();
        }

        public string Name { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
        public SeriesLabel Label { get; } = new SeriesLabel();
        public bool Visible { get; set; } = true;
        public bool ShowInLegend { get; set; } = true;
        public object Tag { get; set; }
        public SeriesViewBase View { get { return oView; } set { oView = value ?? new SideBySideBarSeriesView(); } }
    }

    public class SeriesCollection : List<Series>
    {
        public void AddRange(Series[] arrSeries) { base.AddRange(arrSeries); }
    }

    #endregion

    #region Views

    /// <summary>How a series is drawn; Color empty picks a palette colour.</summary>
    public abstract class SeriesViewBase
    {
        public Color Color { get; set; } = Color.Empty;
        /// <summary>Y axis the series is measured on (null: the diagram's primary axis).</summary>
        public AxisYBase AxisY { get; set; }
    }

    public class FillStyle2D
    {
        /// <summary>
        /// FillMode is never read when painting: this stub always fills bars with a solid brush,
        /// while DevExpress draws gradient and hatch fills when they are chosen.
        /// </summary>
        public FillMode FillMode { get; set; } = FillMode.Solid;
    }

    public class BarSeriesView : SeriesViewBase
    {
        public FillStyle2D FillStyle { get; } = new FillStyle2D();
        public double BarWidth { get; set; } = 0.6;
    }

    public class SideBySideBarSeriesView : BarSeriesView { }

    public class MarkerOptions
    {
        public bool Visible { get; set; } = true;
        /// <summary>
        /// Size is never read: this stub always draws markers 6 pixels across, while DevExpress
        /// sizes them by this value.
        /// </summary>
        public int Size { get; set; } = 6;
    }

    public class LineSeriesView : SeriesViewBase
    {
        public MarkerOptions LineMarkerOptions { get; } = new MarkerOptions();
        public int LineThickness { get; set; } = 2;
    }

    public class SplineSeriesView : LineSeriesView { }

    #endregion

    #region Diagram and axes

    public class AxisTitle
    {
        public string Text { get; set; } = "";
        public bool Visible { get; set; }
        public Color TextColor { get; set; } = Color.Black;
    }

    public class AxisLabel
    {
        public int Angle { get; set; }
        public bool Antialiasing { get; set; }
        public Color TextColor { get; set; } = Color.Black;
        /// <summary>
        /// Visible is never read: this stub always draws argument and value labels, while
        /// DevExpress hides an axis's labels when it is false.
        /// </summary>
        public bool Visible { get; set; } = true;
    }

    public class ScrollingRange
    {
        public bool Auto { get; set; } = true;
        public bool SideMarginsEnabled { get; set; } = true;
    }

    /// <summary>Value range of an axis; Auto (the default until a bound is set) fits the data.</summary>
    public class AxisRange
    {
        private double dMin = double.NaN, dMax = double.NaN;
        public bool Auto { get; set; } = true;
        public bool SideMarginsEnabled { get; set; } = true;
        public ScrollingRange ScrollingRange { get; } = new ScrollingRange();
        public double MinValueInternal { get { return dMin; } set { dMin = value; Auto = false; } }
        public double MaxValueInternal { get { return dMax; } set { dMax = value; Auto = false; } }
    }

    public class Tickmarks
    {
        /// <summary>
        /// Neither flag is read: this stub draws short ticks on the X axis only, and draws no minor
        /// ticks on any axis, whatever they are set to.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool MinorVisible { get; set; }
    }

    public class DateTimeOptions
    {
        public DateTimeFormat Format { get; set; } = DateTimeFormat.ShortDate;
        public string FormatString { get; set; } = "";
    }

    /// <summary>Settings shared by the X and Y axes.</summary>
    public abstract class AxisBase
    {
        public AxisTitle Title { get; } = new AxisTitle();
        public AxisLabel Label { get; } = new AxisLabel();
        public AxisRange Range { get; } = new AxisRange();
        public Tickmarks Tickmarks { get; } = new Tickmarks();
        public DateTimeOptions DateTimeOptions { get; } = new DateTimeOptions();
        public Color Color { get; set; } = Color.Gray;
        /// <summary>
        /// Visible is never read: this stub draws an axis even when it is false, while DevExpress
        /// hides that axis.
        /// </summary>
        public bool Visible { get; set; } = true;
        /// <summary>
        /// GridSpacing, GridSpacingAuto, MinorCount and the two DateTime unit settings are only
        /// stored. DrawYAxis always splits the Y range into five equal steps, while DevExpress lays
        /// out the grid from these settings.
        /// </summary>
        public double GridSpacing { get; set; } = 1;
        public bool GridSpacingAuto { get; set; } = true;
        public int MinorCount { get; set; } = 2;
        public DateTimeMeasurementUnit DateTimeMeasureUnit { get; set; } = DateTimeMeasurementUnit.Day;
        public DateTimeMeasurementUnit DateTimeGridAlignment { get; set; } = DateTimeMeasurementUnit.Day;
    }

    public class AxisX : AxisBase { }
    public abstract class AxisYBase : AxisBase { }
    public class AxisY : AxisYBase { }
    public class SecondaryAxisY : AxisYBase
    {
        public SecondaryAxisY() { }
        public SecondaryAxisY(string sName) { Name = sName; }
        public string Name { get; set; } = "";
    }

    public class SecondaryAxisYCollection : List<SecondaryAxisY> { }

    /// <summary>Diagram with an X (argument) axis, a primary Y axis and secondary Y axes.</summary>
    public class XYDiagram
    {
        public AxisX AxisX { get; } = new AxisX();
        public AxisY AxisY { get; } = new AxisY();
        public SecondaryAxisYCollection SecondaryAxesY { get; } = new SecondaryAxisYCollection();
        /// <summary>
        /// These four flags and Rotated are only stored. This stub never scrolls, zooms or swaps
        /// the axes, while DevExpress does when they are set.
        /// </summary>
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool EnableAxisYZooming { get; set; }
        public bool Rotated { get; set; }
    }

    #endregion

    #region Titles, legend, border, hit information

    public class ChartTitle
    {
        public string[] Lines { get; set; } = new string[0];
        public string Text { get { return string.Join(Environment.NewLine, Lines); } set { Lines = (value ?? "").Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None); } }
        public Color TextColor { get; set; } = Color.Black;
        public bool Antialiasing { get; set; }
        /// <summary>
        /// Antialiasing and WordWrap are never read. A title is measured and drawn within the chart
        /// width, so it wraps even when WordWrap is false.
        /// </summary>
        public bool WordWrap { get; set; }
        public bool Visible { get; set; } = true;
        public Font Font { get; set; }
    }

    public class ChartTitleCollection : List<ChartTitle> { }

    public class Legend
    {
        public bool Visible { get; set; } = true;
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.RightOutside;
        public LegendAlignmentVertical AlignmentVertical { get; set; } = LegendAlignmentVertical.Top;
        public LegendDirection Direction { get; set; } = LegendDirection.TopToBottom;
        public Color BackColor { get; set; } = Color.White;
        /// <summary>
        /// Neither percentage is read: the legend takes whatever room its series names need, while
        /// DevExpress caps its size by these values.
        /// </summary>
        public double MaxHorizontalPercentage { get; set; } = 100;
        public double MaxVerticalPercentage { get; set; } = 100;
    }

    public class RectangularBorder
    {
        public bool Visible { get; set; } = true;
        public Color Color { get; set; } = Color.Gray;
    }

    /// <summary>What lies under a point of the chart.</summary>
    public class ChartHitInfo
    {
        public SeriesPoint SeriesPoint { get; internal set; }
        public Series Series { get; internal set; }
        public bool InSeries { get { return Series != null; } }
        public bool InSeriesPoint { get { return SeriesPoint != null; } }
    }

    #endregion

    #region Chart control

    /// <summary>
    /// Chart: the series' points are placed by argument (categories in order of first appearance, sorted by date when the
    /// series use a DateTime argument scale); bars stand side by side, lines/splines join the points.
    /// </summary>
    public class ChartControl : Control
    {
        #region Fields

        private static readonly Color[] arrPalette = { Color.SteelBlue, Color.IndianRed, Color.OliveDrab, Color.DarkOrange, Color.MediumPurple, Color.Teal };
        private readonly List<KeyValuePair<RectangleF, KeyValuePair<Series, SeriesPoint>>> lstHits = new List<KeyValuePair<RectangleF, KeyValuePair<Series, SeriesPoint>>>();

        #endregion

        public ChartControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.White;
        }

        public SeriesCollection Series { get; } = new SeriesCollection();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public Legend Legend { get; } = new Legend();
        public XYDiagram Diagram { get; } = new XYDiagram();
        public RectangularBorder BorderOptions { get; } = new RectangularBorder();

        #region Hit test

        public ChartHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        /// <summary>The series point drawn at (or nearest within a few pixels of) a client point.</summary>
        public ChartHitInfo CalcHitInfo(Point p)
        {
            ChartHitInfo oInfo = new ChartHitInfo();
            foreach (var h in lstHits)
            {
                RectangleF r = h.Key;
                if (r.Width < 8) r.Inflate((8 - r.Width) / 2, 0);
                if (r.Height < 8) r.Inflate(0, (8 - r.Height) / 2);
                if (r.Contains(p)) { oInfo.Series = h.Value.Key; oInfo.SeriesPoint = h.Value.Value; }
            }
            return oInfo;
        }

        #endregion

        #region Painting

        private static Color ColorOf(Series s, int i) { return s.View.Color.IsEmpty ? arrPalette[i % arrPalette.Length] : s.View.Color; }

        /// <summary>The arguments in drawing order.</summary>
        private List<string> Arguments(List<Series> lstSeries)
        {
            List<string> lst = new List<string>();
            HashSet<string> set = new HashSet<string>();
            foreach (Series s in lstSeries) foreach (SeriesPoint p in s.Points)
                {
                    string a = Convert.ToString(p.Argument, CultureInfo.InvariantCulture);
                    if (set.Add(a)) lst.Add(a);
                }
            // Arguments are always treated as categories, in order of first appearance. A
            // Numerical argument scale does not place points by their value, as DevExpress does.
            // Only the DateTime scale re-sorts them, and only when every argument parses as a
            // date.
            if (lstSeries.Any(s => s.ArgumentScaleType == ScaleType.DateTime) && lst.All(a => TryDate(a, out _)))
                lst = lst.OrderBy(a => { TryDate(a, out DateTime d); return d; }).ToList();
            return lst;
        }

        private static bool TryDate(string s, out DateTime d)
        {
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || DateTime.TryParse(s, out d);
        }

        private string ArgumentText(string a)
        {
            if (!TryDate(a, out DateTime d)) return a;
            // DateTimeOptions.FormatString is never read. Custom, ShortTime, LongTime,
            // QuarterAndYear and General all fall to the short date here, while DevExpress formats
            // the label by the chosen pattern.
            switch (Diagram.AxisX.DateTimeOptions.Format)
            {
                case DateTimeFormat.MonthAndYear: return d.ToString("MMM yyyy");
                case DateTimeFormat.MonthAndDay: return d.ToString("dd MMM");
                case DateTimeFormat.LongDate: return d.ToLongDateString();
                case DateTimeFormat.FullDateTime: return d.TimeOfDay == TimeSpan.Zero ? d.ToString("dd MMM yyyy") : d.ToString("g");
                default: return d.ToShortDateString();
            }
        }

        /// <summary>Range of an axis: the fixed bounds, or 0..a rounded maximum of its series' values.</summary>
        private static void AxisRangeOf(AxisYBase oAxis, IEnumerable<Series> lstSeries, out double dMin, out double dMax)
        {
            List<double> lst = lstSeries.SelectMany(s => s.Points).Where(p => !p.IsEmpty).Select(p => p.Values[0]).ToList();
            dMin = Math.Min(0, lst.DefaultIfEmpty(0).Min());
            dMax = lst.DefaultIfEmpty(1).Max();
            if (!oAxis.Range.Auto)
            {
                if (!double.IsNaN(oAxis.Range.MinValueInternal)) dMin = oAxis.Range.MinValueInternal;
                if (!double.IsNaN(oAxis.Range.MaxValueInternal)) dMax = oAxis.Range.MaxValueInternal;
            }
            else dMax = NiceCeiling(dMax * (oAxis.Range.SideMarginsEnabled ? 1.05 : 1));
            if (dMax <= dMin) dMax = dMin + 1;
        }

        private static double NiceCeiling(double d)
        {
            if (d <= 0) return 1;
            double dStep = Math.Pow(10, Math.Floor(Math.Log10(d)));
            foreach (double f in new[] { 1, 2, 2.5, 5, 10 }) if (f * dStep >= d) return f * dStep;
            return 10 * dStep;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            lstHits.Clear();
            Rectangle rc = ClientRectangle;
            if (BorderOptions.Visible) using (Pen p = new Pen(BorderOptions.Color)) g.DrawRectangle(p, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
            rc.Inflate(-8, -6);
            Font oFont = Font;
            using (Font oSmall = new Font(oFont.FontFamily, Math.Max(6f, oFont.Size - 1)))
            using (Font oBold = new Font(oFont.FontFamily, oFont.Size + 2, FontStyle.Bold))
            {
                // Titles.
                foreach (ChartTitle t in Titles.Where(t => t.Visible))
                {
                    string s = string.Join(Environment.NewLine, t.Lines ?? new string[0]);
                    if (s.Trim().Length == 0) continue;
                    Font f = t.Font ?? oBold;
                    SizeF sz = g.MeasureString(s, f, rc.Width);
                    using (Brush b = new SolidBrush(t.TextColor)) g.DrawString(s, f, b, new RectangleF(rc.X, rc.Y, rc.Width, sz.Height), new StringFormat { Alignment = StringAlignment.Center });
                    rc.Y += (int)sz.Height + 4; rc.Height -= (int)sz.Height + 4;
                }
                List<Series> lstSeries = Series.Where(s => s.Visible).ToList();
                if (lstSeries.Count == 0 || rc.Width < 40 || rc.Height < 40) return;

                // Legend (in a row at the top, or in a column at the right).
                if (Legend.Visible)
                {
                    bool bRow = Legend.Direction == LegendDirection.LeftToRight || Legend.Direction == LegendDirection.RightToLeft
                        || Legend.AlignmentVertical == LegendAlignmentVertical.TopOutside || Legend.AlignmentVertical == LegendAlignmentVertical.BottomOutside;
                    List<Series> lstLegend = lstSeries.Where(s => s.ShowInLegend).ToList();
                    int iLine = oFont.Height + 4;
                    if (bRow)
                    {
                        float x = rc.X, w = lstLegend.Sum(s => g.MeasureString(s.Name, oFont).Width + 24);
                        if (Legend.AlignmentHorizontal == LegendAlignmentHorizontal.Center) x = rc.X + Math.Max(0, (rc.Width - w) / 2);
                        else if (Legend.AlignmentHorizontal >= LegendAlignmentHorizontal.Right) x = rc.Right - w;
                        using (Brush b = new SolidBrush(Legend.BackColor)) g.FillRectangle(b, x, rc.Y, w, iLine);
                        foreach (Series s in lstLegend)
                        {
                            using (Brush b = new SolidBrush(ColorOf(s, Series.IndexOf(s)))) g.FillRectangle(b, x + 4, rc.Y + 4, 12, iLine - 8);
                            g.DrawString(s.Name, oFont, Brushes.Black, x + 18, rc.Y + 2);
                            x += g.MeasureString(s.Name, oFont).Width + 24;
                        }
                        rc.Y += iLine + 4; rc.Height -= iLine + 4;
                    }
                    else
                    {
                        int w = (int)lstLegend.Select(s => g.MeasureString(s.Name, oFont).Width).DefaultIfEmpty(0).Max() + 24;
                        Rectangle rl = new Rectangle(rc.Right - w, rc.Y, w, iLine * lstLegend.Count);
                        using (Brush b = new SolidBrush(Legend.BackColor)) g.FillRectangle(b, rl);
                        for (int i = 0; i < lstLegend.Count; i++)
                        {
                            using (Brush b = new SolidBrush(ColorOf(lstLegend[i], Series.IndexOf(lstLegend[i])))) g.FillRectangle(b, rl.X + 4, rl.Y + i * iLine + 4, 12, iLine - 8);
                            g.DrawString(lstLegend[i].Name, oFont, Brushes.Black, rl.X + 18, rl.Y + i * iLine + 2);
                        }
                        rc.Width -= w + 6;
                    }
                }

                // Axes and plot area.
                List<string> lstArgs = Arguments(lstSeries);
                List<Series> lstPrimary = lstSeries.Where(s => s.View.AxisY == null || s.View.AxisY == Diagram.AxisY).ToList();
                List<Series> lstSecondary = lstSeries.Except(lstPrimary).ToList();
                // Only the first secondary axis found is drawn. Series on any other secondary axis
                // are scaled to its range, while DevExpress draws each secondary axis with its own
                // range.
                AxisYBase oAxis2 = lstSecondary.Select(s => s.View.AxisY).FirstOrDefault();
                AxisRangeOf(Diagram.AxisY, lstPrimary, out double dMin1, out double dMax1);
                double dMin2 = 0, dMax2 = 1;
                if (oAxis2 != null) AxisRangeOf(oAxis2, lstSecondary, out dMin2, out dMax2);
                int iLeft = 48 + (Diagram.AxisY.Title.Visible ? oFont.Height + 4 : 0);
                int iRight = oAxis2 == null ? 10 : 48 + (oAxis2.Title.Visible ? oFont.Height + 4 : 0);
                int iBottom = (Diagram.AxisX.Label.Angle != 0 ? 70 : oFont.Height + 8) + (Diagram.AxisX.Title.Visible ? oFont.Height + 4 : 0);
                Rectangle rp = new Rectangle(rc.X + iLeft, rc.Y + 6, Math.Max(10, rc.Width - iLeft - iRight), Math.Max(10, rc.Height - iBottom - 6));
                g.DrawRectangle(Pens.Gray, rp);

                Func<double, double, double, float> fY = (v, mn, mx) => (float)(rp.Bottom - (v - mn) / (mx - mn) * rp.Height);
                DrawYAxis(g, oSmall, Diagram.AxisY, dMin1, dMax1, rp, rp.Left, true, fY);
                if (oAxis2 != null) DrawYAxis(g, oSmall, oAxis2, dMin2, dMax2, rp, rp.Right, false, fY);

                int n = Math.Max(1, lstArgs.Count);
                float fSlot = (float)rp.Width / n;
                Dictionary<string, int> dicArg = lstArgs.Select((a, i) => new { a, i }).ToDictionary(o => o.a, o => o.i);
                int iStep = Math.Max(1, (int)Math.Ceiling(oSmall.Height * 1.2 / Math.Max(1f, fSlot)));
                for (int i = 0; i < lstArgs.Count; i += iStep)
                {
                    float x = rp.X + fSlot * (i + 0.5f);
                    g.DrawLine(Pens.Gray, x, rp.Bottom, x, rp.Bottom + 3);
                    GraphicsState st = g.Save();
                    g.TranslateTransform(x, rp.Bottom + 5);
                    g.RotateTransform(Diagram.AxisX.Label.Angle);
                    using (Brush b = new SolidBrush(Diagram.AxisX.Label.TextColor))
                        g.DrawString(ArgumentText(lstArgs[i]), oSmall, b, 0, 0, new StringFormat { Alignment = Diagram.AxisX.Label.Angle == 0 ? StringAlignment.Center : StringAlignment.Near });
                    g.Restore(st);
                }
                if (Diagram.AxisX.Title.Visible)
                    using (Brush b = new SolidBrush(Diagram.AxisX.Title.TextColor))
                        g.DrawString(Diagram.AxisX.Title.Text, oFont, b, new RectangleF(rp.X, rc.Bottom - oFont.Height - 2, rp.Width, oFont.Height + 2), new StringFormat { Alignment = StringAlignment.Center });

                // Bars side by side in each argument slot.
                List<Series> lstBars = lstSeries.Where(s => s.View is BarSeriesView).ToList();
                for (int k = 0; k < lstBars.Count; k++)
                {
                    Series s = lstBars[k];
                    bool bSecondary = lstSecondary.Contains(s);
                    double mn = bSecondary ? dMin2 : dMin1, mx = bSecondary ? dMax2 : dMax1;
                    float fBar = fSlot * (float)((BarSeriesView)s.View).BarWidth / lstBars.Count;
                    Color c = ColorOf(s, Series.IndexOf(s));
                    using (Brush b = new SolidBrush(c))
                    {
                        foreach (SeriesPoint p in s.Points.Where(p => !p.IsEmpty))
                        {
                            int i = dicArg[Convert.ToString(p.Argument, CultureInfo.InvariantCulture)];
                            float x = rp.X + fSlot * i + (fSlot - fBar * lstBars.Count) / 2 + fBar * k;
                            float y0 = fY(Math.Max(mn, 0), mn, mx), y1 = fY(p.Values[0], mn, mx);
                            RectangleF r = new RectangleF(x, Math.Min(y0, y1), Math.Max(1, fBar - 1), Math.Abs(y0 - y1));
                            g.FillRectangle(b, r);
                            lstHits.Add(new KeyValuePair<RectangleF, KeyValuePair<Series, SeriesPoint>>(r, new KeyValuePair<Series, SeriesPoint>(s, p)));
                            if (s.Label.Visible) DrawValue(g, oSmall, p.Values[0], x + fBar / 2, r.Top);
                        }
                    }
                }

                // Lines and splines through the argument centres.
                foreach (Series s in lstSeries.Where(s => s.View is LineSeriesView))
                {
                    LineSeriesView v = (LineSeriesView)s.View;
                    bool bSecondary = lstSecondary.Contains(s);
                    double mn = bSecondary ? dMin2 : dMin1, mx = bSecondary ? dMax2 : dMax1;
                    List<KeyValuePair<PointF, SeriesPoint>> lstPts = s.Points.Where(p => !p.IsEmpty)
                        .Select(p => new KeyValuePair<PointF, SeriesPoint>(new PointF(rp.X + fSlot * (dicArg[Convert.ToString(p.Argument, CultureInfo.InvariantCulture)] + 0.5f), fY(p.Values[0], mn, mx)), p))
                        .OrderBy(o => o.Key.X).ToList();
                    Color c = ColorOf(s, Series.IndexOf(s));
                    using (Pen pen = new Pen(c, Math.Max(1, v.LineThickness)))
                    using (Brush b = new SolidBrush(c))
                    {
                        PointF[] arr = lstPts.Select(o => o.Key).ToArray();
                        if (arr.Length > 1)
                        {
                            if (v is SplineSeriesView) g.DrawCurve(pen, arr, 0.4f); else g.DrawLines(pen, arr);
                        }
                        foreach (var o in lstPts)
                        {
                            RectangleF r = new RectangleF(o.Key.X - 3, o.Key.Y - 3, 6, 6);
                            if (v.LineMarkerOptions.Visible) g.FillEllipse(b, r);
                            lstHits.Add(new KeyValuePair<RectangleF, KeyValuePair<Series, SeriesPoint>>(r, new KeyValuePair<Series, SeriesPoint>(s, o.Value)));
                            if (s.Label.Visible) DrawValue(g, oSmall, o.Value.Values[0], o.Key.X, o.Key.Y - 3);
                        }
                    }
                }
            }
        }

        private static void DrawValue(Graphics g, Font oFont, double d, float x, float yTop)
        {
            string s = d.ToString("0.##");
            SizeF sz = g.MeasureString(s, oFont);
            g.DrawString(s, oFont, Brushes.Black, x - sz.Width / 2, yTop - sz.Height);
        }

        /// <summary>Draws a Y axis: five ticks with values, gridlines for the primary axis, and its title.</summary>
        private void DrawYAxis(Graphics g, Font oFont, AxisYBase oAxis, double dMin, double dMax, Rectangle rp, int x, bool bLeft, Func<double, double, double, float> fY)
        {
            using (Pen pAxis = new Pen(oAxis.Color))
            using (Pen pGrid = new Pen(Color.FromArgb(60, Color.Gray)))
            using (Brush b = new SolidBrush(oAxis.Label.TextColor))
            {
                g.DrawLine(pAxis, x, rp.Top, x, rp.Bottom);
                for (int i = 0; i <= 5; i++)
                {
                    double v = dMin + (dMax - dMin) * i / 5;
                    float y = fY(v, dMin, dMax);
                    if (bLeft && i > 0) g.DrawLine(pGrid, rp.Left, y, rp.Right, y);
                    string s = v.ToString("0.##");
                    SizeF sz = g.MeasureString(s, oFont);
                    g.DrawString(s, oFont, b, bLeft ? x - sz.Width - 3 : x + 3, y - sz.Height / 2);
                }
            }
            if (!oAxis.Title.Visible || string.IsNullOrEmpty(oAxis.Title.Text)) return;
            GraphicsState st = g.Save();
            float fx = bLeft ? x - 46 - Font.Height : x + 46;
            g.TranslateTransform(fx, rp.Top + rp.Height / 2f);
            g.RotateTransform(bLeft ? -90 : 90);
            using (Brush b = new SolidBrush(oAxis.Title.TextColor))
                g.DrawString(oAxis.Title.Text, Font, b, 0, 0, new StringFormat { Alignment = StringAlignment.Center });
            g.Restore(st);
        }

        #endregion
    }

    #endregion
}
