/*
 * Builds S-curve series for a set of WBS tasks, and also provides helpers for an Excel import
 * wizard, a per-user message setting, workflow start and the task workspace. GenSCurveData checks
 * the task-id list with TryFormatIdList and loads task dates, contributions and completion rules
 * in one GetData call. GenerateSCurveStruc then lays out one row per weekly or monthly point, and
 * CollectCumPercentage supplies the planned, forecast and actual cumulative percentage at each
 * point. Gaps in those series are filled with the last positive value, and per-interval increments
 * are derived for graphing. AutoLinkFields fills LINK columns that ValidateTaskFields later
 * checks, while the workflow and workspace methods hand data sets to gateway objects; most methods
 * catch exceptions and report -1 or false with a message in their ref error string.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using System.Data.OleDb;
using System.Text;
using System.Linq;
using Shared;
using Microsoft.Win32;
using DevExpress.XtraPivotGrid;

namespace WorkBreakdown
{
	public partial class WBSTools
	{
		#region Overview
		/// <summary>
		/// Returns 1 when oDsSeriesPoints has been filled and -1 on an invalid id list, a failed
		/// query or an exception. It returns 0, without setting sError, when the minimum or maximum
		/// date cannot be parsed; for example, when none of the tasks has any date, MIN yields
		/// NULL, whose text is empty. oDsSeriesPoints should arrive without tables, because
		/// GenerateSCurveStruc adds its table and then works on Tables[0]. Cumulative values are
		/// percentages of the total CONTRIBUTION_TO_PROJECT of the listed tasks.
		/// </summary>
		public int GenSCurveData ( String sTaskID, ref DataSet oDsSeriesPoints, WBSTools.Interval oIntervel, ref
			String sError )
		{
			DataSet odataset = new DataSet ( );
			Label olabel = new Label ( );
			string[] sArraySql = new string[10];
			string[] sTableNames = new string[10];
			string[] sArrChk = new string[10];
			int index = 0;
			double totalBudgetDuration = 0;
			double dCum_Actual = 0;
			double dCum_Sched = 0;
			double dCum_For = 0;
			double dCum_Per = 0;
			DateTime dStart, dEnd;
			DataRow dr = null;
			DataRow drnew = null;
			DataRow[] drs = null;
			int i = 0;
			try
			{

				// The id list is rewritten as plain integers before it is pasted into the IN
				// clauses below, so an empty, null or non-numeric list stops here with -1.
				if ( !TryFormatIdList ( sTaskID, out sTaskID ) )
				{
					sError = "Task list is not valid.";
					return -1;
				}
				// Result 0 is the earliest date among plan, forecast and actual starts in
				// WBS_DETAILS and the finish dates in WBS_TASK_RULES. The union's column takes its
				// name from the first branch, which is why the outer MIN can refer to
				// PLAN_START_DATE.
				sArraySql[0] = "*,SELECT MIN (PLAN_START_DATE) MIN_DATE "+
                                "FROM "+
                                "( SELECT PLAN_START_DATE "+
                                       "FROM WBS_DETAILS "+
                                       "WHERE PLAN_START_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ") " +
                                      "UNION ALL " +
                                       "SELECT FORECAST_START_DATE "+
                                       "FROM WBS_DETAILS "+ 
                                       "WHERE FORECAST_START_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ") " +
                                      "UNION ALL "+
                                       "SELECT ACT_START_DATE "+
                                       "FROM WBS_DETAILS "+ 
                                       "WHERE ACT_START_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ") " +
                                      "UNION ALL " +
                                      "SELECT FORECAST_FINISH_DATE "+
                                        "FROM WBS_TASK_RULES "+
                                        "WHERE FORECAST_FINISH_DATE IS NOT NULL AND TASK_ID in(" + sTaskID + ") " +
                                      "UNION ALL "+
                                        "SELECT PLAN_FINISH_DATE "+
                                        "FROM WBS_TASK_RULES "+ 
                                        "WHERE PLAN_FINISH_DATE IS NOT NULL AND TASK_ID in(" + sTaskID + ") " +
                                       "UNION ALL " +
                                       "SELECT ACT_FINISH_DATE " +
                                       "FROM WBS_TASK_RULES " +
                                       "WHERE ACT_FINISH_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ") " +
                                 ") AA";
				// Result 1 is the latest finish date over both tables. Start dates take no part in
				// it, so the chart ends at the last planned, forecast or actual finish.
				sArraySql[1] = "*,SELECT MAX (PLAN_FINISH_DATE) MAX_DATE" +
								" FROM" +
								" ( SELECT PLAN_FINISH_DATE" +
									   " FROM WBS_DETAILS" +
									   " WHERE PLAN_FINISH_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ")" +
									  " UNION ALL" +
									   " SELECT FORECAST_FINISH_DATE" +
									   " FROM WBS_DETAILS" +
									   " WHERE FORECAST_FINISH_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ")" +
									  " UNION ALL" +
									   " SELECT ACT_FINISH_DATE" +
									   " FROM WBS_DETAILS" +
									   " WHERE ACT_FINISH_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ")" +
                                       " UNION ALL" +
                                       " SELECT FORECAST_FINISH_DATE" +
                                       " FROM WBS_TASK_RULES" +
                                       " WHERE FORECAST_FINISH_DATE IS NOT NULL AND TASK_ID in(" + sTaskID + ")" +
                                      " UNION ALL" +
                                        " SELECT PLAN_FINISH_DATE" +
                                        " FROM WBS_TASK_RULES" +
                                        " WHERE PLAN_FINISH_DATE IS NOT NULL AND TASK_ID in(" + sTaskID + ")" +
                                       " UNION ALL" +
                                       " SELECT ACT_FINISH_DATE" +
                                       " FROM WBS_TASK_RULES" +
                                       " WHERE ACT_FINISH_DATE IS NOT NULL AND TASK_ID in (" + sTaskID + ")" +
                                 " ) AA";
				// Result 2 is the total contribution, which CollectCumPercentage reads back as the
				// divisor that turns weighted completion into a percentage.
				sArraySql[2] = "*,select SUM(CONTRIBUTION_TO_PROJECT)Total_Budgeted_Duration from WBS_DETAILS where TASK_ID in(" + sTaskID + ")";
				// Result 3 drives the per-task loops, and result 4 holds the completion milestones
				// whose finish dates place each percentage on the time axis. Everything below
				// indexes the results by position, so the order of sArraySql matters.
				sArraySql[3] = "*,Select TASK_ID,PLAN_START_DATE,PLAN_FINISH_DATE," +
					"FORECAST_START_DATE,FORECAST_FINISH_DATE,ACT_START_DATE,ACT_FINISH_DATE,CONTRIBUTION_TO_PROJECT From WBS_DETAILS where TASK_ID in(" + sTaskID + ")";
				sArraySql[4] = "*,select TASK_ID,FORECAST_FINISH_DATE,PLAN_FINISH_DATE,ACT_FINISH_DATE,COMPLETION_PERCENTAGE From WBS_TASK_RULES WHERE TASK_ID in(" + sTaskID + ")";
				// Tables[0] to Tables[4] of odataset are read below in the same order as the
				// queries in sArraySql.
				if ( oTools.GetData ( oTools.Native,sArraySql, ref odataset, ref sError ) == 1 )
				{
					// Both the MIN and the MAX result must have a row before either one is parsed.
					if ( odataset != null && odataset.Tables.Count > 0 && odataset.Tables[0].Rows.Count > 0 && odataset.Tables[1].Rows.Count > 0 )
					{
						if (
					!DateTime.TryParse ( odataset.Tables[0].Rows[0]["MIN_DATE"].ToString ( ), out dStart ) ||
					!DateTime.TryParse ( odataset.Tables[1].Rows[0]["MAX_DATE"].ToString ( ), out dEnd )
				)
						{
							return 0;
						}
						// The series rows are created from the overall date range before any
						// percentage is computed, so the loops below have one row per chart point.
						if ( GenerateSCurveStruc ( ref oDsSeriesPoints, dStart, dEnd, oIntervel, ref sError ) != 1 )
							return -1;
					}
					else
					{
						sError = "Start Date or End Date Not Specified";
						return -1;
					}
				}
				else
				{
					return -1;
				}
				// Each task gets a 100 percent milestone dated by its WBS_DETAILS finish dates
				// unless its rules already contain one, so every task reaches 100 percent at some
				// finish date. The first block covers tasks with no rules at all. Because that
				// block adds a 100 percent row, the second check then finds it and adds nothing
				// more.
				for ( i = 0; i < odataset.Tables[3].Rows.Count; i++ )
				{
					dr = odataset.Tables[3].Rows[i];
					drs = odataset.Tables[4].Select ( "TASK_ID="+ dr["TASK_ID"] );
					if ( drs.Length == 0 )
					{
						drnew = odataset.Tables[4].NewRow ( );
						drnew["TASK_ID"] = dr["TASK_ID"];						
						// The plan and forecast finish dates are copied into the matching columns.
						drnew["FORECAST_FINISH_DATE"] = dr["FORECAST_FINISH_DATE"];
						drnew["PLAN_FINISH_DATE"] = dr["PLAN_FINISH_DATE"];
						drnew["ACT_FINISH_DATE"] = dr["ACT_FINISH_DATE"];
						drnew["COMPLETION_PERCENTAGE"] = 100;
						odataset.Tables[4].Rows.Add ( drnew );
					}
					drs = odataset.Tables[4].Select ( "TASK_ID=" + dr["TASK_ID"] + " and  COMPLETION_PERCENTAGE=100" );
					if ( drs.Length == 0 )
					{
						drnew = odataset.Tables[4].NewRow ( );
						drnew["TASK_ID"] = dr["TASK_ID"];
						drnew["FORECAST_FINISH_DATE"] = dr["FORECAST_FINISH_DATE"];
						drnew["PLAN_FINISH_DATE"] = dr["PLAN_FINISH_DATE"];
						drnew["ACT_FINISH_DATE"] = dr["ACT_FINISH_DATE"];
						drnew["COMPLETION_PERCENTAGE"] = 100;
						odataset.Tables[4].Rows.Add ( drnew );
					}
				}
				// Commits the added milestone rows, which live only in this local data set.
				odataset.Tables[4].AcceptChanges ( );



				// Both window ends are taken from the first chart point's INTERVEL text, parsed
				// with the same en-US culture it was written with.
				DateTime.TryParse ( oDsSeriesPoints.Tables[0].Rows[0]["INTERVEL"].ToString ( ), CultureInfo.CreateSpecificCulture ( "en-US" ), DateTimeStyles.None, out dStart );

				DateTime.TryParse ( oDsSeriesPoints.Tables[0].Rows[0]["INTERVEL"].ToString ( ), CultureInfo.CreateSpecificCulture ( "en-US" ), DateTimeStyles.None, out dEnd );

				// The comparisons in CollectCumPercentage are strict on both sides. Moving the
				// start back one millisecond lets a finish at exactly midnight of the first point
				// count, and adding a day takes in that whole day. For a first point of 01 Jan,
				// the window runs from just before 01 Jan 00:00 to 02 Jan 00:00.
				dStart = dStart.AddMilliseconds ( -1 );
				dEnd = dEnd.AddDays ( 1 );
				DataRow drPer = null;

				// For each chart point, CollectCumPercentage gives the weighted completion reached
				// by the end of that point's day, once for each series. A zero before any positive
				// value in that column is stored as 0, so the curve starts flat. A zero after a
				// positive value is stored as DBNull and filled by the passes below. When
				// CollectCumPercentage fails, that column stays empty.
				for ( i = 0; i < oDsSeriesPoints.Tables[0].Rows.Count; i++ )
				{
					drPer = null;

					drPer = oDsSeriesPoints.Tables[0].Rows[i];
					if ( CollectCumPercentage ( ref dCum_Per, odataset, PFA.PLAN, dStart, dEnd, ref sError ) == 1 )
					{
						if ( dCum_Per == 0 )
						{
							if ( oDsSeriesPoints.Tables[0].Select ( "CUM_SCHEDULED_PERCENT>0" ).Length != 0 )
							{
								drPer["CUM_SCHEDULED_PERCENT"] = System.DBNull.Value;
							}
							else
							{
								drPer["CUM_SCHEDULED_PERCENT"] = 0;
							}
						}
						else
						{
							drPer["CUM_SCHEDULED_PERCENT"] = dCum_Per;
						}
					}
					if ( CollectCumPercentage ( ref dCum_Per, odataset, PFA.FORECAST, dStart, dEnd, ref sError ) == 1 )
					{
						if ( dCum_Per == 0 )
						{
							if ( oDsSeriesPoints.Tables[0].Select ( "CUM_FORECAST_PERCENT>0" ).Length != 0 )
							{
								drPer["CUM_FORECAST_PERCENT"] = System.DBNull.Value;
							}
							else
							{
								drPer["CUM_FORECAST_PERCENT"] = 0;
							}
						}
						else
						{
							drPer["CUM_FORECAST_PERCENT"] = dCum_Per;
						}
					}
					if ( CollectCumPercentage ( ref dCum_Per, odataset, PFA.ACTUAL, dStart, dEnd, ref sError ) == 1 )
					{
						if ( dCum_Per == 0 )
						{
							if ( oDsSeriesPoints.Tables[0].Select ( "CUM_ACTUAL_PERCENT>0" ).Length != 0 )
							{
								drPer["CUM_ACTUAL_PERCENT"] = System.DBNull.Value;
							}
							else
							{
								drPer["CUM_ACTUAL_PERCENT"] = 0;
							}
						}
						else
						{
							drPer["CUM_ACTUAL_PERCENT"] = dCum_Per;
						}
					}
					// The next window opens at the earliest possible date, so the cumulative
					// values include every finish up to the current end.
					dStart = DateTime.MinValue;
					if ( i < oDsSeriesPoints.Tables[0].Rows.Count - 1 )
					{
						// For weekly points such as 01 Jan and 08 Jan, the second window runs from
						// the earliest date to the start of 09 Jan.
						dEnd = System.Convert.ToDateTime ( oDsSeriesPoints.Tables[0].Rows[i + 1]["INTERVEL"].ToString ( ), CultureInfo.CreateSpecificCulture ( "en-US" ) ).AddDays ( 1 );

					}
				}


				// Three passes, one per series, carry the last positive value forward into DBNull
				// gaps. A gap is filled only while some row in the column holds a larger value;
				// otherwise the pass stops and later DBNull rows stay empty. Example: 0, 20,
				// DBNull, 50, DBNull becomes 0, 20, 20, 50, DBNull, because no row exceeds 50 when
				// the last gap is reached.
				if ( oDsSeriesPoints.Tables.Count > 0 && oDsSeriesPoints.Tables[0].Rows.Count > 0 )
				{
					for ( index = 0; index < oDsSeriesPoints.Tables[0].Rows.Count; index++ )
					{

						// totalBudgetDuration is reused here as the running forecast value, and
						// zero values neither reset it nor stop the pass.
						if ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_FORECAST_PERCENT"] != System.DBNull.Value && double.TryParse ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_FORECAST_PERCENT"].ToString (), out dCum_For ) && dCum_For > 0 )
							totalBudgetDuration = dCum_For;
						else if ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_FORECAST_PERCENT"] == System.DBNull.Value )
						{
							if ( oDsSeriesPoints.Tables[0].Select ( "CUM_FORECAST_PERCENT >" + totalBudgetDuration ).Length != 0 )
							{
								oDsSeriesPoints.Tables[0].Rows[index]["CUM_FORECAST_PERCENT"] = totalBudgetDuration;
							}
							else
							{
								break;
							}
						}

					}

					// dCum_For is reused as the parse target in all three passes, while dCum_Sched
					// and dCum_Actual hold the carried values for their series.
					for ( index = 0; index < oDsSeriesPoints.Tables[0].Rows.Count; index++ )
					{

						if ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_SCHEDULED_PERCENT"] != System.DBNull.Value && double.TryParse ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_SCHEDULED_PERCENT"].ToString (), out dCum_For ) && dCum_For > 0 )
							dCum_Sched = dCum_For;
						else if ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_SCHEDULED_PERCENT"] == System.DBNull.Value )
						{
							if ( oDsSeriesPoints.Tables[0].Select ( "CUM_SCHEDULED_PERCENT >" + dCum_Sched ).Length != 0 )
							{
								oDsSeriesPoints.Tables[0].Rows[index]["CUM_SCHEDULED_PERCENT"] = dCum_Sched;
							}
							else
							{
								break;
							}
						}

					}

					for ( index = 0; index < oDsSeriesPoints.Tables[0].Rows.Count; index++ )
					{

						if ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_ACTUAL_PERCENT"] != System.DBNull.Value && double.TryParse ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_ACTUAL_PERCENT"].ToString (), out dCum_For ) && dCum_For > 0 )
							dCum_Actual = dCum_For;
						else if ( oDsSeriesPoints.Tables[0].Rows[index]["CUM_ACTUAL_PERCENT"] == System.DBNull.Value )
						{
							if ( oDsSeriesPoints.Tables[0].Select ( "CUM_ACTUAL_PERCENT >" + dCum_Actual ).Length != 0 )
							{
								oDsSeriesPoints.Tables[0].Rows[index]["CUM_ACTUAL_PERCENT"] = dCum_Actual;
							}
							else
							{
								break;
							}
						}

					}

				}

				// Commits the filled cumulative values before the graph columns are derived from
				// them.
				oDsSeriesPoints.Tables[0].AcceptChanges ( );
				//GraphPercenatge
				if (
					oDsSeriesPoints != null &&
					oDsSeriesPoints.Tables.Count > 0 &&
					oDsSeriesPoints.Tables[0].Rows.Count > 0
				)
				{
					// The first point has no predecessor, so its graph values equal its cumulative
					// values.
					oDsSeriesPoints.Tables[0].Rows[0]["ACTUAL_PERCENT_GRAPH"] = oDsSeriesPoints.Tables[0].Rows[0]["CUM_ACTUAL_PERCENT"];
					oDsSeriesPoints.Tables[0].Rows[0]["SCHEDULED_PERCENT_GRAPH"] = oDsSeriesPoints.Tables[0].Rows[0]["CUM_SCHEDULED_PERCENT"];
					oDsSeriesPoints.Tables[0].Rows[0]["FORCAST_PERCENT_GRAPH"] = oDsSeriesPoints.Tables[0].Rows[0]["CUM_FORECAST_PERCENT"];

					decimal dNewData;

					decimal dOrgData;

					// From the second point on, each graph value is the increase since the
					// previous point; for example, cumulative 20 then 50 gives 30. When either
					// cumulative value is DBNull its text is empty, so the pair is skipped and the
					// graph value keeps its column default of 0. The graph columns are Int32, so
					// the decimal difference is converted to a whole number.
					for ( int index1 = 1; index1 < oDsSeriesPoints.Tables[0].Rows.Count; index1++ )
					{
						if ( oDsSeriesPoints.Tables[0].Rows[index1]["CUM_ACTUAL_PERCENT"].ToString ( ).Length > 0 && oDsSeriesPoints.Tables[0].Rows[index1 - 1]["CUM_ACTUAL_PERCENT"].ToString ( ).Length > 0 )
						{
							decimal.TryParse ( oDsSeriesPoints.Tables[0].Rows[index1]["CUM_ACTUAL_PERCENT"].ToString ( ), out dNewData );
							decimal.TryParse ( oDsSeriesPoints.Tables[0].Rows[index1 - 1]["CUM_ACTUAL_PERCENT"].ToString ( ), out dOrgData );
							oDsSeriesPoints.Tables[0].Rows[index1]["ACTUAL_PERCENT_GRAPH"] = ( dNewData - dOrgData );
							dNewData=0;
							dOrgData=0;
						}

						if ( oDsSeriesPoints.Tables[0].Rows[index1]["CUM_SCHEDULED_PERCENT"].ToString ( ).Length > 0 && oDsSeriesPoints.Tables[0].Rows[index1 - 1]["CUM_SCHEDULED_PERCENT"].ToString ( ).Length > 0 )
						{
							decimal.TryParse ( oDsSeriesPoints.Tables[0].Rows[index1]["CUM_SCHEDULED_PERCENT"].ToString ( ), out dNewData );
							decimal.TryParse ( oDsSeriesPoints.Tables[0].Rows[index1 - 1]["CUM_SCHEDULED_PERCENT"].ToString ( ), out dOrgData );
							oDsSeriesPoints.Tables[0].Rows[index1]["SCHEDULED_PERCENT_GRAPH"] = ( dNewData - dOrgData );
							dNewData = 0;
							dOrgData = 0;

						}
						if ( oDsSeriesPoints.Tables[0].Rows[index1]["CUM_FORECAST_PERCENT"].ToString ( ).Length > 0 && oDsSeriesPoints.Tables[0].Rows[index1 - 1]["CUM_FORECAST_PERCENT"].ToString ( ).Length > 0 )
						{
							decimal.TryParse ( oDsSeriesPoints.Tables[0].Rows[index1]["CUM_FORECAST_PERCENT"].ToString ( ), out dNewData );
							decimal.TryParse ( oDsSeriesPoints.Tables[0].Rows[index1 - 1]["CUM_FORECAST_PERCENT"].ToString ( ), out dOrgData );
							oDsSeriesPoints.Tables[0].Rows[index1]["FORCAST_PERCENT_GRAPH"] = ( dNewData - dOrgData );
							dNewData = 0;
							dOrgData = 0;

						}
					}
				}
				return 1;

			}
			catch ( Exception excpInst )
			{
				// The message goes to sError first, and a failure while logging is swallowed so
				// the -1 result still reaches the caller.
				sError = excpInst.Message;
				try
				{
					oTools.ErrorLog ( excpInst.ToString ( ), excpInst.Message, "GenSCurveData", "WBS Tools","WorkBreakDown" );
				}
				catch
				{
				}
				return -1;
			}
			finally
			{
				sArraySql = null;
				sTableNames = null;
				sArrChk = null;
				dr = null;
				drnew = null;
				drs = null;
				i = 0;
			}
		}


		/// <summary>
		/// Splits on commas, trims each part, parses it as a 64-bit integer in the invariant
		/// culture and rejoins the numbers without spaces; for example, "12, 007,-3" becomes
		/// "12,7,-3". Any part that does not parse returns false with sFormatted left empty. This
		/// includes the empty part produced by an empty string or a trailing comma. The output
		/// holds only digits, minus signs and commas.
		/// </summary>
		private static bool TryFormatIdList ( String sIdList, out String sFormatted )
		{
			sFormatted = String.Empty;
			if ( sIdList == null )
				return false;
			StringBuilder sb = new StringBuilder ( );
			foreach ( String sPart in sIdList.Split ( ',' ) )
			{
				long lId;
				if ( !long.TryParse ( sPart.Trim ( ), NumberStyles.Integer, CultureInfo.InvariantCulture, out lId ) )
					return false;
				if ( sb.Length > 0 )
					sb.Append ( ',' );
				sb.Append ( lId.ToString ( CultureInfo.InvariantCulture ) );
			}
			sFormatted = sb.ToString ( );
			return true;
		}

		/// <summary>
		/// Adds a table and gives it one row per step from dStart while the step date is before
		/// dEnd, then one more row for dEnd itself. Weekly steps from 01 Jan to 20 Jan give rows
		/// for 01, 08, 15 and 20 Jan. Dates are stored as en-US text with day, full month name and
		/// year separated by commas. Monthly steps use AddMonths, which clamps to the month end, so
		/// a start on the 31st continues on the 28th or 29th after February. Returns 1, or -1 with
		/// sError.
		/// </summary>
		private int GenerateSCurveStruc ( ref DataSet oDsSeriesPoints, DateTime dStart, DateTime dEnd, WBSTools.Interval
			oIntervel, ref String sError )
		{
			try
			{
				DataRow drow = null;
				DateTime dt = dStart;
				oDsSeriesPoints.Tables.Add ( );
				oDsSeriesPoints.Tables[0].Columns.Add ( "INTERVEL", typeof ( System.String ) );
				oDsSeriesPoints.Tables[0].Columns.Add ( "CUM_ACTUAL_PERCENT", typeof ( System.Decimal ) );
				oDsSeriesPoints.Tables[0].Columns.Add ( "CUM_SCHEDULED_PERCENT", typeof ( System.Decimal ) );
				oDsSeriesPoints.Tables[0].Columns.Add ( "CUM_FORECAST_PERCENT", typeof ( System.Decimal ) );
				oDsSeriesPoints.Tables[0].Columns.Add ( "FORCAST_PERCENT_GRAPH", typeof ( System.Int32 ) ).DefaultValue = 0;
				oDsSeriesPoints.Tables[0].Columns.Add ( "ACTUAL_PERCENT_GRAPH", typeof ( System.Int32 ) ).DefaultValue = 0;
				oDsSeriesPoints.Tables[0].Columns.Add ( "SCHEDULED_PERCENT_GRAPH", typeof ( System.Int32 ) ).DefaultValue = 0;
				while ( dt < dEnd )
				{
					drow = oDsSeriesPoints.Tables[0].NewRow ( );
					drow["INTERVEL"] = dt.ToString ( "dd,MMMM,yyyy", CultureInfo.CreateSpecificCulture ( "en-US" ) );
					oDsSeriesPoints.Tables[0].Rows.Add ( drow );
					if ( oIntervel == WBSTools.Interval.Weekly )
					{
						dt = dt.AddDays ( 7 );

					}
					else if ( oIntervel == WBSTools.Interval.Monthly )
					{
						dt = dt.AddMonths ( 1 );
					}
				}
				drow = oDsSeriesPoints.Tables[0].NewRow ( );
				drow["INTERVEL"] = dEnd.ToString ( "dd,MMMM,yyyy", CultureInfo.CreateSpecificCulture ( "en-US" ) );
				oDsSeriesPoints.Tables[0].Rows.Add ( drow );
				return 1;
			}
			catch ( Exception excpInst )
			{
				sError = excpInst.Message;
				return -1;
			}
		}

		/// <summary>
		/// For every task in result 3, takes the highest COMPLETION_PERCENTAGE among its result 4
		/// rows whose finish date for the chosen series lies strictly between dStart and dEnd. It
		/// weights that value by the task's CONTRIBUTION_TO_PROJECT and divides the sum by the
		/// total from result 2. Example: contributions 40 and 60 with best completions 50 and 100
		/// give (50*40 + 100*60) / 100 = 80. A task with no milestone in the window, or an
		/// unparsable contribution, adds 0.
		/// </summary>
		private int CollectCumPercentage ( ref double dCumper, DataSet
			oDsData, WBSTools.PFA ePFA, DateTime dStart, DateTime dEnd, ref String sError )
		{
			String sColumnOfDateRange = String.Empty;
			String sColumnName = String.Empty;
			String sCumPer = String.Empty;
			double totalBudgetDuration = 0;
			double dPer, dCum_Per, dth;
			int i = 0;
			DataRow drow = null;
			try
			{
				// The series chooses which finish-date column of result 4 places the milestones in
				// time.
				if ( ePFA == PFA.PLAN )
				{
					sColumnOfDateRange = "PLAN_FINISH_DATE";
					sColumnName = "CUM_SCHEDULED_PERCENT";
				}
				if ( ePFA == PFA.FORECAST )
				{
					sColumnOfDateRange = "FORECAST_FINISH_DATE";
					sColumnName = "CUM_FORECAST_PERCENT";
				}
				if ( ePFA == PFA.ACTUAL )
				{
					sColumnOfDateRange = "ACT_FINISH_DATE";
					sColumnName = "CUM_ACTUAL_PERCENT";
				}
				for ( i = 0; i < oDsData.Tables[3].Rows.Count; i++ )
				{
					drow = oDsData.Tables[3].Rows[i];

					// The dates enter the filter as quoted text from DateTime.ToString, and the
					// expression converts them to the column's type. Compute returns DBNull when
					// no row matches, and that becomes the empty string handled next.
					sCumPer = oDsData.Tables[4].Compute ( "MAX(COMPLETION_PERCENTAGE)", "TASK_ID =" + drow["TASK_ID"].ToString ( ) + " AND " + sColumnOfDateRange + ">'" + dStart.ToString ( ) + "' and " + sColumnOfDateRange + "<'" + dEnd.ToString ( ) + "'" ).ToString ( );

					if ( sCumPer.Length == 0 )
						dPer = 0;
					else
					{
						dPer = System.Convert.ToDouble ( sCumPer );
					}

					double.TryParse ( drow["CONTRIBUTION_TO_PROJECT"].ToString ( ), out dCum_Per );

					totalBudgetDuration += ( dPer * dCum_Per );
				}
				// DataRow lookups by name ignore case when the name is unique, so
				// TOTAL_BUDGETED_DURATION finds the Total_Budgeted_Duration alias.
				double.TryParse ( oDsData.Tables[2].Rows[0]["TOTAL_BUDGETED_DURATION"].ToString ( ), out dth );
				// A total of 0 gives a result of 0 instead of a division by zero.
				if ( dth == 0 )
				{
					dCumper = 0;
				}
				else
				{
					dCumper = ( totalBudgetDuration / dth );
				}
				return 1;
			}
			catch ( Exception excpInst )
			{
				sError = excpInst.Message;
				return -1;
			}
			finally
			{
				sColumnOfDateRange = null;
				sColumnName = null;
				sCumPer = null;
				drow = null;
			}
		}

		#endregion Overview

		/// <summary>
		/// Auto Link Wrench tables with Excel Columns
		/// </summary>
		/// <param name="oDsExcelClone">Data wrench Excel import wizard DataSet.</param>
		/// <param name="sErr">Error String.</param>
		public int AutoLinkFields ( ref DataSet oDsExcelClone, ref String sErr )
		{
			// [1] : 'TASK' | [2] : 'DOC'
			int int_Counter = 1;

			// Returns 1 after both the TASK and DOC passes, with every LINK change committed by
			// AcceptChanges; any failure returns -1 with the message in sErr. Wrench rows earlier
			// in the table take matches first.
			try
			{
				// Loop for 'Lookup Purpose' of TASK and DOC.
				do
				{
					// Copy Excel Table.
					DataTable dtExcelCopy = oDsExcelClone.Tables["EXCEL_" + ( int_Counter == 1 ? "TASK" : "DOC" ) + "_COLUMNS"].Copy ( );

					// Case INSENSITIVE!
					dtExcelCopy.CaseSensitive = false;

					// Loop down wrench table.
					foreach ( DataRow dr_Wrench in oDsExcelClone.Tables["WRENCH_" + ( int_Counter == 1 ? "TASK" : "DOC" ) + "_TABLE"].Rows )
					{
						try
						{
							// By default.
							dr_Wrench["LINK"] = DBNull.Value;
							// The lookup runs against a copy, so blanking a matched caption below
							// affects only this pass, and the Excel table in the data set keeps
							// its captions. Both sides are trimmed, and the CaseSensitive flag on
							// the copy makes "Name" match "NAME".
							DataRow[] drExcelSel = dtExcelCopy.Select ( "TRIM(EXCEL_COLUMN_CAPTION) = '" + oTools.CompileSQL ( dr_Wrench["CAPTION"].ToString ( ).Trim ( ) ) + "'" );

							// Lookup --> HIT!
							if ( drExcelSel.Length != 0 )
							{

								dr_Wrench["LINK"] = drExcelSel[0]["SL_NO"];
								// Blanking the caption uses up this Excel column. When two wrench
								// rows share a caption, only the first links to it, and a second
								// Excel column with the same caption can still serve the next row.
								drExcelSel[0]["EXCEL_COLUMN_CAPTION"] = "";
							}

						}
						catch ( Exception exception )
						{
							// Consume and inform location of error.
							throw new Exception ( exception.Message );
						}
					}
				}
				while ( ++int_Counter <= 2 );

				oDsExcelClone.AcceptChanges ( );

				return 1;
			}
			catch ( Exception error )
			{
				sErr = error.Message;
				return -1;
			}
		}

		/// <summary>
		/// Selective Wrench columns mandatory for 'TASK'.
		/// </summary>
		/// <param name="oDsExcelClone">Data wrench Excel import wizard DataSet.</param>
		/// <param name="sErr">Error String.</param>
		/// <returns>true if all fine else false.</returns>
		public bool ValidateTaskFields ( DataSet oDsExcelClone, ref String sErr )
		{
			// Returns true only when all three key rows exist and carry a positive integer LINK.
			// The first one that fails stops the check and returns false with the message in sErr.
			try
			{
				DataRow[] drLookUp;

				// Some wrench keys chosen to verify if all the mandatory fields of task is linked.
				// [1] : 'TASK_SL_NO' | [2] : 'TASK_NAME' | [3] : 'TASK_GENEALOGY'
				DataTable dtWTask = oDsExcelClone.Tables["WRENCH_TASK_TABLE"];
				// Find needs a primary key on WRENCH_TASK_TABLE. A key that is not found gives a
				// null entry, whose LINK access then fails inside the loop and is reported like an
				// unlinked field.
				drLookUp = new DataRow[] { dtWTask.Rows.Find("TASK_SL_NO\\W"), dtWTask.Rows.Find("TASK_NAME\\W"), dtWTask.Rows.Find("TASK_GENEALOGY\\W") };

				// Loop down these 3 keys.
				foreach ( DataRow dr in drLookUp )
				{
					// A LINK that is not an integer makes int.Parse throw, which is caught here as
					// well. The message is wrapped twice on its way out: this catch adds the
					// property text, and the outer catch adds message M_7020 in front.
					try
					{
						// Is LINKED?
						if ( dr["LINK"] == DBNull.Value || int.Parse ( dr["LINK"].ToString ( ) ) <= 0 )
						{
							// Throw exception is mandatory field is not LINKED.
							throw new Exception ( oTools.GetMessage ( "Some mandatory fields of task are not linked.", 2100024,
								true ) + "\n\nColumn Name : " + dr["CAPTION"].ToString ( ) );
						}
					}
					catch ( Exception exception )
					{
						// Consume exception and throw with location of issue.
						throw new Exception ( "\u00A0Some non-custom wrench task properties are unassigned.\nProperty : " + exception.Message );
					}
				}
			}
			catch ( Exception error )
			{
				sErr = WMsg.MsgManager.GetMessage ( "M_7020" ) + error.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Get Message Status.
		/// </summary>
		/// <param name="iMessageStatus">Set to 1 if we need message.</param>
		/// <param name="rsErr">Error string.</param>
		/// <returns>1: pass else -1.</returns>
		public int GetMessageStatus ( ref int iMessageStatus, ref string rsErr )
		{
			string[] sArySql = new string[1];
			DataSet oDataSet = new DataSet ( );
			int iRet = -1;
			try
			{
				// Quotes in the login name are doubled so the name stays one string literal, and
				// the N prefix marks it as Unicode.
				sArySql[0] = "*,SELECT  WBS_DATE_VALIDATE FROM  MESSAGE_SETTING WHERE LOGIN_NAME =   N'" + ( oTools.LoginName ?? string.Empty ).Replace ( "'", "''" ) + "'";
				iRet = oTools.GetData ( oTools.Native, sArySql, ref oDataSet, ref rsErr );
				// A failed read sets the status to 0 and passes GetData's return code through
				// unchanged.
				if ( iRet != 1 )
				{
					iMessageStatus = 0;										
					return iRet;
				}
				// No row, an empty value or text that is not an integer all give a status of 0.
				// Otherwise the stored integer is returned in iMessageStatus, and the method
				// returns GetData's result of 1.
				if ( oDataSet != null && oDataSet.Tables.Count >= 0 && oDataSet.Tables[0].Rows.Count > 0 )
				{
					if ( oDataSet.Tables[0].Rows[0]["WBS_DATE_VALIDATE"] != DBNull.Value && oDataSet.Tables[0].Rows[0]["WBS_DATE_VALIDATE"].ToString ( ) != string.Empty )
					{
						if ( !int.TryParse ( oDataSet.Tables[0].Rows[0]["WBS_DATE_VALIDATE"].ToString ( ), out iMessageStatus ) )
							iMessageStatus =0;
					}
					else
						iMessageStatus =0;
				}
				else
					iMessageStatus = 0;

			}
			catch ( Exception excpInst )
			{
				// iMessageStatus is not reset here, and the method returns -1.
				rsErr = excpInst.Message;

				try
				{
					oTools.ErrorLog ( excpInst.ToString (), excpInst.Message, "GetMessageStatus ", "WBSTools", " WBS" );
				}
				catch
				{
				}

				iRet = -1;
				return iRet;					 
			}
			finally
			{
				sArySql = null;
				oDataSet = null;
			}

			return iRet;
		}
		/// <summary>
		/// Start Workflow for Multiple Task.
		/// </summary>
		public int StartWorkflowForTask ( DataSet oDsScheduled, ref String rsErr )
		{
			// iRet stays -1 unless the workflow is actually run, so a data set without rows in
			// Tables[1] returns -1 and leaves rsErr untouched.
			int iRet = -1;
			try
			{

				DataSet oDSSchema = new DataSet ( );
				string[] sSchemaTable = null;
				// Gets Workflow Schema.
				DataSet dsRobosProp = new DataSet ( );
				Nucleus_GateWay.cWorkFlow objWF = new Nucleus_GateWay.cWorkFlow ( ref oTools );
				Shared.NucleusEnumerators.ReturnCode_Nucleus iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.WorkFlow_Exception;

				// Get WF Schema.
				iReturn = objWF.GetSchema ( Shared.NucleusEnumerators.WorkFlow.Operations.WORKFLOW, ref oDSSchema, ref sSchemaTable );
				// Error in getting schema?

				if ( iReturn == Shared.NucleusEnumerators.ReturnCode_Nucleus.WorkFlow_Exception )
				{
					throw new Exception ( WMsg.MsgManager.GetMessage ( "M_5988" ) );
				}

				// oDsScheduled is read by position: Tables[1] holds the main workflow inputs and
				// is required, Tables[2] resources, Tables[3] ROBOS rows and Tables[4] mail
				// inputs. Tables[0] receives the failure rows. Each optional table is merged into
				// its schema table only when it exists and has rows.
				if ( oDsScheduled.Tables.Count > 1 && oDsScheduled.Tables[1].Rows.Count > 0 )
				{
					// Add Input Variables for Multiple Objects.
					oDSSchema.Tables["INPUT_MAIN"].Merge ( oDsScheduled.Tables[1] );

					// Add Input Resource for Multiple Objects.

					if ( oDsScheduled.Tables.Count > 2 && oDsScheduled.Tables[2].Rows.Count > 0 )
					{
						oDSSchema.Tables["INPUT_RESOURCES"].Merge ( oDsScheduled.Tables[2] );
					}
					// Add Input Robos for Multiple Objects.
					if ( oDsScheduled.Tables.Count > 3 && oDsScheduled.Tables[3].Rows.Count > 0 )
					{
						dsRobosProp.Merge ( oDsScheduled.Tables[3] );

						iReturn = objWF.IsRobosAvailable ( ref dsRobosProp, ref sSchemaTable );

						// Only rows of dsRobosProp.Tables[0] that have a ROBOS_IDS value become
						// ROBOS input, and only when that column is present after
						// IsRobosAvailable.
						if ( dsRobosProp.Tables[0].Columns.Contains ( "ROBOS_IDS" ) )
						{
							Workflow.cWorkFlow objWF1 = new Workflow.cWorkFlow ( ref oTools );
							System.Data.DataRow[] dRows = dsRobosProp.Tables[0].Select ( "ROBOS_IDS IS NOT NULL" );

							//Assign ROBOS In put to WF input
							for ( int iObj = 0; iObj < dRows.Length; iObj++ )
							{
								// Comma Seapreated ROBO IDs
								string[] sArr = dRows[iObj]["ROBOS_IDS"].ToString ( ).Split ( ',' );
								int[] iRobos = null;
								// ROBOS_IDS is a comma-separated id list. A part that is not an
								// integer makes Convert.ToInt32 throw, which ends the whole method
								// in the catch.
								if ( sArr.Length != 0 )
								{
									iRobos = new int[sArr.Length];
									for ( int j = 0; j < sArr.Length; j++ )
									{
										iRobos[j] = Convert.ToInt32 ( sArr[j].ToString ( ) );
									}
								}

								DataTable Input = oDSSchema.Tables["INPUT_ROBOS"];
								// Each row's OBJECT_ID, OBJECT_TYPE, STAGE_ID and PROCESS_ID are
								// passed with its ids, and the INPUT_ROBOS schema table is handed
								// over by reference. The schema data set is committed after each
								// row.
								objWF1.CollectRobosInput ( Convert.ToInt32 ( dRows[iObj]["OBJECT_ID"].ToString ( ) ), dRows[iObj]["OBJECT_TYPE"].ToString ( ), Convert.ToInt32 ( dRows[iObj]["STAGE_ID"].ToString ( ) ), iRobos, ref Input, Convert.ToInt32 ( dRows[iObj]["PROCESS_ID"].ToString ( ) ) );
								oDSSchema.AcceptChanges ( );
							}
						}
					}
					// Add Input Mail for Multiple Objects.
					if ( oDsScheduled.Tables.Count > 4 && oDsScheduled.Tables[4].Rows.Count > 0 )
					{
						oDSSchema.Tables["INPUT_MAIL"].Merge ( oDsScheduled.Tables[4] );
					}

					// Execute WF.
					iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.WorkFlow_Exception;
					// Any return code other than WorkFlow_Exception makes the method return 1,
					// even when rows report failure below.
					iReturn = objWF.WFProcess ( Shared.NucleusEnumerators.WorkFlow.Operations.WORKFLOW, ref oDSSchema, ref sSchemaTable );

					if ( iReturn != Shared.NucleusEnumerators.ReturnCode_Nucleus.WorkFlow_Exception )
						iRet = 1;

					// Each INPUT_MAIN row whose status is -1 becomes a row in
					// oDsScheduled.Tables[0] with SUCCESS -1, its task name, the error message as
					// DESCRIPTION and OBJECT_ID as TASK_ID. Tables[0] therefore needs these five
					// columns.
					if ( oDSSchema.Tables["INPUT_MAIN"].Columns.Contains ( "_PROCESS_STATUS_" ) &&
						oDSSchema.Tables["INPUT_MAIN"].Columns.Contains ( "_NUCLEUS_ERROR_MESSAGE_" ) )
					{
						// _PROCESS_STATUS_ = -1
						DataRow[] drReturn = oDSSchema.Tables["INPUT_MAIN"].Select ( "_PROCESS_STATUS_ = -1" );
						if ( drReturn.Length != 0 )
						{
							DataRow dr;
							foreach ( DataRow dr1 in drReturn )
							{
								dr = oDsScheduled.Tables[0].NewRow ( );
								dr["SUCCESS"] = -1;
								dr["TASK_NAME"] = dr1["TASK_NAME"];
								dr["STATUS"] = "Failed to start workflow.";
								dr["DESCRIPTION"] = dr1["_NUCLEUS_ERROR_MESSAGE_"];
								dr["TASK_ID"] = dr1["OBJECT_ID"];
								oDsScheduled.Tables[0].Rows.Add ( dr );
							}
						}
					}
				}
			}
			catch ( Exception e )
			{
				// The method returns iRet as it stands when the exception occurred.
				rsErr = e.Message;
			}

			return iRet;
		}

		/// <summary>
		/// To Get task workspace data 
		/// </summary>
		public int GetTaskWorkspaceData ( int iAsynch, ref
			String[] sTsql, String sFilter, ref DataSet oDsTaskWorkspace, String sCustomfields, String
			sCustomJoinQuery, Int32 WSFolderId, String sCondition, ref String rsErr, String sColList = "" )
		{
			String[] sTSQL = new String[2];
			System.Text.StringBuilder sSQLBuilder = new StringBuilder ( );
			DataSet odataset = new DataSet ( );
			int iTiming = -1;
			int dCnt = 500;
			string rsMsg = string.Empty;
			Shared.NucleusEnumerators.ReturnCode_Nucleus iReturn = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed; ;
			try
			{
				// "WFRH." qualifiers are replaced by a space. A null sCondition throws here and
				// ends in the catch.
				sCondition = sCondition.Replace ( "WFRH.", " " );
				Nucleus_GateWay.cWorkBreakdownStructure objWBS = new Nucleus_GateWay.cWorkBreakdownStructure ( ref oTools );


				// With a condition, the rows go into a local data set that is then merged into the
				// caller's. Without one, GetTaskWorkspace receives oDsTaskWorkspace directly.
				if ( sCondition.Length > 0 )
				{
					iReturn = objWBS.GetTaskWorkspace ( oTools.LoginName, dCnt, sColList, sCondition, ref odataset, ref rsMsg );
				}
				else
				{
					iReturn = objWBS.GetTaskWorkspace ( oTools.LoginName, dCnt, sColList, sCondition, ref oDsTaskWorkspace, ref rsMsg );
				}


				// Any result other than Success raises the gateway message, which the catch then
				// shows and returns.
				if ( iReturn != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success )
				{
					throw ( new Exception ( rsMsg ) );
				}

				iTiming = 1;

				if ( odataset != null && odataset.Tables.Count > 0 && odataset.Tables[0].Rows.Count > 0 )
				{
					// When the caller's data set is null or has no tables, it is replaced by the
					// fetched one.
					if ( oDsTaskWorkspace != null && oDsTaskWorkspace.Tables.Count > 0 )
					{
						// Merge matches incoming rows to existing ones by RUN_ID, ROUTING_ID and
						// ROUTING_SUB_ID, so a row already present is updated instead of added
						// again. Setting the key throws if the loaded rows already repeat a key
						// combination, which ends in the catch.
						oDsTaskWorkspace.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskWorkspace.Tables[0].Columns["RUN_ID"], oDsTaskWorkspace.Tables[0].Columns["ROUTING_ID"], oDsTaskWorkspace.Tables[0].Columns["ROUTING_SUB_ID"] };
						oDsTaskWorkspace.AcceptChanges ( );
						oDsTaskWorkspace.Tables[0].Merge ( odataset.Tables[0] );
					}
					else

						oDsTaskWorkspace = odataset;
				}

				sCondition = string.Empty;

				odataset = null;

			}
			catch ( Exception excpInst )
			{
				// Errors are shown to the user in a message box before being returned in rsErr
				// with -1.
				MessageBox.Show ( excpInst.Message );
				rsErr = excpInst.Message;
				iTiming = -1;
			}
			return iTiming;
		}
	}
}
