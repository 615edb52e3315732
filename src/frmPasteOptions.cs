/*
 * Shows a modal dialog where the user picks which parts of an item a paste should carry, plus a
 * copy count from 1 to 99, and returns the choice as a one-row table. Before showing it, the
 * caller can set ODsPateOptions to a previous options row and ShowRuleSet; Load restores the boxes
 * from that row when its REMEMBER_TASK_INFO is "1". While the dialog is open, the checkbox
 * handlers keep Select All, Related Items and its two child boxes in step, detaching each other's
 * handlers for the moment so that changes don't echo back. OK checks the dependencies between
 * options and asks Yes/No questions about them, then CreatePasteOptions saves the choice per
 * login, records the remember flag in a cache and builds the result table. Cancel empties the
 * caller's table instead.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using WMsg;

namespace WorkBreakdown
{
    public class frmPasteOptions : System.Windows.Forms.Form
    {
        #region FUNCTIONS

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose skips it unless other code
        /// fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only the ref constructor sets this. It supplies error logging, the application name for
        /// message boxes, SQL execution and the login name. Every ErrorLog call sits inside its own
        /// try, so an exception thrown by the logging itself is swallowed.
        /// </summary>
        private Shared.Tools oTools;

        /// <summary>
        /// Shared both ways. On input it holds the earlier options row that Load reads. On a
        /// successful OK it is replaced by the new one-row table. Cancel clears the rows of its
        /// first table.
        /// </summary>
        private System.Data.DataSet oDsPateOptions;

        public System.Data.DataSet ODsPateOptions
        {
            get { return oDsPateOptions; }
            set { oDsPateOptions = value; }
        }

        private System.Windows.Forms.CheckBox chkCustProperties;
        private System.Windows.Forms.CheckBox chkCorrespondences;
        /// <summary>
        /// Parent box for chkLinked and chkReferred: changing it sets both children, and changing
        /// either child clears it.
        /// </summary>
        private System.Windows.Forms.CheckBox chkReleatedItems;
        private System.Windows.Forms.CheckBox chkLinked;

        private System.Windows.Forms.CheckBox chkReferred;
        private System.Windows.Forms.CheckBox chkSystem;
        private System.Windows.Forms.CheckBox chkArea;
        private System.Windows.Forms.CheckBox chkNotes;
        private System.Windows.Forms.CheckBox chkWorkFlow;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkResources;
        private System.Windows.Forms.CheckBox chkSchedules;
        private System.Windows.Forms.CheckBox chkStatus;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// Never has a handler of its own. Its state matters only in Load, which restores the other
        /// boxes only when it is checked, and in CreatePasteOptions, which stores it in the cache
        /// as Yes or No.
        /// </summary>
        private System.Windows.Forms.CheckBox chkShowMessage;
        private System.Windows.Forms.CheckBox chkRule;
        /// <summary>
        /// Bounded to 1..99 by its Minimum and Maximum, by its ValueChanged handler, and by
        /// clamping again when the options are saved.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudNoOfCopy;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Read only in Load: 1 enables chkRule, 0 unchecks and disables it, and any other value
        /// leaves chkRule as designed. It takes effect only when oDsPateOptions has at least one
        /// table.
        /// </summary>
        private int iShowRuleset = 0;

        /// <summary>
        /// Write-only. It must be set before the form loads for Load to apply it.
        /// </summary>
        public int ShowRuleSet
        {
            set
            {
                iShowRuleset = value;
            }
        }
        /// <summary>
        /// Leaves oTools null. The OK path, the message boxes and error logging all call into
        /// oTools, so the ref constructor is the one that supplies what they need.
        /// </summary>
        public frmPasteOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the caller's Tools instance; every database, message and logging call in this form
        /// goes through it.
        /// </summary>
        public frmPasteOptions(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Copies Select All's state onto all 13 option boxes. The per-box handlers are detached
        /// first: otherwise each child's CheckedChanged would call UnCheckChkAll and clear Select
        /// All partway through, and the chkLinked and chkReferred handlers would clear
        /// chkReleatedItems again. chkStatus_CheckStateChanged stays attached. When checking, it
        /// sets Schedules, Resources and WorkFlow, which are being checked anyway; when unchecking,
        /// it does nothing. The finally block re-attaches the handlers even if a step throws.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                EnableDisableCheckEvents(false);

                if (chkSelectAll.Checked)
                {
                    chkStatus.Checked = true;
                    chkSchedules.Checked = true;
                    chkResources.Checked = true;
                    chkWorkFlow.Checked = true;
                    chkSystem.Checked = true;
                    chkArea.Checked = true;
                    chkNotes.Checked = true;
                    chkReleatedItems.Checked = true;
                    chkLinked.Checked = true;
                    chkReferred.Checked = true;
                    chkCorrespondences.Checked = true;
                    chkCustProperties.Checked = true;
                    chkRule.Checked = true;
                }
                else
                {
                    chkStatus.Checked = false;
                    chkSchedules.Checked = false;
                    chkResources.Checked = false;
                    chkWorkFlow.Checked = false;
                    chkSystem.Checked = false;
                    chkArea.Checked = false;
                    chkNotes.Checked = false;
                    chkReleatedItems.Checked = false;
                    chkLinked.Checked = false;
                    chkReferred.Checked = false;
                    chkCorrespondences.Checked = false;
                    chkCustProperties.Checked = false;
                    chkRule.Checked = false;
                }
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkSelectAll_CheckStateChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
            finally { EnableDisableCheckEvents(true); }

        }

        /// <summary>
        /// Copies the parent state to chkLinked and chkReferred. Their handlers are detached during
        /// the copy because each of them sets chkReleatedItems.Checked to false. Without the
        /// detach, checking Related would set Linked, whose handler would immediately uncheck
        /// Related and undo the user's click.
        /// </summary>
        private void chkReleatedItems_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                chkLinked.CheckedChanged-=new System.EventHandler(this.chkLinked_CheckedChanged);
                chkReferred.CheckedChanged-=new System.EventHandler(this.chkReferred_CheckedChanged);
                if (chkReleatedItems.Checked)
                {
                    chkLinked.Checked = true;
                    chkReferred.Checked = true;
                }
                else
                {
                    chkLinked.Checked = false;
                    chkReferred.Checked = false;
                }
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkReleatedItems_CheckStateChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
            finally
            {
                chkLinked.CheckedChanged += new System.EventHandler(this.chkLinked_CheckedChanged);
                chkReferred.CheckedChanged += new System.EventHandler(this.chkReferred_CheckedChanged);
            }

        }

        /// <summary>
        /// Unchecking Related also clears Select All, with Select All's handler detached so that
        /// clearing it doesn't uncheck every other option. Checking Related leaves Select All
        /// unchanged.
        /// </summary>
        private void chkReleatedItems_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                chkSelectAll.CheckStateChanged-=new System.EventHandler(this.chkSelectAll_CheckStateChanged);
                if (!chkReleatedItems.Checked)
                    chkSelectAll.Checked = false;
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkReleatedItems_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
            finally
            {
                chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            }

        }

        /// <summary>
        /// Any change to a single option, checking included, clears Select All through
        /// UnCheckChkAll. So checking the last unchecked box does not check Select All again; only
        /// Load does that, when all 13 stored flags are 1. The handlers below follow the same
        /// pattern.
        /// </summary>
        private void chkStatus_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkStatus_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        private void chkSchedules_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkSchedules_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        private void chkResources_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkResources_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        private void chkWorkFlow_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkWorkFlow_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        private void chkSystem_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkSystem_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        private void chkArea_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkArea_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        private void chkNotes_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkNotes_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        /// <summary>
        /// Any change to Linked clears Related. Related's CheckStateChanged is detached meanwhile
        /// so that Referred keeps its state. Related's CheckedChanged is still attached, so Select
        /// All is cleared as well. Example: with Related, Linked and Referred on, unchecking Linked
        /// leaves Related off, Referred on and Select All off.
        /// </summary>
        private void chkLinked_CheckedChanged(object sender, System.EventArgs e)
        {

            try
            {
                chkReleatedItems.CheckStateChanged -= new System.EventHandler(this.chkReleatedItems_CheckStateChanged);
                chkReleatedItems.Checked = false;
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkLinked_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
            finally
            {
                chkReleatedItems.CheckStateChanged += new System.EventHandler(this.chkReleatedItems_CheckStateChanged);
            }

        }

        /// <summary>
        /// Mirrors chkLinked_CheckedChanged: whether Referred is checked or unchecked, Related is
        /// cleared while Linked stays as it is, so Related stays off even when both children end up
        /// checked.
        /// </summary>
        private void chkReferred_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                chkReleatedItems.CheckStateChanged -= new System.EventHandler(this.chkReleatedItems_CheckStateChanged);
                chkReleatedItems.Checked = false;
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkReferred_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
            finally
            {
                chkReleatedItems.CheckStateChanged += new System.EventHandler(this.chkReleatedItems_CheckStateChanged); 
            }

        }

        private void chkCorrespondences_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkCorrespondences_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        private void chkCustProperties_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkCustProperties_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        /// <summary>
        /// Declared without an access modifier, so it is private. Like the other single-option
        /// handlers, it only clears Select All.
        /// </summary>
        void chkRule_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkCustProperties_CheckedChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }



        /// <summary>
        /// False detaches, and true re-attaches, the CheckedChanged handlers of the 13 option boxes
        /// plus Related's CheckStateChanged. Calls must come in pairs. Removing a handler that is
        /// not attached does nothing, but attaching one that is already attached makes it run twice
        /// per change. It leaves chkStatus_CheckStateChanged and Select All's handler alone.
        /// </summary>
        private void EnableDisableCheckEvents(bool bIsEnable)
        {
            try
            {
                if (!bIsEnable)
                {
                    chkStatus.CheckedChanged -= new System.EventHandler(this.chkStatus_CheckedChanged);
                    chkSchedules.CheckedChanged -= new System.EventHandler(this.chkSchedules_CheckedChanged);
                    chkResources.CheckedChanged -= new System.EventHandler(this.chkResources_CheckedChanged);
                    chkWorkFlow.CheckedChanged -= new System.EventHandler(this.chkWorkFlow_CheckedChanged);
                    chkSystem.CheckedChanged -= new System.EventHandler(this.chkSystem_CheckedChanged);
                    chkArea.CheckedChanged -= new System.EventHandler(this.chkArea_CheckedChanged);
                    chkNotes.CheckedChanged -= new System.EventHandler(this.chkNotes_CheckedChanged);
                    chkReleatedItems.CheckedChanged -= new System.EventHandler(this.chkReleatedItems_CheckedChanged);
                    chkLinked.CheckedChanged -= new System.EventHandler(this.chkLinked_CheckedChanged);
                    chkReferred.CheckedChanged -= new System.EventHandler(this.chkReferred_CheckedChanged);
                    chkCorrespondences.CheckedChanged -= new System.EventHandler(this.chkCorrespondences_CheckedChanged);
                    chkCustProperties.CheckedChanged -= new System.EventHandler(this.chkCustProperties_CheckedChanged);
                    chkRule.CheckedChanged -= new System.EventHandler(this.chkRule_CheckedChanged);
                    chkReleatedItems.CheckStateChanged -= new System.EventHandler(this.chkReleatedItems_CheckStateChanged);
                }
                else
                {
                    chkStatus.CheckedChanged += new System.EventHandler(this.chkStatus_CheckedChanged);
                    chkSchedules.CheckedChanged += new System.EventHandler(this.chkSchedules_CheckedChanged);
                    chkResources.CheckedChanged += new System.EventHandler(this.chkResources_CheckedChanged);
                    chkWorkFlow.CheckedChanged += new System.EventHandler(this.chkWorkFlow_CheckedChanged);
                    chkSystem.CheckedChanged += new System.EventHandler(this.chkSystem_CheckedChanged);
                    chkArea.CheckedChanged += new System.EventHandler(this.chkArea_CheckedChanged);
                    chkNotes.CheckedChanged += new System.EventHandler(this.chkNotes_CheckedChanged);
                    chkReleatedItems.CheckedChanged += new System.EventHandler(this.chkReleatedItems_CheckedChanged);
                    chkLinked.CheckedChanged += new System.EventHandler(this.chkLinked_CheckedChanged);
                    chkReferred.CheckedChanged += new System.EventHandler(this.chkReferred_CheckedChanged);
                    chkCorrespondences.CheckedChanged += new System.EventHandler(this.chkCorrespondences_CheckedChanged);
                    chkCustProperties.CheckedChanged += new System.EventHandler(this.chkCustProperties_CheckedChanged);
                    chkRule.CheckedChanged += new System.EventHandler(this.chkRule_CheckedChanged);
                    chkReleatedItems.CheckStateChanged += new System.EventHandler(this.chkReleatedItems_CheckStateChanged);
                }
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "EnableDisableCheckEvents", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }

        }

        /// <summary>
        /// Clears Select All with its CheckStateChanged detached; otherwise that handler would see
        /// Select All unchecked and uncheck every option. Unlike the other methods, it ignores
        /// exceptions without logging them. The finally block re-attaches the handler in every
        /// case.
        /// </summary>
        private void UnCheckChkAll()
        {
            try
            {
                chkSelectAll.CheckStateChanged -= new System.EventHandler(this.chkSelectAll_CheckStateChanged);
                chkSelectAll.Checked = false;

            }
            catch (Exception)
            {
            }
            finally { chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged); }
        }

        /// <summary>
        /// Checking Status also checks Schedules, Resources and WorkFlow, and each of those changes
        /// clears Select All through its own handler. Unchecking Status leaves the three as they
        /// are.
        /// </summary>
        private void chkStatus_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (chkStatus.Checked)
                {
                    chkSchedules.Checked = true;
                    chkResources.Checked = true;
                    chkWorkFlow.Checked = true;
                }
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "chkStatus_CheckStateChanged", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
        }

        /// <summary>
        /// Only the first matching dependency rule prompts. Answering No returns early and leaves
        /// the dialog open with nothing saved. Answering Yes adjusts the boxes and goes on to save
        /// in the same click. Errors are logged, and the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            DataSet oDseOptions;
            string sErrMsg = string.Empty;
            bool isContinue = true;
            try
            {
                // Status needs all three companions. Example: Status on and Resources off brings
                // up a Yes/No question; Yes checks Schedules, Resources and WorkFlow, and saving
                // proceeds.
                if (chkStatus.Checked && (!chkSchedules.Checked || !chkResources.Checked || !chkWorkFlow.Checked))
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_7851"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        chkSchedules.Checked = true;
                        chkResources.Checked = true;
                        chkWorkFlow.Checked = true;
                    }
                    else
                    {
                        isContinue = false;
                        return;
                    }
                }
                else if ((chkLinked.Checked || chkReferred.Checked) && !chkStatus.Checked)
                {
                    // Linked or Referred without Status: Yes turns on Status with its three
                    // companions, so after this the first rule also holds.
                    if (System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_3963"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        chkStatus.Checked = true;
                        chkSchedules.Checked = true;
                        chkResources.Checked = true;
                        chkWorkFlow.Checked = true;
                    }
                    else
                    {
                        isContinue = false;
                        return;
                    }
                }
                else if (chkCorrespondences.Checked && (!chkStatus.Checked))
                {
                    // Correspondences without Status asks the same question and, on Yes, applies
                    // the same four boxes as the rule above.
                    if (System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_3963"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        chkStatus.Checked = true;
                        chkSchedules.Checked = true;
                        chkResources.Checked = true;
                        chkWorkFlow.Checked = true;
                    }
                    else
                    {
                        isContinue = false;
                        return;
                    }
                }
                else if ((chkLinked.Checked || chkReferred.Checked) && !chkSchedules.Checked)
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_3887"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        chkSchedules.Checked = true;
                    }
                    else
                    {
                        isContinue = false;
                        return;
                    }
                }
                if (isContinue)
                {
                    oDseOptions = new DataSet();
                    // CreatePasteOptions replaces the dataset passed in. When it fails, any
                    // message is shown and the dialog stays open.
                    if (this.CreatePasteOptions(ref oDseOptions, ref sErrMsg) < 1)
                    {
                        if (sErrMsg != string.Empty)
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The property is replaced only after a successful save. Setting DialogResult
                    // to OK and closing makes ShowDialog return OK to the caller.
                    ODsPateOptions = oDseOptions;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception er)
            {
                try { oTools.ErrorLog(er.ToString(), er.Message, "btnOk_Click", "frmPasteOptions", "WorkBreakdown"); }
                catch { }
            }
            finally { oDseOptions = null; }
        }

        /// <summary>
        /// Returns 1 on success. On failure it returns -1 and sets rsErr to the exception message,
        /// except when the cache schema fails: then it shows its own message box and returns -1
        /// with rsErr unchanged, so btnOk_Click shows nothing more. The steps run in order: read
        /// the boxes as 0/1, save them per login, write the remember flag to the cache, then build
        /// the result table. A cache failure therefore leaves the database row already saved.
        /// </summary>
        private int CreatePasteOptions(ref DataSet oDsPasteDet, ref string rsErr)
        {
            int iRetVal = 0;
            int iStatus = -1;
            string sErrMsg = string.Empty;
            string[] saSQL = new string[2];
            string[] saFields = new string[2];
            oDsPasteDet = new DataSet();
            // Gateway utility used below for the cache schema and cache write; it is built on the
            // same Tools instance.
            Nucleus_GateWay.cUtilities oNewUtil = new Nucleus_GateWay.cUtilities(ref oTools);
            DataSet dsCache = null;
            DataRow drCache = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failed;
            string sCacheId = string.Empty;

            try
            {
                int iChkStatus = chkStatus.Checked ? 1 : 0;
                int iChkSchedules = chkSchedules.Checked ? 1 : 0;
                int iChkResources = chkResources.Checked ? 1 : 0;
                int iChkWorkFlow = chkWorkFlow.Checked ? 1 : 0;
                int iChkSystem = chkSystem.Checked ? 1 : 0;
                int iChkArea = chkArea.Checked ? 1 : 0;
                int iChkNotes = chkNotes.Checked ? 1 : 0;
                int iChkLinked = chkLinked.Checked ? 1 : 0;
                int iChkRefered = chkReferred.Checked ? 1 : 0;
                int iChkCorres = chkCorrespondences.Checked ? 1 : 0;
                int iChkCustProp = chkCustProperties.Checked ? 1 : 0;
                int iChkRuleSet = chkRule.Checked ? 1 : 0;
                int iSetCache = chkShowMessage.Checked ? 1 : 0;
                // A checked rule box forces WORKFLOW to 1 in both the saved row and the returned
                // row, although chkWorkFlow on screen is not changed.
                if (iChkRuleSet == 1 && iChkWorkFlow == 0) iChkWorkFlow = 1;
                // The cast drops any fraction. The clamp repeats the control's 1..99 bounds, so
                // for example 0 becomes 1 and 150 becomes 99.
                int iNoOfCopy = (int)nudNoOfCopy.Value;
                if (iNoOfCopy < 1) iNoOfCopy = 1;
                if (iNoOfCopy > 99)iNoOfCopy = 99;
                // One batch updates the login's row if it exists and inserts it otherwise, so
                // there is one WBS_PASTE_OPTIONS row per login name. Every option value is a 0/1
                // int or the clamped count. The login name goes through CompileSQL inside an N''
                // literal.
                saSQL[0] = " IF EXISTS (SELECT 1 FROM WBS_PASTE_OPTIONS WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "') " +
                    " BEGIN " +
                    " UPDATE WBS_PASTE_OPTIONS SET STATUS = " + iChkStatus + ",SCHEDULES = " + iChkSchedules + ", RESOURCES = " + iChkResources +
                    ",WORKFLOW = " + iChkWorkFlow + ", SYSTEM = " + iChkSystem + ",AREA = " + iChkArea + ", NOTES = " + iChkNotes +
                    ",LINK_ITEM = " + iChkLinked + ", REFER_ITEM = " + iChkRefered + ",CORRESPONDANCE = " + iChkCorres + ",CUSTOM_PROP = " + iChkCustProp +
                    " ,RULE_OF_CREDIT=" + iChkRuleSet + ", NO_OF_COPIES=" + iNoOfCopy + " WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                    " END " +
                    " ELSE " +
                    " BEGIN " +
                    " INSERT INTO WBS_PASTE_OPTIONS (STATUS,SCHEDULES,RESOURCES,WORKFLOW,SYSTEM,AREA,NOTES,LINK_ITEM, REFER_ITEM,CORRESPONDANCE,CUSTOM_PROP,LOGIN_NAME,RULE_OF_CREDIT,NO_OF_COPIES) " +
                    "VALUES(" + iChkStatus + "," + iChkSchedules + "," + iChkResources + "," + iChkWorkFlow + "," + iChkSystem + "," + iChkArea + "," + iChkNotes + "," + iChkLinked + "," + iChkRefered + "," + iChkCorres + "," + iChkCustProp + ", N'" + oTools.CompileSQL(oTools.LoginName) + "'," + iChkRuleSet + "," + iNoOfCopy + ")" +
                    " END ";

                // A status below 1 counts as failure and is thrown, so the catch below turns
                // sErrMsg into rsErr and returns -1.
                iStatus = oTools.ExecuteSQL(oTools.Native, saSQL, ref saFields, ref sErrMsg);
                if (iStatus < 1)
                    throw new Exception(sErrMsg);

                dsCache = new DataSet();
                // Fills dsCache with the schema that includes the INPUT_MAIN table used below. If
                // it returns Failed, the message is shown here and the method returns at once.
                if ((int)oNewUtil.GetSchemaCreateCache(ref dsCache, ref sErrMsg) == (int)NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iStatus = -1;
                    return iStatus;
                }

                // Builds one cache row keyed by this form's name, whose value is Yes or No
                // according to chkShowMessage. AcceptChanges commits the row, so it reaches
                // CreateCache in the Unchanged state.
                drCache = dsCache.Tables["INPUT_MAIN"].NewRow();
                drCache["PROCESS_ID"] = 1;
                drCache["CACHE_TYPE"] = 3;
                drCache["CACHE_ITEM_TYPE"] = 1;
				if (iSetCache == 1)
                {
                    drCache["CACHE_VALUE"] = NucleusEnumerators.Utilities.Yes_No.Yes;
                }
                else
                {
                    drCache["CACHE_VALUE"] = NucleusEnumerators.Utilities.Yes_No.No;
                }
                drCache["CACHE_ITEM_ID"] = "frmPasteOptions";
                dsCache.Tables["INPUT_MAIN"].Rows.Add(drCache);
                dsCache.AcceptChanges();

                // Any return code other than Successful is thrown, so the result table is built
                // only after both the database write and the cache write succeed.
                eReturnCode = oNewUtil.CreateCache(ref dsCache, ref sErrMsg);

                if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    iStatus = 1;
                }
                else
                {
                    throw new Exception(sErrMsg);
                }

                // The result table uses the same 13 column names as the saved row, so Load can
                // read it. It has no REMEMBER_TASK_INFO column, so Load restores from a table only
                // when the caller's table also has that column set to "1".
                oDsPasteDet.Tables.Add();
                if (!oDsPasteDet.Tables[0].Columns.Contains("STATUS")) oDsPasteDet.Tables[0].Columns.Add("STATUS", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("SCHEDULES")) oDsPasteDet.Tables[0].Columns.Add("SCHEDULES", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("RESOURCES")) oDsPasteDet.Tables[0].Columns.Add("RESOURCES", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("WORKFLOW")) oDsPasteDet.Tables[0].Columns.Add("WORKFLOW", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("SYSTEM")) oDsPasteDet.Tables[0].Columns.Add("SYSTEM", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("AREA")) oDsPasteDet.Tables[0].Columns.Add("AREA", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("NOTES")) oDsPasteDet.Tables[0].Columns.Add("NOTES", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("LINK_ITEM")) oDsPasteDet.Tables[0].Columns.Add("LINK_ITEM", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("REFER_ITEM")) oDsPasteDet.Tables[0].Columns.Add("REFER_ITEM", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("CORRESPONDANCE")) oDsPasteDet.Tables[0].Columns.Add("CORRESPONDANCE", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("CUSTOM_PROP")) oDsPasteDet.Tables[0].Columns.Add("CUSTOM_PROP", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("RULE_OF_CREDIT")) oDsPasteDet.Tables[0].Columns.Add("RULE_OF_CREDIT", typeof(int));
                if (!oDsPasteDet.Tables[0].Columns.Contains("NO_OF_COPIES")) oDsPasteDet.Tables[0].Columns.Add("NO_OF_COPIES", typeof(int));
                // True for the freshly added empty table, so exactly one row is written, holding
                // the same values that were saved, WORKFLOW forced by the rule box included.
                if (oDsPasteDet != null && oDsPasteDet.Tables.Count > 0 && oDsPasteDet.Tables[0].Rows.Count == 0)
                {
                    oDsPasteDet.Tables[0].Rows.Add();
                    oDsPasteDet.Tables[0].Rows[0]["STATUS"] = iChkStatus;
                    oDsPasteDet.Tables[0].Rows[0]["SCHEDULES"] = iChkSchedules;
                    oDsPasteDet.Tables[0].Rows[0]["RESOURCES"] = iChkResources;
                    oDsPasteDet.Tables[0].Rows[0]["WORKFLOW"] = iChkWorkFlow;
                    oDsPasteDet.Tables[0].Rows[0]["SYSTEM"] = iChkSystem;
                    oDsPasteDet.Tables[0].Rows[0]["AREA"] = iChkArea;
                    oDsPasteDet.Tables[0].Rows[0]["NOTES"] = iChkNotes;
                    oDsPasteDet.Tables[0].Rows[0]["LINK_ITEM"] = iChkLinked;
                    oDsPasteDet.Tables[0].Rows[0]["REFER_ITEM"] = iChkRefered;
                    oDsPasteDet.Tables[0].Rows[0]["CORRESPONDANCE"] = iChkCorres;
                    oDsPasteDet.Tables[0].Rows[0]["CUSTOM_PROP"] = iChkCustProp;
                    oDsPasteDet.Tables[0].Rows[0]["RULE_OF_CREDIT"] = iChkRuleSet;
                    oDsPasteDet.Tables[0].Rows[0]["NO_OF_COPIES"] = iNoOfCopy;
                }
                // Reached only when all three stages succeed.
                iRetVal = 1;
            }
            catch (Exception er)
            {
                iRetVal = -1;
                rsErr = er.Message;
            }
            finally
            {
                saSQL = null;
                saFields = null;
            }
            return iRetVal;
        }

        /// <summary>
        /// Before restoring, chkShowMessage is checked if the row's REMEMBER_TASK_INFO is "1".
        /// Values are compared through ToString() against "1", so an int 1 and a string "1" both
        /// count.
        /// </summary>
        private void frmPasteOptions_Load(object sender, System.EventArgs e)
        {
            int iValue = 0;
            try
            {
                // When the table has no rows, as after Cancel, restoring is skipped but the
                // rule-set gate and the CWEIManager setup still run.
                if (oDsPateOptions != null && oDsPateOptions.Tables.Count > 0)
                {
                    if (oDsPateOptions.Tables[0].Rows.Count > 0 && oDsPateOptions.Tables[0].Columns.Contains("REMEMBER_TASK_INFO") && oDsPateOptions.Tables[0].Rows[0]["REMEMBER_TASK_INFO"].ToString() == "1")
                    {
                        chkShowMessage.Checked = true;
                    }
                    // Restoring goes through the normal handlers. Setting Status fires
                    // chkStatus_CheckStateChanged, which checks Schedules, Resources and WorkFlow
                    // whatever their stored values are. Example: STATUS=1 and SCHEDULES=0 still
                    // load Schedules checked, but iValue counts only the stored 1s.
                    if (chkShowMessage.Checked && oDsPateOptions.Tables[0].Rows.Count > 0)
                    {
                        if (oDsPateOptions.Tables[0].Rows[0]["STATUS"].ToString() == "1")
                        {
                            chkStatus.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["SCHEDULES"].ToString() == "1")
                        {
                            chkSchedules.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["RESOURCES"].ToString() == "1")
                        {
                            chkResources.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["WORKFLOW"].ToString() == "1")
                        {
                            chkWorkFlow.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["SYSTEM"].ToString() == "1")
                        {
                            chkSystem.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["AREA"].ToString() == "1")
                        {
                            chkArea.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["NOTES"].ToString() == "1")
                        {
                            chkNotes.Checked = true;
                            iValue++;
                        }
                        // Related is restored only when both LINK_ITEM and REFER_ITEM are 1; its
                        // handler then checks both children. If only one of them is 1, only that
                        // child is checked and Related stays off.
                        if (oDsPateOptions.Tables[0].Rows[0]["LINK_ITEM"].ToString() == "1" && oDsPateOptions.Tables[0].Rows[0]["REFER_ITEM"].ToString() == "1")
                        {
                            chkReleatedItems.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["LINK_ITEM"].ToString() == "1")
                        {
                            chkLinked.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["REFER_ITEM"].ToString() == "1")
                        {
                            chkReferred.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["CORRESPONDANCE"].ToString() == "1")
                        {
                            chkCorrespondences.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["CUSTOM_PROP"].ToString() == "1")
                        {
                            chkCustProperties.Checked = true;
                            iValue++;
                        }
                        if (oDsPateOptions.Tables[0].Rows[0]["RULE_OF_CREDIT"].ToString() == "1")
                        {
                            chkRule.Checked = true;
                            iValue++;
                        }
                        // The copy count always starts at 1; the stored NO_OF_COPIES is not
                        // restored.
                        nudNoOfCopy.Value = 1;
                        // 13 means every stored flag, Related included, was 1. Checking Select All
                        // then re-applies all 13 boxes. If iShowRuleset is 0, the gate below
                        // unchecks chkRule afterwards, and its handler clears Select All again.
                        if (iValue == 13)
                        {
                            chkSelectAll.Checked = true;
                        }
                    }
                    // The rule-set gate runs even when the row count is zero, for example after a
                    // Cancel, as long as a table exists.
                    if (iShowRuleset == 1)
                    {
                        chkRule.Enabled = true;
                    }
                    else if (iShowRuleset == 0)
                    {
                        chkRule.Checked = false;
                        chkRule.Enabled = false;
                    }
                }

                Shared.CWEIManager oNewCwEi = null;
                object oNewParentForm = null;
                oNewCwEi = new Shared.CWEIManager(ref oTools);
                oNewParentForm = this;
                string sErrMsg = string.Empty;

                // Initialised with this assembly's module name and the form's Name, using the form
                // as parent. Any exception here, or anywhere in Load, is swallowed and the form
                // still opens.
                oNewCwEi.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oNewParentForm, ref sErrMsg);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Needs oDsPateOptions with at least one table. After Cancel the caller sees that table
        /// with no rows, and Load then skips restoring on the next open.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            oDsPateOptions.Tables[0].Clear();
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clamps to 1..99 again, matching the Minimum and Maximum set in InitializeComponent.
        /// </summary>
        private void nudNoOfCopy_ValueChanged(object sender, EventArgs e)
        {
            if (nudNoOfCopy.Value < 1)
                nudNoOfCopy.Value = 1;
            else if (nudNoOfCopy.Value > 99)
                nudNoOfCopy.Value = 99;
        }

        /// <summary>
        /// Swallowing '.' and '-' keystrokes stops the user typing a fraction or a negative sign
        /// into the count; all other keys reach the control.
        /// </summary>
        private void nudNoOfCopy_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == "." || e.KeyChar.ToString() == "-")
                e.Handled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the controls are released through
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: text and positions come from resources. chkStatus and chkReleatedItems
        /// each get both CheckStateChanged and CheckedChanged handlers, while the other option
        /// boxes get CheckedChanged only. btnCancel has DialogResult.Cancel and so closes the form,
        /// while btnOk has none, so the form stays open until btnOk_Click sets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPasteOptions));
            this.chkCustProperties = new System.Windows.Forms.CheckBox();
            this.chkCorrespondences = new System.Windows.Forms.CheckBox();
            this.chkReleatedItems = new System.Windows.Forms.CheckBox();
            this.chkLinked = new System.Windows.Forms.CheckBox();
            this.chkReferred = new System.Windows.Forms.CheckBox();
            this.chkSystem = new System.Windows.Forms.CheckBox();
            this.chkArea = new System.Windows.Forms.CheckBox();
            this.chkNotes = new System.Windows.Forms.CheckBox();
            this.chkWorkFlow = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudNoOfCopy = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.chkRule = new System.Windows.Forms.CheckBox();
            this.chkResources = new System.Windows.Forms.CheckBox();
            this.chkSchedules = new System.Windows.Forms.CheckBox();
            this.chkStatus = new System.Windows.Forms.CheckBox();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.chkShowMessage = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoOfCopy)).BeginInit();
            this.SuspendLayout();
            // 
            // chkCustProperties
            // 
            resources.ApplyResources(this.chkCustProperties, "chkCustProperties");
            this.chkCustProperties.Name = "chkCustProperties";
            this.chkCustProperties.UseVisualStyleBackColor = true;
            this.chkCustProperties.CheckedChanged += new System.EventHandler(this.chkCustProperties_CheckedChanged);
            // 
            // chkCorrespondences
            // 
            resources.ApplyResources(this.chkCorrespondences, "chkCorrespondences");
            this.chkCorrespondences.Name = "chkCorrespondences";
            this.chkCorrespondences.UseVisualStyleBackColor = true;
            this.chkCorrespondences.CheckedChanged += new System.EventHandler(this.chkCorrespondences_CheckedChanged);
            // 
            // chkReleatedItems
            // 
            resources.ApplyResources(this.chkReleatedItems, "chkReleatedItems");
            this.chkReleatedItems.Name = "chkReleatedItems";
            this.chkReleatedItems.UseVisualStyleBackColor = true;
            this.chkReleatedItems.CheckStateChanged += new System.EventHandler(this.chkReleatedItems_CheckStateChanged);
            this.chkReleatedItems.CheckedChanged += new System.EventHandler(this.chkReleatedItems_CheckedChanged);
            // 
            // chkLinked
            // 
            resources.ApplyResources(this.chkLinked, "chkLinked");
            this.chkLinked.Name = "chkLinked";
            this.chkLinked.UseVisualStyleBackColor = true;
            this.chkLinked.CheckedChanged += new System.EventHandler(this.chkLinked_CheckedChanged);
            // 
            // chkReferred
            // 
            resources.ApplyResources(this.chkReferred, "chkReferred");
            this.chkReferred.Name = "chkReferred";
            this.chkReferred.UseVisualStyleBackColor = true;
            this.chkReferred.CheckedChanged += new System.EventHandler(this.chkReferred_CheckedChanged);
            // 
            // chkSystem
            // 
            resources.ApplyResources(this.chkSystem, "chkSystem");
            this.chkSystem.Name = "chkSystem";
            this.chkSystem.UseVisualStyleBackColor = true;
            this.chkSystem.CheckedChanged += new System.EventHandler(this.chkSystem_CheckedChanged);
            // 
            // chkArea
            // 
            resources.ApplyResources(this.chkArea, "chkArea");
            this.chkArea.Name = "chkArea";
            this.chkArea.UseVisualStyleBackColor = true;
            this.chkArea.CheckedChanged += new System.EventHandler(this.chkArea_CheckedChanged);
            // 
            // chkNotes
            // 
            resources.ApplyResources(this.chkNotes, "chkNotes");
            this.chkNotes.Name = "chkNotes";
            this.chkNotes.UseVisualStyleBackColor = true;
            this.chkNotes.CheckedChanged += new System.EventHandler(this.chkNotes_CheckedChanged);
            // 
            // chkWorkFlow
            // 
            resources.ApplyResources(this.chkWorkFlow, "chkWorkFlow");
            this.chkWorkFlow.Name = "chkWorkFlow";
            this.chkWorkFlow.UseVisualStyleBackColor = true;
            this.chkWorkFlow.CheckedChanged += new System.EventHandler(this.chkWorkFlow_CheckedChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkRule);
            this.groupBox1.Controls.Add(this.chkCustProperties);
            this.groupBox1.Controls.Add(this.nudNoOfCopy);
            this.groupBox1.Controls.Add(this.chkCorrespondences);
            this.groupBox1.Controls.Add(this.chkReleatedItems);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chkLinked);
            this.groupBox1.Controls.Add(this.chkReferred);
            this.groupBox1.Controls.Add(this.chkSystem);
            this.groupBox1.Controls.Add(this.chkArea);
            this.groupBox1.Controls.Add(this.chkNotes);
            this.groupBox1.Controls.Add(this.chkWorkFlow);
            this.groupBox1.Controls.Add(this.chkResources);
            this.groupBox1.Controls.Add(this.chkSchedules);
            this.groupBox1.Controls.Add(this.chkStatus);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // nudNoOfCopy
            // 
            resources.ApplyResources(this.nudNoOfCopy, "nudNoOfCopy");
            this.nudNoOfCopy.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudNoOfCopy.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoOfCopy.Name = "nudNoOfCopy";
            this.nudNoOfCopy.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNoOfCopy.ValueChanged += new System.EventHandler(this.nudNoOfCopy_ValueChanged);
            this.nudNoOfCopy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudNoOfCopy_KeyPress);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkRule
            // 
            resources.ApplyResources(this.chkRule, "chkRule");
            this.chkRule.Name = "chkRule";
            this.chkRule.UseVisualStyleBackColor = true;
            this.chkRule.CheckedChanged += new System.EventHandler(this.chkRule_CheckedChanged);
            // 
            // chkResources
            // 
            resources.ApplyResources(this.chkResources, "chkResources");
            this.chkResources.Name = "chkResources";
            this.chkResources.UseVisualStyleBackColor = true;
            this.chkResources.CheckedChanged += new System.EventHandler(this.chkResources_CheckedChanged);
            // 
            // chkSchedules
            // 
            resources.ApplyResources(this.chkSchedules, "chkSchedules");
            this.chkSchedules.Name = "chkSchedules";
            this.chkSchedules.UseVisualStyleBackColor = true;
            this.chkSchedules.CheckedChanged += new System.EventHandler(this.chkSchedules_CheckedChanged);
            // 
            // chkStatus
            // 
            resources.ApplyResources(this.chkStatus, "chkStatus");
            this.chkStatus.Name = "chkStatus";
            this.chkStatus.UseVisualStyleBackColor = true;
            this.chkStatus.CheckStateChanged += new System.EventHandler(this.chkStatus_CheckStateChanged);
            this.chkStatus.CheckedChanged += new System.EventHandler(this.chkStatus_CheckedChanged);
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkShowMessage
            // 
            resources.ApplyResources(this.chkShowMessage, "chkShowMessage");
            this.chkShowMessage.Name = "chkShowMessage";
            this.chkShowMessage.UseVisualStyleBackColor = true;
            // 
            // frmPasteOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkShowMessage);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPasteOptions";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmPasteOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoOfCopy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion FUNCTIONS



    }
}
