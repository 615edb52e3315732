using System;
using Shared;
using ModuleKit;

namespace WBizLogics
{
    /// <summary>Enumerations of the business logic layer.</summary>
    public class CEnum
    {
        /// <summary>Where mails are fetched for.</summary>
        public enum FetchMailFrom { TASK = 1 }

        /// <summary>How the bulk document window is used.</summary>
        public enum MultipleDocumentAccessMode
        {
            ADD = 0, ADD_NEW_CORRPONDENCE = 1, Copy_From_WBS_ID = 2, EXISTING_FORM_FINDDOC = 3, TaskRelated = 4
        }

        /// <summary>Return codes: 1 success, negative failure.</summary>
        public enum ReturnCodes { Successful = 1, Failure = -1, ReturnFailure = -1 }
    }

    /// <summary>Checklists of tasks.</summary>
    public class CChecklist
    {
        private Tools oTools;

        /// <summary>Creates the object on a Tools of its own, made from the settings.</summary>
        public CChecklist()
        {
            oTools = new Tools();
        }

        /// <summary>Drops a task's checklist transaction (CHKL_TRN_HDR and its check points).</summary>
        public CEnum.ReturnCodes DropCheckListTRN(int iChecklistTrnId, ref string sErr)
        {
            return Db.Exec(oTools, ref sErr,
                Db.Sql(oTools, "DELETE FROM CHKL_TRN_DTL WHERE CHKL_TRN_ID = {0}", iChecklistTrnId),
                Db.Sql(oTools, "DELETE FROM CHKL_TRN_HDR WHERE CHKL_TRN_ID = {0}", iChecklistTrnId)) == 1 ? CEnum.ReturnCodes.Successful : CEnum.ReturnCodes.Failure;
        }
    }
}

namespace WBizLogics.Utlities
{
    /// <summary>Status of a task (WBS_DETAILS.STATUS).</summary>
    public enum TaskStatus { NotScheduled = 0, Scheduled = 1, WorkInProgress = 2, Issued = 3, Completed = 4 }
}
