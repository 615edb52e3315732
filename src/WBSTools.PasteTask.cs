/*
 * Pastes tasks saved to a clipboard XML file into a work breakdown structure by filling request
 * tables and passing them to a Nucleus task service. PasteTask reads the file and takes the cut or
 * copy operation from it. It then picks the parent task, asking the user before falling back to
 * the root level, and fills INPUT_MAIN and INPUT_PASTE_OPTIONS rows. It calls GetSchemaPastTask,
 * then ProcessPastTask, and CanAddAsChild checks whether the selected row can take children. It
 * returns 1 on success and -1 on cancel or error, with caught errors reported in rsErr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Shared;
using WMsg;
using StringFunctions;
using Utilities;
using WBizLogics;
using Nucleus_GateWay;
using WSecurity;
using WKF;
using WrenchEditor;


namespace WorkBreakdown
{
    /// <summary>
    /// WBSTools es una clase que utilizaremos en el MODULO de Workbreakdown structure
    /// todas esas funciones esta aqui en esta clase, intentar seguir el esquema que siempre hemos utilizado
    /// un metodo publico principal y todos secundario privados para cumplir con determinadas tareas,
    /// </summary>
    public partial class WBSTools
    {
        /// <summary>
        /// Nuevo PastTask para que la aplicacion funcione utilizando el Nucleus
        /// </summary>
        public int PasteTask(String sClipBoardFileName, int iOperation, int iWBS_ID, System.Data.DataRow oDrSelRow, ref string rsErr)
        {
            System.Data.DataRow oRow = null;
            System.Data.DataTable oDataTable = null;
            System.Data.DataSet dstTasks = new System.Data.DataSet();
            System.Data.DataSet dstTaskInfo = new System.Data.DataSet();
            oTools.Msg("Initilizing paste...");
            Cursor.Current = Cursors.WaitCursor;

            // The Nucleus task object is created on the first paste and reused by later calls
            // through the shared field.
            if (oNucleus_Task == null)
                oNucleus_Task = new cWorkBreakdownStructure(ref oTools);

            try
            { 
                // The exception goes to the outer catch, so the caller gets -1 and this text in
                // rsErr.
                if (!File.Exists(sClipBoardFileName))
                    throw new Exception("Please copy task(s) and try again");

                // ReadSchema applies the schema stored in the file, so the column types are the
                // ones that were written when the tasks were copied.
                dstTaskInfo.ReadXml(sClipBoardFileName, XmlReadMode.ReadSchema);

                // An empty file gives -1 without setting rsErr or writing to the error log.
                if (dstTaskInfo == null || dstTaskInfo.Tables.Count == 0  || dstTaskInfo.Tables[0].Rows.Count == 0)
                    return -1;
                
                if (dstTaskInfo != null && dstTaskInfo.Tables.Count > 0 && dstTaskInfo.Tables[0].Rows.Count > 0 && dstTaskInfo.Tables[0].Columns.Contains("TASK_OPERATION"))
                {
                    // When it is not empty, the operation stored in the file overrides the
                    // iOperation argument: 2 maps to Cut and 1 to Copy further down.
                    if (dstTaskInfo.Tables[0].Rows[0]["TASK_OPERATION"].ToString().Length > 0)
                    {
                        iOperation = Convert.ToInt32(dstTaskInfo.Tables[0].Rows[0]["TASK_OPERATION"].ToString()); 
                    }
                    // The marker column is removed before the table is copied, so the copy holds
                    // only task columns, and AcceptChanges commits the removal.
                    dstTaskInfo.Tables[0].Columns.Remove("TASK_OPERATION");
                    dstTaskInfo.AcceptChanges();

                    if (iWBS_ID != -1)
                    {
                        // A cut can only be pasted into the WBS it came from, and the first row's
                        // WBS_ID stands for all rows; for example, tasks cut from WBS 5 and pasted
                        // into WBS 7 show M_3924 and return -1.
                        if (iOperation == 2)
                        {
                            if (dstTaskInfo.Tables[0].Rows[0]["WBS_ID"].ToString().Length > 0)
                            {
                                if (iWBS_ID != Convert.ToInt32(dstTaskInfo.Tables[0].Rows[0]["WBS_ID"].ToString()))
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_3924")
                                                , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                            }
                        }
                    }
                }

                oDataTable = dstTaskInfo.Tables[0].Copy();

                // A parent of -1 means the tasks are pasted at the root level, and the level is
                // read from the first clipboard row only.
                int iParentID = -1;
                int iLevel = 0;
                
                if (oDrSelRow != null && iWBS_ID != -1)
                {
                    // A selected row with an empty TASK_ID leaves iParentID at -1, so the paste
                    // goes to the root with no prompt.
                    if (oDrSelRow != null && !oDrSelRow["TASK_ID"].ToString().Equals(string.Empty))
                    {
                        iParentID = Convert.ToInt32(oDrSelRow["TASK_ID"]);
                        if (oDataTable != null && oDataTable.Rows.Count > 0)
                        {
                            iLevel = Convert.ToInt32(oDataTable.Rows[0]["TASK_LEVEL"]);
                        }
                    }
                    if (iParentID != -1)
                    {
                        // A level 0 task is not placed under the selection; the user confirms a
                        // root paste, and answering No cancels.
                        if (iLevel == 0)
                        {
                            if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_722"), 2100244, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                                return -1;
                            iParentID = -1;
                        }
                        else
                        {
                            try
                            {
                                // Both parent checks throw into the local catch, which turns the
                                // reason into a Yes or No question: Yes pastes at the root and No
                                // cancels.
                                if (oDrSelRow["WF_TEAM_ID"].ToString().Trim() != "")
                                    throw new Exception(oTools.GetMessage("Proposed parent task already has a workflow",2100158, true));
                                // CanAddAsChild returns 1 when the row may take children, or -1
                                // with the reason in rsErr; rsErr is cleared again after
                                // processing.
                                if (CanAddAsChild(oDrSelRow, oDataTable,ref rsErr) < 1)
                                    throw new Exception(oTools.GetMessage(rsErr, 2100167, true));
                            }
                            catch (Exception oEx)
                            {
                                if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_722"), 2100244, false) + "\n\n" + oEx.Message, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                                    return -1;
                                iParentID = -1;
                            }
                        }

                    }
                }
                else if (oDrSelRow == null && iWBS_ID != -1)
                {
                    // With no selection in a known WBS, M_720 is asked; when iWBS_ID is -1, the
                    // following branch asks M_722 whatever is selected.
                    if (MessageBox.Show( oTools.GetMessage(MsgManager.GetMessage("M_720"), 2100244, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        return -1;
                }
                else if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_722"), 2100244, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    return -1;

                string sErr = string.Empty;

                // The service supplies the empty INPUT_MAIN and INPUT_PASTE_OPTIONS tables that
                // the loop below fills, and any result other than Success stops the paste.
                if (oNucleus_Task.GetSchemaPastTask(ref dstTasks, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception(sErr);

                // Only rows at the lowest TASK_LEVEL in the clipboard get a request; for levels 2,
                // 2, 3 this gives two requests, and the level 3 row is not sent.
                DataRow[] drarrayDistinct = oDataTable.Select("TASK_LEVEL=MIN(TASK_LEVEL)");

                // PROCESS_ID is iCol + 1, so it starts at 1 and links each INPUT_MAIN row to its
                // options rows.
                for (int iCol = 0; iCol < drarrayDistinct.Length; iCol++)
                {

                    NucleusEnumerators.Task.Cut_Copy iDataCutCopy;
                    // An operation other than 1 or 2 throws on the first pass, before any row is
                    // added.
                    if (iOperation == 2) // cut
                        iDataCutCopy = NucleusEnumerators.Task.Cut_Copy.Cut;
                    else if (iOperation == 1) //copy
                        iDataCutCopy = NucleusEnumerators.Task.Cut_Copy.Copy;
                    else
                        throw new Exception("Invalid Operation");

                    oRow = dstTasks.Tables["INPUT_MAIN"].NewRow();
                    
                    oRow["PROCESS_ID"] = iCol + 1;
                    oRow["TASK_ID"] = drarrayDistinct[iCol]["TASK_ID"];
                    
                    // CUT_COPY holds the enum's integer value, not its name.
                    oRow["CUT_COPY"] = (int)iDataCutCopy;
                    oRow["WBS_ID"] = iWBS_ID;
                    oRow["PARENT_ID"] = iParentID;
                    dstTasks.Tables["INPUT_MAIN"].Rows.Add(oRow);

                    oRow = dstTasks.Tables["INPUT_PASTE_OPTIONS"].NewRow();                    
                    oRow["PROCESS_ID"] = iCol + 1;
                    // Option 0 is added for every request.
                    oRow["OPTIONS"] = 0; // All tasks get Unpublished
                    dstTasks.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);

                    // Options 3, 4, 5, 6, 7 and 11 are added only when the Cut_Copy value is not
                    // 0, so which operation receives them depends on the enum's integer values.
                    if ((int)iDataCutCopy != 0)

                    {
                        oRow = dstTasks.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = iCol + 1;
                        oRow["OPTIONS"] = 3; //Re_Baseline_Task_Dates=3, 
                        dstTasks.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);

                        oRow = dstTasks.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = iCol + 1;
                        oRow["OPTIONS"] = 4;
                        dstTasks.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);

                        oRow = dstTasks.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = iCol + 1;
                        oRow["OPTIONS"] = 5; //Shift attached tier1 Tasks =5, 
                        dstTasks.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);

                        oRow = dstTasks.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = iCol + 1;
                        oRow["OPTIONS"] = 6; //Shift Connected Tasks =6, 
                        dstTasks.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);


                        oRow = dstTasks.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = iCol + 1;
                        oRow["OPTIONS"] = 7; //while paste if parent is forced to change then keep link=7, 
                        dstTasks.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);


                        oRow = dstTasks.Tables["INPUT_PASTE_OPTIONS"].NewRow();
                        oRow["PROCESS_ID"] = iCol + 1;
                        oRow["OPTIONS"] = 11; //Re_Baseline_Descendants    =11 
                        dstTasks.Tables["INPUT_PASTE_OPTIONS"].Rows.Add(oRow);
                    }
                }
                // AcceptChanges marks the new rows as unchanged before the dataset is passed to
                // the service.
                dstTasks.AcceptChanges();

                // Only a Failure code throws here; unlike the schema call above, any other return
                // code continues.
                if (oNucleus_Task.ProcessPastTask(ref dstTasks, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                    throw new Exception(sErr);

                int newTaskID = -1;
                rsErr = string.Empty;
                // New task ids are read from the first table of the returned dataset, and each one
                // is filed into the personal folder when FolderID is positive.
                if (dstTasks != null && dstTasks.Tables.Count > 0 && dstTasks.Tables[0].Rows.Count > 0 && dstTasks.Tables[0].Columns.Contains("NEW_TASK_ID"))
                {
                    for (int iRow = 0; iRow < dstTasks.Tables[0].Rows.Count; iRow++)
                    {
                        // If NEW_TASK_ID does not parse, TryParse sets newTaskID to 0, and that 0
                        // is passed on to the folder update.
                        int.TryParse(dstTasks.Tables[0].Rows[iRow]["NEW_TASK_ID"].ToString(), out newTaskID);
                        if (FolderID > 0)
                        {
                            DocumentTools oDocTools = new DocumentTools(ref oTools);
                            // A negative result stops the loop and returns -1, even though
                            // ProcessPastTask has already run for all requests.
                            if (oDocTools.UpdateInPersonalFolder(FolderID, newTaskID, ref rsErr, -1, -1, false) < 0) 
                            {
                                throw new Exception(rsErr);
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception err)
            {
                // Every exception above, including the user-facing messages, ends here as the text
                // in rsErr and a result of -1.
                rsErr = err.Message.ToString(); 
                try
                {
                    // Logging sits in its own try so that a logging failure cannot replace the
                    // original error or change the -1 result.
                    oTools.ErrorLog(err.ToString(), err.Message.ToString(), "PasteTask", " WBSTools", "WorkBreakdown");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Document tasks are always refused as parents. Non-summary tasks are refused when
        /// HasWorkflow or Task_Has_Objects returns 1, while summary tasks pass once the document
        /// check is done. The method returns 1 or -1 with the reason in rsErr, and a flag that does
        /// not parse as an int also ends as -1.
        /// </summary>
        private int CanAddAsChild(DataRow oRowSelected, DataTable oDataTable, ref string rsErr)
        {
            WBSFunctions oWBSFunctions = null;
            try
            {
                if (oWBSFunctions == null)
                    oWBSFunctions = new WBSFunctions(ref oTools);

                if (int.Parse(oRowSelected["IS_DOCUMENTTASK"].ToString()) == 1)
                    throw new Exception(oTools.GetMessage("Proposed parent task is a document task and you cannot add child tasks to it",2100245, true));
                if (int.Parse(oRowSelected["IS_SUMMARY"].ToString()) == 0)
                {
                    if (oWBSFunctions.HasWorkflow(int.Parse(oRowSelected["TASK_ID"].ToString()), true) == 1)
                        throw new Exception(oTools.GetMessage("Proposed parent task got a workflow and you cannot add child tasks to it",2100246, true));
                    if (oWBSFunctions.Task_Has_Objects(int.Parse(oRowSelected["TASK_ID"].ToString()), Enumerators.WorkBreakdown.SelectedItem.Tasks) == 1)
                        throw new Exception("Proposed parent task got objects linked to it and you cannot add child tasks to it");
                }
                return 1;
            }
            catch (Exception err)
            {
                rsErr = err.Message.ToString();
                return -1;
            }
            finally
            {
            }
        }
    }   
  }
