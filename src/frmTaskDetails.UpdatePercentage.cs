/*
 * Part of the task details form: the method builds document and WBS helpers from the form's shared
 * oTools object, reports any exception in a dialog, and on every exit calls oTools.Msg and
 * restores the default cursor.
 */
using System ;
using System.Windows.Forms ;
using Shared ;
using Utilities ;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
namespace WorkBreakdown
{
    public partial class frmTaskDetails : Form
    {
        #region Update Percentage Complete
        private void UpdatePercentageTask(OperationRequested eOperationRequested)
        {
            int iNewCompletion = -1;
            string strParentPackage = string.Empty;
            string strPackageName = string.Empty;
            int liCompletion = 0;

            decimal ldTotalTaskItemWeight;
            ldTotalTaskItemWeight = 0;
            int liNewTask = 0;

            // Both helpers receive the form's oTools field by reference.
            Document.DocumentTools oTools1 = new Document.DocumentTools(ref oTools);
            Utilities.WBSPublicTools objWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
            try
            {
                try
                {
                }
                catch (Exception ex)
                {
                    // The exception is shown as a warning dialog titled with the application name
                    // instead of propagating.
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                // Because this sits in finally, the message call and cursor reset run whether or
                // not an error occurred.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }

        }
        #endregion
    }
}
