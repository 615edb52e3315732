/*
 * Creates the cell editors, the two locally computed grid columns and the export-templates button,
 * once, from the constructor. Editors get only names here. The two columns bind to DOC_TASK and
 * ERROR, string columns that the loader adds to the tasks table itself and leaves out of the field
 * list sent to the gateway. The button is hung in the Export To menu with its click handler.
 */
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace WorkBreakdown
{
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region Editors and columns the designer parts do not create

        private RepositoryItemTextEdit riteTaskName;
        private RepositoryItemTextEdit riteTaskRemarks;
        private RepositoryItemTextEdit riteTaskCode;
        private RepositoryItemTextEdit riteDocNo;
        private RepositoryItemTextEdit riteSheetNo;
        private RepositoryItemButtonEdit ribeDocumentNumber;
        private RepositoryItemButtonEdit ribeClientNumber;
        private RepositoryItemButtonEdit ribeVendorNumber;
        private RepositoryItemSpinEdit risePercentage;
        private RepositoryItemSpinEdit riseWeightage;
        private RepositoryItemSpinEdit riseBudgettedDuration;
        private RepositoryItemSpinEdit riseCustomerWeightage;
        private RepositoryItemSpinEdit riseCommaSeperatedNumericValue;
        private RepositoryItemProgressBar ripbPercentage;
        private RepositoryItemComboBox ricbIsTaskDoc;
        private GridColumn gcIsDocTask;
        private GridColumn gcComments;
        /// <summary>The export templates of the WBS (frmExportTemplate), in the Export To menu.</summary>
        private DevExpress.XtraBars.BarButtonItem bbiExportExcel;

        /// <summary>
        /// Creates the cell editors of the task grid and tree and the two grid columns the views add
        /// themselves (document task and comments). frmWBS_Load sets their limits and captions.
        /// </summary>
        private void InitializeOwnControls()
        {
            riteTaskName = new RepositoryItemTextEdit { Name = "riteTaskName" };
            riteTaskRemarks = new RepositoryItemTextEdit { Name = "riteTaskRemarks" };
            riteTaskCode = new RepositoryItemTextEdit { Name = "riteTaskCode" };
            riteDocNo = new RepositoryItemTextEdit { Name = "riteDocNo" };
            riteSheetNo = new RepositoryItemTextEdit { Name = "riteSheetNo" };
            ribeDocumentNumber = new RepositoryItemButtonEdit { Name = "ribeDocumentNumber" };
            ribeClientNumber = new RepositoryItemButtonEdit { Name = "ribeClientNumber" };
            ribeVendorNumber = new RepositoryItemButtonEdit { Name = "ribeVendorNumber" };
            risePercentage = new RepositoryItemSpinEdit { Name = "risePercentage" };
            riseWeightage = new RepositoryItemSpinEdit { Name = "riseWeightage" };
            riseBudgettedDuration = new RepositoryItemSpinEdit { Name = "riseBudgettedDuration" };
            riseCustomerWeightage = new RepositoryItemSpinEdit { Name = "riseCustomerWeightage" };
            riseCommaSeperatedNumericValue = new RepositoryItemSpinEdit { Name = "riseCommaSeperatedNumericValue" };
            // Comes from the CustomProgressbar factory rather than a plain constructor.
            ripbPercentage = new CustomProgressbar().GetCustomProgressBar();
            ricbIsTaskDoc = new RepositoryItemComboBox();
            // DOC_TASK is filled on load as "Yes" when IS_DOCUMENTTASK is "1" and "No" otherwise.
            gcIsDocTask = new GridColumn { Name = "gcIsDocTask", FieldName = "DOC_TASK" };
            // ERROR is a string column the loader adds when the gateway does not return it.
            gcComments = new GridColumn { Name = "gcComments", FieldName = "ERROR" };
            // Only the customer weightage editor gets a change handler here.
            riseCustomerWeightage.EditValueChanged += new System.EventHandler(riseCustomerWeightage_EditValueChanged);
            bbiExportExcel = new DevExpress.XtraBars.BarButtonItem { Name = "bbiExportExcel", Caption = "Export Templates" };
            bbiExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbiExportExcel_ItemClick);
            bsiExportTo.AddItem(bbiExportExcel);
        }

        #endregion
    }
}
