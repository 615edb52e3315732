/*
 * Holds the work breakdown helpers that the forms call. They run counting and lookup queries
 * through the shared Tools object's GetData, show modal dialogs and copy their datasets back to
 * the caller, set up editors for DevExpress tree list columns, walk task hierarchies, and assign a
 * document genealogy, workflow team and resources to a task through the Nucleus gateway. Most
 * methods return 1 for success or yes, 0 for no and -1 for failure, with the reason in a ref
 * string or a message box. The instance keeps the Tools object and the constructor's link status,
 * which AddRelatedItemsToTask reads. The update, percentage and import flags only mean something
 * after AddRelatedItemsToTask or Get_Export2WBSMaster has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Globalization;
using Shared;
using Shared.Enumerators;
using WSecurity;
using WMsg;
using Workflow;
using cWorkFlow = Workflow.cWorkFlow;
using Nucleus_GateWay;
using CustomProperties;
using Search;
using Utilities;
using WorkBreakdown.Enumerators;
using DatabaseType = Shared.Enumerators.ControlData.DatabaseType;
using SelectedItem = Shared.Enumerators.WorkBreakdown.SelectedItem;
using AddFileType = Shared.Enumerators.AddFileType;

namespace WorkBreakdown
{
    /// <summary>
    /// Common functions to Work Breakdown structure.
    /// </summary>
    public partial class WBSFunctions
    {
        #region private variables

        /// <summary>
        /// Shared Tools instance from the constructor. Every query, message lookup, login name,
        /// date and log call in this class goes through it, so both constructors set it before any
        /// other member is used.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Link status from the second constructor; it is 0 when the first constructor is used.
        /// Only AddRelatedItemsToTask reads it. A value of 4 turns on disabling of the linked
        /// document when the caller passed false, and any other value leaves the caller's choice as
        /// it was.
        /// </summary>
        private int iLinkStatus;
        /// <summary>
        /// Part genealogy key handed to the related-object form. It stays -1 until a caller sets
        /// iPart_Geno_key, and this class never changes it on its own.
        /// </summary>
        private int iPartGenoKey = -1;
        /// <summary>
        /// Backing value of UpdateMethod. AddRelatedItemsToTask overwrites it with 1 or 0 each time
        /// its dialog closes, so it only ever describes the most recent dialog.
        /// </summary>
        private int iUpdatetask;
        /// <summary>
        /// Backing value of EnablePercentage. AddRelatedItemsToTask sets it in the same branch as
        /// the update flag, so the two always hold the same value after that call.
        /// </summary>
        private int iEnablePrecent;
        /// <summary>
        /// Backing value of WBSMasterImpoertSuccessValue. It starts at 0. Inside this class only
        /// Get_Export2WBSMaster writes it, and only the value 1.
        /// </summary>
        private int iImpoertSuccessValue;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for WBSFunctions.
        /// </summary>
        /// <param name="roTools">Tools object.</param>
        public WBSFunctions(ref Shared.Tools roTools)
        {
            // Only the Tools reference is kept. iLinkStatus stays at its default of 0, so
            // AddRelatedItemsToTask never forces the linked document to be disabled for instances
            // built this way.
            this.oTools = roTools;
        }

        /// <summary>
        /// Constructor for WBSFunctions.
        /// </summary>
        /// <param name="roTools">Instance of Tools.</param>
        /// <param name="iStatus">
        ///     If this is to create a AddNew link then pass 0. When the modifiy flag needs to 
        ///     be disbled then pass 1.
        ///     This is currently used to create a Mod or Addnew Document.
        ///     For the condition when this is called to create a Add new link pass 4.
        /// </param>
        public WBSFunctions(ref Shared.Tools roTools, ref int iStatus)
        {
            // Takes the same Tools reference as the other constructor. The status is copied once
            // into the field, so later changes to the caller's variable are not seen here, even
            // though it is passed by ref.
            this.oTools = roTools;
            this.iLinkStatus = iStatus;
        }

        #endregion

        /// <summary>
        /// Genealogy key of the part passed on to the related object form.
        /// </summary>
        public int iPart_Geno_key
        {
            get
            {
                // AddRelatedItemsToTask copies this into the related-object form's iPart_geno_key
                // just before showing the form, so set it before that call for the form to receive
                // it.
                return iPartGenoKey;
            }
            set
            {
                iPartGenoKey = value;
            }
        }

        /// <summary>
        /// Process to update the work percentage of the task while adding related items
        /// 1 - Update the percentage
        /// 0 - Do not update
        /// </summary>
        public int UpdateMethod
        {
            get
            {
                // Callers read this after AddRelatedItemsToTask. It is 1 when the related-object
                // form reported status update method 1, and 0 in every other case, including a
                // cancelled dialog.
                return iUpdatetask;
            }
            set
            {
                iUpdatetask = value;
            }
        }

        /// <summary>
        /// To enable the percentage update
        /// 1 - enable update
        /// 0 - do not update
        /// </summary>
        public int EnablePercentage
        {
            get
            {
                // Always equal to UpdateMethod after AddRelatedItemsToTask, because both are
                // assigned together from the form's status update method.
                return iEnablePrecent;
            }
            set
            {
                iEnablePrecent = value;
            }
        }

        /// <summary>
        /// To Success/Fail of WBS Master Import.
        /// </summary>
        public int WBSMasterImpoertSuccessValue
        {
            get
            {
                // Becomes 1 once Get_Export2WBSMaster sees a successful export. A 0 means no
                // export from this instance has reported success.
                return iImpoertSuccessValue;
            }
            set
            {
                iImpoertSuccessValue = value;
            }
        }

        /// <summary>
        /// Get server date time for display and data entry.
        /// </summary>
        /// <param name="sCurrentDate">Server date as string.</param>
        /// <param name="sErr">Error description if any.</param>
        /// <returns>Returns 1 on success -1 otherwise.</returns>
        public int GetDate(ref string sCurrentDate, ref string sErr)
        {
            int iRetVal = 0;
            try
            {
                // sCurrentDate is filled by Tools. This wrapper only normalises the result code:
                // any code other than 1 is turned into an exception, so sErr ends up as the fixed
                // text below instead of Tools' own text, and the method returns -1.
                iRetVal = oTools.GetDate(ref sCurrentDate, ref sErr);
                if (iRetVal != 1)
                    throw new Exception("Failed to get server date.");
                return 1;
            }
            catch (Exception eX)
            {
                sErr = eX.Message;
                return -1;
            }
            finally
            {
                //NO-OP
            }
        }

        /// <summary>
        /// Function to modify date string based on current date format for display.
        /// </summary>
        /// <param name="DateToBeFormated"></param>
        /// <returns>Returns formated date time string.</returns>
        public string GetDate(DateTime DateToBeFormated)
        {
            // The pattern is fixed to year/month/day followed by 24-hour hours and minutes, with
            // seconds dropped. The en-US culture makes the '/' date separator placeholder come out
            // as a slash whatever the machine's culture is, so every client shows the same layout.
            return DateToBeFormated.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
        }

        /// <summary>
        /// To find the Id of the work breakdown using its code.
        /// </summary>
        /// <param name="riWBSID"></param>
        /// <param name="sWBSCode"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Find_WBSId(ref int riWBSID, string sWBSCode, ref string rsErr)
        {
            // Starts at -1, then holds GetData's code once the query has run. The catch below
            // returns this value as it stands.
            int iRetval = -1;
            string[] saTemp = new string[1];
            DataSet oDs = null;
            // Cleared before the query so the caller never keeps an id from an earlier call when
            // this one fails.
            riWBSID = 0;
            // The code is matched against ORDER_MASTER.ORDER_NO, and the WBS is reached through
            // the header's ORDER_ID, so sWBSCode must be an order number. CompileSQL prepares the
            // text for the N'' Unicode literal. Like every query string in this class, it begins
            // with "*,".
            saTemp[0] = "*,SELECT  WBS_ID FROM WBS_HEADER WH " + " INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID  WHERE " +
                        " OM.ORDER_NO = N'" + oTools.CompileSQL(sWBSCode) + "'";

            try
            {
                iRetval = oTools.GetData(oTools.Native, saTemp, ref oDs, ref rsErr);
                // A failed query, or no order with that number, returns -1. When several headers
                // match, the first row wins.
                if (iRetval != 1 || oDs.Tables[0].Rows.Count < 1)
                {
                    return -1;
                }
                if (iRetval == 1)
                {
                    // WBS_ID goes through ToString and Convert.ToInt32, so a null value throws a
                    // FormatException. The catch then returns GetData's code, which is 1 at this
                    // point, and riWBSID stays 0.
                    riWBSID = Convert.ToInt32(oDs.Tables[0].Rows[0]["WBS_ID"].ToString());
                }
            }
            catch
            {
                return iRetval;
            }
            return 1;
        }

        /// <summary>
        ///  Function to show workflow. In this funtion, Common search objects of 
        ///  workflow and searc are called.
        /// </summary>
        /// <param name="iTaskID">Task ID</param>
        /// <param name="sWorkflowObjectType">Task</param>
        public void ShowWorkflow(int iTaskID, string sWorkflowObjectType)
        {
            int iRetVal = -1;
            int ClosedStatus = 1;
            string vsErr = "";
            try
            {
                // The search object shares this class's Tools. sObj is set only for the task type
                // "TSK"; other object types keep the object's own default.
                CommonSearch objCommonSearch = new CommonSearch(ref oTools);

                if (sWorkflowObjectType == "TSK")
                    objCommonSearch.sObj = "Task";

                // Opens the workflow view on the My Work List tab for the given object id and
                // type. The text placed in vsErr is not shown to the user.
                iRetVal = objCommonSearch.ShowWorkFlow(cWorkFlow.DefaultWorkflowTab.MyWorkList
                                    , iTaskID, sWorkflowObjectType, ref vsErr);

                // Only -1 is reported, with the M_4099 text. Any other return code is treated as
                // success and nothing is shown.
                if (iRetVal == -1)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4099"), 2100132, true),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {
                // Any exception while building or showing the search is reported with the M_1667
                // text and not rethrown, so callers never see a failure from this method.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1667"), 2100133, true),
                      oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// To get the import status of the task having matching file name.
        /// </summary>
        /// <param name="viWBSid"></param>
        /// <returns></returns>
        public int GetImportStatus(int viWBSid)
        {
            // First holds GetData's code, then the method's answer: 1 for exactly one pending
            // import, 0 for none, and -1 after any error.
            int iIsImport = -1;
            string sErr = "";
            string[] strBuilder;
            DataSet oDs = null;
            strBuilder = new string[1];
            // A pending import is one with STATUS 0 created by the current login, so each user
            // only sees their own unfinished import for this WBS. The login goes through
            // CompileSQL into a Unicode literal.
            strBuilder[0] = "*, SELECT IMPORT_ID,FILE_ID FROM WBS_IMPORT_HDR WHERE WBS_ID = "
                             + viWBSid + " AND STATUS = 0 AND CREATED_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "'";
            try
            {
                iIsImport = oTools.GetData(oTools.Native, strBuilder, ref oDs, ref sErr);
                // More than one pending row is treated as inconsistent data, the same as a failed
                // query or a missing table. For example, two open import headers for the same WBS
                // and user lead to the message box and a return of -1.
                if (iIsImport == -1 || oDs == null || oDs.Tables.Count <= 0 || oDs.Tables[0].Rows.Count > 1)
                {
                    throw new Exception(oTools.GetMessage("Inconsistent Import Data found...", 2100135, true));
                }

                // No pending row is the normal 'nothing to resume' case. It returns 0 without
                // showing any message.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                iIsImport = 1;
            }
            catch (Exception ex)
            {
                // The message box joins the general M_1828 text with the specific reason from the
                // exception, so the user sees both. The caller only receives -1.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1828"), 2100135, true) + "\n\n" + ex.Message, oTools.ApplicationName,
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                iIsImport = -1;
            }
            return iIsImport;
        }

        /// <summary>
        /// Funtion to check if WBS can be closed.
        /// </summary>
        /// <param name="viWBSID">Wbs id</param>
        /// <param name="riCanClose">
        ///     1 - WBS can be closed
        ///     0 - WBS can not be closed
        /// </param>
        /// <param name="rsErr">Reference string variable</param>
        /// <returns>
        ///         1 on success
        ///         -1 on Failure
        /// </returns>
        public int Can_CloseWBS(int viWBSID, ref int riCanClose, ref string rsErr)
        {
            int iRetVal = -1;
            int iTaskTotal = 0;
            int iClosedTask = 0;
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            // Reset before any query so that every failure path leaves the answer 'cannot close'.
            riCanClose = 0;

            try
            {
                //Get all the tasks in the WBS.
                saTemp[0] = "*, SELECT TASK_ID, STATUS " +
                            " FROM WBS_DETAILS" +
                            " WHERE " +
                            " WBS_ID = " + viWBSID;
                // A failed query returns GetData's own code, with rsErr as Tools left it.
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref rsErr);
                if (iRetVal != 1)
                {
                    return iRetVal;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return iRetVal;
            }

            // A WBS with no tasks at all is reported as an error, returning -1 with the M_7111
            // text, rather than as closable.
            if (oDs.Tables[0].Rows.Count == 0)
            {
                iRetVal = -1;
                rsErr = oTools.GetMessage(MsgManager.GetMessage("M_7111"), 2100139, true);
            }
            else
            {
                iTaskTotal = oDs.Tables[0].Rows.Count;

                //Filter to get all the closed tasks.
                oDs.Tables[0].DefaultView.RowFilter = " STATUS = " + (int)WbsStatus.Close;
                // The view filter keeps only tasks whose STATUS equals WbsStatus.Close, and its
                // Count gives the number of closed tasks. The filter stays set on this local
                // table's default view.
                iClosedTask = oDs.Tables[0].DefaultView.Count;
                
                // The WBS can be closed only when every task is closed. Example: 6 tasks with 6
                // closed gives riCanClose 1, while 6 tasks with 5 closed gives 0. The method
                // returns 1 in both cases, because the check itself succeeded.
                if (iTaskTotal == iClosedTask)
                {
                    riCanClose = 1;
                }
                
                iRetVal = 1;
            }

            return iRetVal;
        }


        /// <summary>
        /// To get the users selected.
        /// </summary>
        /// <param name="iOrderId">Order Id</param>
        /// <param name="iWbs_Id">Work Break Down Id</param>
        /// <param name="roDsUsers">Selected Users List</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int Get_SelectUsers(int iOrderId, int iWbs_Id , ref DataSet roDsUsers, ref string rsErr)
        {
            int iRetVal = -1;
            try
            {
                // The dialog receives the order and WBS ids, Tools and the caller's current users
                // dataset, then runs modally until the user closes it.
                frmUserList ofrmUserList = new frmUserList(iOrderId, iWbs_Id, ref oTools, ref roDsUsers);
                ofrmUserList.ShowDialog();
                // coDs is copied back after the dialog closes, however it was closed, so a
                // cancelled dialog still replaces roDsUsers with what the form holds. It is read
                // before the form is disposed.
                roDsUsers = ofrmUserList.coDs;
                ofrmUserList.Dispose();
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return iRetVal;
            }
            // A return of 1 only means the dialog ran without an exception. It says nothing about
            // which users were chosen or whether the user cancelled.
            iRetVal = 1;
            return iRetVal;
        }

        /// <summary>
        /// To get the WBS Master for import.
        /// </summary>
        /// <param name="roDsMasterDet">Master Details</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int Get_WBSMasterSearch(ref DataSet roDsMasterDet, ref string rsErr)
        {
            int iRetVal = -1;
            try
            {
                // Same pattern as Get_SelectUsers. The master search runs modally, and its coDs
                // replaces roDsMasterDet whether the user picked a master or closed the dialog.
                frmWBSMasterSearch ofrmMasterSearch = new frmWBSMasterSearch(ref oTools);
                ofrmMasterSearch.ShowDialog();
                roDsMasterDet = ofrmMasterSearch.coDs;
                ofrmMasterSearch.Dispose();
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return iRetVal;
            }
            // A return of 1 means no exception occurred; callers check the returned dataset to see
            // whether a master was chosen.
            iRetVal = 1;
            return iRetVal;
        }

        /// <summary>
        /// To export WBS Master.
        /// </summary>
        /// <param name="oDsMaster">Main dataset</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int Get_Export2WBSMaster(DataSet oDsMaster, ref string rsErr)
        {
            int iRetVal = -1;
            try
            {
                frmWBSMasterMain ofrmMasterSearch = new frmWBSMasterMain(ref oTools);
                // The main dataset is assigned before ShowDialog, so the export form has it when
                // it opens.
                ofrmMasterSearch.oDsWBSMaster = oDsMaster;
                ofrmMasterSearch.ShowDialog();

                // A successful export is recorded in the instance field read through
                // WBSMasterImpoertSuccessValue. A failed or cancelled export leaves the field as
                // it was, and the method still returns 1.
                if (ofrmMasterSearch.IsExpoertSuccess)
                {
                    iImpoertSuccessValue = 1;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return iRetVal;
            }
            iRetVal = 1;
            return iRetVal;
        }

        /// <summary>
        /// Function to determine whether the task is workflow able
        /// </summary>
        /// <param name="iTaskID">Task identifier</param>
        /// <param name="bNeedtoCheckActive">
        ///     true - to check whether the workflow is active
        ///     false - no need to check the active status
        /// </param>
        /// <returns>
        ///     1 - The task is workflow able
        ///     0 - The task is not workflow able
        ///     -1 - DB Error
        /// </returns>
        public int HasWorkflow(int iTaskID, bool bNeedtoCheckActive)
        {
            int iRetVal = 0;
            int iActiveFlag = 0;
            string sErr = "";
            bool bHasWorkFlow = false;
            try
            {
                cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
                // Asks the workflow engine whether the task, as object type "TSK", has a workflow
                // and what its active flag is. A call that does not return 1 sets -1, but the
                // branches below overwrite that value in most cases.
                iRetVal = oWorkflow.HasWorkFlow(iTaskID, "TSK", ref bHasWorkFlow, ref iActiveFlag, ref sErr);
                if (iRetVal != 1)
                {
                    iRetVal = -1;
                }
                // With the active check: no workflow or an Inactive flag gives 0, and a workflow
                // with an Active flag gives 1. A workflow whose flag is neither keeps the code
                // from the call above. Example: bHasWorkFlow true with an Active flag returns 1;
                // the same with an Inactive flag returns 0.
                if (bNeedtoCheckActive)
                {

                    if (!bHasWorkFlow || iActiveFlag == (int)Utilities.Enumerators.ActiveFlag.Inactive)
                    {
                        iRetVal = 0;
                    }

                    if (bHasWorkFlow && iActiveFlag == (int)Utilities.Enumerators.ActiveFlag.Active)
                    {
                        iRetVal = 1;
                    }
                }
                else
                {
                    // Without the active check, the answer depends only on whether a workflow
                    // exists: 1 if it does, 0 if it does not.
                    if (bHasWorkFlow)
                    {
                        iRetVal = 1;
                    }
                    else
                    {
                        iRetVal = 0;
                    }
                }
            }
            catch
            {
                // -1 is also returned when constructing or calling the workflow object throws.
                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to determine whether the task has documents with workflows.
        /// documents remain in any object Eg, Supplier docs, Project docs etc.,
        /// </summary>
        /// <param name="viTaskID">Task identifier</param>
        /// <returns>
        ///     1 - The task has documents are workflow able
        ///     0 - The task has not documents are workflow able
        ///     -1 - DB Error
        /// </returns>
        public int Documents_Has_WF(int viTaskID)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Counts workflow runs of type DOC whose object is a document row (OBJECT_TYPE 0)
                // linked to the task with LINK_TYPE 0. The same 0-to-DOC pairing appears in
                // TaskRelatedObjHasWF's CASE expression.
                saTemp[0] = "*, SELECT COUNT(*)  FROM WF_RUN WR  " +
                            " INNER JOIN WBS_OBJECTS WO ON WR.OBJECT_ID= WO.OBJECT_ID AND WO.OBJECT_TYPE=0 " +
                            " WHERE WR.OBJECT_TYPE =  N'DOC'" +
                            " AND LINK_TYPE = 0" +
                            " AND  TASK_ID=" + viTaskID;
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
                // A failed query returns GetData's code unchanged. sErr is a local, so the reason
                // never reaches the caller.
                if (iRetVal != 1)
                {
                    return iRetVal;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return iRetVal;
            }

            // COUNT(*) yields a single row, so row 0, column 0 is read. A positive count gives 1
            // and zero gives 0.
            if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) > 0)
            {
                iRetVal = 1;
            }
            else if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) == 0)
            {
                iRetVal = 0;
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to determine whether the task has linked tasks with workflows
        /// </summary>
        /// <param name="viTaskID">Task identifier</param>
        /// <returns>
        ///     1 - The task has linked tasks are workflow able
        ///     -1 - DB Error | no tasks has WF
        /// </returns>
        public int LinkedTaskHasWF(int viTaskID)
        {
            int iRetVal = -1;
            int iCount = 0;
            string sErr = "";
            string[] saTemp = new string[2];
            DataSet oDs = new DataSet();
            try
            {
                // First query: workflow runs of type TSK on objects linked to the task with
                // OBJECT_TYPE 1 and LINK_TYPE 0. TaskRelatedObjHasWF maps object type 1 to TSK.
                saTemp[0] = "*, SELECT COUNT(*)  FROM WF_RUN WR  " +
                            " INNER JOIN WBS_OBJECTS WO ON WR.OBJECT_ID= WO.OBJECT_ID " +
                            " WHERE WR.OBJECT_TYPE =  N'TSK'" +
                            " AND LINK_TYPE = 0" +
                            " AND WO.OBJECT_TYPE=1" +
                            " AND  TASK_ID=" + viTaskID;

                // Second query, sent in the same GetData call so it arrives as table 1. It counts
                // linked objects of the same kind whose task row in WBS_DETAILS has a workflow
                // team (WF_TEAM_ID above 0), even when no run exists yet.
                saTemp[1] = "*, SELECT COUNT(*) FROM WBS_DETAILS WD " +
                            " INNER JOIN WBS_OBJECTS WO ON WD.TASK_ID=WO.OBJECT_ID " +
                            " WHERE WD.WF_TEAM_ID>0 AND WO.LINK_TYPE=0 AND " +
                            " WO.OBJECT_TYPE=1" +
                            " AND WO.TASK_ID=" + viTaskID;
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
                // A positive count in either table gives 1. Everything else, including two zero
                // counts, gives -1, so this method never returns 0. Example: counts 0 and 3 return
                // 1; counts 0 and 0 return -1.
                if (iRetVal == 1 && oDs != null && oDs.Tables.Count > 0)
                {
                    iRetVal = -1;
                    if (int.TryParse(oDs.Tables[0].Rows[0][0].ToString(), out iCount) && iCount > 0)
                    {
                        iRetVal = 1;
                    }
                    else if (int.TryParse(oDs.Tables[1].Rows[0][0].ToString(), out iCount) && iCount > 0)
                    {
                        iRetVal = 1;
                    }
                }
            }
            catch(Exception ex)
            {
                // The exception text is only kept in a local. Every path that can throw leaves the
                // return value at -1.
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to determine whether the task related objects has workflow.
        /// </summary>
        /// <param name="viTaskID">Task identifier</param>
        /// <param name="sObj">Type of the object</param>
        /// <returns>
        ///     1 - The task has documents are workflow able
        ///     0 - The task has not documents are workflow able
        ///     -1 - DB Error
        /// </returns>
        public int TaskRelatedObjHasWF(int viTaskID, string sObj)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // The CASE turns each linked object's numeric OBJECT_TYPE into a workflow object
                // code (0 DOC, 2 PRT, 8 BOM, 1 TSK), so one count covers runs on documents, parts,
                // BOMs and tasks linked with LINK_TYPE 0. Any other OBJECT_TYPE gives NULL, which
                // equals nothing, so those links are not counted.
                saTemp[0] = "*, SELECT COUNT(*)  FROM WF_RUN WR  " +
                            " INNER JOIN WBS_OBJECTS WO ON WR.OBJECT_ID= WO.OBJECT_ID " +
                            " WHERE WR.OBJECT_TYPE = (SELECT CASE WHEN WO.OBJECT_TYPE=0 THEN 'DOC' WHEN WO.OBJECT_TYPE=2 THEN 'PRT'" +
                            " WHEN WO.OBJECT_TYPE=8 THEN 'BOM' WHEN WO.OBJECT_TYPE=1 THEN 'TSK'" +
                            "END) AND LINK_TYPE = 0" +
                            " AND  TASK_ID=" + viTaskID;
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
                if (iRetVal != 1)
                {
                    return iRetVal;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return iRetVal;
            }

            // A positive count gives 1 and zero gives 0. A failed query has already returned
            // GetData's code above.
            if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) > 0)
            {
                iRetVal = 1;
            }
            else if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) == 0)
            {
                iRetVal = 0;
            }
            return iRetVal;
        }


        /// <summary>
        /// Function to determine whether the selected object is linked to a task.
        /// </summary>
        /// <param name="viTaskID">Task identifier</param>
        /// <param name="eObjectType">Type of the object</param>
        /// <returns>
        ///     1 - Yes
        ///     0 - No
        ///     -1 - DB Error
        /// </returns>
        public int Task_Has_Objects(int viTaskID, SelectedItem eObjectType)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // RelatedItems means objects of any type, so the query filters only on the task
                // and LINK_TYPE 0.
                if (eObjectType == SelectedItem.RelatedItems)
                {
                    saTemp[0] = "*, SELECT count(*)" +
                                " FROM WBS_OBJECTS" +
                                " WHERE  TASK_ID = " + viTaskID +
                            " AND LINK_TYPE = 0 ";
                }
                else
                {
                    // Other selections compare the enum's integer value directly with OBJECT_TYPE,
                    // so the SelectedItem values must equal the stored object type codes.
                    saTemp[0] = "*, SELECT count(*)" +
                                " FROM WBS_OBJECTS" +
                                " WHERE  TASK_ID = " + viTaskID +
                                " AND OBJECT_TYPE = " + (int)eObjectType +
                            " AND LINK_TYPE = 0 ";
                }
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
                if (iRetVal != 1)
                {
                    return iRetVal;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return iRetVal;
            }

            // A count above 0 gives 1; exactly 0 gives 0.
            if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) > 0)
            {
                iRetVal = 1;
            }
            else if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) == 0)
            {
                iRetVal = 0;
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to determine whether the task has nucleus objects.
        /// </summary>
        /// <param name="viTaskID">Task identifier</param>
        /// <param name="eObjectType">Type of the object</param>
        /// <returns>
        ///     1 - documents are workflow able
        ///     0 - documents are not workflow able
        ///     -1 - DB Error
        /// </returns>
        public int Task_Has_Objects(int viTaskID, NucleusEnumerators.Nucleus_Objects eObjectType)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Same count as the typed branch of the SelectedItem overload, but the type code
                // comes from the Nucleus object enumeration. There is no 'any type' case in this
                // overload.
                saTemp[0] = "*, SELECT count(*)" +
                            " FROM WBS_OBJECTS" +
                            " WHERE  TASK_ID = " + viTaskID +
                            " AND OBJECT_TYPE = " + (int)eObjectType +
                            " AND LINK_TYPE = 0 ";

                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
                if (iRetVal != 1)
                {
                    return iRetVal;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return iRetVal;
            }

            if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) > 0)
            {
                iRetVal = 1;
            }
            else if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) == 0)
            {
                iRetVal = 0;
            }
            return iRetVal;
        }


        /// <summary>
        /// Function to determine whether the wbs has a document attached.
        /// </summary>
        /// <param name="viWbsID">Wbs identifier</param>
        /// <param name="rsErr">Error description</param>
        /// <returns>
        ///     1 - documents are workflow able
        ///     0 - documents are not workflow able
        ///     -1 - DB Error
        /// </returns>
        public int Wbs_Has_Documents(int viWbsID, ref string rsErr)
        {
            int iRetVal = -1;
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Counts PDRDoc objects with LINK_TYPE 0 across every task of the WBS by joining
                // header, details and objects. The object filters sit in the join condition, and
                // the WBS filter sits in the WHERE clause.
                saTemp[0] = "*, SELECT COUNT(*) FROM WBS_HEADER INNER JOIN " +
                        " WBS_DETAILS ON WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID INNER JOIN " +
                        " WBS_OBJECTS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID " +
                        " AND WBS_OBJECTS.OBJECT_TYPE = " + (int)WbsObject.PDRDoc + " AND WBS_OBJECTS.LINK_TYPE = 0 " +
                        " WHERE WBS_HEADER.WBS_ID=" + viWbsID;

                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref rsErr);
                // A failed query becomes an exception, so rsErr keeps Tools' message and the
                // method returns -1. The task-level checks above instead return GetData's code
                // directly.
                if (iRetVal != 1)
                    throw new Exception(rsErr);
                // A positive count gives 1 and zero gives 0. Any exception, including a missing
                // result table, returns -1.
                if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) > 0)
                {
                    iRetVal = 1;
                }
                else if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) == 0)
                {
                    iRetVal = 0;
                }
                return iRetVal;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return -1;
            }
            finally
            {
                //NO-OP
            }
        }


        /// <summary>
        /// Function to determine whether the task has resource attached.
        /// </summary>
        /// <param name="viTaskID">Task identifier</param>
        /// <returns>
        ///     1 - documents are workflow able
        ///     0 - documents are not workflow able
        ///     -1 - DB Error
        /// </returns>
        public int Task_Has_Resources(int viTaskID)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Counts the task's rows in WBS_TASK_RESOURCE_DUR, the table GetTaskResources
                // lists logins from. Any row means the task has at least one resource.
                saTemp[0] = "*, SELECT count(*) " +
                            " FROM WBS_TASK_RESOURCE_DUR" +
                            " WHERE  TASK_ID = " + viTaskID;
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
                if (iRetVal != 1)
                {
                    // A failed query returns GetData's code. The reason in sErr is not passed out.
                    return iRetVal;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return iRetVal;
            }

            if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) > 0)
            {
                iRetVal = 1;
            }
            else if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) == 0)
            {
                iRetVal = 0;
            }
            return iRetVal;
        }

        /// <summary>
        /// Function to define the repositoryitems and image list for the columns in the treelist.
        /// </summary>
        /// <param name="oTreeList">Treelist to define repository items and image lists for the columns in it.</param>
        public void SetTreelistRespositoryItems_Old(DevExpress.XtraTreeList.TreeList oTreeList)
        {
            string sErr = "";
            int iRetVal = -1;
            try
            {
                // The images form is created only to borrow its image lists. This variant uses the
                // task list both for column header images and for selection images.
                frmWBSImages oWBSImages = new frmWBSImages();
                // The cache supplies the master tables behind the six lookup columns handled
                // further down.
                CacheManager oCacheManager = new CacheManager(ref oTools);
                DataSet oDsTemp;
                oTreeList.ColumnsImageList = oWBSImages.imlTasks;                
                oTreeList.SelectImageList = oWBSImages.imlTasks;

                // Each column is matched by FieldName; columns with other names keep whatever
                // editor they already had. Every editor is added to the tree list's own
                // RepositoryItems collection before it is assigned as that column's ColumnEdit.
                foreach (DevExpress.XtraTreeList.Columns.TreeListColumn oColumn in oTreeList.Columns)
                {
                    switch (oColumn.FieldName)
                    {
                        case "PERCENT_COMPLETED":
                        case "WORK_PERCENT":
                            {
                                // Repository items for the Percent Completed column in the bulk update grid
                                DevExpress.XtraEditors.Repository.RepositoryItemProgressBar oRepositoryItemProgressBar5 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
                                // Start and end colours are the same, so the bar is drawn in one
                                // flat colour. ShowTitle shows the value as text. Both percent
                                // columns share this setup.
                                oRepositoryItemProgressBar5.StartColor = System.Drawing.SystemColors.InactiveCaptionText;
                                oRepositoryItemProgressBar5.EndColor = System.Drawing.SystemColors.InactiveCaptionText;
                                oRepositoryItemProgressBar5.ShowTitle = true;
                                oTreeList.RepositoryItems.Add(oRepositoryItemProgressBar5);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemProgressBar5;
                            }
                            break;
                        case "IS_DELAYED":
                            {
                                // The column header shows the delayed image. The single item maps
                                // only DelayedStatus.Yes to that same image, so delayed rows show
                                // the icon and other values match no item.
                                oColumn.ImageIndex = (int)WBSImages.Delayed;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                // Each item's value must have the same type as the cell value: a
                                // boxed int and a boxed decimal never compare equal, so an int
                                // item would not match a decimal cell. SQL Server data is matched
                                // as int and every other database type as decimal. The same split
                                // repeats in each image combo below.
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)DelayedStatus.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)DelayedStatus.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "DOC_PIN"://Is Pinned Document or Not
                            {
                                // Pinned documents use fixed positions in the task image list: 16
                                // for the blank value, 5 for Yes and 8 for No. The column header
                                // reuses 5, the Yes image.
                                oColumn.ImageIndex = 5;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] 
                                    {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)IsPinned.BlankImage, 16),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)IsPinned.Yes, 5),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)IsPinned.No, 8)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] 
                                    {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)IsPinned.BlankImage, 16),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)IsPinned.Yes, 5),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)IsPinned.No, 8),
                                });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "IS_CUST_SCH":
                            {
                                // Same single-item pattern as the delayed column. Only
                                // ScheduleLock.Yes has an item, shown with the lock image that
                                // also heads the column.
                                oColumn.ImageIndex = (int)WBSImages.Lock;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)ScheduleLock.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)ScheduleLock.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "IS_DOCUMENTTASK":
                            {
                                // Only DocumentTask.Yes has an item, shown with the document task
                                // image that also heads the column.
                                oColumn.ImageIndex = (int)WBSImages.DocumentTask;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)DocumentTask.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)DocumentTask.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "IS_MILESTONE":
                            {
                                // Only MileStone.Yes has an item, shown with the milestone image
                                // that also heads the column.
                                oColumn.ImageIndex = (int)WBSImages.Milestone;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)MileStone.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)MileStone.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "PRIORITY":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo8 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                // Priority uses the separate priority image list. Low, Medium and
                                // High map to images 0, 1 and 2 and also show their names as text.
                                oRepositoryItemImageCombo8.SmallImages = oWBSImages.imlPriority;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo8.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
                                                        {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Low", (int)Priority.Low, 0),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Medium", (int)Priority.Medium, 1),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("High", (int)Priority.High, 2)});
                                }
                                else
                                {
                                    oRepositoryItemImageCombo8.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
                                                        {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Low", (decimal)Priority.Low, 0),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Medium", (decimal)Priority.Medium, 1),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("High", (decimal)Priority.High, 2)});
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo8);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo8;
                            }
                            break;
                        case "TASK_CAT_ID":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit oRepositoryItemTskCatDesc =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                                // Each lookup gets a fresh dataset from the cache. If the fetch
                                // does not return 1, the editor is still attached but has no data
                                // source or members set, and sErr keeps the reason.
                                oDsTemp = new DataSet();
                                if (oCacheManager.GetFromCache("WBS_TASK_CATEGORY_MSTR", ref oDsTemp, ref sErr) == 1)
                                {
                                    // Cells hold TASK_CAT_ID and show TASK_CAT_DESC from the
                                    // cached category master. The default view of the master's
                                    // first table is bound as the list.
                                    oRepositoryItemTskCatDesc.ValueMember = "TASK_CAT_ID";
                                    oRepositoryItemTskCatDesc.DisplayMember = "TASK_CAT_DESC";
                                    oRepositoryItemTskCatDesc.DataSource = oDsTemp.Tables[0].DefaultView;
                                }
                                // An empty NullText keeps cells with no category blank instead of
                                // showing the editor's default null text. Every lookup below does
                                // the same.
                                oRepositoryItemTskCatDesc.NullText = "";
                                oTreeList.RepositoryItems.Add(oRepositoryItemTskCatDesc);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemTskCatDesc;
                            }
                            break;
                        case "TASK_TYPE_ID":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit oRepositoryItemTskTypDesc =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                                oDsTemp = new DataSet();
                                // Task types follow the same pattern: the id is stored and its
                                // description is shown.
                                if (oCacheManager.GetFromCache("WBS_TASK_TYPE_MSTR", ref oDsTemp, ref sErr) == 1)
                                {
                                    oRepositoryItemTskTypDesc.ValueMember = "TASK_TYPE_ID";
                                    oRepositoryItemTskTypDesc.DisplayMember = "TASK_TYPE_DESC";
                                    oRepositoryItemTskTypDesc.DataSource = oDsTemp.Tables[0].DefaultView;
                                }
                                oRepositoryItemTskTypDesc.NullText = "";
                                oTreeList.RepositoryItems.Add(oRepositoryItemTskTypDesc);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemTskTypDesc;
                            }
                            break;
                        case "DOC_ORGIN_CODE":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit oRepositoryItemDocOrg =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                                oDsTemp = new DataSet();
                                // Document origin cells store CODE and show DESCR from
                                // DOC_ORG_MSTR.
                                if (oCacheManager.GetFromCache("DOC_ORG_MSTR", ref oDsTemp, ref sErr) == 1)
                                {
                                    oRepositoryItemDocOrg.ValueMember = "CODE";
                                    oRepositoryItemDocOrg.DisplayMember = "DESCR";
                                    oRepositoryItemDocOrg.DataSource = oDsTemp.Tables[0].DefaultView;
                                }
                                oRepositoryItemDocOrg.NullText = "";
                                oTreeList.RepositoryItems.Add(oRepositoryItemDocOrg);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemDocOrg;
                            }
                            break;
                        case "WF_TEAM_ID":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit oRepositoryItemTeam =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                                oDsTemp = new DataSet();
                                // Workflow team cells store WF_TEAM_ID and show WF_TEAM_NAME.
                                if (oCacheManager.GetFromCache("WF_TEAM_MST", ref oDsTemp, ref sErr) == 1)
                                {
                                    oRepositoryItemTeam.ValueMember = "WF_TEAM_ID";
                                    oRepositoryItemTeam.DisplayMember = "WF_TEAM_NAME";
                                    oRepositoryItemTeam.DataSource = oDsTemp.Tables[0].DefaultView;
                                }
                                oRepositoryItemTeam.NullText = "";
                                oTreeList.RepositoryItems.Add(oRepositoryItemTeam);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemTeam;
                            }
                            break;
                        case "DOC_TYPE_CODE":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit oRepositoryItemDocTyp =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                                oDsTemp = new DataSet();
                                // Document type cells store DOC_TYPE_CODE and show DESCR.
                                if (oCacheManager.GetFromCache("DOC_TYPE_MSTR", ref oDsTemp, ref sErr) == 1)
                                {
                                    oRepositoryItemDocTyp.ValueMember = "DOC_TYPE_CODE";
                                    oRepositoryItemDocTyp.DisplayMember = "DESCR";
                                    oRepositoryItemDocTyp.DataSource = oDsTemp.Tables[0].DefaultView;
                                }
                                oRepositoryItemDocTyp.NullText = "";
                                oTreeList.RepositoryItems.Add(oRepositoryItemDocTyp);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemDocTyp;
                            }
                            break;
                        case "CATE_CODE":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit oRepositoryItemCateCode =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                                oDsTemp = new DataSet();
                                // Document category cells store CATE_CODE and show CATE_DESC.
                                if (oCacheManager.GetFromCache("DOC_CATE_MSTR", ref oDsTemp, ref sErr) == 1)
                                {
                                    oRepositoryItemCateCode.ValueMember = "CATE_CODE";
                                    oRepositoryItemCateCode.DisplayMember = "CATE_DESC";
                                    oRepositoryItemCateCode.DataSource = oDsTemp.Tables[0].DefaultView;
                                }
                                oRepositoryItemCateCode.NullText = "";
                                oTreeList.RepositoryItems.Add(oRepositoryItemCateCode);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemCateCode;
                            }
                            break;
                        case "APR_REQ_CODE":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit oRepositoryItemAprReqCode =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                                oDsTemp = new DataSet();
                                // Approval requirement cells store APR_REQ_CODE and show
                                // APR_REQ_DESC.
                                if (oCacheManager.GetFromCache("DOC_APR_REQ_CODES_MSTR", ref oDsTemp, ref sErr) == 1)
                                {
                                    oRepositoryItemAprReqCode.ValueMember = "APR_REQ_CODE";
                                    oRepositoryItemAprReqCode.DisplayMember = "APR_REQ_DESC";
                                    oRepositoryItemAprReqCode.DataSource = oDsTemp.Tables[0].DefaultView;
                                }
                                oRepositoryItemAprReqCode.NullText = "";
                                oTreeList.RepositoryItems.Add(oRepositoryItemAprReqCode);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemAprReqCode;
                            }
                            break;
                    }

                }
            }
            catch (Exception exc)
            {
                // An exception stops the loop. Columns already handled keep their new editors, the
                // remaining columns keep their old ones, and the user sees only the raw exception
                // message.
                MessageBox.Show(exc.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Function to define the repositoryitems and image list for the columns in the treelist.
        /// </summary>
        /// <param name="oTreeList">Treelist to define repository items and image lists for the columns in it.</param>
        public void SetTreelistRespositoryItems(DevExpress.XtraTreeList.TreeList oTreeList)
        {
            try
            {
                // Compared with the older variant, no image lists are assigned here and the six
                // code lookup columns get no editors. Only the progress bars and image combos are
                // set up.
                frmWBSImages oWBSImages = new frmWBSImages();
                CacheManager oCacheManager = new CacheManager(ref oTools);

                // Each node's image comes from its row's STATUS value, which the tree list uses as
                // the image index. STATUS codes therefore have to line up with positions in the
                // image list the tree list already has.
                oTreeList.ImageIndexFieldName = "STATUS";

                foreach (DevExpress.XtraTreeList.Columns.TreeListColumn oColumn in oTreeList.Columns)
                {
                    switch (oColumn.FieldName)
                    {
                        // Same flat single-colour bar with value text as the older variant, for
                        // both percent columns.
                        case "PERCENT_COMPLETED":
                        case "WORK_PERCENT":
                            {
                                // Repository items for the Percent Completed column in the bulk update grid
                                DevExpress.XtraEditors.Repository.RepositoryItemProgressBar oRepositoryItemProgressBar5 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
                                oRepositoryItemProgressBar5.StartColor = System.Drawing.SystemColors.InactiveCaptionText;
                                oRepositoryItemProgressBar5.EndColor = System.Drawing.SystemColors.InactiveCaptionText;
                                oRepositoryItemProgressBar5.ShowTitle = true;
                                oTreeList.RepositoryItems.Add(oRepositoryItemProgressBar5);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemProgressBar5;
                            }
                            break;
                        case "IS_DELAYED":
                            {
                                // The delayed, schedule-lock, document-task and milestone columns
                                // each get a one-item combo for their Yes value. The item is typed
                                // int for SQL Server and decimal otherwise, so that it equals the
                                // cell value.
                                oColumn.ImageIndex = (int)WBSImages.Delayed;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)DelayedStatus.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)DelayedStatus.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "DOC_PIN"://Is Pinned Document or Not
                            {
                                // The pinned state keeps the fixed image positions 16, 5 and 8 for
                                // the blank value, Yes and No.
                                oColumn.ImageIndex = 5;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
                                    {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)IsPinned.BlankImage, 16),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)IsPinned.Yes, 5),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)IsPinned.No, 8)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
                                    {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)IsPinned.BlankImage, 16),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)IsPinned.Yes, 5),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)IsPinned.No, 8),
                                });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "IS_CUST_SCH":
                            {
                                oColumn.ImageIndex = (int)WBSImages.Lock;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)ScheduleLock.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)ScheduleLock.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "IS_DOCUMENTTASK":
                            {
                                oColumn.ImageIndex = (int)WBSImages.DocumentTask;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)DocumentTask.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)DocumentTask.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "IS_MILESTONE":
                            {
                                oColumn.ImageIndex = (int)WBSImages.Milestone;
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo6 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                oRepositoryItemImageCombo6.SmallImages = oWBSImages.imlTasks;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (int)MileStone.Yes, oColumn.ImageIndex)
                                    });
                                }
                                else
                                {
                                    oRepositoryItemImageCombo6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (decimal)MileStone.Yes, oColumn.ImageIndex)
                                    });
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo6);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo6;
                            }
                            break;
                        case "PRIORITY":
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox oRepositoryItemImageCombo8 =
                                    new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
                                // Priority items show text and images 0 to 2 from the priority
                                // image list, exactly as in the older variant.
                                oRepositoryItemImageCombo8.SmallImages = oWBSImages.imlPriority;
                                if (oTools.DB_Type == DatabaseType.SQLServer)
                                {
                                    oRepositoryItemImageCombo8.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
                                                        {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Low", (int)Priority.Low, 0),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Medium", (int)Priority.Medium, 1),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("High", (int)Priority.High, 2)});
                                }
                                else
                                {
                                    oRepositoryItemImageCombo8.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[]
                                                        {
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Low", (decimal)Priority.Low, 0),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Medium", (decimal)Priority.Medium, 1),
                                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem("High", (decimal)Priority.High, 2)});
                                }
                                oTreeList.RepositoryItems.Add(oRepositoryItemImageCombo8);
                                oTreeList.Columns[oColumn.FieldName].ColumnEdit = oRepositoryItemImageCombo8;
                            }
                            break;
                    }

                }
            }
            catch (Exception exc)
            {
                // As in the older variant, an exception stops the column loop part way and only
                // the raw message is shown.
                MessageBox.Show(exc.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// This function is used to check wheather the document has 
        /// old revision or not.
        /// </summary>
        /// <param name="iDocId">Document Id.</param>
        /// <returns>
        /// 1 - If the Document has old revions.
        /// 0 - If the Document has no old revions.
        /// -1 - Error.
        /// </returns>
        public int Has_OldRevision(int iDocId)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Counts revision history rows for the document id in DOC_INFO_REV. Any row means
                // an older revision exists.
                saTemp[0] = "*, SELECT count(*) " +
                            " FROM DOC_INFO_REV" +
                            " WHERE " +
                            " IDOC_ID=" + iDocId;
                // The GetData code is not checked. If no result table comes back, the read below
                // throws and the catch returns 0.
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);

                // Example: 3 history rows give 1, and none give 0.
                if (Convert.ToInt32(oDs.Tables[0].Rows[0][0]) > 0)
                {
                    iRetVal = 1;
                }
                else
                {
                    iRetVal = 0;
                }

                return iRetVal;
            }
            catch
            {
                return 0;
            }
            finally
            {
                //NO-OP
            }
        }

        /// <summary>
        /// Function to get the admin permission
        /// </summary>
        /// <returns>
        ///     On success 1 else -1
        /// </returns>
        public int Get_AdminPermission(ref string rsErr)
        {
            int iRetval = -1;
            string sErr = "";
            try
            {
                // The security tools decide admin access for the current login. Their own error
                // text in sErr is not passed on.
                WSecurity.Tools oWbsTools = new WSecurity.Tools(ref oTools);
                iRetval = oWbsTools.GetAdminAccess(oTools.LoginName, ref sErr);
                // Any result other than 1 becomes the fixed 'no admin rights' message in rsErr and
                // a return of -1. A result of 1 returns 1.
                if (iRetval != 1)
                    throw new Exception(oTools.GetMessage("You do not have Admin rights. Please contact your Administrator.", 
                        2100141, true));
                    return 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return -1;
            }
            finally
            {
                //NO-OP
            }
        }


        /// <summary>
        /// Function to check the WBS Mgmt permission
        /// </summary>
        /// <param name="oDsTaskAccessUsers">Task level Access users</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     True - Allow to access
        ///     False - Not allow to access
        /// </returns>
        public bool Get_WBSManagePermission(DataSet oDsTaskAccessUsers, ref string rsErr)
        {
            bool bIsAllowToAccess = false;
            CSecurity objCSecurity = new CSecurity(ref oTools);
            DataRow drUserAccess = null;
            DataRow[] drSelArr = null;
            DataSet oDstemp = new DataSet();
            string sErr = string.Empty;
            try
                {
                    // Only rows still marked 'O', meaning rows loaded by Get_TaskAccessUsers, are
                    // copied into oDstemp. Rows just added on screen are marked 'A' and do not
                    // count as stored task-level permission.
                    if (oDsTaskAccessUsers != null && oDsTaskAccessUsers.Tables.Count > 0 && oDsTaskAccessUsers.Tables[0].Rows.Count > 0)
                    {
                        drSelArr = oDsTaskAccessUsers.Tables[0].Select("ROW_STATUS='O'");
                        oDstemp.Merge(drSelArr);
                    }
                    // With no stored rows there is no task-level restriction, and the method
                    // returns true for anyone. Example: an empty access list, or one holding only
                    // newly added rows, allows access.
                    if (oDstemp != null && oDstemp.Tables.Count > 0 && oDstemp.Tables[0].Rows.Count > 0)
                    {
                        // Rows.Find needs the LOGIN_NAME primary key that Get_TaskAccessUsers sets
                        // when it loads rows. Without that key Find throws and the catch returns
                        // false. The lookup searches every row, not only the 'O' ones.
                        drUserAccess = oDsTaskAccessUsers.Tables[0].Rows.Find(oTools.LoginName);
                        // A login missing from the list is refused unless it is exactly ADMIN.
                        // Example: with rows for users P and Q, login R gets the M_9186 message
                        // and false, while ADMIN gets through.
                        if (drUserAccess == null && oTools.LoginName != "ADMIN")
                            throw new Exception(oTools.GetMessage(MsgManager.GetMessage("M_9186"), 2100142, true));
                        
                        if (drUserAccess != null)
                        {
                            // A user whose own row was only just added ('A') is refused whenever
                            // the table holds any other row. A user cannot gain access by adding
                            // their own row to a list that already names others.
                            if (drUserAccess["ROW_STATUS"].ToString() == "A" && oDsTaskAccessUsers.Tables[0].Rows.Count > 1)
                                throw new Exception(oTools.GetMessage("Task level permission specified.\nYou do not have enough permission.", 2100142, true));
                            
                            // For a stored row, LOGIN_NAME is upper-cased and compared with
                            // LoginName as it stands. Find matches case-insensitively by default,
                            // so a row found for a mixed-case login still fails here unless
                            // LoginName is already upper case.
                            if (drUserAccess["ROW_STATUS"].ToString() == "O" && drUserAccess["LOGIN_NAME"].ToString().ToUpper() != oTools.LoginName)
                                throw new Exception(oTools.GetMessage("Task level permission specified.\nYou do not have enough permission.", 2100142, true));
                        }
                    }
                    return true;
            }
            catch (Exception exp)
            {
                // Every refusal is an exception whose text ends up in rsErr, so callers get false
                // together with the reason.
                rsErr = exp.Message;
                return false;
            }
        }


        /// <summary>
        /// Function to get the Task Level Access Users.
        /// </summary>
        /// <param name="viTaskID">Task ID</param>
        /// <param name="roDsTaskAccessUsers">Task Access Users</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int Get_TaskAccessUsers(int viTaskID, ref DataSet roDsTaskAccessUsers, ref string rsErr)
        {
            int iRetVal = -1;
            string[] saTemp = new string[1];
            try
            {
                // Each returned row is tagged ROW_STATUS 'O', so later code can tell stored users
                // from users added on screen ('A'). The left join keeps logins that have no
                // USER_MSTR row, with a null USER_NAME.
                saTemp[0] = "*,SELECT WBS_TASK_USERS.TASK_ID, WBS_TASK_USERS.LOGIN_NAME, WBS_TASK_USERS.LAST_EDITED_BY, WBS_TASK_USERS.LAST_EDITED_ON " +
                        " , USER_NAME,'O' as ROW_STATUS  " + 
                        " FROM WBS_TASK_USERS " +
                        " LEFT OUTER JOIN USER_MSTR ON " +
                        " WBS_TASK_USERS.LOGIN_NAME = USER_MSTR.LOGIN_NAME " +
                        " WHERE TASK_ID = " + viTaskID;
                // GetData fills the caller's dataset directly, replacing what it held before.
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref roDsTaskAccessUsers, ref rsErr);
                if (iRetVal != 1)
                    throw new Exception(rsErr);

                if (roDsTaskAccessUsers != null && roDsTaskAccessUsers.Tables.Count > 0 && roDsTaskAccessUsers.Tables[0].Rows.Count > 0)
                {
                    // LOGIN_NAME becomes the primary key so Get_WBSManagePermission can look users
                    // up with Rows.Find. If the task had the same login twice, setting the key
                    // throws and the method returns -1. An empty result gets no key.
                    roDsTaskAccessUsers.Tables[0].PrimaryKey = new DataColumn[] { roDsTaskAccessUsers.Tables[0].Columns["LOGIN_NAME"]};
                }

                return 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return -1;
            }
        }


        /// <summary>
        /// Function to get the task level task access users collection for the given tasks.
        /// </summary>
        /// <param name="sTaskIds">Task ID's</param>
        /// <param name="roDsTaskAccessUsers">Task Access Users</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int GetTaskAccessUsersCollection(string sTaskIds, ref DataSet roDsTaskAccessUsers, ref string rsErr)
        {
            int iRetVal = 1;
            string[] saTemp = new string[1];
            try
            {
                // Replaced at once, so after any failure the caller holds an empty dataset rather
                // than old data.
                roDsTaskAccessUsers = new DataSet();

                if (sTaskIds != null && sTaskIds.Length > 0)
                {
                    // One trailing comma, such as CheckTaskAccessPermission produces, is dropped
                    // before splitting.
                    if(sTaskIds.EndsWith(","))
                        sTaskIds = sTaskIds.Substring(0, sTaskIds.Length - 1);

                    // Every piece must parse as an integer after trimming before the list is
                    // placed in the IN clause. Example: '12, 15,' becomes '12, 15' and passes,
                    // while '12,,15' or '12,x' throws the 'valid task id' message.
                    foreach (string sTaskId in sTaskIds.Split(','))
                    {
                        int iTaskId;
                        if (!int.TryParse(sTaskId.Trim(), out iTaskId))
                            throw new Exception("Please provide a valid task id to collect resource list.");
                    }

                    // TASK_REVNO is returned so the caller can match access rows to one revision
                    // of each task. Only revisions 0 and above are read.
                    saTemp[0] = "*,SELECT WTA.TASK_ID,WTA.TASK_REVNO,WTA.LOGIN_NAME " +
                                " FROM WBS_TASK_USERS WTA " +
                                " LEFT OUTER JOIN USER_MSTR UM ON " +
                                " WTA.LOGIN_NAME = UM.LOGIN_NAME " +
                                " WHERE WTA.TASK_REVNO>=0 AND TASK_ID IN (" + sTaskIds + ")";
                    if (oTools.GetData(oTools.Native, saTemp, ref roDsTaskAccessUsers, ref rsErr) != 1)
                        throw new Exception(rsErr);
                }
                else
                {
                    // A null or empty id list is treated as an error, not as an empty result.
                    throw new Exception("Please provide a valid task id to collect resource list.");
                }

            }
            catch (Exception exp)
            {
                iRetVal = -1;
                rsErr = exp.Message;
            }

            return iRetVal;
        }


        /// <summary>
        /// Method to check the logged in users permissions on selected tasks.
        /// If he has the permission, the selected task list will be returned.
        /// Otherwise empty table will be return.
        /// </summary>
        /// <param name="oDsTCollection">Collection of tasks</param>
        /// <param name="iTaskCount">Number of permitted tasks</param>
        /// <param name="sErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int CheckTaskAccessPermission(ref DataSet oDsTCollection, ref int iTaskCount, ref string sErr)
        {
            int iRetVal = -1;            
            string sTaskIds = string.Empty;
            DataSet oDsLatestTAUsers = null;

            try
            {
                // The task table must exist, have rows, and carry both TASK_ID and TASK_REVNO,
                // because access rows are matched on both columns.
                if(oDsTCollection == null || oDsTCollection.Tables.Count <= 0 || oDsTCollection.Tables[0].Rows.Count <= 0)
                    throw new Exception("Please provide valid data to check task level permission.");
                if (!(oDsTCollection.Tables[0].Columns.Contains("TASK_ID") && oDsTCollection.Tables[0].Columns.Contains("TASK_REVNO")))
                    throw new Exception("Some of the required columns are missing.");
                
                // Builds a comma list with a trailing comma, which GetTaskAccessUsersCollection
                // strips.
                foreach(DataRow dr in oDsTCollection.Tables[0].Rows)
                    sTaskIds +=dr["TASK_ID"].ToString() + ",";

                if (sTaskIds.Length > 0)
                {
                    if (GetTaskAccessUsersCollection(sTaskIds, ref oDsLatestTAUsers, ref sErr) < 1)
                        throw new Exception(sErr);

                    // If any access rows came back, each task is checked below. If none did, no
                    // task is restricted, and the else branch sets iTaskCount to the table's row
                    // count, replacing the caller's starting value.
                    if (oDsLatestTAUsers != null && oDsLatestTAUsers.Tables.Count > 0 && oDsLatestTAUsers.Tables[0].Rows.Count > 0)
                    {
                        // The loop runs over a copy because rows are removed from the caller's
                        // table inside it. Removing rows from the collection being enumerated
                        // would throw.
                        DataTable oDTasks = oDsTCollection.Tables[0].Copy();
                        DataRow[] drSel;
                        DataRow[] drTasks;
                        bool bIsSuccess = false;

                        foreach (DataRow dr in oDTasks.Rows)
                        {
                            // Access rows are matched on both task id and revision, so a list that
                            // belongs to another revision of the same task does not restrict this
                            // one.
                            drSel = oDsLatestTAUsers.Tables[0].Select("TASK_ID=" + dr["TASK_ID"] + " AND TASK_REVNO=" + dr["TASK_REVNO"]);

                            if (drSel != null && drSel.Length > 0)
                            {
                                bIsSuccess = false;
                                foreach (DataRow eDr in drSel)
                                {
                                    // Exact, case-sensitive comparison with the login name. One
                                    // match is enough to keep the task.
                                    if (eDr["LOGIN_NAME"].ToString().Equals(oTools.LoginName.ToString()))
                                    {
                                        // Counting adds to the value passed in, so the caller's
                                        // starting value is included. Tasks with no access rows
                                        // for their revision are open to everyone and are counted
                                        // as well.
                                        iTaskCount = iTaskCount + 1;
                                        bIsSuccess = true;
                                        break;
                                    }
                                }

                                if (!bIsSuccess)
                                {
                                    // Without a match, the task is removed from the caller's table
                                    // by id and the removal is committed, so the caller's dataset
                                    // is trimmed in place. Example: tasks 10, 11 and 12, with
                                    // access rows for 10 (users A, B) and 12 (user C), and login
                                    // A: 10 and 11 are counted, 12 is removed, and iTaskCount
                                    // grows by 2.
                                    drTasks = oDsTCollection.Tables[0].Select("TASK_ID=" + dr["TASK_ID"]);
                                    if (drTasks != null && drTasks.Length > 0)
                                    {
                                        oDsTCollection.Tables[0].Rows.Remove(drTasks[0]);
                                        oDsTCollection.AcceptChanges();
                                    }
                                }

                            }
                            else
                                iTaskCount = iTaskCount + 1;
                        }
                    }
                    else
                        iTaskCount = oDsTCollection.Tables[0].Rows.Count;
                }
                iRetVal = 1;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }

            return iRetVal;
        }

        /// <summary>
        /// Generic function to update the wbs data to server.
        /// </summary>
        /// <param name="SourceTable">Instance for datatable to update</param>
        /// <param name="DBTableName">Database table name</param>
        /// <param name="sKeyCols">Key columns</param>
        /// <param name="sKeyValues">Key column values</param>
        /// <param name="sKeyColDataTypes">Key column data types</param>
        /// <param name="sExcludeCols">Columns need to exclude in sql query generation</param>
        /// <param name="rsErr">ErrorMessage</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int UpdateDataToServer(DataTable SourceTable, string DBTableName, string[] sKeyCols, string[] sKeyValues, string[] sKeyColDataTypes, string[] sExcludeCols, ref string rsErr)
        {
            int iRetVal = -1;
            int iCmds = 0;
            int iDoCount = 0;
            string[] Commands = null;
            string[] sOut = null;

            try
            {
                // A missing or empty table means there is nothing to save, which counts as
                // success.
                if (SourceTable == null || SourceTable.Rows.Count == 0)
                    return 1;

                // Rows marked 'O' are unchanged. The other rows set the size of the command and
                // output arrays, one slot per row.
                DataRow[] drArray = SourceTable.Select("ROW_STATUS <> 'O'");
                iCmds += drArray.Length;
                Commands = new string[iCmds];
                sOut = new string[iCmds];

                //Below condition to remove RULE_SET_NAME from datatable before action in database.
                //This column was added for bulk update color codification purpose.
                //This column will be visible only after action in "MY WORK LIST" for corresponding task.
                if (SourceTable.Columns.Contains("RULE_SET_NAME") && DBTableName.ToString() != string.Empty && DBTableName.ToString().Trim().ToUpper() == "WBS_DETAILS")
                {                    
                    // Removing the column changes the caller's table. AcceptChanges then commits
                    // the row states of the whole table, while the ROW_STATUS values that mark
                    // added and changed rows stay as they were.
                    SourceTable.Columns.Remove("RULE_SET_NAME");
                    SourceTable.AcceptChanges();
                }

                // MakeSql fills Commands from the table, key columns, key types, key values and
                // excluded columns. A result of -1 is turned into an exception carrying rsErr.
                iRetVal = Shared.SqlTools.MakeSql(SourceTable, DBTableName, ref Commands, ref iDoCount, sKeyCols, sKeyColDataTypes, sKeyValues, sExcludeCols, ref rsErr);
                if (iRetVal == -1)
                    throw new Exception(rsErr);
                // An empty command array means there is nothing to run, so the server is not
                // called.
                if (Commands.Length == 0)
                    return 1;

                // All statements go to ExecuteSQL in a single call. Any result other than 1 is a
                // failure, with Tools' message in rsErr.
                iRetVal = oTools.ExecuteSQL(oTools.Native, Commands, ref sOut, ref rsErr);
                if (iRetVal != 1)
                    throw new Exception(rsErr);

                return 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return -1;
            }
        }

        /// <summary>
        /// Function to update the changes to database.
        /// </summary>
        /// <param name="SourceTable">DataTable, which need to check for changes.</param>
        /// <param name="lstTaskIds">Task IDs</param>
        /// <param name="DBTableName">Table name</param>
        /// <param name="sKeyCols">The primary/partioned columns</param>
        /// <param name="sKeyValues">The primary/partioned columns</param>
        /// <param name="sKeyColDataTypes">The primary/partioned columns</param>
        /// <param name="sExcludeCols">The primary/partioned columns</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int UpdateDataToServer(DataTable SourceTable, List<int> lstTaskIds, string DBTableName, string[] sKeyCols, string[] sKeyValues, string[] sKeyColDataTypes, string[] sExcludeCols, ref string rsErr)
        {
            int iRetVal = -1;
            int iCmds = 0;
            int iDoCount = 0;
            string[] Commands = null;
            string[] sOut = null;

            try
            {
                if (SourceTable == null || SourceTable.Rows.Count == 0)
                    return 1;

                // Exactly the first two ids in lstTaskIds are used. The list must hold at least
                // two ids and the table must contain both tasks; otherwise an index access throws
                // and the method returns -1 with that message.
                DataRow[] drArray = SourceTable.Select("TASK_ID= " + lstTaskIds[0] + " OR TASK_ID=" + lstTaskIds[1]);
                // Both rows are forced to 'U' so they are sent as changed rows even if they were
                // unchanged ('O'); other rows keep their status. Example: ids 40 and 41 select two
                // rows and give command arrays of length 2.
                drArray[0]["ROW_STATUS"] = "U";
                drArray[1]["ROW_STATUS"] = "U";
                iCmds += drArray.Length;
                Commands = new string[iCmds];
                sOut = new string[iCmds];

                // Unlike the other overload, RULE_SET_NAME is not removed here, and the array size
                // comes from the two forced rows instead of from every row not marked 'O'.
                iRetVal = Shared.SqlTools.MakeSql(SourceTable, DBTableName, ref Commands, ref iDoCount, sKeyCols, sKeyColDataTypes, sKeyValues, sExcludeCols, ref rsErr);
                if (iRetVal == -1)
                    throw new Exception(rsErr);
                if (Commands.Length == 0)
                    return 1;

                iRetVal = oTools.ExecuteSQL(oTools.Native, Commands, ref sOut, ref rsErr);
                if (iRetVal != 1)
                    throw new Exception(rsErr);

                return 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return -1;
            }
        }



        /// <summary>
        /// Function to get the task resource list
        /// </summary>
        /// <param name="iTaskId">Task ID</param>
        /// <param name="sResources">Resources of the task</param>
        /// <param name="rsErr">Error message</param>
        /// <returns>
        ///     On success 1 otherwise -1
        /// </returns>
        public int GetTaskResources(int iTaskId, ref string sResources, ref string rsErr)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // Reads the resource rows of one task. Only LOGIN_NAME is used below.
                saTemp[0] = "*, SELECT TASK_ID, LOGIN_NAME, DURATION, " +
                            "  LAST_EDITED_BY, LAST_EDITED_ON " +
                            " FROM WBS_TASK_RESOURCE_DUR" +
                            " WHERE TASK_ID=" + iTaskId;
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref rsErr);
                // On failure the thrown text is the fixed message followed by sErr, a local that
                // GetData does not fill. The exception text then replaces rsErr.
                if (iRetVal != 1)
                    throw new Exception(oTools.GetMessage("Failed to get resource list.", 2100145, true) +
                            "\n\n" + sErr);

                sResources = "";
                // Logins are joined with commas. Example: rows P and Q give 'P,Q' once the
                // trailing comma is cut.
                foreach (DataRow dr in oDs.Tables[0].Rows)
                {
                    sResources = sResources + dr["LOGIN_NAME"].ToString() + ",";
                }
                // With no resource rows, sResources is empty and Substring(0, -1) throws. A task
                // without resources therefore returns -1 with that exception's message.
                sResources = sResources.Substring(0, sResources.Length - 1);

                return 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return -1;
            }
        }

        /// <summary>
        /// To Sort recent list with respective to the opened date and time.
        /// </summary>
        /// <param name="oDtRecentList"> Recent List information </param>
        /// <param name="sKeyField"> Key field to Join the above listed two Tables </param>
        /// <param name="oDtDetailed"> These tables act as a joint table to sort the filtered detailed datatable </param>
        /// <param name="oDsSortedList"> Output sorted list information </param>
        public void SortRecentList(DataTable oDtRecentList, string sKeyField, DataTable oDtDetailed, ref DataSet oDsSortedList)
        {
            try
            {
                // The OPENED_ON column is added to the caller's detailed table itself. Calling
                // again with the same table throws on the duplicate column; the empty catch
                // swallows this and oDsSortedList is left unchanged.
                oDtDetailed.Columns.Add("OPENED_ON", typeof(DateTime));

                foreach (DataRow dr in oDtDetailed.Rows)
                {
                    // Find uses a two-part key, so oDtRecentList needs a primary key of (numeric
                    // key, login) in that order. The key field's value is converted to int to
                    // match the first part.
                    DataRow oDdr = oDtRecentList.Rows.Find(new object[] { Convert.ToInt32(dr[sKeyField].ToString()), oTools.LoginName });

                    // Rows the current user never opened keep a null OPENED_ON.
                    if (oDdr == null)
                        continue;
                    else
                    {
                        dr["OPENED_ON"] = oDdr["OPENED_ON"];
                        // AcceptChanges keeps the copied date from showing as a pending change on
                        // that row.
                        dr.AcceptChanges();
                    }
                }

                // Sorts newest first. Null OPENED_ON values sort lowest, so rows never opened end
                // up last.
                DataRow[] drArr = oDtDetailed.Select("", "OPENED_ON DESC");

                oDsSortedList = new DataSet();
                // Merging the sorted rows into a fresh dataset gives a single table in that order,
                // named after the source table. Any exception along the way is swallowed.
                oDsSortedList.Merge(drArr);
            }
            catch { }
        }
        /// <summary>
        /// To get the order type
        /// </summary>
        /// <param name="iOrderId">Work Breakdown Id</param>
        /// <param name="oDsOrderType">Order Type </param>
        /// <returns> Returns 1 if the count is greater
        ///          returns 0 if count is zero
        ///          returns -1, if Exception occures
        /// </returns>
        public int Has_WbsForTheOrderType(int iOrderId, DataSet oDsOrderType)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            System.Text.StringBuilder oBuild = new System.Text.StringBuilder();
            DataSet oDs = new DataSet();
            try
            {
                if (oDsOrderType != null && oDsOrderType.Tables.Count > 0 && oDsOrderType.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsOrderType.Tables[0].Rows)
                    {
                        // Each order type adds an OR term. ORDER_TYPE_ID=-999 is the fixed first
                        // term, so the bracket stays valid with no order types. Example: types 3
                        // and 5 with order 7 give 'ORDER_ID<>7 AND (ORDER_TYPE_ID=-999 OR
                        // ORDER_TYPE_ID = 3 OR ORDER_TYPE_ID = 5)'.
                        oBuild.Append(" OR ORDER_TYPE_ID = " + dr["ORDER_TYPE_ID"]);
                    }
                }

                saTemp[0] = "*, SELECT count(*) " +
                            " FROM ORDER_TYPE" +
                            " WHERE " +
                            " ORDER_ID<>" + iOrderId +
                            " AND (ORDER_TYPE_ID=-999 " + oBuild + ")";
                // The GetData code is not checked. If no table comes back, the read below throws
                // and the catch returns 0.
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);

                // Returns 1 when another order already uses one of these order types, and 0
                // otherwise.
                if (Convert.ToInt32(oDs.Tables[0].Rows[0][0]) > 0)
                {
                    iRetVal = 1;
                }
                else
                {
                    iRetVal = 0;
                }

                return iRetVal;
            }
            catch
            {
                return 0;
            }
            finally
            {
                //NO-OP
            }
        }

        /// <summary>
        /// Function to check the WBS Master exist for the order type
        /// </summary>
        /// <param name="oDsOrderType"></param>
        /// <returns>
        /// return 1 on success
        /// return 0 on failure
        /// return -1 if any excption occures
        /// </returns>
        public int Has_WbsMasterForTheOrderType(DataSet oDsOrderType)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            System.Text.StringBuilder oBuild = new System.Text.StringBuilder();
            DataSet oDs = new DataSet();
            try
            {
                if (oDsOrderType != null && oDsOrderType.Tables.Count > 0 && oDsOrderType.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsOrderType.Tables[0].Rows)
                    {
                        // Same OR chain as Has_WbsForTheOrderType. Here the chain is the whole
                        // WHERE clause, so it needs no brackets.
                        oBuild.Append(" OR ORDER_TYPE_ID = " + dr["ORDER_TYPE_ID"]);
                    }
                }
                saTemp[0] = "*, SELECT count(*) " + " FROM WBS_HEADER_MST" +
                            " WHERE " +
                            "  ORDER_TYPE_ID=-999" + oBuild;
                

                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);

                // Returns 1 when a WBS master exists for any of the order types and 0 when none
                // does. Any exception also returns 0.
                if (Convert.ToInt32(oDs.Tables[0].Rows[0][0]) > 0)
                {
                    iRetVal = 1;
                }
                else
                {
                    iRetVal = 0;
                }

                return iRetVal;
            }
            catch
            {
                return 0;
            }
            finally
            {
                //NO-OP
            }
        }

        /// <summary>
        /// Function to assign Document Category List for Document Task based on Task Category and Task Type
        /// </summary>
        /// <param name="iTaskCatId"></param>
        /// <param name="iTaskTypeId"></param>
        /// <param name="oDsDocCategory"></param>
        public void AssignDocumentCategoryList(int iTaskCatId, int iTaskTypeId, ref DataSet oDsDocCategory)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            DataSet oDs = new DataSet();

            // Replaced first, so after a failure the caller holds an empty dataset. There is no
            // catch here, so errors reach the caller as exceptions.
            oDsDocCategory = new DataSet();
            // Selects the document category codes allowed for this task category and type pair,
            // renamed to CATE_CODE to match the document category lookup column.
            saTemp[0] = "*,SELECT DOC_CATE_CODE AS CATE_CODE from WBS_TASK_TYPE_DOC_CATE where TASK_CAT_ID=" + iTaskCatId + " AND TASK_TYPE_ID=" + iTaskTypeId;
            iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
            if (iRetVal != 1 || oDs.Tables.Count == 0)
                throw new Exception(sErr);

            // A copy is added because the query's table already belongs to oDs, and a DataTable
            // can belong to only one DataSet.
            oDsDocCategory.Tables.Add(oDs.Tables[0].Copy());

            // The '<More...>' entry is appended once, as the last row. If the query already
            // returned it, no second copy is added. AcceptChanges leaves every row unchanged.
            // Example: codes A and B give A, B, <More...>.
            DataRow[] drArr = oDsDocCategory.Tables[0].Select("CATE_CODE='<More...>'");
            if (drArr.Length == 0)
            {
                DataRow dr = oDsDocCategory.Tables[0].NewRow();
                dr["CATE_CODE"] = "<More...>";
                oDsDocCategory.Tables[0].Rows.Add(dr);
                oDsDocCategory.AcceptChanges();
            }
        }

        /// <summary>
        /// Function to get the task genealogy details.
        /// </summary>
        /// <param name="oDtTasks">Existing given task</param>
        /// <param name="oDtSelected">Task under the given task</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int GetTaskAndSubTaskDet(DataTable oDtTasks, ref DataTable oDtSelected)
        {
            oDtSelected = new DataTable();
            try
            {
                #region SUB TASKS

                // Returns the whole structure under the selected tasks.                
                string sKeyField = string.Empty;
                // Builds a comma list of the given task ids, for example '5,9'.
                foreach (DataRow dr in oDtTasks.Rows)
                {
                    if (sKeyField.Length > 0)
                        sKeyField += ",";
                    sKeyField += dr["TASK_ID"].ToString();
                }
                string[] saTemp = new string[1];
                string sErr = string.Empty;
                DataSet oDs = new DataSet();
                if (sKeyField.Length > 0)
                {
                    // Recursive query. The anchor takes rows whose PARENT_ID is one of the given
                    // tasks, and each further step adds the children of rows already found. The
                    // given tasks themselves are not returned. Example: task 5 with child 6 and
                    // grandchild 7 gives rows 6 and 7.
                    saTemp[0] = string.Format(@"*,
                                WITH TREETEST
                                (
                                WBS_ID,TASK_ID
                                ,TASK_NAME,SLNO,TASK_REVNO,PARENT_ID,STATUS
                                ,PERCENT_COMPLETED,IS_SUMMARY,IS_DOCUMENTTASK,GENO_KEY,DOC_GENO_KEY,DOC_NO,SHEET_NO,
                                CLIENT_DOC_NO,VENDOR_DOC_NO,DOC_TYPE_CODE,DOC_ORGIN_CODE,ORGIN_NAME_CODE,AREACODE_ID,SYSTEM_ID
                                ) AS 
	                                (
		                                SELECT WBS_ID,TASK_ID
		                                ,TASK_NAME,SLNO,TASK_REVNO,PARENT_ID,STATUS
		                                ,PERCENT_COMPLETED,IS_SUMMARY,IS_DOCUMENTTASK,GENO_KEY,DOC_GENO_KEY,DOC_NO,SHEET_NO,CLIENT_DOC_NO,VENDOR_DOC_NO,DOC_TYPE_CODE,DOC_ORGIN_CODE,ORGIN_NAME_CODE,AREACODE_ID,SYSTEM_ID
                                   FROM WBS_DETAILS    WHERE PARENT_ID  in
					                                ({0}) 
		                                UNION ALL    
		                                SELECT WD.WBS_ID,WD.TASK_ID
		                                ,WD.TASK_NAME,WD.SLNO,WD.TASK_REVNO,WD.PARENT_ID,WD.STATUS
		                                ,WD.PERCENT_COMPLETED,WD.IS_SUMMARY,WD.IS_DOCUMENTTASK,WD.GENO_KEY,WD.DOC_GENO_KEY,WD.DOC_NO,WD.SHEET_NO,WD.CLIENT_DOC_NO,WD.VENDOR_DOC_NO,WD.DOC_TYPE_CODE,WD.DOC_ORGIN_CODE,WD.ORGIN_NAME_CODE,WD.AREACODE_ID,WD.SYSTEM_ID 
		                                FROM WBS_DETAILS WD    
		                                INNER JOIN TREETEST D    ON WD.PARENT_ID = D.TASK_ID 
	                                 )
	                                 SELECT * FROM TREETEST ", sKeyField);
                    // The GetData code is ignored. A failed or empty query leaves oDtSelected as
                    // the empty table created above, and the method still returns 1.
                    oTools.GetData(oTools.Native, saTemp, ref oDs, ref sErr);
                }
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    oDtSelected = oDs.Tables[0].Copy();
                }
                #endregion

                return 1;
            }
            catch
            {
                // Exceptions set the output to null and return -1, so callers check for null as
                // well as for an empty table.
                oDtSelected = null;
                return -1;
            }
        }

        /// <summary>
        /// Method to get all the childs for the selected tasks from database.
        /// </summary>
        /// <param name="oDtSeletedTasks">Selected tasks</param>
        /// <param name="oDtTasks">All the tasks and child tasks</param>
        /// <param name="sErr">Error Message</param>
        /// <returns>
        ///     1 - Success
        ///     -1 - Failure
        /// </returns>
        public int GetAllSelectedTasksChildsFromDb(DataTable oDtSeletedTasks, ref DataTable oDtTasks, ref string sErr)
        {
            oDtTasks = new DataTable();
            DataSet oDsTasks = null;
            string[] saTemp = new string[1];
            string sTask = string.Empty;
            int iWbsId = 0;
            int iRetVal = 1;
            try
            {
                if (oDtSeletedTasks != null && oDtSeletedTasks.Rows.Count > 0)
                {
                    foreach (DataRow dr in oDtSeletedTasks.Rows)
                    {
                        // Builds the id list and takes the WBS id from the first row whose WBS_ID
                        // parses to a positive number. All selected tasks are expected to share
                        // that one WBS.
                        sTask = sTask + dr["TASK_ID"].ToString() + ",";

                        if (!(iWbsId > 0))
                            int.TryParse(dr["WBS_ID"].ToString(), out iWbsId);
                    }
                }
                if (sTask.Length > 0)
                {
                    sTask = sTask.Substring(0, sTask.Length - 1);
                    oDsTasks = new DataSet();
                    // Calls WBS_TASK_DETAILS with the WBS id, the comma list as a Unicode string
                    // and the login, each text passed through CompileSQL. Which rows come back is
                    // decided on the server.
                    saTemp[0] = "*,WBS_TASK_DETAILS " + iWbsId + ", N'" + oTools.CompileSQL(sTask) + "' , N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                    iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDsTasks, ref sErr);

                    // Only a successful call that returns a table fills oDtTasks; otherwise the
                    // empty table stays and GetData's code is returned. With no selected tasks
                    // nothing is queried and 1 is returned.
                    if (iRetVal == 1 && oDsTasks != null && oDsTasks.Tables.Count > 0)
                    {
                        oDtTasks = oDsTasks.Tables[0].Copy();
                    }
                }
                return iRetVal;
            }
            catch(Exception exp)
            {
                sErr = exp.Message;
                oDtTasks = null;
                return -1;
            }
        }

        /// <summary>
        /// Method to get all the childs for the selected tasks.
        /// Get the childs and filter the selected tasks and get it.
        /// </summary>
        /// <param name="oDtSeletedTasks">Selecte tasks</param>
        /// <param name="oDsAllTasks">All the tasks</param>
        /// <param name="SelectParentNodes">
        /// true - returns the childs with parent nodes
        /// </param>
        /// <returns></returns>
        public DataTable GetAllSelectedTasks_Childs(DataTable oDtSeletedTasks, DataSet oDsAllTasks, bool SelectParentNodes)
        {
            DataTable oDtTasks = null;
            try
            {

                // An empty selection returns null, not an empty table.
                if (oDtSeletedTasks.Rows.Count == 0)
                    return oDtTasks;

                // The result table takes the selected table's schema. ImportRow later copies
                // values by column name.
                oDtTasks = oDtSeletedTasks.Clone();

                // TASK_ID is the key, so a task reached twice, for instance from two selected
                // ancestors, is imported only once: the second ImportRow throws a constraint error
                // that the empty catch ignores.
                oDtTasks.PrimaryKey = new DataColumn[] { oDtTasks.Columns["TASK_ID"] };

                foreach (DataRow dr in oDtSeletedTasks.Rows)
                {
                    // Get the child node and sub child nodes.
                    oDsAllTasks.Tables["TASKS"].DefaultView.RowFilter = "PARENT_ID=" + dr["TASK_ID"].ToString();
                    // The filter is set on the shared default view of the caller's TASKS table.
                    // ToTable copies the matching children, so the recursive calls can change the
                    // filter while this list is being walked.
                    DataTable oDtTemp = oDsAllTasks.Tables["TASKS"].DefaultView.ToTable();
                    if (oDtTemp.Rows.Count > 0)
                    {
                        // Descendants are added before their parent, so the result runs bottom-up.
                        // Example: selected task 1 with children 2 (a leaf) and 3 (with child 4)
                        // yields 2, 4 without parent nodes, and 2, 4, 3, 1 with them.
                        GetSubTasks(oDtTemp, oDsAllTasks, ref oDtTasks, SelectParentNodes);

                        // For Delete task, the parent node information needs.
                        if (SelectParentNodes)
                        {
                            try
                            {
                                oDtTasks.ImportRow(dr);
                            }
                            catch{}
                        }
                    }
                    else
                    {
                        try
                        {
                            // A selected task with no children is always included, whatever
                            // SelectParentNodes says.
                            oDtTasks.ImportRow(dr);
                        }
                        catch{}
                    }
                }
                // The shared filter is cleared so the TASKS view shows all rows again. After an
                // exception the filter stays as it was.
                oDsAllTasks.Tables["TASKS"].DefaultView.RowFilter = string.Empty;

                return oDtTasks;
            }
            catch
            {
                oDtTasks = null;
                return oDtTasks;
            }
        }

        /// <summary>
        /// Get recursively all the child nodes and sub nodes along with the selected nodes.
        /// </summary>
        /// <param name="oDtFilteredTasks">Filtered tasks which are initiazed with selected nodes and updated with sub nodes.</param>
        /// <param name="oDsAllTasks">Instance of all tasks.</param>
        /// <param name="roDtChilds">Returns all the child nodes and sub nodes.</param>
        /// <param name="SelectParentNodes">
        /// true - returns the childs with parent nodes
        /// </param>
        public void GetSubTasks(DataTable oDtFilteredTasks, DataSet oDsAllTasks, ref DataTable roDtChilds, bool SelectParentNodes)
        {
            try
            {
                foreach (DataRow dr in oDtFilteredTasks.Rows)
                {
                    // Get the child node and sub child nodes.
                    oDsAllTasks.Tables["TASKS"].DefaultView.RowFilter = "PARENT_ID=" + dr["TASK_ID"].ToString();
                    DataTable oDtTemp = oDsAllTasks.Tables["TASKS"].DefaultView.ToTable();

                    if (oDtTemp.Rows.Count > 0)
                    {
                        // A row that is its own parent matches its own PARENT_ID filter and would
                        // recurse forever. It is imported instead, and the method returns at once,
                        // skipping the rest of this level's rows.
                        if (dr["TASK_ID"].ToString() == dr["PARENT_ID"].ToString())
                        {
                            try
                            {
                                roDtChilds.ImportRow(dr);
                            }
                            catch { }
                            return;
                        }
                        // Depth-first: the child's whole subtree is added before this row itself.
                        GetSubTasks(oDtTemp, oDsAllTasks, ref roDtChilds, SelectParentNodes);

                        // For Delete task, the parent node information needs.
                        if (SelectParentNodes)
                        {
                            try
                            {
                                roDtChilds.ImportRow(dr);
                            }
                            catch{}
                        }
                    }
                    else
                    {
                        try
                        {
                            // Rows with no children are always added, whatever SelectParentNodes
                            // says.
                            roDtChilds.ImportRow(dr);
                        }
                        catch{}
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Function to get recursively the child records from all the tasks.
        /// </summary>
        /// <param name="DataTable_ChildRows">returns the child records</param>
        /// <param name="oDtCilds">selected child record needs to collect the child records of each child records</param>
        /// <param name="oDsAllTasks">all tasks in table format</param>
        public void GetChildNodes(ref DataTable DataTable_ChildRows, DataTable oDtCilds, DataSet oDsAllTasks)
        {
            try
            {
                // While the output has no rows yet, it is replaced by an empty clone of TASKS so
                // imported rows keep every column. A fresh table with no columns, as the overload
                // below passes, would otherwise receive rows carrying no values.
                if (DataTable_ChildRows == null || DataTable_ChildRows.Rows.Count == 0)
                {
                    DataTable_ChildRows = oDsAllTasks.Tables["TASKS"].Clone();
                }

                foreach (DataRow dr in oDtCilds.Rows)
                {
                    oDsAllTasks.Tables["TASKS"].DefaultView.RowFilter = "PARENT_ID=" + dr["TASK_ID"].ToString();
                    DataTable oDtTemp = oDsAllTasks.Tables["TASKS"].DefaultView.ToTable();

                    // The filter is cleared before recursing, so the TASKS view is left unfiltered
                    // when the walk ends.
                    oDsAllTasks.Tables["TASKS"].DefaultView.RowFilter = string.Empty;
                    // Each row is added before its own children, giving top-down order, and the
                    // rows passed in are always included. Example: input rows 2 and 3, where 3 has
                    // child 4, yield 2, 3, 4.
                    DataTable_ChildRows.ImportRow(dr);
                    if (oDtTemp.Rows.Count > 0)
                    {
                        GetChildNodes(ref DataTable_ChildRows, oDtTemp, oDsAllTasks);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Function to get recursively the child records from all the tasks.
        /// </summary>
        /// <param name="oDtSelectedNodes">Selected tasks.</param>
        /// <param name="oDsAllTasks">All tasks and all the taskvs in it.</param>
        /// <returns></returns>
        public DataSet GetChildNodes(DataTable oDtSelectedNodes, DataSet oDsAllTasks)
        {
            DataSet ChildTasks = new DataSet();
            try
            {
                DataTable DataTable_ChildRows;
                foreach (DataRow dr in oDtSelectedNodes.Rows)
                {
                    DataTable_ChildRows = null;
                    // Each selected task gets its own new output table.
                    DataTable_ChildRows = new DataTable();

                    oDsAllTasks.Tables["TASKS"].DefaultView.RowFilter = "PARENT_ID=" + dr["TASK_ID"].ToString();
                    // Only the children are passed on, so the selected task itself does not appear
                    // in its table.
                    DataTable oDtTemp = oDsAllTasks.Tables["TASKS"].DefaultView.ToTable();
                    oDsAllTasks.Tables["TASKS"].DefaultView.RowFilter = string.Empty;

                    GetChildNodes(ref DataTable_ChildRows, oDtTemp, oDsAllTasks);
                    if (DataTable_ChildRows != null)
                    {
                        // Every table is a clone of TASKS and so shares that name. Later ones are
                        // renamed with the current table count: the first stays TASKS, the second
                        // becomes TASKS1, the third TASKS2. A selected task without children still
                        // adds an empty table.
                        if (ChildTasks.Tables.Contains(DataTable_ChildRows.TableName))
                            DataTable_ChildRows.TableName = DataTable_ChildRows.TableName + ChildTasks.Tables.Count;
                        ChildTasks.Tables.Add(DataTable_ChildRows);
                        ChildTasks.AcceptChanges();
                    }
                }
            }
            catch { }
            // Exceptions are swallowed, and the tables gathered so far are returned.
            return ChildTasks;
        }

        /// <summary>
        /// Method to get all the childs for the selected tasks.
        /// Get the childs and filter the selected tasks and get it.
        /// </summary>
        /// <param name="_TreeListMultiSelection">Selected item collection.</param>
        /// <param name="SelectParentNodes"></param>
        /// <returns>returns tasks selected along with the childs.</returns>
        public DataTable GetAllSelectedTasks_Childs(DevExpress.XtraTreeList.TreeListMultiSelection _TreeListMultiSelection, bool SelectParentNodes)
        {
            DataTable oDtTasks = null;
            try
            {
                if (_TreeListMultiSelection.Count == 0)
                    return oDtTasks;

                // Painting of the tree list is suspended while rows are read. The tree list's data
                // source must be a DataView for the casts below.
                _TreeListMultiSelection[0].TreeList.BeginUpdate();
                // The result takes the schema of the bound view. ToTable().Clone() gives its
                // columns without rows.
                oDtTasks = ((DataView)_TreeListMultiSelection[0].TreeList.DataSource).ToTable().Clone();

                // Keyed on TASK_ID, so duplicates from overlapping selections are dropped through
                // the swallowed constraint exception.
                oDtTasks.PrimaryKey = new DataColumn[] { oDtTasks.Columns["TASK_ID"] };

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in _TreeListMultiSelection)
                {
                    if (node.HasChildren)
                    {
                        GetSubTasks(node, ref oDtTasks, SelectParentNodes);

                        // For Delete task, the parent node information needs.
                        if (SelectParentNodes)
                        {
                            try
                            {
                                // node.Id is used as the row index into a copy of the bound view,
                                // which relies on a bound node's Id being its record position in
                                // the data source. Each import copies the whole view again.
                                oDtTasks.ImportRow(((DataView)node.TreeList.DataSource).ToTable().Rows[node.Id]);
                            }
                            catch{}
                        }
                    }
                    else
                    {
                        try
                        {
                            // A selected node without children is always included, whatever
                            // SelectParentNodes says.
                            oDtTasks.ImportRow(((DataView)node.TreeList.DataSource).ToTable().Rows[node.Id]);
                        }
                        catch{}
                    }
                }

                _TreeListMultiSelection[0].TreeList.EndUpdate();

                return oDtTasks;
            }
            catch
            {
                oDtTasks = null;
                return oDtTasks;
            }
        }


        /// <summary>
        /// Get recursively all the child nodes and sub nodes along with the selected nodes.
        /// </summary>
        /// <param name="oNode">Selected Node</param>
        /// <param name="roDtChilds">Child Information</param>
        /// <param name="SelectParentNodes"></param>
        public void GetSubTasks(DevExpress.XtraTreeList.Nodes.TreeListNode oNode, ref DataTable roDtChilds, bool SelectParentNodes)
        {
            // Walks the node's children depth-first. A child with children contributes its
            // descendants first and then itself when SelectParentNodes is true; leaf children are
            // always imported. The node passed in is never added here.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oChildNode in oNode.Nodes)
            {
                if (oChildNode.HasChildren)
                {
                    GetSubTasks(oChildNode, ref roDtChilds, SelectParentNodes);

                    // For Delete task, the parent node information needs.
                    if (SelectParentNodes)
                    {
                        try
                        {
                            roDtChilds.ImportRow(((DataView)oChildNode.TreeList.DataSource).ToTable().Rows[oChildNode.Id]);
                        }
                        catch{}
                    }
                }
                else
                {
                    try
                    {
                        // Leaf rows are looked up through the parent's tree list, which is the
                        // same tree list as the child's, using the child's Id.
                        roDtChilds.ImportRow(((DataView)oNode.TreeList.DataSource).ToTable().Rows[oChildNode.Id]);
                    }
                    catch{}
                }
            }
        }

        /// <summary>
        /// Get recursively all the child nodes and sub nodes along with the selected nodes.
        /// </summary>
        /// <param name="oNode">Selected Node</param>
        /// <param name="roDtChilds">Child Information</param>
        public void GetAllSubTasks(DevExpress.XtraTreeList.Nodes.TreeListNode oNode, ref DataTable roDtChilds)
        {
            // Created from the bound view's schema on the first call. Recursive calls pass the
            // partly filled table back in.
            if (roDtChilds == null)
                roDtChilds = ((DataView)oNode.TreeList.DataSource).ToTable().Clone();

            // Unlike GetSubTasks, nodes with children are always included, after their
            // descendants, and oNode itself is never added. Example: a node with children 2 and 3,
            // where 3 has child 4, yields 2, 4, 3.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oChildNode in oNode.Nodes)
            {
                if (oChildNode.HasChildren)
                {
                    GetAllSubTasks(oChildNode, ref roDtChilds);

                    try
                    {
                        roDtChilds.ImportRow(((DataView)oChildNode.TreeList.DataSource).ToTable().Rows[oChildNode.Id]);
                    }
                    catch{}
                }
                else
                {
                    try
                    {
                        roDtChilds.ImportRow(((DataView)oNode.TreeList.DataSource).ToTable().Rows[oChildNode.Id]);
                    }
                    catch{}
                }
            }
        }

        /// <summary>
        /// Function to check the Default Task Category and Default Task Type
        /// </summary>
        /// <param name="oDsGeneral"></param>
        /// <param name="rsErr"></param>
        /// <returns>
        ///     If Success return 1
        ///     Else -1
        /// </returns>
        public int GetDefaultTaskCategoryType(ref DataSet oDsGeneral, ref string rsErr)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saTemp = new string[1];
            try
            {
                oDsGeneral = new DataSet();
                // Category and type descriptions come from their masters for every category-type
                // pair flagged IS_DEFAULT=1. The inner joins drop a pair whose category or type
                // master row is missing.
                saTemp[0] = "*, SELECT WBS_TASK_CATEGORY_MSTR.TASK_CAT_DESC, WBS_TASK_TYPE_MSTR.TASK_TYPE_DESC,  WBS_TASK_CATE_TYPE_MSTR.TASK_CAT_ID, WBS_TASK_CATE_TYPE_MSTR.TASK_TYPE_ID,  WBS_TASK_CATE_TYPE_MSTR.IS_DEFAULT FROM WBS_TASK_CATE_TYPE_MSTR INNER JOIN  WBS_TASK_CATEGORY_MSTR ON  WBS_TASK_CATE_TYPE_MSTR.TASK_CAT_ID = WBS_TASK_CATEGORY_MSTR.TASK_CAT_ID  INNER JOIN WBS_TASK_TYPE_MSTR ON  WBS_TASK_CATE_TYPE_MSTR.TASK_TYPE_ID = WBS_TASK_TYPE_MSTR.TASK_TYPE_ID  WHERE WBS_TASK_CATE_TYPE_MSTR.IS_DEFAULT=1";
                iRetVal = oTools.GetData(oTools.Native, saTemp, ref oDsGeneral, ref sErr);
                
                if (iRetVal != 1)
                    throw new Exception(sErr);

                // Having no default pair is an error with its own message. Several default pairs
                // are allowed; the string overload uses the first.
                if (!(oDsGeneral != null && oDsGeneral.Tables.Count > 0) || !(oDsGeneral.Tables[0].Rows.Count > 0))
                    throw new Exception("Default task category and type not set.");

                return 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
				return -1;
            }
        }

        /// <summary>
        /// Function ti get the default Task Category and default Task Type
        /// </summary>
        /// <param name="sTaskCategory">Task Category</param>
        /// <param name="sTaskType">Task Type</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     If Success return 1
        ///     Else -1
        /// </returns>
        public int GetDefaultTaskCategoryType(ref string sTaskCategory, ref string sTaskType, ref string rsErr)
        {
            int iRetval = 0;
            string sErr = "";
            try
            {
                DataSet oDs = new DataSet();
                // Delegates the query and uses only the first row's two descriptions. The ids are
                // not returned.
                iRetval = GetDefaultTaskCategoryType(ref oDs, ref sErr);
                if (iRetval != 1)
                    throw new Exception(sErr);

                sTaskCategory = oDs.Tables[0].Rows[0]["TASK_CAT_DESC"].ToString();
                sTaskType = oDs.Tables[0].Rows[0]["TASK_TYPE_DESC"].ToString();

                return 1;
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                return -1;
            }
        }

        /// <summary>
        /// Function to add the related items to task
        /// </summary>
        /// <param name="eObjectType">Object Type</param>
        /// <param name="oDsParam">Object Details</param>
        /// <param name="oDsObjects">Related Objects Information</param>
        /// <param name="oDsCorrespondence">Correspondence Information</param>
        /// <param name="iTask_RevNo">Revision number of the task</param>
        /// <param name="oDsRes">Resource Information</param>
        /// <param name="sErr">Error Message</param>
        /// <param name="iFormCancelled">Form Status</param>
        /// <param name="IsDisableLinkedDoc">Need to Disable Linked Document</param>
        /// <param name="sFileName">File path of the document to add</param>
        /// <param name="eFileType">Type of the file to add</param>
        /// <returns>
        /// returns 1, on success
        /// returns -1, on failure
        /// </returns>
        public int AddRelatedItemsToTask(Shared.Enumerators.WorkBreakdown.ObjectType eObjectType, DataSet oDsParam, ref DataSet oDsObjects, ref DataSet oDsCorrespondence, 
            int iTask_RevNo, ref DataSet oDsRes, ref string sErr, ref int iFormCancelled, bool IsDisableLinkedDoc, string sFileName, AddFileType eFileType)
        {
            int iRetVal = -1;
            int iExisRevNo = -1;
            string[] saTemp = new string[2];
            string[] saDoc = new string[2];
            DataSet oDs = new DataSet();
            int iFlagForDocGen = 0;
            bool bIsDocumentTask = false;            
            WSecurity.CSecurity objCSecurity = new WSecurity.CSecurity(ref oTools);
            bool bInitializeWorkFlow = false;

            try
            {
                // A caller's true is kept. A false is turned into true only when the instance was
                // built with link status 4.
                if (!IsDisableLinkedDoc)
                {
                    if (this.iLinkStatus == 4)
                    {
                        IsDisableLinkedDoc = true;
                    }
                    else
                    {
                        IsDisableLinkedDoc = false;
                    }
                }

                oTools.Msg("Add new Object");
                // The task's objects go to the window for every relation but correspondence (the task dialog passes Document,
                // the WBS and the workspace TASK, a drop on the WBS WBS); the window adds the related rows to them.
                if (eObjectType != Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence)
                {
                    // The form works on a copy, so the caller's datasets change only through the
                    // merges after the dialog. With oDsObjects null, the copy is the empty dataset
                    // created above.
                    if (oDsObjects != null)
                        oDs = oDsObjects.Copy();
                }
                else
                {
                    if (oDsCorrespondence == null)
                        oDs = new DataSet();
                    else
                        oDs = oDsCorrespondence.Copy();
                }

                // The task counts as a document task only when the column exists, holds a
                // non-empty value, and that value converts to DocumentTask.Yes. A non-numeric
                // value throws and the method returns -1.
                if (oDsParam.Tables[0].Columns.Contains("IS_DOCUMENTTASK") && oDsParam.Tables[0].Rows[0]["IS_DOCUMENTTASK"] != System.DBNull.Value && 
                    oDsParam.Tables[0].Rows[0]["IS_DOCUMENTTASK"] != (object)string.Empty && Convert.ToInt32(oDsParam.Tables[0].Rows[0]["IS_DOCUMENTTASK"].ToString()) == (int)Shared.Enumerators.WorkBreakdown.DocumentTask.Yes)
                    bIsDocumentTask = true;                

                Workflow.cWorkFlow oWf = new Workflow.cWorkFlow(ref oTools);
                bool bHasWorkFlow = false;
                bool bIsWorkActive = false;
                int iIsActiveFlag = 0;
                int iTaskId = -1;

                //To get the task id
                int.TryParse(oDsParam.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTaskId);

                //To check whether the task has workflow and the workflow is active
                if (oWf.HasWorkFlow(iTaskId, "TSK", ref bHasWorkFlow, ref iIsActiveFlag, ref sErr) == 1)
                {
                    // Permission gate. It runs only when the workflow query returns 1; otherwise
                    // no permission check is made here. With a workflow, a user in the active
                    // stage may add objects without Update rights, and anyone else needs Update on
                    // the task. If CurrUsrInActStage does not return 1, no check is made.
                    if (bHasWorkFlow)
                    {
                        //To check whether the logged in user is in a active stage
                        //this is to allow the active stage users to add objects 
                        //even without the work order/task update permissions.
                        if (oWf.CurrUsrInActStage(iTaskId, "TSK", ref bIsWorkActive, ref sErr) == 1)
                        {
                            //the logged in user has not associtated with an active stage
                            if (!bIsWorkActive)
                            {
                                //check for the workorder/task update permissions.
                                //if no permissions it will not allow to update
                                if (!objCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Task,
                                    oTools.ConvertToInt(oDsParam.Tables[0].Rows[0]["TASK_ID"].ToString()),
                                    oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref sErr))
                                {
                                    // A refusal returns -1 with sErr as the security check left
                                    // it, and the dialog is never shown.
                                    return -1;
                                }
                            }
                        }
                    }
                    else
                    {
                        //if task having no workflow do like in TaskProergess module
                        //to check the user permissions and update the task
                        if (!objCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Task,
                            oTools.ConvertToInt(oDsParam.Tables[0].Rows[0]["TASK_ID"].ToString()),
                            oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref sErr))
                        {
                            // Without a workflow, Update permission on the task is required before
                            // the dialog opens.
                            return -1;
                        }
                    }
                }

                // The form edits oDs, oDsRes and oDsParam by ref. The row 0 fields copied below
                // must exist in oDsParam, and the ones read with Convert.ToInt32 (TASK_ID,
                // ORDER_ID, DOC_GENO_KEY, SUMM_TASK) must hold integers, or the conversion throws
                // and the method returns -1.
                frmRelateObject ofrmNucObj = new frmRelateObject(ref oTools,
                                                        Convert.ToInt32(oDsParam.Tables[0].Rows[0]["TASK_ID"].ToString()),
                                                        iTask_RevNo, eObjectType, ref oDs, ref oDsRes, ref oDsParam);
                ofrmNucObj.iPart_geno_key = iPart_Geno_key;
                ofrmNucObj.StartPosition = FormStartPosition.CenterScreen;
                ofrmNucObj.bIsDocumentTask = bIsDocumentTask;
                ofrmNucObj.iOrderID = Convert.ToInt32(oDsParam.Tables[0].Rows[0]["ORDER_ID"].ToString());
                ofrmNucObj.iDocGen = Convert.ToInt32(oDsParam.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString());
                ofrmNucObj.sDocGenealogyString = oDsParam.Tables[0].Rows[0]["GENO_STRING"].ToString();
                ofrmNucObj.sDocNo = oDsParam.Tables[0].Rows[0]["SDOC_NO"].ToString();
                ofrmNucObj.sSheetNo = oDsParam.Tables[0].Rows[0]["SSHEET_NO"].ToString();
                ofrmNucObj.sVendorDocNo = oDsParam.Tables[0].Rows[0]["SVEND_DOC"].ToString();
                ofrmNucObj.sClientDocNo = oDsParam.Tables[0].Rows[0]["SCLIENT_DOC_NO"].ToString();
                ofrmNucObj.sAppReqCode = oDsParam.Tables[0].Rows[0]["APP_REQ_CODE"].ToString();
                ofrmNucObj.iWFTeamID = oTools.ConvertToInt(oDsParam.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    DataRow[] dr = null;
                    // The latest revision is found from REVISION_NO when that column exists, and
                    // from INT_REV_NO otherwise. Example: rows with revisions 0, 1 and 2 give
                    // iRevisionNo 2 and the REV_NO_VALUE label of the revision 2 row.
                    if (oDs.Tables[0].Columns.Contains("REVISION_NO"))
                    {
                        iExisRevNo = Convert.ToInt32(oDs.Tables[0].Compute("Max(REVISION_NO)", string.Empty));
                        dr = oDs.Tables[0].Select("REVISION_NO=" + iExisRevNo);
                    }
                    else
                    {
                        iExisRevNo = Convert.ToInt32(oDs.Tables[0].Compute("Max(INT_REV_NO)", string.Empty));
                        dr = oDs.Tables[0].Select("INT_REV_NO =" + iExisRevNo);
                    }
                    if (dr != null && dr.Length > 0)
                    {
                        ofrmNucObj.iRevisionNo = iExisRevNo;
                        ofrmNucObj.sUserRevisionNo = dr[0]["REV_NO_VALUE"].ToString();
                    }
                }

                ofrmNucObj.iSummary_Task = Convert.ToInt32(oDsParam.Tables[0].Rows[0]["SUMM_TASK"].ToString());
                ofrmNucObj.AreaCode = oDsParam.Tables[0].Rows[0]["AREA_CODE"].ToString();
                ofrmNucObj.SystemCode = oDsParam.Tables[0].Rows[0]["SYSTEM_CODE"].ToString();
                // ORGIN_NAME_CODE is optional. The other oDsParam fields above are read
                // unconditionally.
                if (oDsParam.Tables[0].Columns.Contains("ORGIN_NAME_CODE"))
                    ofrmNucObj.SOriginName = oDsParam.Tables[0].Rows[0]["ORGIN_NAME_CODE"].ToString();
                ofrmNucObj.DisableLinkedDocument = IsDisableLinkedDoc;
                ofrmNucObj.sAddDocFilePath = sFileName;
                ofrmNucObj.eAddFileType = eFileType;
                // Modal. Everything after this line uses what the form left in oDs and in its own
                // properties.
                ofrmNucObj.ShowDialog();

                // Status update method 1 from the form turns on both the update and the percentage
                // flags; any other value turns both off.
                if (ofrmNucObj.iStatusUpdationMethod == 1)
                {
                    this.UpdateMethod = 1;
                    this.EnablePercentage = 1;
                }
                else
                {
                    this.UpdateMethod = 0;
                    this.EnablePercentage = 0;
                }
                // Only a non-OK close sets iFormCancelled, and only to 1, so the caller passes 0
                // in. A cancelled dialog still lets the merge below run.
                if (ofrmNucObj.DialogResult != DialogResult.OK)
                {
                    iFormCancelled = 1;
                }

                // Nothing is merged when the working copy ends with no rows in its first table.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (eObjectType != Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence)
                    {
                        // OBJECT_ID keys on both sides let Merge update objects already present
                        // instead of adding them again. When both datasets have a DOC_ASSO table,
                        // those tables are keyed on DOC_ID_ASSO for the same reason.
                        oDsObjects.Tables[0].PrimaryKey = new DataColumn[] { oDsObjects.Tables[0].Columns["OBJECT_ID"] };
                        oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["OBJECT_ID"] };
                        if (oDs.Tables != null && oDs.Tables.Count > 1 && oDs.Tables.Contains("DOC_ASSO"))
                        {
                            oDs.Tables["DOC_ASSO"].PrimaryKey = new DataColumn[] { oDs.Tables["DOC_ASSO"].Columns["DOC_ID_ASSO"] };
                        }
                        if (oDsObjects != null && oDsObjects.Tables.Count > 1 && oDsObjects.Tables.Contains("DOC_ASSO"))
                        {
                            oDsObjects.Tables["DOC_ASSO"].PrimaryKey = new DataColumn[] { oDsObjects.Tables["DOC_ASSO"].Columns["DOC_ID_ASSO"] };
                        }
                        // AcceptChanges commits the merged rows, so they do not show as pending
                        // changes in the caller's dataset.
                        oDsObjects.Merge(oDs);
                        oDsObjects.AcceptChanges();
                        // The 'Added Related Item' log entry is written against the task and its
                        // revision only when iFormCancelled is still 0.
                        if (iFormCancelled == 0)
                        {
                            int iTask = -1;
                            string vsErr = string.Empty;
                            int.TryParse(oDsParam.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTask);

                            oTools.WriteLog(Shared.Enumerators.LogOperations.Task_ObjectsAdded, Shared.Enumerators.Objects.Task, iTask, iTask_RevNo, 0, "Added Related Item", ref vsErr);
                        }
                    }
                    if (eObjectType == Shared.Enumerators.WorkBreakdown.ObjectType.Correspondence)
                    {
                        // Correspondence rows are merged back into the caller's dataset, and only
                        // afterwards is its first table keyed on CORR_ID. The key therefore
                        // applies to later merges into this dataset.
                        oDsCorrespondence.Merge(oDs);
                        oDsCorrespondence.Tables[0].PrimaryKey = new DataColumn[] { oDsCorrespondence.Tables[0].Columns["CORR_ID"] };
                        oDsCorrespondence.AcceptChanges();
                    }
                }

                iRetVal = 1;

            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                return -1;
            }
            return iRetVal;
        }


        /// <summary>
        /// This function scans the Documnets Genealogy level and checks if the
        /// Document is Schedule mandatory
        /// </summary>
        /// <param name="viGenoKey">The Doc Genealogy Key</param>
        /// <param name="vsErr">Error Message</param>
        /// <returns>1 - The document Type is schedule Mandatory
        /// 0 - The document Type is not schedule Mandatory
        /// -1 - Failed to determine the Schedule mandatoriness of Document</returns>
        public int IsDocumentMandatory(int viGenoKey, ref string vsErr)
        {
            int iRetVal = -1;
            vsErr = string.Empty;
            string[] saSelect = null;

            try
            {
                // Only positive genealogy keys are looked up. Any other key returns -1 with the
                // M_6670 text.
                if (viGenoKey > 0)
                {
                    saSelect = new string[1];
                    DataSet vDs = new DataSet();

                    // Counts DP_LEVEL_TASK rows for the key that require a document number
                    // schedule (DOC_NO_REQ_SCHE=1).
                    saSelect[0] = "*,SELECT count(*)  FROM DP_LEVEL_TASK"
                                    + " WHERE DOC_NO_REQ_SCHE=1"
                                    + " AND GENO_KEY=" + viGenoKey;

                    // Get the DP_Level_Task dataset
                    if (oTools.GetData(oTools.Native, saSelect, ref vDs, ref vsErr) != 1)
                        throw new Exception("Failed to read genealogy details. Reason\n" + vsErr);

                    // If no row arrives, vsErr gets the M_7147 text and the result stays -1.
                    if (vDs != null && vDs.Tables.Count > 0 && vDs.Tables[0].Rows.Count > 0)
                    {
                        // The count is compared with the IsScheduledMandatory.No value: a count
                        // above it gives 1, otherwise 0.
                        if (Convert.ToInt32(vDs.Tables[0].Rows[0][0].ToString().Trim()) > (int)Shared.Enumerators.WorkBreakdown.IsScheduledMandatory.No)
                            iRetVal = 1;
                        else
                            iRetVal = 0;
                    }
                    else
                        vsErr = WMsg.MsgManager.GetMessage("M_7147");
                }
                else
                {
                    vsErr = WMsg.MsgManager.GetMessage("M_6670");
                    iRetVal = -1;
                }
            }
            catch (Exception exp)
            {
                vsErr = exp.Message;
                // Errors are logged through Tools.ErrorLog. A failure of the logging itself is
                // ignored, so -1 is still returned.
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "", "WBSTools", "WorkBreakDown"); }
                catch (Exception) { }

                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// This function scans the task and returns the true if any one of
        /// 1. approval status code is cancelled
        /// 2. Task status is closed
        /// </summary>
        /// <param name="TaskId">The doc task Id</param>
        /// <param name="vsErr">Error message</param>
        /// <returns></returns>
        public bool DisableLinkedDoc(int TaskId, ref string vsErr)
        {
            bool blnReturn = false;
            vsErr = string.Empty;
            string[] saSelect = null;

            try
            {
                // Non-positive ids return false with the M_6671 text, and a missing task row
                // returns false with M_7144. vsErr starts empty, so callers tell 'no' apart from
                // 'could not tell' by whether vsErr is empty.
                if (TaskId > 0)
                {
                    saSelect = new string[1];
                    DataSet vDs = new DataSet();

                    // Reads the task's approval status and task status. Either one alone is enough
                    // to disable the linked document.
                    saSelect[0] = "*,SELECT APP_STATUS_CODE,STATUS "
                                    + " FROM WBS_DETAILS WHERE TASK_ID=" + TaskId;

                    // Get the approval detils code
                    if (oTools.GetData(oTools.Native, saSelect, ref vDs, ref vsErr) != 1)
                        throw new Exception("Failed to check the approval status code.\n" + vsErr);

                    if (vDs != null && vDs.Tables.Count > 0 && vDs.Tables[0].Rows.Count > 0)
                    {
                        // Both tests run, and a cancelled approval or a closed task gives true.
                        // APP_STATUS_CODE is parsed with TryParse, while a STATUS that is not an
                        // integer throws and ends as false with the exception text.
                        int iAppStatus = 0;

                        // Check the app status. Should be 3 for cancelled
                        if (int.TryParse(vDs.Tables[0].Rows[0]["APP_STATUS_CODE"].ToString().Trim(), out iAppStatus) &&
                            iAppStatus == (int)Shared.Enumerators.WorkBreakdown.ApprovalStatus.Cancelled)
                            blnReturn = true;

                        // Check the status. Should be 4 for closed
                        if (Convert.ToInt32(vDs.Tables[0].Rows[0]["STATUS"].ToString().Trim()) == (int)Shared.Enumerators.WorkBreakdown.Status.Closed)
                            blnReturn = true;
                    }
                    else
                        vsErr = WMsg.MsgManager.GetMessage("M_7144");
                }
                else
                {
                    vsErr = WMsg.MsgManager.GetMessage("M_6671");
                }
            }
            catch(Exception exp)
            {
                vsErr = exp.Message;
                // Logging failures are ignored, and the result is false after any error.
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "", "WBSTools", "WorkBreakDown"); }
                catch (Exception) { }

                blnReturn = false;
            }
            return blnReturn;
        }
        /// <summary>
        /// Method to assign the workflow for the objects dragged and dropped in worklist.
        /// </summary>
        /// <param name="oDtErrorReasons">Error Messages</param>
        /// <param name="oDtSelectesTask">Task Details</param>
        /// <param name="bError">Error flag</param>
        /// <param name="iOrderId">Order Id</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        ///     -1 - Not in use
        /// </returns>
        [System.Obsolete("Method not in use", true)]
        public int AssignWorkflowforObjects(ref DataTable oDtErrorReasons, ref DataTable oDtSelectesTask, ref bool bError, int iOrderId, ref string rsErr)
        {
            int iRetVal = -1;
            Utilities.WBSPublicTools tool = new Utilities.WBSPublicTools(ref oTools);
            try
            {
                return iRetVal;
            }
            finally
            {
                tool = null;
            }
        }

        /// <summary>
        /// Function to get a list of documents and associated docs with this task.
        /// then get each each document's GenealogyKey and see whether the 
        /// Genealogy = 11 (DOC) and IsScheduleMandatory is both 11. Someone can
        /// have documents but not be mandatory so have to ensure this.
        /// If the document is present in the task, get the first document and assign to the
        /// workflow and team. Else get the last revision documents workflow and team id which
        /// are mandatory and assign it to the associated taskss
        /// </summary>
        /// <param name="iTask_ID">The task reqd to update</param>
        public int AssignDocumentGenealogyintoTask(int iTask_ID, ref string rsErr)
        {
            // 1 means both success and 'nothing to do'; each early exit below returns it
            // unchanged.
            int iFinal = 1;
            int iSucess = -1;

            int iStasus = -1;
            int iDocGeno = -1;
            int iGeno = -1;
            int iIsDocTask = -1;
            int iTaskRev = -1;
            int iWFTeamID = 0;
            int iWorflowGroup = 0;
            int iLoginOrderId = 0;
            int iLoginSystemID = 0;
            int iLoginAreaID = 0;
            int iLoginDocGeno = 0;
            int iFilterTaskResOnSystemID = 0;
            int iFilterTaskResOnAreaID = 0;            
            decimal dDuration = 0;            
            string[] saSelect = null;
            DataSet oDs = null;
            DataSet oDsSysArea = null;
            DataSet oDsDocGen = null;
            DataSet oDsTaskRes = null;
            DataSet oDsInput = null;
            DataSet oDsView = null;
            DataSet oDsTask = null;
            Workflow.cWorkFlow clsWf = new Workflow.cWorkFlow(ref oTools);
            WBSTools objTools = new WBSTools(ref oTools);
            List<NucleusEnumerators.Task.TaskProperties> lstTaskProperty = new List<NucleusEnumerators.Task.TaskProperties>();
            Nucleus_GateWay.cWorkBreakdownStructure ocWBS = null;
            string sErr = string.Empty;
            string sCurrentDate = string.Empty;
            DataRow[] drSelArr = null;
            DataRow drTemp = null;
            decimal dIsuDuaration = 0;
            int iDur = 0;
            DataRow dr = null;
            DataRow drDur = null;
            bool bIsSysAreaWfAssignedToTask = false;
            try
            {
                // Four queries go out in one GetData call and come back as tables 0 to 3 in this
                // order.
                saSelect = new string[4];
                oDs = new DataSet();

                // Get the WFT team id for this document genealogy key
                saSelect[0] = "*,SELECT WD.STATUS,GENO_KEY,DOC_GENO_KEY,IS_DOCUMENTTASK,SYSTEM_ID,AREACODE_ID,WH.ORDER_ID,WD.TASK_REVNO,WF_TEAM_ID FROM WBS_DETAILS WD" +
                        @" INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID " +
                        " WHERE TASK_ID =" + iTask_ID;

                // Check whether this task has document as associated objects
                saSelect[1] = @"*,SELECT GENO_KEY FROM DOC_INFO DI 
                INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID = WO.OBJECT_ID 
                AND WO.OBJECT_TYPE = 0 AND WO.LINK_TYPE = 0 AND WO.TASK_ID =" + iTask_ID;

                // Check whether to filte resources on system or not
                saSelect[2] = @"*,SELECT FILTER_TASK_RES_SYSTEM FROM ORDER_SYSTEM OS 
                INNER JOIN WBS_HEADER WH ON  WH.ORDER_ID = OS.ORDER_ID 
                INNER JOIN WBS_DETAILS WD ON WD.WBS_ID = WH.WBS_ID AND WD.SYSTEM_ID = OS.ORD_SYS_ID
                WHERE WD.TASK_ID  = " + iTask_ID;

                // Check whether to filter resources on area or not
                saSelect[3] = @"*,SELECT FILTER_TASK_RES_AREA FROM ORDER_AREA OA 
                INNER JOIN WBS_HEADER WH ON  WH.ORDER_ID = OA.ORDER_ID 
                INNER JOIN WBS_DETAILS WD ON WD.WBS_ID = WH.WBS_ID AND WD.AREACODE_ID = OA.ORD_AREA_ID
                WHERE WD.TASK_ID  =" + iTask_ID;
                // Table 0 is the task row with its order; table 1 holds the genealogy keys of
                // documents linked to the task; tables 2 and 3 hold the order's system and area
                // resource filter flags. Only -1 is treated as failure.
                iSucess = oTools.GetData(oTools.Native, saSelect, ref oDs, ref rsErr);
                if (iSucess == -1)
                {
                    rsErr = "Failed to assign document genealogy into task." + sErr;
                    iFinal = -1;
                    return iFinal;
                }
                // A missing task row and a task with no linked document both end quietly with 1.
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                {
                    return iFinal;
                }

                // If there are not documents then return back
                if (oDs.Tables[1].Rows.Count == 0)
                {
                    return iFinal;
                }

                int.TryParse(oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamID);
                int.TryParse(oDs.Tables[0].Rows[0]["STATUS"].ToString(), out iStasus);
                int.TryParse(oDs.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString(), out iDocGeno);
                int.TryParse(oDs.Tables[0].Rows[0]["IS_DOCUMENTTASK"].ToString(), out iIsDocTask);
                // When several documents are linked, only the first row's genealogy key is used.
                int.TryParse(oDs.Tables[1].Rows[0]["GENO_KEY"].ToString(), out iGeno);
                int.TryParse(oDs.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iTaskRev);
                int.TryParse(oDs.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iLoginOrderId);
                int.TryParse(oDs.Tables[0].Rows[0]["SYSTEM_ID"].ToString(), out iLoginSystemID);
                int.TryParse(oDs.Tables[0].Rows[0]["AREACODE_ID"].ToString(), out iLoginAreaID);
                // The task's own GENO_KEY is later passed to IsSysAreaWfAssignedToTask as the task
                // genealogy, while DOC_GENO_KEY is the value this method fills in.
                int.TryParse(oDs.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iLoginDocGeno);
                // The filter flags stay 0 when the order has no matching system or area row.
                if (oDs.Tables.Count > 2 && oDs.Tables[2].Rows.Count > 0)
                    int.TryParse(oDs.Tables[2].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString(), out iFilterTaskResOnSystemID);
                if (oDs.Tables.Count > 3 && oDs.Tables[3].Rows.Count > 0)
                    int.TryParse(oDs.Tables[3].Rows[0]["FILTER_TASK_RES_AREA"].ToString(), out iFilterTaskResOnAreaID);

                // if the document genealogy is already set return back
                if (iDocGeno > 0)
                    return iFinal;

                // if not a document task
                if (iIsDocTask != 1)
                    return iFinal;

                //If Task does not have Doccument Geno KEY
                if (iGeno < 1)
                    return iFinal;

                // Get the associated document geo key information
                saSelect = new string[1];
                oDsDocGen = new DataSet();
                // Reads the genealogy's document-level settings: workflow team and name, approval
                // requirement code and document origin. The left joins keep the row when a master
                // entry is missing; no row at all is an error.
                saSelect[0] = "*, SELECT LD.WORK_FLOW_TEAM_ID, WT.WF_TEAM_NAME, AR.APR_REQ_CODE, AR.APR_REQ_DESC,"
                                + "  DOC_ORIGIN_CODE, OM.DESCR "
                                + " FROM DP_LEVEL_DOC LD LEFT OUTER JOIN WF_TEAM_MST WT ON "
                                + " LD.WORK_FLOW_TEAM_ID = WT.WF_TEAM_ID "
                                + " LEFT JOIN DOC_APR_REQ_CODES_MSTR AR ON AR.APR_REQ_CODE = LD.APR_REQ_CODE "
                                + " LEFT JOIN DOC_ORG_MSTR OM ON OM.ID = LD.DOC_ORIGIN_CODE "
                                + " WHERE LD.GENO_KEY=" + iGeno;
                // Get the DP LEvel Document dataset
                iSucess = oTools.GetData(oTools.Native, saSelect, ref oDsDocGen, ref sErr);
                if (iSucess != 1 || oDsDocGen == null || oDsDocGen.Tables.Count == 0 || oDsDocGen.Tables[0].Rows.Count == 0)
                {
                    rsErr = "Failed to assign document genealogy into task." + sErr;
                    iFinal = -1;
                    return iFinal;
                }
                // A team already on the task is checked against the team recorded for the task's
                // system and area. Only the flag is used; the return code is overwritten before it
                // is read.
                if (iWFTeamID > 0)
                {
                    iSucess = IsSysAreaWfAssignedToTask(ref bIsSysAreaWfAssignedToTask, iWFTeamID, iLoginSystemID,
                                                            iLoginAreaID, iLoginOrderId, iLoginDocGeno, iDocGeno);
                }
                int.TryParse(oDsDocGen.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), out iWorflowGroup);
                // The genealogy's team rebuilds the resources only when it has a team and that
                // team is not already the task's system or area team.
                if (iWorflowGroup > 0 && !bIsSysAreaWfAssignedToTask)
                {
                    oDsSysArea = new DataSet();
                    // System and area ids go to GetResourcePool only when the order's matching
                    // filter flag is set; otherwise 0 is passed in their place.
                    if(iFilterTaskResOnSystemID < 1)
                        iLoginSystemID = 0;
                    if (iFilterTaskResOnAreaID < 1)
                        iLoginAreaID = 0;
                    iSucess = clsWf.GetResourcePool(iWorflowGroup, iLoginOrderId, iLoginSystemID, iLoginAreaID, ref oDsSysArea, ref sErr);
                    // A result other than 1 counts as failure only when it comes with error text.
                    // An empty text lets the method continue with whatever the pool holds.
                    if (iSucess != 1 && sErr.Length > 0)
                    {
                        rsErr = "Failed to assign document genealogy into task." + sErr;
                        iFinal = -1;
                        return iFinal;
                    }
                }

                // Set the workflow into WBSDetails information also                    
                if (oDsSysArea != null && oDsSysArea.Tables.Count > 0 && oDsSysArea.Tables[0].Rows.Count > 0)
                {
                    if (ocWBS == null)
                        ocWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                    lstTaskProperty.Add(NucleusEnumerators.Task.TaskProperties.TaskResource);

                    oDsTaskRes = new DataSet();
                    oDsInput = new DataSet();
                    oDsView = new DataSet();

                    // Loads the task's current resources and resource groups for its revision.
                    // Copies are taken because those tables belong to oDsInput.
                    if (ocWBS.GetTaskDetails(iTask_ID, iTaskRev, lstTaskProperty, ref oDsInput, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        rsErr = "Failed to assign document genealogy into task." + sErr;
                        iFinal = -1;
                        return iFinal;
                    }
                    
                    oDsTaskRes.Tables.Add(oDsInput.Tables["TASK_RESOURCE"].Copy());
                    oDsView.Tables.Add(oDsInput.Tables["TASK_RESOURCE_GROUP"].Copy());

                    // Set the status to delete so that wf engine will not delete the existing ones
                    // Remove all the existing task resources before engineer
                    if (oDsTaskRes != null && oDsTaskRes.Tables.Count > 0 && oDsTaskRes.Tables.Contains("TASK_RESOURCE"))
                    {
                        // Every existing resource starts as 'D'. Pool users found below are
                        // switched back to 'O', so resources in the pool are kept and the rest are
                        // marked for removal.
                        for (int index = 0; index < oDsTaskRes.Tables[0].Rows.Count; index++)
                            oDsTaskRes.Tables[0].Rows[index]["ROW_STATUS"] = "D";
                    }

                    if (oDsTaskRes.Tables[0].PrimaryKey.Length == 0)
                    {
                        // Keyed on LOGIN_NAME so each pool user can be found with Rows.Find.
                        oDsTaskRes.Tables[0].PrimaryKey = new DataColumn[] { oDsTaskRes.Tables[0].Columns["LOGIN_NAME"] };
                    }

                    if (oDsTaskRes != null && oDsTaskRes.Tables.Count > 0 && oDsTaskRes.Tables[0].Columns.Contains("TASK_ID"))
                    {
                        // Server date for the new rows. Its result is not checked, so the date may
                        // stay empty.
                        GetDate(ref sCurrentDate, ref rsErr);
                        foreach (DataRow dr1 in oDsSysArea.Tables[0].Rows)
                        {
                            drTemp = null;
                            drTemp = oDsTaskRes.Tables[0].Rows.Find(dr1["LOGIN_NAME"].ToString());
                            if (drTemp == null)
                            {
                                // Pool users without a resource row are added as 'A' with duration
                                // 0 and the current login as editor. Example: existing resources
                                // U2 and U3 with pool U1 and U2 give U1 'A', U2 'O' and U3 'D'.
                                dr = oDsTaskRes.Tables[0].NewRow();
                                dr["TASK_ID"] = (iTask_ID > 0 ? iTask_ID : -1);
                                dr["TASK_REVNO"] = iTaskRev;
                                dr["LOGIN_NAME"] = dr1["LOGIN_NAME"];
                                dr["USER_NAME"] = dr1["USER_NAME"];
                                dr["DURATION"] = iDur;
                                dr["LAST_EDITED_BY"] = oTools.LoginName;
                                dr["LAST_EDITED_ON"] = sCurrentDate;
                                dr["ROW_STATUS"] = "A";
                                oDsTaskRes.Tables[0].Rows.Add(dr);
                            }
                            else
                            {
                                drTemp["ROW_STATUS"] = "O";
                            }
                            // AcceptChanges clears the DataRow states only. The ROW_STATUS column
                            // keeps the add, keep and remove marks used below.
                            oDsTaskRes.AcceptChanges();
                        }
                    }

                    objTools = new WBSTools(ref oTools);

                    // The resource rows and groups are then passed by ref to
                    // Get_Task_Users_DurationNew, together with the order, the task and the
                    // document genealogy, before their durations are summed.
                    iSucess = objTools.Get_Task_Users_DurationNew(iLoginOrderId, iTask_ID,
                     ref oDsTaskRes, ref oDsView, iGeno, true, ref sErr);

              if (iSucess != 1)
                    {
                        rsErr = "Failed to assign document genealogy into task." + sErr;
                        iFinal = -1;
                        return iFinal;
                    }
                    // DURATION is summed over every row, whatever its ROW_STATUS; empty values are
                    // skipped. Example: 2.5, 1 and an empty value give 3.5.
                    for (int ii = 0; ii < oDsTaskRes.Tables[0].Rows.Count; ii++)
                    {
                        if (oDsTaskRes.Tables[0].Rows[ii]["DURATION"].ToString().Length > 0)
                            dIsuDuaration = dIsuDuaration + System.Convert.ToDecimal(oDsTaskRes.Tables[0].Rows[ii]["DURATION"].ToString());
                    }
                }

                //Add resoures as well
                if (ocWBS == null)
                    ocWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                // Gets the empty input schema for an Assign call. Its INPUT_MAIN,
                // INPUT_TASK_DETAILS and three resource tables are filled below.
                if (ocWBS.GetSchema_Task(NucleusEnumerators.Task.Operations.Assign, ref oDsTask, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    rsErr = "Failed to assign document genealogy into task." + sErr;
                    iFinal = -1;
                    return iFinal;
                }

                // Only rows to add, update or remove are carried forward; kept rows ('O') need no
                // action. When the pool step was skipped, oDsTaskRes is null and no resources
                // change.
                if (oDsTaskRes != null && oDsTaskRes.Tables.Count > 0 && oDsTaskRes.Tables[0].Rows.Count > 0)
                    drSelArr = oDsTaskRes.Tables[0].Select("ROW_STATUS<>'O'");

                // One main row identifies the existing task by id.
                dr = oDsTask.Tables["INPUT_MAIN"].NewRow();
                dr["PROCESS_ID"] = (int)Shared.Enumerators.WorkBreakdown.ProcessOption.ExistingTask;
                dr["TASK_ID"] = iTask_ID;

                oDsTask.Tables["INPUT_MAIN"].Rows.Add(dr);
                oDsTask.AcceptChanges();

                drDur = oDsTask.Tables["INPUT_TASK_DETAILS"].NewRow();

                drDur["PROCESS_ID"] = (int)Shared.Enumerators.WorkBreakdown.ProcessOption.ExistingTask;

                // The summed duration is sent as CONTRIBUTION_TO_PROJECT only when some resource
                // change exists.
                if (drSelArr != null && drSelArr.Length > 0)
                    drDur["CONTRIBUTION_TO_PROJECT"] = dIsuDuaration;

                // The document's genealogy key becomes the task's DOC_GENO_KEY; once set, later
                // calls for this task return early. BUDGETED_COST is sent as an empty string.
                drDur["DOC_GENO_KEY"] = iGeno;
                drDur["BUDGETED_COST"] = string.Empty;

                // The workflow team is set only on New or Open tasks. Other tasks still get the
                // genealogy key, approval code and origin.
                if (iStasus == (int)NucleusEnumerators.Task.ActiveStatus.New ||
                    iStasus == (int)NucleusEnumerators.Task.ActiveStatus.Open)
                {
                    if (iWorflowGroup > 0)
                        drDur["WF_TEAM_ID"] = iWorflowGroup;
                }
                if (oDsDocGen != null && oDsDocGen.Tables.Count > 0 && oDsDocGen.Tables[0].Rows.Count > 0)
                {
                    // The approval code and origin are copied only when non-empty. The origin is
                    // read from DOC_ORIGIN_CODE and written to the DOC_ORGIN_CODE field.
                    if (oDsDocGen.Tables[0].Rows[0]["APR_REQ_CODE"].ToString().Length > 0)
                        drDur["APR_REQ_CODE"] = oDsDocGen.Tables[0].Rows[0]["APR_REQ_CODE"];
                    if (oDsDocGen.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString().Length > 0)
                        drDur["DOC_ORGIN_CODE"] = oDsDocGen.Tables[0].Rows[0]["DOC_ORIGIN_CODE"];
                }
                oDsTask.Tables["INPUT_TASK_DETAILS"].Rows.Add(drDur);

                oDsTask.AcceptChanges();

                if (iStasus == (int)NucleusEnumerators.Task.ActiveStatus.New ||
                    iStasus == (int)NucleusEnumerators.Task.ActiveStatus.Open)
                {
                    // Resource changes are also sent only for New or Open tasks. Each 'A' row goes
                    // to the create table with its duration, each 'U' row to the update table with
                    // its duration, and each 'D' row to the remove table by login. In the example
                    // above, U1 is created and U3 removed.
                    if (drSelArr != null && drSelArr.Length > 0)
                    {
                        for (int i = 0; i < drSelArr.Length; i++)
                        {

                            if (drSelArr[i]["ROW_STATUS"].ToString() == "A")
                            {
                                dr = oDsTask.Tables["INPUT_TASK_RESOURCES_CREATE"].NewRow();
                                dr["PROCESS_ID"] = (int)Shared.Enumerators.WorkBreakdown.ProcessOption.ExistingTask;
                                dr["LOGIN_NAME"] = drSelArr[i]["LOGIN_NAME"].ToString();
                                decimal.TryParse(drSelArr[i]["DURATION"].ToString(), out dDuration);
                                dr["DURATION"] = dDuration;
                                oDsTask.Tables["INPUT_TASK_RESOURCES_CREATE"].Rows.Add(dr);
                            }
                            else if (drSelArr[i]["ROW_STATUS"].ToString() == "U")
                            {
                                dr = oDsTask.Tables["INPUT_TASK_RESOURCES_UPDATE"].NewRow();
                                dr["PROCESS_ID"] = (int)Shared.Enumerators.WorkBreakdown.ProcessOption.ExistingTask;
                                dr["LOGIN_NAME"] = drSelArr[i]["LOGIN_NAME"].ToString();
                                decimal.TryParse(drSelArr[i]["DURATION"].ToString(), out dDuration);
                                dr["DURATION"] = dDuration;
                                oDsTask.Tables["INPUT_TASK_RESOURCES_UPDATE"].Rows.Add(dr);
                            }
                            else if (drSelArr[i]["ROW_STATUS"].ToString() == "D")
                            {
                                dr = oDsTask.Tables["INPUT_TASK_RESOURCES_REMOVE"].NewRow();
                                dr["PROCESS_ID"] = (int)Shared.Enumerators.WorkBreakdown.ProcessOption.ExistingTask;
                                dr["LOGIN_NAME"] = drSelArr[i]["LOGIN_NAME"].ToString();

                                oDsTask.Tables["INPUT_TASK_RESOURCES_REMOVE"].Rows.Add(dr);
                            }

                        }
                    }
                }
                oDsTask.AcceptChanges();

                // Initialize the Task with this information
                Shared.NucleusEnumerators.ReturnCode_Nucleus tReturn = ocWBS.ManageTask(NucleusEnumerators.Task.Operations.Assign, ref oDsTask, ref sErr);

                // One Assign call applies the genealogy, team, approval, origin and resource
                // changes together. Any result other than Success returns -1 with the prefixed
                // message.
                if (tReturn != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    rsErr = "Failed to assign document genealogy into task." + sErr;
                    iFinal = -1;
                    return iFinal;
                }
                iFinal = 1;
                return iFinal;
            }
            catch (Exception exp)
            {
                // Every failure message starts with the same fixed prefix, followed directly by
                // the detail.
                rsErr = "Failed to assign document genealogy into task." + exp.Message;
                iFinal = -1;
                return iFinal;
            }
            finally
            {
                // Only clears references; nothing here is disposed.
                oDs = null;
                oDsDocGen = null;
                oDsSysArea = null;
                oDsTaskRes = null;
                oDsInput = null;
                oDsView = null;
                oDsTask = null;
                clsWf = null;
                objTools = null;
                ocWBS = null;
                drSelArr = null;
                drTemp = null;
                dr = null;
                drDur = null;
            }
        }


        /// <summary>
        /// To check whether the system and areacode are assigned.
        /// </summary>
        /// <param name="SysAreaWfAssignedToTask"></param>
        /// <param name="iWorkFlowID"></param>
        /// <param name="iSystemID"></param>
        /// <param name="iAreaID"></param>
        /// <param name="iOrderID"></param>
        /// <param name="iTaskGno"></param>
        /// <param name="iDocGeno"></param>
        /// <returns>
        /// Returns 1 or 2 if the workflow is assigned
        /// Returns 0 - If Workflow is not assigned.
        /// Returns -1 on Failure.
        /// </returns>
        public int IsSysAreaWfAssignedToTask(ref bool SysAreaWfAssignedToTask, int iWorkFlowID, int iSystemID, int iAreaID,
                                                        int iOrderID, int iTaskGno, int iDocGeno)
        {
            int iSuccess = -1;
            string sErr = string.Empty;
            DataSet oDsTemp = null;
            // Cleared first, so errors and non-matches both report false.
            SysAreaWfAssignedToTask = false;
            WBSTools objTools = new WBSTools(ref oTools);
            try
            {
                iSuccess = 0;
                // A non-positive workflow id returns 0 without any lookup.
                if (iWorkFlowID > 0)
                {
                    // The lookup's return code is not used; only the tables it fills matter.
                    objTools.GetExistingTaskWfInfo(iSystemID, iAreaID, iDocGeno, iTaskGno, iOrderID, ref oDsTemp);
                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                    {
                        // When the first WFT_ID in table 0 equals the workflow id, the method
                        // returns 1.
                        if (oTools.ConvertToInt(oDsTemp.Tables[0].Rows[0]["WFT_ID"].ToString()) == iWorkFlowID)
                        {
                            SysAreaWfAssignedToTask = true;
                            iSuccess = 1;
                        }
                    }
                    // Table 1 is checked only when table 0 did not match, and a match there
                    // returns 2. Example: workflow 12, with table 0 holding 9 and table 1 holding
                    // 12, returns 2.
                    if (!SysAreaWfAssignedToTask && oDsTemp != null && oDsTemp.Tables.Count > 1 && oDsTemp.Tables[1].Rows.Count > 0)
                    {
                        if (oTools.ConvertToInt(oDsTemp.Tables[1].Rows[0]["WFT_ID"].ToString()) == iWorkFlowID)
                        {
                            SysAreaWfAssignedToTask = true;
                            iSuccess = 2;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iSuccess = -1;
                // Errors are shown in a message box as well as logged, so the caller receives -1
                // after the user has already seen the text.
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "IsSysAreaWfAssignedToTask", "", "WorkBreakdown");
                }
                catch { }
            }


            finally
            {
                oDsTemp = null;
            }
            return iSuccess;
        }
    }
}
