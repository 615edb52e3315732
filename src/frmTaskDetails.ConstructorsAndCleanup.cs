/*
 * Sets up the task details form either to add a task or to open an existing one, storing the
 * shared tools object and the caller's task DataSet. The finalizer later drops the helper
 * references the form holds.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList.Nodes;

namespace WorkBreakdown
{
    public partial class frmTaskDetails : System.Windows.Forms.Form
    {

        /// <summary>
        /// Add setup: the task ID is zero, and the serial number and parent come from the caller.
        /// </summary>
        public frmTaskDetails(int iSl_No, ref Tools roTools,
            ref DataSet roDsTasks, int iWBSID, int iParentID)
        {
            InitializeComponent();
            oTools = roTools;
            oDsTasksOriginal = roDsTasks;
            // Both fields point to the caller's DataSet object, so changes made through either one
            // reach the caller.
            oDsTasks = oDsTasksOriginal;
            iTask_ID = 0;
            iWBS_ID = iWBSID;
            iSlNo = iSl_No;
            iParent_ID = iParentID;
        }

        public frmTaskDetails(ref Tools roTools, ref DataSet roDsTasks,
            int iWBSID, int iTaskID, int iMode)
        {
            InitializeComponent();
            oTools = roTools;
            oDsTasksOriginal = roDsTasks;
            oDsTasks = oDsTasksOriginal;
            iWBS_ID = iWBSID;
            iSlNo = 0;
            // Mode 0 opens task iTaskID with no parent. Mode 1 adds a new child under iTaskID. Any
            // other mode leaves both IDs unset here.
            if (iMode == 0)
            {
                iTask_ID = iTaskID;
                iParent_ID = 0;
            }
            else if (iMode == 1)
            {
                iTask_ID = 0;
                iParent_ID = iTaskID;
            }
        }

        ~frmTaskDetails()
        {
            // An exception thrown on the finalizer thread would end the process, so all errors are
            // swallowed.
            try
            {
                DistroyObjects();
                this.DestroyHandle();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Nulls out the helper references without disposing them.
        /// </summary>
        private void DistroyObjects()
        {
            oWBSFunctions = null;
            oWBSPublicTools = null;
            oWBSTools = null;
            oUtilWBSPublicTools = null;
            oUtilOrderTools = null;
            ocWorkFlow = null;
            oWFCommenSearch = null;
            oLevelTools = null;
            oMOM_MOMTools = null;
            oManageMOM=null;
            oSecurityCSecurity = null;

        }

    }
}
