/*
 * Shown during a task bulk update when some rows have problems. It displays a message and, on
 * request, a grid of the given rows sorted by SL_NO. The form starts at a fixed compact size of
 * 500x161. btnShowDetails toggles between that size and 897x598, using its own caption as the
 * toggle state. The user's decision goes back through iCanUpdate: 1 after Update, -1 after Cancel
 * or any other close. When the constructor is told there is nothing to update, Update is disabled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Shared;

namespace WorkBreakdown
{
    /// <summary>
    /// OBJECTIVE   : FORM USED FOR SHOWING INFORMATION TO THE USER DURING TASK BULK UPDATE WHILE THERE ARE SOME ISSUE WITH THE INSERTED DATA.
    /// DATE        : 17-MAY-2011
    /// </summary>
    public partial class frmTaskBulkUpdateFailure : Form
    {
        /// <summary>
        /// GLOBAL TOOLS OBJECT USED FOR ERRORLOGGING ONLY
        /// </summary>
        Tools oTools;

        /// <summary>
        /// DATATABLE HOLDS INFORMATION TO SHOW IN THIS FORM.
        /// </summary>
        DataTable oDtTaskDetails = null;

        /// <summary>
        /// INTEGER VALUE SHOWING THAT THE TASKS CAN BE UPDATED OR NOT
        /// </summary>
        public int iCanUpdate = -1; //1 FOR CAN UPDATE AND -1 FOR CANT UPDATE


        int iSelectedTasks = -1;
        string sTaskIDS = string.Empty;
        bool isSingleTask = true;
        string sSingleTaskName = string.Empty;

        /// <summary>
        /// Set from the constructor; decides in the Load handler whether Update stays available.
        /// </summary>
        private bool bNothingToUpdate = false;

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public frmTaskBulkUpdateFailure(ref Tools roTools, System.Data.DataTable oDtTaskInfo,  bool bNoneToUpdate)
        {
            InitializeComponent();

            oTools = roTools;
            oDtTaskDetails = oDtTaskInfo;
            bNothingToUpdate = bNoneToUpdate;

            /////////initial size////////////

            this.Width = 500;
            // Equal minimum and maximum sizes below fix the compact size so the user can't resize
            // it.
            this.Height = 161;
            lblMessageToShow.Visible = true;

            // Button positions for the compact layout.
            btnShowDetails.Location = new System.Drawing.Point(31, 91);
            btnUpdate.Location = new System.Drawing.Point(294, 91);
            btnCancel.Location = new System.Drawing.Point(375, 91);

            this.MaximumSize = new Size(500, 161);
            this.MinimumSize = new Size(500, 161);


        }

        private void btnShowDetails_Click(object sender, EventArgs e)
        {
            // Stops the second test from undoing the first in the same click. Collapsing sets the
            // caption to M_8381, which would otherwise match the expand test at once.
            bool bChange = false;
            // The caption acts as state: the expand branch sets it to M_8380, so this branch
            // collapses an expanded form.
            if (btnShowDetails.Text == WMsg.MsgManager.GetCaptions("M_8380"))
            {
                btnShowDetails.Text = WMsg.MsgManager.GetCaptions("M_8381");
                this.Width = 500;
                this.Height = 161;
                this.MaximumSize = new Size(500, 161);
                this.MinimumSize = new Size(500, 161);

                // Moves the form to a fixed screen point.
                this.Location = new System.Drawing.Point(347, 310);
                btnShowDetails.Location = new System.Drawing.Point(31, 91);
                btnUpdate.Location = new System.Drawing.Point(294, 91);
                btnCancel.Location = new System.Drawing.Point(375, 91);
                bChange = true;
            }


            if (btnShowDetails.Text == WMsg.MsgManager.GetCaptions("M_8381") && !bChange)
            {
                // Limits are raised before the size is set, so the earlier 161-pixel maximum can't
                // clamp the new 598 height.
                this.MaximumSize = new Size(897, 598);
                this.MinimumSize = new Size(897, 598);

                btnShowDetails.Text = WMsg.MsgManager.GetCaptions("M_8380");
                this.Width = 897;
                this.Height = 598;
                this.Size = new Size(897, 598);

                this.Location = new System.Drawing.Point(29, 29);

                // Buttons move to the bottom row of the expanded layout.
                btnShowDetails.Location = new System.Drawing.Point(617, 529);
                btnUpdate.Location = new System.Drawing.Point(721, 529);
                btnCancel.Location = new System.Drawing.Point(802, 529);
            }

        }

        private void Localise()
        {

            // CustomiseUI localises this form by the executing assembly's name. Any exception is
            // swallowed, so a localisation failure doesn't interrupt the load.
            CGuiApi oLocalise = new CGuiApi();
            Form frmCurrent = null;
            string sErrMsg = string.Empty;
            try
            {

                frmCurrent = this;
                oLocalise.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref frmCurrent, ref sErrMsg);
            }
            catch { }
        }
        /// <summary>
        /// FORMLOAD
        /// </summary>
        private void frmTaskDeleteOption_Load(object sender, EventArgs e)
        {
            try
            {
                // With a null or empty table the form shows its resource text, no grid data and no
                // localisation.
                if (oDtTaskDetails == null || oDtTaskDetails.Rows.Count==0)
                    return;

                // With nothing to update, Update is disabled and Cancel gets a different caption,
                // leaving closing as the only action.
                if (bNothingToUpdate)
                {
                    btnUpdate.Enabled = false;
                    btnCancel.Text = WMsg.MsgManager.GetCaptions("M_8372");
                    lblMessageToShow.Text = WMsg.MsgManager.GetCaptions("M_8373");
                }
                else
                {
                    lblMessageToShow.Text = WMsg.MsgManager.GetCaptions("M_8374");
                }

                
                // Binding the sorted DefaultView shows rows in SL_NO order. Grid columns bind by
                // FieldName to SL_NO, TASK_NAME and ERROR.
                oDtTaskDetails.DefaultView.Sort = "SL_NO";
                grdError.DataSource = oDtTaskDetails.DefaultView;

                Localise();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakDown");
                }
                catch { }

            }
            finally
            {

            }

        }


     

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // 1 tells the caller to go on with the update.
            iCanUpdate = 1;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // -1 equals the initial value, so closing from the title bar also reads as cancel.
            iCanUpdate = -1;
            Close();
        }

    }
}
