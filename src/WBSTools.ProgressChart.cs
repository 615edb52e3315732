/*
 * Builds a DevExpress chart that compares planned, forecast and actual progress over time from a
 * dataset whose first table holds one row per interval. Each row with an interval value adds a
 * point to three side-by-side bar series of per-interval percentages, and to three spline series
 * of cumulative percentages plotted on a secondary Y axis. An optional second table supplies an
 * INTERVAL flag that picks weekly or monthly axis labelling. The new chart is docked into the
 * given form, or into a panel when the form is a task-details form, and is handed back through the
 * ref parameter.
 */
using System;
using System.Data.SqlClient;
using Shared;
using System.Data;
using System.Data.OleDb;
using Nucleus_GateWay;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using M03ImportAttachments;
using System.Globalization;
using PreferencesManager;
using ProgressBarHost.Service;
using DocumentManager;
using System.Runtime.Serialization;
using System.Net.Mail;
using System.Net.Mime;
using CheckList;
using Documents;
using LevelManager;
using MOMSE;
using Transmittal;
using WorkBreakdown.WBS_Setup;
using WorkBreakdown.CBS_Setup;
using DevExpress;
using DevExpress.XtraCharts;

namespace WorkBreakdown
{
    public partial class WBSTools
    {
        #region Methods..
        /// <summary>
        /// Fills oChartControl with a newly created chart and oDsTempSeries with a copy of the
        /// input data. sBarChartName becomes the chart title, and bIsHidepointLabel hides point
        /// labels and line markers. Any exception is caught and discarded, so the method returns
        /// without a signal and the chart may be missing or only partly configured.
        /// </summary>
        public void DrawBarChart(System.Windows.Forms.Form oForm, ref DevExpress.XtraCharts.ChartControl oChartControl, ref DataSet oDsTempSeries, ref DataSet oDsSeriesPoints, bool bIsHidepointLabel, string sBarChartName, bool bShowBars)
        {
            try
            {
                // The copy is taken before any chart work, so the caller receives its copy of the
                // data even when building the chart fails later.
                oDsTempSeries = oDsSeriesPoints.Copy();
                // The three bar series show per-interval percentages, and their names appear in
                // the legend.
                DevExpress.XtraCharts.Series SeriesA = new DevExpress.XtraCharts.Series("Actual %", DevExpress.XtraCharts.ViewType.Bar);
                DevExpress.XtraCharts.Series SeriesS = new DevExpress.XtraCharts.Series("Planned %", DevExpress.XtraCharts.ViewType.Bar);
                DevExpress.XtraCharts.Series SeriesF = new DevExpress.XtraCharts.Series("Forecast %", DevExpress.XtraCharts.ViewType.Bar);

                // The cumulative series are named after construction. Their names differ from the
                // bar series only by the missing "%" suffix.
                DevExpress.XtraCharts.Series SeriesSCum = new DevExpress.XtraCharts.Series();
                DevExpress.XtraCharts.Series SeriesACum = new DevExpress.XtraCharts.Series();
                DevExpress.XtraCharts.Series SeriesFCum = new DevExpress.XtraCharts.Series();

                SeriesSCum.Name = "Planned";
                SeriesACum.Name = "Actual";
                SeriesFCum.Name = "Forecast";

                // Points are added only when the first table has rows. Otherwise the chart is
                // still built and attached, but with six empty series.
                if (oDsSeriesPoints != null && oDsSeriesPoints.Tables.Count > 0 && oDsSeriesPoints.Tables[0].Rows.Count > 0)
                {
                    // j and k act as stop flags for the cumulative planned and forecast lines.
                    // Each switches to 1 once that line has reached 100.
                    int j = -1;
                    int k = -1;
                    DevExpress.XtraCharts.SeriesPoint DevPoint = null;
                    decimal iTemp = -1;
                    int istartfrom1 = 1;
                    if (oDsSeriesPoints != null && oDsSeriesPoints.Tables.Count > 1 && oDsSeriesPoints.Tables[1].Rows.Count > 0)
                    {
                        int.TryParse(oDsSeriesPoints.Tables[1].Rows[0]["INTERVAL"].ToString(), out istartfrom1);
                    }
                    foreach (DataRow drow in oDsSeriesPoints.Tables[0].Rows)
                    {
                        // Rows with an empty INTERVEL value add no point to any series.
                        if (drow["INTERVEL"].ToString().Length > 0)
                        {
                            if (drow["INTERVEL"].ToString().Length > 0)
                            {
                                // The interval is parsed with en-US rules and turned back into a
                                // string of the form day, full month name and four-digit year.
                                // That string is the point argument, which the DateTime argument
                                // scale set below reads as a date.
                                DevPoint = new DevExpress.XtraCharts.SeriesPoint(Convert.ToDateTime(drow["INTERVEL"].ToString(), CultureInfo.CreateSpecificCulture("en-US")).ToString("dd MMMM yyyy", CultureInfo.CreateSpecificCulture("en-US")), new object[] { drow["ACTUAL_PERCENT_GRAPH"] });
                                // Tag keeps the unformatted interval text so a handler can match a
                                // bar back to its source row.
                                DevPoint.Tag = drow["INTERVEL"].ToString();
                                SeriesA.Points.Add(DevPoint);
                            }
                            if (drow["INTERVEL"].ToString().Length > 0)
                            {
                                DevPoint = new DevExpress.XtraCharts.SeriesPoint(Convert.ToDateTime(drow["INTERVEL"].ToString(), CultureInfo.CreateSpecificCulture("en-US")).ToString("dd MMMM yyyy", CultureInfo.CreateSpecificCulture("en-US")), new object[] { drow["SCHEDULED_PERCENT_GRAPH"] });
                                DevPoint.Tag = drow["INTERVEL"].ToString();
                                SeriesS.Points.Add(DevPoint);

                            }
                            if (drow["INTERVEL"].ToString().Length > 0)
                            {
                                DevPoint = new DevExpress.XtraCharts.SeriesPoint(Convert.ToDateTime(drow["INTERVEL"].ToString(), CultureInfo.CreateSpecificCulture("en-US")).ToString("dd MMMM yyyy", CultureInfo.CreateSpecificCulture("en-US")), new object[] { drow["FORCAST_PERCENT_GRAPH"] });
                                DevPoint.Tag = drow["INTERVEL"].ToString();
                                SeriesF.Points.Add(DevPoint);
                            }


                            // Cumulative actual points have no stop rule, so every row with a
                            // value is plotted.
                            if (drow["CUM_ACTUAL_PERCENT"].ToString().Length > 0)
                            {
                                DevPoint = new DevExpress.XtraCharts.SeriesPoint(Convert.ToDateTime(drow["INTERVEL"].ToString(), CultureInfo.CreateSpecificCulture("en-US")).ToString("dd MMMM yyyy", CultureInfo.CreateSpecificCulture("en-US")), new object[] { drow["CUM_ACTUAL_PERCENT"] });
                                SeriesACum.Points.Add(DevPoint);

                            }
                            if (drow["CUM_SCHEDULED_PERCENT"].ToString().Length > 0)
                            {
                                // If parsing fails, iTemp becomes 0, so the point is still added
                                // but can never trigger the stop.
                                decimal.TryParse(drow["CUM_SCHEDULED_PERCENT"].ToString(), out iTemp);
                                // Points are added until the first value equal to 100, inclusive.
                                // For example, values 40, 80, 100, 100 plot 40, 80 and 100, and
                                // the second 100 is skipped, so the planned line ends where it
                                // first completes.
                                if (j != 1)
                                {
                                    DevPoint = new DevExpress.XtraCharts.SeriesPoint(Convert.ToDateTime(drow["INTERVEL"].ToString(), CultureInfo.CreateSpecificCulture("en-US")).ToString("dd MMMM yyyy", CultureInfo.CreateSpecificCulture("en-US")), new object[] { drow["CUM_SCHEDULED_PERCENT"] });
                                    if (iTemp == 100)
                                        j = 1;
                                    SeriesSCum.Points.Add(DevPoint);
                                }
                            }
                            if (drow["CUM_FORECAST_PERCENT"].ToString().Length > 0)
                            {

                                // The same stop-at-100 rule applies to the cumulative forecast,
                                // using k as its own flag.
                                decimal.TryParse(drow["CUM_FORECAST_PERCENT"].ToString(), out iTemp);
                                if (k != 1)
                                {
                                    DevPoint = new DevExpress.XtraCharts.SeriesPoint(Convert.ToDateTime(drow["INTERVEL"].ToString(), CultureInfo.CreateSpecificCulture("en-US")).ToString("dd MMMM yyyy", CultureInfo.CreateSpecificCulture("en-US")), new object[] { drow["CUM_FORECAST_PERCENT"] });
                                    if (iTemp == 100)
                                        k = 1;
                                    SeriesFCum.Points.Add(DevPoint);
                                }
                            }
                        }
                    }
                }
                // The new chart replaces whatever the caller passed in, and the caller sees it
                // through the ref parameter.
                oChartControl = new ChartControl();
                int datetimeFlag = 0;
                // datetimeFlag stays 0 unless the second table has an INTERVAL column holding an
                // integer. Any other value selects monthly labelling.
                if (oDsSeriesPoints != null && oDsSeriesPoints.Tables.Count > 1 && oDsSeriesPoints.Tables[1].Rows.Count > 0)
                {
                    if (oDsSeriesPoints.Tables[1].Columns.Contains("INTERVAL"))
                        int.TryParse(oDsSeriesPoints.Tables[1].Rows[0]["INTERVAL"].ToString(), out datetimeFlag);
                }
                SeriesA.ArgumentScaleType = ScaleType.DateTime;
                SeriesS.ArgumentScaleType = ScaleType.DateTime;
                SeriesF.ArgumentScaleType = ScaleType.DateTime;
                SeriesSCum.ArgumentScaleType = ScaleType.DateTime;
                SeriesACum.ArgumentScaleType = ScaleType.DateTime;
                SeriesFCum.ArgumentScaleType = ScaleType.DateTime;

                // Task-details forms host the chart in their timeline panel. Any other form
                // receives it directly in its own control collection.
                if (oForm.Name == "frmTaskDetails")
                {
                    ((frmTaskDetails)(oForm)).pnlXtltime.Controls.Add(oChartControl);
                    ((frmTaskDetails)(oForm)).pnlXtltime.ScrollControlIntoView(oChartControl);
                }
                else
                {
                    oForm.Controls.Add(oChartControl);
                    oForm.ScrollControlIntoView(oChartControl);
                }

                oChartControl.Dock = DockStyle.Fill;
                oChartControl.BackColor = Color.Transparent;
                oChartControl.BorderOptions.Visible = false;

                // Some of these legend settings are reassigned further down. The later values
                // (centered, top outside, 100 percent) are the ones that take effect.
                oChartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.RightOutside;
                oChartControl.Legend.BackColor = Color.Azure;
                oChartControl.Legend.MaxHorizontalPercentage = 80;
                oChartControl.Legend.MaxVerticalPercentage = 100;
                DevExpress.XtraCharts.ChartTitle chartTitle = new ChartTitle();
                chartTitle.Lines = new string[] { sBarChartName.ToString() };
                chartTitle.TextColor = Color.Black;
                chartTitle.Antialiasing = true;
                chartTitle.WordWrap = true;
                oChartControl.Titles.Add(chartTitle);
                // The order of Series.Add fixes the indexes used below: 0 Planned %, 1 Forecast %,
                // 2 Actual %, 3 Actual, 4 Forecast, 5 Planned. Reordering these calls changes
                // which series gets which bar colour.
                oChartControl.Series.Add(SeriesS);
                oChartControl.Series.Add(SeriesF);
                oChartControl.Series.Add(SeriesA);
                oChartControl.Series.Add(SeriesACum);
                oChartControl.Series.Add(SeriesFCum);
                oChartControl.Series.Add(SeriesSCum);

                // Сast an axis to the XYDiagram type. 
                DevExpress.XtraCharts.XYDiagram myDiagram = (DevExpress.XtraCharts.XYDiagram)oChartControl.Diagram;
                // One spline view per cumulative series, each bound later to the secondary axis
                // and given its own colour.
                DevExpress.XtraCharts.SplineSeriesView myView = new DevExpress.XtraCharts.SplineSeriesView();
                DevExpress.XtraCharts.SplineSeriesView myView1 = new DevExpress.XtraCharts.SplineSeriesView();
                DevExpress.XtraCharts.SplineSeriesView myView2 = new DevExpress.XtraCharts.SplineSeriesView();
                // Allow the user to zoom and scroll the diagram.
                myDiagram.EnableAxisXScrolling = true;
                myDiagram.EnableAxisXZooming = true;
                myDiagram.EnableAxisYScrolling = true;
                myDiagram.EnableAxisYZooming = true;
                // A spacing of 1 with automatic spacing turned off gives a gridline for every unit
                // of the DateTime measure unit chosen below.
                myDiagram.AxisX.GridSpacing = 1;
                myDiagram.AxisX.GridSpacingAuto = false;
                myDiagram.AxisX.Tickmarks.MinorVisible = true;
                myDiagram.AxisX.MinorCount = 1;
                myDiagram.AxisX.Label.Angle = 45;

                myDiagram.AxisX.Label.Antialiasing = true;
                myDiagram.AxisY.Range.SideMarginsEnabled = true;
                myDiagram.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
                myDiagram.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.FullDateTime;
                myDiagram.AxisX.Range.SideMarginsEnabled = true;
                myDiagram.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
                // Automatic range and scrolling range are turned off for the X axis, and no
                // explicit limits are set here.
                myDiagram.AxisX.Range.Auto = false;
                myDiagram.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.FullDateTime;
                myDiagram.AxisX.Range.SideMarginsEnabled = true;
                myDiagram.AxisX.Range.SideMarginsEnabled = true;
                myDiagram.AxisX.Range.ScrollingRange.Auto = false;
                oChartControl.Legend.Direction = LegendDirection.LeftToRight;
                oChartControl.Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside;
                oChartControl.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
                oChartControl.Legend.MaxHorizontalPercentage = 100;
                myDiagram.AxisY.Title.Text = "Absolute % Progress";
                myDiagram.AxisY.Title.Visible = true;
                myDiagram.AxisX.Title.Text = "Intervals";
                myDiagram.AxisX.Title.Visible = true;
                // A flag of 1 gives short-date labels aligned to weeks. Any other value gives
                // month-and-year labels aligned to months. Both cases measure in days.
                if (datetimeFlag == 1)
                {
                    myDiagram.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.ShortDate;
                    myDiagram.AxisX.DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasurementUnit.Day;
                    myDiagram.AxisX.DateTimeGridAlignment = DevExpress.XtraCharts.DateTimeMeasurementUnit.Week;
                }
                else
                {
                    myDiagram.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.MonthAndYear;
                    myDiagram.AxisX.DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasurementUnit.Day;
                    myDiagram.AxisX.DateTimeGridAlignment = DevExpress.XtraCharts.DateTimeMeasurementUnit.Month;
                }

                // The secondary axis carries the cumulative percentages, so they are scaled
                // separately from the per-interval bars on the primary Y axis.
                DevExpress.XtraCharts.SecondaryAxisY myAxisY = new DevExpress.XtraCharts.SecondaryAxisY();
                ((XYDiagram)oChartControl.Diagram).SecondaryAxesY.Add(myAxisY);
                myView.AxisY = myAxisY;
                SeriesSCum.View = myView;

                myView1.AxisY = myAxisY;
                SeriesACum.View = myView1;

                myView2.AxisY = myAxisY;
                SeriesFCum.View = myView2;

                // Enable the axis title for the second axis. 
                myAxisY.Title.Text = "Cumulated % Progress";
                myAxisY.Title.Visible = true;
                // Define the title's colors. Set the text color to the same color used to color the second axis.
                myAxisY.Title.TextColor = Color.Blue;
                myAxisY.Label.TextColor = Color.Blue;
                myAxisY.Color = Color.Blue;
                // The fixed range 0 to 110 leaves room above a completed 100 percent line so it
                // does not sit on the chart edge.
                myAxisY.Range.MinValueInternal = 0;
                myAxisY.Range.MaxValueInternal = 110.00;

                // Labels are hidden by index on all six series. This relies on exactly six series
                // having been added above.
                if (bIsHidepointLabel)
                {
                    oChartControl.Series[0].Label.Visible = false;
                    oChartControl.Series[1].Label.Visible = false;
                    oChartControl.Series[2].Label.Visible = false;
                    oChartControl.Series[3].Label.Visible = false;
                    oChartControl.Series[4].Label.Visible = false;
                    oChartControl.Series[5].Label.Visible = false;
                    myView.LineMarkerOptions.Visible = false;
                    myView1.LineMarkerOptions.Visible = false;
                    myView2.LineMarkerOptions.Visible = false;
                }

                // Bar colours are assigned by index: Planned % light blue, Forecast % light green,
                // Actual % orange.
                DevExpress.XtraCharts.SideBySideBarSeriesView SeriesView = new DevExpress.XtraCharts.SideBySideBarSeriesView();
                SeriesView.Color = Color.LightBlue;
                SeriesView.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                oChartControl.Series[0].View = SeriesView;

                DevExpress.XtraCharts.SideBySideBarSeriesView SeriesView1 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
                SeriesView1.Color = Color.LightGreen;
                SeriesView1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                oChartControl.Series[1].View = SeriesView1;

                DevExpress.XtraCharts.SideBySideBarSeriesView SeriesView2 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
                SeriesView2.Color = Color.Orange;
                SeriesView2.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                oChartControl.Series[2].View = SeriesView2;

                // Cumulative line colours: Planned blue, Actual red, Forecast green. The Planned
                // line matches the blue of the secondary axis.
                myView.Color = Color.Blue;
                myView1.Color = Color.Red;
                myView2.Color = Color.Green;
            }
            catch (Exception)
            {
            }
        }

        #endregion Methods..
    }
}
