/*
 * Handles the clicks on the work breakdown form's toolbar buttons. Most handlers hand off to a
 * ValidateAnd... method of the same partial form, which does the checks and the work. Nearly all
 * of them follow one error pattern: the exception message is shown in a message box, then written
 * through oTools.ErrorLog inside a nested try whose empty catch stops a logging failure from
 * leaving the event. The send, schedule and start-workflow handlers first call
 * ValidateAndSaveFocusedTask with the sender and stop when it returns false. Schedule and
 * start-workflow raise a form-level flag for the length of their work and clear it in finally.
 * SaveFocusedTask commits the grid's pending edit and reruns row validation on a focused row whose
 * status is "U".
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;
using WSecurity;
using Lassalle.Flow;
using DevExpress.XtraGrid.Columns;
using Workflow;
using LevelManager;
using System.Data.SqlClient;
using Nucleus_GateWay;
using Shared;
using System.Web.Services;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, IWBS
    {
        #region Control Events
        #region Toolbar Events
        /// <summary>
        /// Outdent, move up and move down all go through ValidateAndMoveIndent. The direction is
        /// the only argument, an IndentType value cast to int, so a new direction needs a matching
        /// case there.
        /// </summary>
        private void bbiOutdent_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndMoveIndent((int)NucleusEnumerators.WorkbreakdownStructure.IndentType.OUTDENT);
            }
            catch (Exception ex)
            {
                // The raw exception text reaches the user before logging is tried, so the user is
                // told even when the logger fails.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The inner try with an empty catch keeps an error raised by ErrorLog itself from
                // escaping this event handler and reaching the toolbar.
                try
                {
                    // Method, form and module names are literal strings, so renaming the handler
                    // does not change what gets logged.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiOutdent_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Same path as outdent, with MOVEUP as the int argument. Whether the focused task can move
        /// is decided entirely inside ValidateAndMoveIndent.
        /// </summary>
        private void bbiMoveup_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndMoveIndent((int)NucleusEnumerators.WorkbreakdownStructure.IndentType.MOVEUP);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiMoveup_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Same path as outdent, with MOVEDOWN as the int argument. Any failure is shown and logged
        /// under this handler's name.
        /// </summary>
        private void bbiMovedown_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndMoveIndent((int)NucleusEnumerators.WorkbreakdownStructure.IndentType.MOVEDOWN);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiMovedown_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Cut and copy share ValidateAndCutCopy and differ only by the CutOrCopy value, passed as
        /// an int. This handler runs no focused-task save before calling it.
        /// </summary>
        private void bbiCut_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndCutCopy((int)NucleusEnumerators.WorkbreakdownStructure.CutOrCopy.CUT);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiCut_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Copy passes the COPY value to the same routine as cut. Errors follow the usual
        /// show-then-log pattern.
        /// </summary>
        private void bbiCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndCutCopy((int)NucleusEnumerators.WorkbreakdownStructure.CutOrCopy.COPY);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiCopy_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// ValidateAndPaste takes no arguments, so nothing about what was cut or copied is passed
        /// from this handler.
        /// </summary>
        private void bbiPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndPaste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiPaste_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Paste special has its own routine, ValidateAndPasteSpecial, also called with no
        /// arguments and no focused-task save first.
        /// </summary>
        private void bbiPasteSpecial_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndPasteSpecial();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiPasteSpecial_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Task revision is left wholly to ValidateAndReviseTask. No security check or focused-task
        /// save runs here.
        /// </summary>
        private void bbiTaskRevise_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndReviseTask();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiTaskRevise_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Delete runs no focused-task save and no security check here. Every check is up to
        /// ValidateAndDelete.
        /// </summary>
        private void bbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndDelete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiDelete_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Send goes in two steps: the focused task is dealt with first, then ValidateAndSend runs.
        /// This handler shows nothing of its own when the first step fails.
        /// </summary>
        private void bbiSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                cSecurity oWSecurity = new cSecurity(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oRC = NucleusEnumerators.ReturnCode_Nucleus.Failed;
                DataSet dsCheck = new DataSet();
                String sErrorMsg = String.Empty;
                NucleusEnumerators.SecurityAccess oAccess = NucleusEnumerators.SecurityAccess.None;

                if (!ValidateAndSaveFocusedTask(sender))
                    return;

                // Reached only when ValidateAndSaveFocusedTask returned true. A false return ends
                // the click quietly at the line above.
                ValidateAndSend();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiSend_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Showing the workflow calls ValidateAndShowWF directly, with no focused-task save before
        /// it.
        /// </summary>
        private void bbiShowWrkFlw_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndShowWF();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiShowWrkFlw_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Flushing the workflow goes straight to ValidateAndFlushWF. Exceptions follow the shared
        /// show-then-log pattern.
        /// </summary>
        private void bbiFlushWrkFlw_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndFlushWF();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiFlushWrkFlw_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Scheduling passes three gates in order: the focused task must pass
        /// ValidateAndSaveFocusedTask, the SCHEDULE security check on iWBS_ID for the logged-in
        /// user must give no message, and only then does ValidateAndSchedule run.
        /// </summary>
        private void bbiSchedule_ItemClick(object sender, ItemClickEventArgs e)
        {
            cSecurity oWSecurity = new cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus oRC = NucleusEnumerators.ReturnCode_Nucleus.Failed;
            string sErrorMsg = string.Empty;
            NucleusEnumerators.SecurityAccess oAccess = NucleusEnumerators.SecurityAccess.None;

            try
            {
                if (!ValidateAndSaveFocusedTask(sender))
                    return;

                // CheckSecurity reports through its ref parameters. Only a Success return with a
                // non-empty sErrorMsg shows the message and stops here; any other return code goes
                // on to scheduling.
                oRC = oWSecurity.CheckSecurity(iWBS_ID, NucleusEnumerators.Nucleus_Objects.Workbreakdown_Structure, NucleusEnumerators.WorkbreakdownStructure.Security.SCHEDULE, oTools.LoginName, ref oAccess, ref sErrorMsg);
                if (oRC == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (sErrorMsg.Length > 0)
                    {
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // Raised just before ValidateAndSchedule. Code elsewhere in the form that reads
                // bForScheduldeOnly sees true only while this call is running.
                bForScheduldeOnly = true;

                ValidateAndSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiSchedule_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
            finally
            {
                // finally also runs after the early returns and after exceptions, so the flag is
                // always false again when the handler ends.
                bForScheduldeOnly = false;
            }
        }

        /// <summary>
        /// Starting the workflow needs a saved focused task and a passing related-task check. Then
        /// ValidateAndStartWF runs with bIsStartWF raised.
        /// </summary>
        private void bbiStartWrkFlw_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                cSecurity oWSecurity = new cSecurity(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oRC = NucleusEnumerators.ReturnCode_Nucleus.Failed;
                DataSet dsCheck = new DataSet();
                string sErrorMsg = string.Empty;
                NucleusEnumerators.SecurityAccess oAccess = NucleusEnumerators.SecurityAccess.None;

                if (!ValidateAndSaveFocusedTask(sender))
                    return;

                // ValidateRelatedTask is asked about the START transition. A result of 0 stops the
                // start with the fixed message M_17005 instead of the text placed in sErrorMsg.
                if (ValidateRelatedTask(NucleusEnumerators.Task.Start_Complete.START, ref sErrorMsg) == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_17005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // bIsStartWF is true only while ValidateAndStartWF runs, which lets code it
                // reaches tell a start apart from other paths.
                bIsStartWF = true;

                ValidateAndStartWF();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiStartWrkFlw_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
            finally
            {
                // The flag is cleared on every exit, including the early returns before it was
                // set.
                bIsStartWF = false;
            }

        }

        /// <summary>
        /// Schedule-and-start passes the sender on to ValidateAndScheduleStartWF. Unlike the other
        /// handlers, a failure here is only logged, with this.Name as the form name, and no message
        /// box appears.
        /// </summary>
        private void bbiSchStrtWrkFlw_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndScheduleStartWF(sender);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiSchStrtWrkFlw_ItemClick", this.Name, "WorkBreakdown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Makes sure the focused grid task is committed before an action runs. It returns true
        /// when that row needs no save, the outcome of row validation when the row's status is "U",
        /// and false when no row is focused or anything throws.
        /// </summary>
        private bool SaveFocusedTask(object sender, ref String Security_ErrorMsg)
        {
            // Starts as false, so a grid with no focused row (handle -1) returns false and the
            // caller's action stops.
            bool bReturn = false;
            DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs oArgs = null;

            try
            {
                int iFocusedRowHandle = gvTasks.FocusedRowHandle;
                // PostEditor pushes any value still open in the cell editor into the data row, so
                // the ROW_STATUS read below includes the user's last edit.
                gvTasks.PostEditor();
                if (iFocusedRowHandle != -1)
                {
                    int iFoucedTaksId = -1;
                    // If TASK_ID is not numeric, TryParse sets iFoucedTaksId to 0, not to -1.
                    int.TryParse(gvTasks.GetDataRow(iFocusedRowHandle)["TASK_ID"].ToString(), out iFoucedTaksId);
                    // Only a ROW_STATUS of "U" after trimming triggers validation. The comparison
                    // is case-sensitive, and every other status counts as already saved.
                    if (gvTasks.GetDataRow(iFocusedRowHandle)["ROW_STATUS"].ToString().Trim().Equals("U"))
                    {
                        // The grid's own ValidateRow handler is called directly with event args
                        // built for the focused row, so the checks written for row validation are
                        // reused here.
                        oArgs = new DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs(iFocusedRowHandle, gvTasks.GetDataRow(iFocusedRowHandle));
                        gvTasks_ValidateRow(sender, oArgs);
                        // The outcome comes from the bGV_FocusedTaskSaved field, not from the
                        // call, so gvTasks_ValidateRow must set that field before it returns.
                        bReturn = bGV_FocusedTaskSaved;
                    }
                    else
                        bReturn = true;
                }
                return bReturn;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SaveFocusedTask", this.Name, "WorkBreakdown");
                }
                catch
                { }

                // Errors are logged but not shown. The caller only gets false and abandons its
                // action.
                return false;

            }
            finally
            {
                oArgs = null;
            }
        }

        /// <summary>
        /// Number generation is handed to ValidateAndGenerateNumber, with no save or security step
        /// in this handler.
        /// </summary>
        private void bbiGenNumber_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndGenerateNumber();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiGenNumber_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Adding a related item goes straight to ValidateAndAddRelatedItem.
        /// </summary>
        private void bbiAddRelatedItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndAddRelatedItem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiAddRelatedItem_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// The application status update is left to ValidateAndUpdateAppStatus, and errors are
        /// shown and logged as usual.
        /// </summary>
        private void bbiUpdtAppStatus_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndUpdateAppStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiUpdtAppStatus_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Expand all, collapse all and the customer schedule filter share
        /// ValidateAndExecuteWBSOptions and are chosen by a string key, so the keys "EXPAND",
        /// "COLLAPSE" and "FILTER_CUST" must match exactly what that method expects.
        /// </summary>
        private void bbiExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndExecuteWBSOptions("EXPAND");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiExpandAll_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Sends the "COLLAPSE" key to the shared options method.
        /// </summary>
        private void bbiCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndExecuteWBSOptions("COLLAPSE");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiCollapseAll_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Checks VIEW permission on the project identified by iOrderId, not on the WBS, before
        /// ValidateAndShowProj opens it. No focused-task save runs first.
        /// </summary>
        private void bbiShowEnqProj_ItemClick(object sender, ItemClickEventArgs e)
        {
            cSecurity oWSecurity = new cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus oRC = NucleusEnumerators.ReturnCode_Nucleus.Failed;
            string sErrorMsg = string.Empty;
            NucleusEnumerators.SecurityAccess oAccess = NucleusEnumerators.SecurityAccess.None;

            try
            {
                // Same rule as in scheduling: a Success return carrying a message stops the
                // action, and other return codes go on to ValidateAndShowProj.
                oRC = oWSecurity.CheckSecurity(iOrderId, NucleusEnumerators.Nucleus_Objects.Project, NucleusEnumerators.Project.Security.VIEW, oTools.LoginName, ref oAccess, ref sErrorMsg);
                if (oRC == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (sErrorMsg.Length > 0)
                    {
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                ValidateAndShowProj();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiShowEnqProj_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// The users form opens only for a WBS id above zero. Zero or a negative id shows message
        /// M_2542 instead.
        /// </summary>
        private void bbiWBSusers_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (iWBS_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                ShowWBSUsersForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiWBSusers_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// The sender is passed on to ValidateAndRefreshWBS, which gets the triggering item as the
        /// save and schedule paths do.
        /// </summary>
        private void bbiWBSRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndRefreshWBS(sender);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiWBSRefresh_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// The schedule baseline is left wholly to ValidateAndSchBaseline.
        /// </summary>
        private void bbiSchBaseline_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndSchBaseline();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiSchBaseline_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Completion is handled by ValidateAndComplete. This handler adds no focused-task save or
        /// security step.
        /// </summary>
        private void bbiComplete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndComplete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiComplete_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Reopening is left to ValidateAndReopen, with the shared show-then-log error handling.
        /// </summary>
        private void bbiReopen_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndReopen();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiReopen_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// WBS revision calls ValidateAndReviseWBS directly.
        /// </summary>
        private void bbiWBSRevise_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {                
                ValidateAndReviseWBS();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiWBSRevise_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Recomputes the WBS percentages on the server side in a fixed order (customer weightage,
        /// then the percentage update), then reloads the display. It needs a WBS id above zero and
        /// at least one task in the visible view.
        /// </summary>
        private void bbiUpdtPercnt_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (iWBS_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                int iTaskCnt = 0;
                // An iActiveView of 1 counts the grid's rows; any other value counts
                // xtlTasks.Nodes, which holds root-level nodes only. A tree with one root and
                // twenty children therefore counts 1, which is enough to go on.
                if (iActiveView == 1)
                    iTaskCnt = grdTasks.DefaultView.RowCount;
                else
                    iTaskCnt = xtlTasks.Nodes.Count;

                if (iTaskCnt > 0)
                {
                    String sErrorMsg = String.Empty;

                    // Created once and reused by later clicks, since the null check skips
                    // construction after the first time.
                    if (oNucleus_WBS == null)
                        oNucleus_WBS = new cWorkBreakdownStructure(ref oTools);

                    // Weightage is calculated before percentages are updated. A non-Success return
                    // from either call stops the sequence, so UpdateWBSPercentage never runs after
                    // a failed weightage calculation.
                    if (oNucleus_WBS.CalculateCustomerWeightage(iWBS_ID, ref sErrorMsg) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        // string.Join over a one-element array gives just sErrorMsg, shown on a
                        // new line under the M_1695 text.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1695") + "\r\n" + string.Join("\r\n", new string[] { sErrorMsg }), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    if (oNucleus_WBS.UpdateWBSPercentage(iWBS_ID, ref sErrorMsg) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1695") + "\r\n" + string.Join("\r\n", new string[] { sErrorMsg }), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The reload by DisplayWBSDetails is placed between saving and restoring the
                    // tree and grid state. Saving after the reload would capture the reloaded
                    // state instead of the user's.
                    SaveTreeGridState();
                    DisplayWBSDetails();
                    LoadTreeGridState();
                }
                else
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4029"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiUpdtPercnt_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Auto-initiate options are handled by ValidateAndAutoInitiateOpt.
        /// </summary>
        private void bbiAutoInitOpts_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndAutoInitiateOpt();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiAutoInitOpts_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Create, remove and reset constraint share ValidateConstraintOpt and differ only by the
        /// ConstarintType value, passed as an int.
        /// </summary>
        private void bbiCreateConstr_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateConstraintOpt((int)NucleusEnumerators.WorkbreakdownStructure.ConstarintType.CREATE_CONSTRAINT);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiCreateConstr_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Passes REMOVE_CONSTAINT, as spelled in the enum, to the shared constraint routine.
        /// </summary>
        private void bbiRemConstr_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateConstraintOpt((int)NucleusEnumerators.WorkbreakdownStructure.ConstarintType.REMOVE_CONSTAINT);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiRemConstr_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Passes RESET_CONSTAINT to the same routine as create and remove.
        /// </summary>
        private void bbiResConstr_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateConstraintOpt((int)NucleusEnumerators.WorkbreakdownStructure.ConstarintType.RESET_CONSTAINT);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiResConstr_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Comparing with an old schedule is handed to ValidateAndCompOldSchedule.
        /// </summary>
        private void bbiCmpOldSch_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndCompOldSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiCmpOldSch_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Viewing an old schedule calls ValidateAndViewOldSchedule with no save or security step
        /// here.
        /// </summary>
        private void bbiViewOldSch_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndViewOldSchedule();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiViewOldSch_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Sends the "FILTER_CUST" key to the shared options method used by expand and collapse.
        /// </summary>
        private void bbiFiltrCustSch_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndExecuteWBSOptions("FILTER_CUST");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiFiltrCustSch_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Listing deleted tasks is left to ValidateAndViewDeletedTasks.
        /// </summary>
        private void bbiViewDelTasks_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndViewDeletedTasks();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiViewDelTasks_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Notification mail settings are opened through ValidateAndNotifyMailConfig. Errors are
        /// shown and then logged under this handler's name.
        /// </summary>
        private void bbiNotifyMailConfig_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ValidateAndNotifyMailConfig();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "bbiNotifyMailConfig_ItemClick", "frmWBSMain", "WorkbreakDown");
                }
                catch
                { }
            }
        }
        #endregion
        #endregion
    }
}
