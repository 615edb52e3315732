/*
 * Wraps the work breakdown structure (WBS) operations that other modules call: order-keyed
 * database lookups, dialogs that open WBS forms, builders that turn workflow-plan stage rows into
 * caption and field names, and Excel import preparation. Every database method sends its SQL
 * through oTools.GetData, which fills a DataSet passed by ref. These methods report status as an
 * int (1 on success) and put error text in a ref string. The Excel helpers share one DataSet:
 * InitializeExcelClone turns the sheet's first row into column captions and creates the
 * EXCEL_TASK_COLUMNS and EXCEL_DOC_COLUMNS tables. InitializeFieldMapping then fills those two
 * tables, so it must run after InitializeExcelClone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Shared;
using WMsg;
using GateWay = Nucleus_GateWay;
using Utilities;
using AppLink;

namespace WorkBreakdown
{
    /// <summary>
    /// All public methods required for other functionalities(calling from main) whose
    /// starting and ending point resides in this module(WorkBreakDown) will be added to this class
    /// </summary>
    public partial class WBSTools
    {
        #region--------------Global Variable Declarations

        /// <summary>
        /// Only the constructors assign this field, and every query and every form created here is
        /// handed this same reference.
        /// </summary>
        private Shared.Tools oTools;//Stores the reference of Tools object

        private int iFolderID = -1;//Setting the Folder id to -1 ; if the value is not set relative methods will throw an error,-1 in this will be useful at that time

        //Gets and sets the value of FolderId
        public int FolderID
        {
            set
            {
                iFolderID = value;
            }
            get
            {
                return iFolderID;
            }

        }

        //Stores WBS id;  If WBS name passed the Template refered WBS id
        private int iWBSId = -1;

        public int WBSID
        {
            get
            {
                return iWBSId;
            }
            set
            {
                iWBSId = value;
            }
        }
        /// <summary>
        /// Display_WBS copies this flag and bFromProjTask onto the frmWBSMain it creates, so set
        /// them before calling that method.
        /// </summary>
        public bool bHasProjectType = false;
        public bool bFromProjTask = false;

        DataSet oDsGroup = null;

        private bool bBypassOnStartWorkFlow = false;

        /// <summary>
        /// This property is write-only: callers can set bIsStartWF but cannot read it back.
        /// </summary>
        public bool StartWorkflow
        {
            set
            {
                bIsStartWF = value;
            }
        }

        #endregion----------------

        #region -----------Constructors------------------------------------------------------------------

        /// <summary>
        /// This function creates the seed objects
        /// </summary>
        /// <param name="roTools"></param>
        public WBSTools(ref Tools roTools)
        {
            // Assigning the ref parameter copies the caller's current reference, so if the caller
            // later reassigns its own variable this instance keeps the old object.
            oTools = roTools;
        }

        public WBSTools(ref Tools roTools, bool bAssignRequired)
        {
            oTools = roTools;
            // This overload lets the caller override bAssign, which otherwise keeps its field
            // default of true.
            bAssign = bAssignRequired;
        }

        #endregion  --------------------------------------------------------------------------------

        #region ----------- Public Interface ---------------------------------------------------------------

        /// <summary>
        /// This is to get WBS ID and WBS Details for the specified order no.
        /// </summary>
        /// <param name="viOrderID"></param>
        /// <param name="roDsWBSDet"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Get_WBS_ID(int viOrderID, ref DataSet roDsWBSDet, ref string rsErr)
        {
            // iRet starts at -1, so an exception thrown before GetData returns a value makes the
            // method return -1.
            int iRet = -1;

            string[] saSql = new string[1];
            try
            {
                // The join takes WBS_REF_NO and WBS_NAME from the order's number and description
                // rather than from WBS_HEADER. The order id is concatenated into the SQL as an
                // integer.
                saSql[0] = "*, SELECT WH.WBS_ID,OM.ORDER_NO AS WBS_REF_NO,OM.ORDER_DESCRIPTION WBS_NAME,WH.WBS_REVNO FROM WBS_HEADER wh\r\n" +
                                "                                INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID                           \r\n" +
                                             "                                WHERE OM.ORDER_ID = " + viOrderID;

                // A status other than 1 is passed back unchanged, with rsErr left as GetData set
                // it.
                iRet = oTools.GetData(oTools.Native, saSql, ref roDsWBSDet, ref rsErr);
                if (iRet != 1) return iRet;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return iRet;
            }

            // Success returns 1 even if no WBS exists for the order, so callers must check the row
            // count of roDsWBSDet.
            return 1;
        }


        /// <summary>
        /// This is to check if there are tasks for the order no passed
        /// </summary>
        /// <param name="viOrderID"></param>
        /// <param name="bHasTask"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Has_Task(int viOrderID, ref bool bHasTask, ref string rsErr)
        {
            int iRet = -1;
            // The flag is cleared first so that every failure path leaves it false.
            bHasTask = false;

            string[] saSql = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // The query returns one row per WBS_DETAILS task under any WBS header of the
                // order, so a single row is enough to prove tasks exist.
                saSql[0] = "*, SELECT TASK_ID FROM WBS_HEADER " +
                           " INNER JOIN WBS_DETAILS ON WBS_HEADER.WBS_ID=WBS_DETAILS.WBS_ID " +
                           " WHERE ORDER_ID = " + viOrderID;

                iRet = oTools.GetData(oTools.Native, saSql, ref oDs, ref rsErr);
                if (iRet != 1) return iRet;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return iRet;
            }

            //Has Task
            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                bHasTask = true;

            // The return value is 1 whether or not tasks were found. bHasTask is true only when
            // the first table has at least one row.
            return 1;
        }


        //For Expand Panel.
        public int CollectCustomiseTabInfo(int iWBS_ID, ref DataSet oDsTabInfo, ref string rsErr, int iCallFromWBSTask)
        {
            int iRet = -1;
            String[] saSql = null;
            try
            {
                saSql = new String[1];
                // The caller's DataSet is replaced with a new one, so tables from an earlier call
                // are not merged into the result.
                oDsTabInfo = null;
                oDsTabInfo = new DataSet();

                // Rows are filtered by the current login (passed through CompileSQL and written as
                // an N'' Unicode literal), by WBS id and by the TASK_DETAILS flag, and are ordered
                // by SL_NO so the tabs return in their stored order.
                saSql[0] = "*,SELECT SL_NO,SEL_TAB_NAME AS NAME,LOGIN_NAME FROM WBS_CUSTOMISE_TABS " +
                                "WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                "AND WBS_ID =" + iWBS_ID + " AND TASK_DETAILS=" + iCallFromWBSTask + " ORDER BY SL_NO";
                iRet = oTools.GetData(oTools.Native, saSql, ref oDsTabInfo, ref rsErr);
                // Unlike the other lookups, this method turns any non-1 status into -1. It leaves
                // rsErr as GetData set it.
                if (iRet != 1)
                    return -1;

                return 1;
            }
            catch (Exception exp)
            {
                // Logging has its own try so that a failure while logging cannot escape. On this
                // path rsErr is not set.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message,
                                           "", "WBSTools", "WorkBreakDown");
                }
                catch (Exception)
                {

                }
                return -1;
            }
            finally
            {
                saSql = null;

            }
        }


        /// <summary>
        /// This is get the Max date and min date of the schedules
        /// </summary>
        /// <param name="viOrderID"></param>
        /// <param name="rsMaxDate"></param>
        /// <param name="rsMinDate"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Get_Max_Min_ScheduledDate(int viOrderID, ref string rsMaxDate, ref string rsMinDate,
                                                ref string rsErr)
        {
            int iRet = -1;

            // Both queries go in one GetData call. The code reads Tables[0] as the finish-date
            // result and Tables[1] as the start-date result.
            string[] saSql = new string[2];
            DataSet oDs = new DataSet();
            try
            {
                saSql[0] = "*, SELECT MAX(WBS_DETAILS.FORECAST_FINISH_DATE) AS FORECAST_FINISH_DATE " +
                           " FROM WBS_HEADER INNER JOIN WBS_DETAILS ON " +
                           " WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID " +
                           " WHERE ORDER_ID = " + viOrderID;

                saSql[1] = "*, SELECT MIN(WBS_DETAILS.FORECAST_START_DATE) AS FORECAST_START_DATE " +
                            " FROM WBS_HEADER INNER JOIN WBS_DETAILS ON " +
                            " WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID " +
                            " WHERE ORDER_ID = " + viOrderID;

                iRet = oTools.GetData(oTools.Native, saSql, ref oDs, ref rsErr);
                if (iRet != 1) return iRet;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return iRet;
            }

            // An aggregate without GROUP BY returns one row even when nothing matches, with a NULL
            // value, so in practice the else branch runs. This branch leaves both outputs
            // untouched.
            if (oDs.Tables[0].Rows.Count == 0 && oDs.Tables[1].Rows.Count == 0)
                iRet = 1;
            else
            {
                // A NULL aggregate converts to an empty string. For an order with no detail rows,
                // both rsMaxDate and rsMinDate therefore come back as "" and the method still
                // returns 1.
                if (oDs.Tables[0].Rows[0]["FORECAST_FINISH_DATE"].ToString() == "")
                    rsMaxDate = "";
                else
                    rsMaxDate = oDs.Tables[0].Rows[0]["FORECAST_FINISH_DATE"].ToString();

                if (oDs.Tables[1].Rows[0]["FORECAST_START_DATE"].ToString() == "")
                    rsMinDate = "";
                else
                    rsMinDate = oDs.Tables[1].Rows[0]["FORECAST_START_DATE"].ToString();

                iRet = 1;
            }

            return iRet;
        }


        /// <summary>
        /// This is to caller the method to create a new WBS
        /// </summary>
        /// <param name="riWBS_ID"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Create_WBS(ref int riWBS_ID, ref string rsErr)
        {
            try
            {
                //Display window from ""RECEIVE_BREAKDOWN"" gateway function as Create New WBS
                frmWBSDetails oFrmWBSDetails = new frmWBSDetails(ref oTools);
                // ShowDialog is modal, so the code below runs only after the user closes the WBS
                // details window.
                oFrmWBSDetails.ShowDialog();

                // Only a positive id is copied out, so if the user cancels, riWBS_ID keeps the
                // value the caller passed in.
                if (oFrmWBSDetails.WBSID > 0)
                    riWBS_ID = oFrmWBSDetails.WBSID;

                oFrmWBSDetails.Dispose();

                // The method returns 1 whether or not a WBS was created. Compare riWBS_ID with its
                // value before the call to tell the two apart.
                return 1;
            }
            catch (Exception excp)
            {
                rsErr = excp.Message;
                return -1;
            }
        }


        /// <summary>
        /// checks before delete structure.
        /// </summary>
        /// <param name="viStructureId">structure id</param>
        /// <returns> 1 if can delete.  otherwise 0 </returns>
        /// 
        public int Can_DeleteStructure(int viStructureId)
        {

            int iRet = -1;
            string sErr = "";
            string[] sSL = new string[1];
            DataSet dsStructure = new DataSet();


            try
            {
                // This counts the WBS_DETAILS rows whose SYSTEM_ID refers to the structure. Any
                // such reference blocks deletion.
                sSL[0] = "*, SELECT count(*) " +
                         " FROM WBS_DETAILS " +
                         " WHERE SYSTEM_ID = " + viStructureId;


                iRet = oTools.GetData(oTools.Native, sSL, ref dsStructure, ref sErr);
            }
            catch
            {
                // An exception during the query is reported as 0, meaning the structure cannot be
                // deleted.
                return 0;
            }

            // The answer depends only on the count, and the status from GetData is overwritten. A
            // count of 0 gives 1 (can delete); a count of 3 gives 0.
            if (Convert.ToInt32(dsStructure.Tables[0].Rows[0][0]) == 0)
            {
                iRet = 1;
            }
            else
            {
                iRet = 0;
            }

            return iRet;

        }

        /// <summary>
        /// This is to show the WBS window for the specified wbs id
        /// </summary>
        /// <param name="viWBS_ID"></param>
        /// <param name="oParent"></param>
        /// <returns></returns>
        public int Display_WBS(int viWBS_ID, Form oParent, string sProjectName, ref string rsErr)
        {
            //Show the winCreate_WBS
            int iRet = -1;

            // UIOperations.Load sets this flag through ref. Nothing else in this method reads it.
            bool b_IsFrmLoaded = false;

            try
            {
                frmWBSMain oFrmWBS = new frmWBSMain(ref oTools);
                oFrmWBS.bHasProjectType = bHasProjectType;
                oFrmWBS.bFromProjTask = bFromProjTask;
                // Both display flags are set to 1 on every call, in addition to the two project
                // flags copied from this instance.
                oFrmWBS.iDisplayWBSForOrder = 1;
                oFrmWBS.iOpenWBSFrmProject = 1;

                oFrmWBS.StartPosition = FormStartPosition.CenterScreen;
                oFrmWBS.iWBS_ID = viWBS_ID;
                // The title becomes, for example, "WBS-Alpha" for the project name "Alpha". The
                // same text is the first argument to UIOperations.Load.
                oFrmWBS.Text = "WBS-" + sProjectName;


                UIOperations.Load(oFrmWBS.Text, (Form)oFrmWBS, ref b_IsFrmLoaded);

                // The form becomes an MDI child of oParent and is shown without blocking, so the
                // method returns while the window stays open.
                oFrmWBS.MdiParent = oParent;

                oFrmWBS.BringToFront();
                oFrmWBS.Show();
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return iRet;
            }
            finally
            {
                // The finally block forces a garbage collection on both the success path and the
                // error path.
                GC.Collect();
            }

            iRet = 1;

            return iRet;
        }


        /// <summary>
        /// This method appends caption and field names to the existing values of the two ref
        /// strings rather than resetting them. It adds matching CAPTION and FIELD_NAME rows to
        /// oDs.Tables[0], which must already have those columns. It returns nothing, so callers
        /// detect failure by a non-empty sErr.
        /// </summary>
        public void CreateStageFieldNamesinTable(int iOrderId, ref DataSet oDs, ref string sTaskCaption, ref string sTaskField, ref string sErr)
        {

            string[] saSql = new string[1];
            sErr = "";
            int iLoop = 0;
            DataSet oDsTempo = null, oDsTotStage = null;
            DataRow oDR;
            DataRow[] oWFPlanRows;
            try
            {


                saSql[0] = "*, SELECT * FROM ORDER_WFPLAN_TEMPLATE WHERE PROJECT_ID=" + iOrderId + " ORDER BY SL_NO ";
                // Unlike the lookups above, this query passes oTools.ApplicationName as the first
                // argument to GetData instead of oTools.Native.
                int iRet = oTools.GetData(oTools.ApplicationName, saSql, ref oDsTempo, ref sErr);
                if (iRet == 1)
                {
                    if (oDsTempo != null && oDsTempo.Tables[0].Rows.Count > 0)
                    {
                        // The copy serves as a worklist: rows are removed from it once used, so a
                        // stage name that appears more than once is expanded only when it is first
                        // met.
                        oDsTotStage = oDsTempo.Copy();
                        foreach (DataRow dr in oDsTempo.Tables[0].Rows)
                        {
                            iLoop = 0;
                            // Single quotes are doubled so that the stage name forms a valid
                            // DataTable filter literal. Matching compares trimmed names.
                            oWFPlanRows = oDsTotStage.Tables[0].Select("TRIM(STAGE_NAME)='" + dr["STAGE_NAME"].ToString().Trim().Replace("'", "''") + "'");
                            foreach (DataRow curDr in oWFPlanRows)
                            {
                                // Each match produces a Forecasted entry and then an Actual entry,
                                // and the suffix _iLoop tells repeated names apart. Stage "Design"
                                // listed twice gives the fields "Design(Forecasted)_0,
                                // Design(Actual)_0,Design(Forecasted)_1, Design(Actual)_1,".
                                sTaskCaption += curDr["STAGE_NAME"] + "(Forecasted),";
                                sTaskField += curDr["STAGE_NAME"] + "(Forecasted)_" + iLoop + ", ";
                                oDR = oDs.Tables[0].NewRow();
                                oDR["CAPTION"] = curDr["STAGE_NAME"] + "(Forecasted)";
                                oDR["FIELD_NAME"] = curDr["STAGE_NAME"] + "(Forecasted)_" + iLoop;
                                oDs.Tables[0].Rows.Add(oDR);

                                sTaskCaption += curDr["STAGE_NAME"] + "(Actual),";
                                sTaskField += curDr["STAGE_NAME"] + "(Actual)_" + iLoop + ",";
                                oDR = oDs.Tables[0].NewRow();
                                oDR["CAPTION"] = curDr["STAGE_NAME"] + "(Actual)";
                                oDR["FIELD_NAME"] = curDr["STAGE_NAME"] + "(Actual)_" + iLoop;
                                oDs.Tables[0].Rows.Add(oDR);

                                // The rows returned by Select belong to oDsTotStage, so removing
                                // them here means a later outer row with the same name finds
                                // nothing and adds no entries.
                                oDsTotStage.Tables[0].Rows.Remove(curDr);
                                oDsTotStage.Tables[0].AcceptChanges();
                                iLoop += 1;

                            }
                            // Once the worklist is empty, the rest of the outer rows can only be
                            // repeats, so the loop stops.
                            if (!(oDsTotStage.Tables[0].Rows.Count > 0))
                            {
                                break;
                            }

                        }
                    }
                }
                else
                {
                    // The thrown exception is caught just below, so its message ends up in sErr.
                    throw new Exception("Failed to collect Project stage details. Reason:" + sErr);
                }

            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
        }

        /// <summary>
        /// This method will create both the stage fields and caption which project is having
        /// as a suffix and "(Planned)","(Forecasted)" names
        /// </summary>
        /// <param name="iOrderId"></param>
        /// <param name="sTaskCaption"></param>
        /// <param name="sTaskField"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int CreateStageFieldNames(int iOrderId, ref string sTaskCaption, ref string sTaskField, ref string sErr)
        {

            string[] saSql = new string[1];
            sErr = "";
            DataSet oDsTempo = null, oDsTotStage = null;
            DataRow[] oWFPlanRows;
            int iRet = -1;
            int iLoop = 0;
            try
            {
                saSql[0] = "*, SELECT * FROM ORDER_WFPLAN_TEMPLATE WHERE PROJECT_ID=" + iOrderId + " ORDER BY SL_NO ";
                iRet = oTools.GetData(oTools.ApplicationName, saSql, ref oDsTempo, ref sErr);
                if (iRet == 1)
                {
                    if (oDsTempo != null && oDsTempo.Tables[0].Rows.Count > 0)
                    {
                        // The output strings are reset only when stage rows exist. With no rows
                        // the method returns 1 and leaves them as the caller passed them.
                        sTaskField = "";
                        sTaskCaption = "";
                        oDsTotStage = oDsTempo.Copy();
                        foreach (DataRow dr in oDsTempo.Tables[0].Rows)
                        {
                            iLoop = 0;
                            // This overload groups stages by DESCRIPTION instead of STAGE_NAME and
                            // uses the same worklist removal as the method above.
                            oWFPlanRows = oDsTotStage.Tables[0].Select("TRIM(DESCRIPTION)='" + dr["DESCRIPTION"].ToString().Trim().Replace("'", "''") + "'");
                            foreach (DataRow curDr in oWFPlanRows)
                            {
                                // Caption and field get identical text with no index suffix. Stage
                                // "Build" adds "Build(Planned),Build(Forecasted)," to both
                                // strings.
                                sTaskCaption += curDr["DESCRIPTION"] + "(Planned),";
                                sTaskField += curDr["DESCRIPTION"] + "(Planned),";
                                sTaskCaption += curDr["DESCRIPTION"] + "(Forecasted),";
                                sTaskField += curDr["DESCRIPTION"] + "(Forecasted),";

                                oDsTotStage.Tables[0].Rows.Remove(curDr);
                                oDsTotStage.Tables[0].AcceptChanges();
                                iLoop += 1;
                            }
                            if (!(oDsTotStage.Tables[0].Rows.Count > 0))
                            {
                                break;
                            }
                        }
                    }
                    return 1;
                }
                else
                {
                    // The catch returns iRet, which is the non-1 status from GetData. sErr keeps
                    // GetData's error, and this exception message is dropped.
                    throw new Exception("Failed to collect Project stage details. Reason:" + sErr);
                }
            }
            catch (Exception)
            {
                return iRet;
            }
        }

        /// <summary>
        /// The caller must size both arrays to at least twice the number of rows. For example, 3
        /// stage rows fill indices 0 to 5. If the arrays are too short, the index error is caught
        /// and the method returns -1 with the message in sErr.
        /// </summary>
        public int CreateStageFieldNames(DataTable oDtProStages, ref string[] sTaskCaption, ref string[] sTaskField, ref string sErr)
        {

            string[] saSql = new string[1];
            sErr = "";
            string sStage;
            DataTable oDsTotStage = null;
            DataRow[] oWFPlanRows;
            int iRet = -1;
            int iLoop = 0, iCount=0;
            try
            {
                if (oDtProStages != null && oDtProStages.Rows.Count > 0)
                {
                    oDsTotStage = oDtProStages.Copy();
                    foreach (DataRow dr in oDtProStages.Rows)
                    {
                        iLoop = 0;
                        // The trimmed description passes through CompileSQL before it is placed in
                        // the Select filter literal.
                        sStage = oTools.CompileSQL(dr["DESCRIPTION"].ToString().Trim());
                        oWFPlanRows = oDsTotStage.Select("TRIM(DESCRIPTION)='" + sStage + "'");
                        foreach (DataRow curDr in oWFPlanRows)
                        {
                            // Within each match, the Planned entry takes the current index and the
                            // Forecasted entry takes the next one. iCount keeps counting across
                            // all rows.
                            sTaskCaption[iCount] = curDr["DESCRIPTION"] + "(Planned)";
                            sTaskField[iCount] = curDr["DESCRIPTION"] + "(Planned)";
                            iCount++;
                            sTaskCaption[iCount] = curDr["DESCRIPTION"] + "(Forecasted)";
                            sTaskField[iCount] = curDr["DESCRIPTION"] + "(Forecasted)";

                            oDsTotStage.Rows.Remove(curDr);
                            oDsTotStage.AcceptChanges();
                            iLoop += 1;
                            iCount++;
                        }
                        if (!(oDsTotStage.Rows.Count > 0))
                        {
                            break;
                        }
                    }
                }
                // A null or empty table also returns 1 and leaves the arrays untouched.
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Display open files dialog or get the template file, and pass the selected file name
        /// to caller function
        /// </summary>
        /// <param name="sFieName"></param>
        /// <param name="iIsTemplate"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int GetFileDetails(ref string sFieName, int iIsTemplate, ref string sErr)
        {
            //Select the excel file to be imported
            string sFile = string.Empty;
            try
            {

                // iIsTemplate 1 copies the template, 0 shows a file picker, and any other value
                // does neither and returns 0.
                if (iIsTemplate == 1)
                {
                    sFile = GetTemplate(ref sErr);
                    // This counts as failure only when there is no file name and an error is set.
                    // An empty name with no error goes on to return 0.
                    if (sFile.Trim().Equals(string.Empty) && sErr != string.Empty)
                        return -1;

                }
                else if (iIsTemplate == 0)
                {
                    OpenFileDialog opdlg = new OpenFileDialog();
                    opdlg.Filter = "Excel Files(*.xlsx*)|*.xls*";
                    // If the user cancels the dialog, sFile stays empty and the method returns 0.
                    if (!(opdlg.ShowDialog() == DialogResult.Cancel))
                    {
                        oTools.Msg("Loading Data...");
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                        if (!opdlg.FileName.Trim().Equals(string.Empty))
                        {
                            // If the chosen file cannot be written, the method throws with a
                            // message telling the user to close it. The catch turns this into -1.
                            if (!oTools.CanWrite(opdlg.FileName.Trim(), ref sErr))
                                throw new Exception("Bulk Import operation aborted!\nThe selected file is opened outside wrench or READ-ONLY. Close the file and try again.");
                        }
                        sFile = opdlg.FileName;
                    }
                }
                // The return codes are 1 when a file was chosen, 0 when none was chosen, and -1 on
                // error. sFieName is changed only when the result is 1.
                if (sFile == string.Empty)
                    return 0;

                sFieName = sFile;
                return 1;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                return -1;
            }
        }


        /// <summary>
        /// make a copy from the template file which is fresh from gateway to local file and return local file
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private string GetTemplate(ref string sErr)
        {
            bool bSuc;
            int iRet = -1, iFId = -1;
            // sErr is cleared first, so GetFileDetails sees a non-empty error only when a failure
            // below sets one.
            sErr = string.Empty;
            string sLocaFileName = string.Empty;
            string sFName;
            DataSet oDsDocument = null;

            try
            {
                Search.CommomSearch oCSSearch = new Search.CommomSearch(ref oTools);

                // A status of -1 from the search returns an empty name. Other statuses go on to
                // read the result.
                iRet = oCSSearch.Get_NonMappedTemplates(ref oDsDocument, ref sErr);
                if (iRet == -1)
                    return string.Empty;

                // Only the first row of the result is used, and its FILE_ID must parse as an int,
                // otherwise an empty name is returned.
                bSuc = int.TryParse(oDsDocument.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFId);
                if (!bSuc)
                    return string.Empty;
                sFName = oDsDocument.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                // The local copy goes in the user's temp folder under the stored original file
                // name, for example the temp path combined with "Plan.xlsx".
                sLocaFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), sFName);

                Utilities.DocumentTools oUTDoc = new Utilities.DocumentTools(ref oTools);
                // sLocaFileName is passed by ref, and whatever it holds after the copy is what
                // this method returns.
                iRet = oUTDoc.Copy_File(iFId, ref sLocaFileName, ref sErr);
                if (iRet == -1)
                {
                    // On a failed copy the error is replaced with message M_5539 and the name is
                    // empty, which GetFileDetails treats as failure because both of its conditions
                    // hold.
                    sErr = MsgManager.GetMessage("M_5539"); ;
                    return string.Empty;
                }
            }
            catch
            {
            }
            // Any exception in the try is swallowed, and the method returns whatever sLocaFileName
            // held at that point. This is empty if the failure came before the temp path was
            // built.
            return sLocaFileName;


        }


        /// <summary>
        /// Initialize the SQL table with the fileds from the Excel file
        /// </summary>
        /// <param name="oDsExcelClone"></param>
        /// <param name="sExcelColums"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public bool InitializeExcelClone(ref DataSet oDsExcelClone, ref string[] sExcelColums, ref string sErr)
        {
            try
            {
                int j = 0;
                // The sheet's first row holds the headers. Each non-blank header cell becomes its
                // column's Caption, and columns with a blank header are removed.
                for (j = 0; j < oDsExcelClone.Tables["EXCEL_SHEET"].Columns.Count; j++)
                {
                    if (oDsExcelClone.Tables["EXCEL_SHEET"].Rows[0][j].ToString().Trim() != "")
                    {
                        oDsExcelClone.Tables["EXCEL_SHEET"].Columns[j].Caption = oDsExcelClone.Tables["EXCEL_SHEET"].Rows[0][j].ToString().Trim();
                    }
                    else
                    {
                        oDsExcelClone.Tables["EXCEL_SHEET"].Columns.Remove(oDsExcelClone.Tables["EXCEL_SHEET"].Columns[j]);
                        // After a removal the next column moves down into index j, so j is stepped
                        // back to check it. With headers "Name", "", "Start", column 1 is removed
                        // and "Start" is then checked at index 1.
                        j--;
                    }
                }
                oDsExcelClone.Tables["EXCEL_SHEET"].AcceptChanges();
                // The header row is removed after the captions are taken, so only data rows
                // remain. If the sheet had no rows, Rows[0] throws and the method returns false
                // with message M_5916.
                oDsExcelClone.Tables["EXCEL_SHEET"].Rows.RemoveAt(0);
                j = 0;
                // The array is sized to the columns that remain and holds their captions in
                // ordinal order.
                sExcelColums = new string[oDsExcelClone.Tables["EXCEL_SHEET"].Columns.Count];
                foreach (DataColumn dc in oDsExcelClone.Tables["EXCEL_SHEET"].Columns)
                {
                    sExcelColums[j++] = dc.Caption.ToString().Trim();
                }

                // The task mapping table is created on first use with SL_NO as primary key. On
                // later calls it is emptied, so its schema is reused.
                DataTable o_Dt = oDsExcelClone.Tables["EXCEL_TASK_COLUMNS"];
                if (o_Dt == null)
                {
                    o_Dt = oDsExcelClone.Tables.Add();
                    o_Dt.TableName = "EXCEL_TASK_COLUMNS";
                    o_Dt.Columns.Add(new DataColumn("SL_NO", typeof(System.Int32)));
                    o_Dt.Columns.Add(new DataColumn("EXCEL_COLUMN_NAME", typeof(System.String)));
                    o_Dt.Columns.Add(new DataColumn("EXCEL_COLUMN_CAPTION", typeof(System.String)));

                    o_Dt.PrimaryKey = new DataColumn[] { o_Dt.Columns["SL_NO"] };
                }
                else
                    o_Dt.Rows.Clear();

                // The document mapping table is created or emptied the same way as the task table.
                DataTable o_DtDoc = oDsExcelClone.Tables["EXCEL_DOC_COLUMNS"];
                if (o_DtDoc == null)
                {
                    o_DtDoc = oDsExcelClone.Tables.Add();
                    o_DtDoc.TableName = "EXCEL_DOC_COLUMNS";
                    o_DtDoc.Columns.Add(new DataColumn("SL_NO", typeof(System.Int32)));
                    o_DtDoc.Columns.Add(new DataColumn("EXCEL_COLUMN_NAME", typeof(System.String)));
                    o_DtDoc.Columns.Add(new DataColumn("EXCEL_COLUMN_CAPTION", typeof(System.String)));

                    o_DtDoc.PrimaryKey = new DataColumn[] { o_DtDoc.Columns["SL_NO"] };
                }
                else
                    o_DtDoc.Rows.Clear();
            }
            catch (Exception ex)
            {
                sErr = MsgManager.GetMessage("M_5916") + ex.Message;
                return false;
            }
            return true;

        }

        /// <summary>
        /// Initialize the Tables with the fileds marked in the Excel File
        /// </summary>
        /// <param name="oDsExcelClone"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int InitializeFieldMapping(ref DataSet oDsExcelClone, int iStartIndex, ref int iLastIndex, ref string sErr)
        {
            try
            {
                DataRow o_DR;
                // Both tables come from InitializeExcelClone. If they are missing, the Clear calls
                // throw and the method returns -1 with message M_6220.
                DataTable o_Dt = oDsExcelClone.Tables["EXCEL_TASK_COLUMNS"];
                DataTable o_DtDoc = oDsExcelClone.Tables["EXCEL_DOC_COLUMNS"];

                // Both tables are cleared on every call, so a new start index replaces the
                // previous split rather than adding to it.
                o_Dt.Rows.Clear();
                o_DtDoc.Rows.Clear();
                // A negative start index leaves both tables empty and returns 1 without setting
                // iLastIndex.
                if (iStartIndex < 0)
                    return 1;
                foreach (DataColumn dc in oDsExcelClone.Tables["EXCEL_SHEET"].Columns)
                {
                    // Columns before iStartIndex become task columns, and those at or after it
                    // become document columns. SL_NO is the 1-based ordinal of the column.
                    if (dc.Ordinal >= iStartIndex)
                        break;
                    o_DR = o_Dt.NewRow();
                    o_DR["SL_NO"] = dc.Ordinal + 1;
                    o_DR["EXCEL_COLUMN_NAME"] = dc.ColumnName;
                    o_DR["EXCEL_COLUMN_CAPTION"] = dc.Caption;
                    o_Dt.Rows.Add(o_DR);
                }
                foreach (DataColumn dc in oDsExcelClone.Tables["EXCEL_SHEET"].Columns)
                {
                    if (dc.Ordinal < iStartIndex)
                        continue;
                    o_DR = o_DtDoc.NewRow();
                    o_DR["SL_NO"] = dc.Ordinal + 1;
                    o_DR["EXCEL_COLUMN_NAME"] = dc.ColumnName;
                    o_DR["EXCEL_COLUMN_CAPTION"] = dc.Caption;
                    o_DtDoc.Rows.Add(o_DR);
                }
                // For a 5-column sheet and a start index of 3, task rows get SL_NO 1 to 3,
                // document rows get 4 and 5, and iLastIndex becomes 5.
                iLastIndex = oDsExcelClone.Tables["EXCEL_SHEET"].Columns.Count;
                // AcceptChanges on the whole DataSet commits the new mapping rows, so they no
                // longer read as Added.
                oDsExcelClone.AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                sErr = MsgManager.GetMessage("M_6220") + ex.Message;
                return -1;
            }
            finally
            {
            }

        }

        #endregion ------------------------------------------------------------------------------------------



        #region ----------- Public Variables---------------------------------------------------------------

        /// <summary>
        /// This public DataSet is created with the instance, so it is not null unless a caller
        /// replaces it.
        /// </summary>
        public DataSet oDsTaskResDetails = new System.Data.DataSet();
        /// <summary>
        /// Only the two-argument constructor changes this from its default of true.
        /// </summary>
        bool bAssign = true;
        /// <summary>
        /// Both status fields start at -1 and are public, so other code can read or set them.
        /// </summary>
        public int iStatus = -1;
        public int iPlanStatus = -1;
        public DataSet oDsCopiedRules = new DataSet();

        /// <summary>
        /// This field is private and has no accessor here, and it stays -1 unless some method
        /// assigns it.
        /// </summary>
        private int ScheduleAndStartCombined_CachedOperation = -1;
        //0- Only Scheduling is done ie setting the Actual start date and planing
        //1- planning is done and saved and then scheduling is done
        //2- nothing is done before Scheduling or work flow starting
        //used in any point of this class for consideration
        //and  can be accessed(not set) outside


        bool bIsStartWF = false;
        #endregion ----------------

        public int iParent_ID = -1;
        public string sCompleteMsg = string.Empty;
        /// <summary>
        /// The gateway object is null until some method assigns it.
        /// </summary>
        GateWay.cWorkBreakdownStructure oNucleus_Task = null;
        public int iBulkAttach = 0;
        /// <summary>
        /// This public field is separate from iWBSId behind the WBSID property, and the two are not
        /// kept in sync by this code.
        /// </summary>
        public int iWbsId = 0;
        public bool bCalledFromCr = false;
    }
}
