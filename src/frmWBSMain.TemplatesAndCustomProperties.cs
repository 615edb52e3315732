/*
 * Saves edited WBS task rows to the server, builds report templates through an import helper, and
 * loads custom-property captions and custom-characteristic query results. UpdateTaskToServer
 * compares each non-original row of the passed dataset with its match in oDsWBSOriginal and copies
 * only the differing columns into the update schema from oNucleus_WBS. When iActiveView is 1 it
 * also adds custom-property rows, then sends one ManageTask update and merges any per-task error
 * text back into the caller's TASKS table. GenerateTemplate copies the form's order, WBS and
 * progress settings onto an ImportWizard helper, and the two menu handlers call it with true or
 * false. GetTaskCustomProperty runs batches of query strings through oTools.GetData and hands the
 * results back through its ref parameter.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using Microsoft.Win32;
using Random = System.Random;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Export;
using WMsg;
using WMsgEnums;
using DevExpress.XtraEditors.Repository;
using Utilities;
using DevExpress.XtraRichEdit;
using WorkBreakdown.Properties;

namespace WorkBreakdown
{
    #region WBSMain
    public partial class frmWBSMain : Form, Shared.IWBS
    {
        #region Events
        #region UpdateTaskToServer
        /// <summary>
        /// Returns 1 when the update succeeds or when there is nothing to send, and -1 with sErr
        /// set to the exception message otherwise. Each candidate row gets a PROCESS_ID, counted
        /// from 1, that links its INPUT_TASK_DETAILS, TASK_CUSTOM_PROPERTY and INPUT_MAIN rows in
        /// the schema dataset. All changed rows go to the server in a single ManageTask call. If
        /// that call fails, per-task messages are written into an ERROR column of oDsTaskToSave
        /// before the method returns -1.
        /// </summary>
        int UpdateTaskToServer(DataSet oDsTaskToSave, bool bSaveCustomChar, ref string sErr)
        {
            int functionReturnValue = 0;
            int iReturnValue = -1;
            int iCustomChekc = 0;
            string[] sStringUda = new string[] { "TASK_ID" };

            string[] strHiddenFields = new string[] { "" };
            string[] strHiddenDataTypes = new string[] { "System.Int32" };

            string strCusChar = "";
            int iTaskId = -1;
            int gene = -1;
            string strTaskId = string.Empty;
            System.Collections.ArrayList oTaskArr = new System.Collections.ArrayList();
            string[] sHiddenFileds = null;
            List<string> lstCustomChar = null;
            DataTable dtMessage = new DataTable();

            string strField = string.Empty;
            DataSet dsSchema = null;
            DataSet dsCustomSchema = null;
            DataRow dr = null;
            DataRow drCustom = null;
            DataRow[] drOld = null;
            DataRow[] rowsEdit = null;
            int iProcessId = 0;
            bool isModified = false;
            string[] strQry = new string[1];
            string[] customChar = null;
            DataRow[] drrCust = null;
            DataRow[] drrLov = null;
            // The custom-property gateway is created once here and reused for every edited row's
            // schema lookup further down.
            Nucleus_GateWay.cCustomProperties oTltCustomProperty = new Nucleus_GateWay.cCustomProperties(ref oTools);
            DataSet dsSelectedCCProp = null;

            try
            {
                // Collects the column names that the original TASKS table shares with the table
                // being saved. Only these columns are compared and copied, so a column present in
                // just one of the two tables is never sent as an ordinary field.
                lstCustomChar = new List<string>();
                foreach (DataColumn dCol in oDsWBSOriginal.Tables["TASKS"].Columns)
                {
                    strField = dCol.ColumnName;
                    if (oDsTaskToSave.Tables["TASKS"].Columns.Contains(strField))
                        lstCustomChar.Add(strField);
                }
                // Only rows whose ROW_STATUS is not 'O' are processed. For example, a table with
                // statuses O, M and M yields two rows to compare.
                if (oDsTaskToSave.Tables["TASKS"].Columns.Contains(Shared.WBS.Columns.ROW_STATUS))
                    rowsEdit = oDsTaskToSave.Tables["TASKS"].Select(Shared.WBS.Columns.ROW_STATUS + " <> 'O'");
                if (rowsEdit.Length > 0)
                {
                    if (lstCustomChar != null && lstCustomChar.Count > 0)
                    {
                        string err = string.Empty;
                        dsSchema = new DataSet();
                        // The WBS gateway is created lazily and stored in the field, so later
                        // saves reuse the same instance.
                        if (oNucleus_WBS == null) oNucleus_WBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        // The update schema supplies the empty INPUT_TASK_DETAILS, INPUT_MAIN and
                        // TASK_CUSTOM_PROPERTY tables that this method fills. A non-success code
                        // throws, which aborts the whole save through the catch block and returns
                        // -1.
                        if (oNucleus_WBS.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.Update, ref dsSchema, ref err) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        { throw new Exception(err); }

                        // Adds the actual start and finish date columns when the schema lacks
                        // them. Without them, the Contains check below would drop changes to those
                        // fields instead of sending them.
                        if (!dsSchema.Tables["INPUT_TASK_DETAILS"].Columns.Contains("ACT_START_DATE"))
                            dsSchema.Tables["INPUT_TASK_DETAILS"].Columns.Add("ACT_START_DATE", typeof(DateTime));
                        if (!dsSchema.Tables["INPUT_TASK_DETAILS"].Columns.Contains("ACT_FINISH_DATE"))
                            dsSchema.Tables["INPUT_TASK_DETAILS"].Columns.Add("ACT_FINISH_DATE", typeof(DateTime));
                        // Commits the added schema columns so that the tables start clean before
                        // any rows are added.
                        dsSchema.AcceptChanges();

                        foreach (DataRow toEdit in rowsEdit)
                        {
                            // The counter advances for every candidate row, including rows later
                            // found unchanged or without an original. The IDs actually sent can
                            // therefore have gaps, for example 1 and 3.
                            iProcessId = iProcessId + 1;
                            isModified = false;
                            drOld = null;
                            iTaskId = -1;
                            // int.TryParse writes 0 when the text is not a number, so a
                            // non-numeric TASK_ID ends up as 0 rather than the -1 set just above.
                            // The lookup then searches for TASK_ID=0.
                            int.TryParse(toEdit[Shared.WBS.Columns.TASK_ID].ToString(), out iTaskId);
                            // GENO_KEY is parsed the same way. It selects the custom-property
                            // schema fetched for this row below.
                            int.TryParse(toEdit[Shared.WBS.Columns.GENO_KEY].ToString(), out gene);
                            // Builds a filter such as TASK_ID=42 against the loaded original rows.
                            // A row with no original match is skipped entirely and adds nothing to
                            // the batch.
                            drOld = oDsWBSOriginal.Tables["TASKS"].Select(Shared.WBS.Columns.TASK_ID + "=" + iTaskId);

                            if (drOld.Length > 0)
                            {
                                // One details row is prepared for each matched original. It is
                                // added to the schema only if at least one field differs.
                                dr = dsSchema.Tables["INPUT_TASK_DETAILS"].NewRow();
                                dr["PROCESS_ID"] = iProcessId;
                                for (int i = 0; i < lstCustomChar.Count; i++)
                                {
                                    strField = lstCustomChar[i].ToString();
                                    // Weightage is compared without regard to case and copied as
                                    // its raw value, with DBNull passed through unchanged. Every
                                    // other field takes the branch below, where the new value is
                                    // converted to text before it is stored.
                                    if (strField == Shared.WBS.Columns.CUST_WEIGHTAGE)
                                    {
                                        if (dsSchema.Tables["INPUT_TASK_DETAILS"].Columns.Contains(Shared.WBS.Columns.CUST_WEIGHTAGE))
                                        {
                                            // Both sides are compared as trimmed strings, so "5"
                                            // and " 5 " count as equal and do not mark the row as
                                            // modified.
                                            if (!drOld[0][Shared.WBS.Columns.CUST_WEIGHTAGE, DataRowVersion.Current].ToString().Trim().Equals(toEdit[strField, DataRowVersion.Current].ToString().Trim(), StringComparison.OrdinalIgnoreCase))
                                            {
                                                isModified = true;
                                                if (toEdit[Shared.WBS.Columns.CUST_WEIGHTAGE] == DBNull.Value)
                                                    dr[Shared.WBS.Columns.CUST_WEIGHTAGE] = DBNull.Value;
                                                else
                                                    dr[Shared.WBS.Columns.CUST_WEIGHTAGE] = toEdit[Shared.WBS.Columns.CUST_WEIGHTAGE];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (dsSchema.Tables["INPUT_TASK_DETAILS"].Columns.Contains(strField))
                                        {
                                            // Trimmed values are compared using the current
                                            // culture and are case-sensitive. Any difference,
                                            // including a change of letter case alone, marks the
                                            // row as modified and copies the new value.
                                            if (!drOld[0][strField, DataRowVersion.Current].ToString().Trim().Equals(toEdit[strField, DataRowVersion.Current].ToString().Trim(), StringComparison.CurrentCulture))
                                            {
                                                isModified = true;
                                                // Date fields are sent as yyyy/MM/dd HH:mm:ss text
                                                // formatted with en-US, whatever the user's culture
                                                // is. A cleared date is sent as an empty string
                                                // rather than DBNull.
                                                if (toEdit.Table.Columns[strField].DataType == System.Type.GetType("System.DateTime"))
                                                {
                                                    if (toEdit[strField] != DBNull.Value)
                                                        dr[strField] = Convert.ToDateTime(toEdit[strField]).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US"));

                                                    else
                                                        dr[strField] = string.Empty;
                                                }
                                                else
                                                {
                                                    // Task names longer than 255 characters are cut to
                                                    // their first 254, so a 300-character name is sent
                                                    // as 254 characters. A name of exactly 255
                                                    // characters is sent whole.
                                                    if (strField.Equals(Shared.WBS.Columns.TASK_NAME) && toEdit[strField].ToString().Length > 255)
                                                        dr[strField] = toEdit[strField].ToString().Substring(0, 254);
                                                    else
                                                        dr[strField] = toEdit[strField].ToString();
                                                }
                                            }
                                        }

                                    }

                                }

                                //ADD CUSTOM PROPERTY DATA FOR TASK UPDATE OPERATION ONLY FOR PROJECT SCHEDULE WBS TEMPLATE*
                                if (iActiveView == 1)
                                {
                                    // Takes every column name of the saved TASKS table. These
                                    // names are then filtered down to the custom fields known to
                                    // this task's schema.
                                    customChar = oDsTaskToSave.Tables["TASKS"].Columns.Cast<DataColumn>().Select(col => col.ColumnName).ToArray();
                                    string[] arrayCCField = null;
                                    List<string> lstTaskChar = new List<string>();
                                    int index = -1;
                                    string step = string.Empty;
                                    DataRow drTask = null;

                                    dsSelectedCCProp = new DataSet();
                                    dsCustomSchema = new DataSet();
                                    // Fetches the custom-field schema for this row's GENO_KEY. The
                                    // FIELD_NAME, CLASS_ID and CHAR_ID values in its first table
                                    // drive the matching and LOV lookup below.
                                    oTltCustomProperty.GetCustomProperties(10, gene, 0, ref dsCustomSchema, ref err);
                                    if (dsCustomSchema != null && dsCustomSchema.Tables.Count > 0 && dsCustomSchema.Tables[0].Rows.Count > 0)
                                    {
                                        //Check has columns in hand and columns in DB
                                        for (int i = 0; i < customChar.Length; i++)
                                        {
                                            step = customChar[i];
                                            // A column counts as a custom characteristic only if
                                            // its name contains CHAR_ and also appears as a
                                            // FIELD_NAME in that schema.
                                            if (step.Contains("CHAR_"))
                                            {
                                                drrCust = dsCustomSchema.Tables[0].Select("FIELD_NAME='" + step + "'");
                                                if (drrCust.Length > 0)
                                                    lstTaskChar.Add(step);
                                            }
                                        }

                                        // Builds an IN list from the matched names to read each
                                        // field's LOV_TYPE. For example, CHAR_1 and CHAR_2 give
                                        // IN( N'CHAR_1', N'CHAR_2'). Any error text from this read
                                        // goes into the caller's sErr.
                                        strQry[0] = "*,SELECT FIELD_NAME, LOV_TYPE FROM CUSTOM_CHAR_MSTR WHERE FIELD_NAME IN( N'" + string.Join("', N'", lstTaskChar) + "')";
                                        oTools.GetData(oTools.Native, strQry, ref dsSelectedCCProp, ref sErr);
                                        //Updating Custom Columns in Task Schedule Template*
                                        if (lstTaskChar.Count > 0)
                                        {
                                            // Once any custom field matches, the row counts as
                                            // modified. It is then sent even when none of its
                                            // ordinary fields changed.
                                            isModified = true;
                                            for (int iRow = 0; iRow < oDsTaskToSave.Tables["TASKS"].Rows.Count; iRow++)
                                            {
                                                drTask = oDsTaskToSave.Tables["TASKS"].Rows[iRow];
                                                // Scans the whole TASKS table but acts only on the
                                                // row currently being edited. The reference
                                                // comparison picks out exactly that row.
                                                if (drTask != toEdit)
                                                    continue;
                                                for (int iColumn = 0; iColumn < lstTaskChar.Count; iColumn++)
                                                {
                                                    step = lstTaskChar[iColumn];
                                                    drrCust = dsCustomSchema.Tables[0].Select("FIELD_NAME ='" + step + "'");
                                                    if (drrCust.Length > 0 && drrCust[0][Shared.WBS.Columns.FIELD_NAME].ToString().Length > 0)
                                                    {
                                                        // A non-empty value produces one or more property
                                                        // rows. An empty string produces a single row with
                                                        // an empty CHAR_VALUE, and DBNull produces no row at
                                                        // all.
                                                        if ((drTask[step] != DBNull.Value) && (drTask[step].ToString().Length > 0))
                                                        {
                                                            DataRow[] dcustMandRows = dsSelectedCCProp.Tables[0].Select("FIELD_NAME ='" + step + "'");
                                                            // Values of fields with LOV_TYPE "1" are split on
                                                            // commas, giving one property row per item. Empty
                                                            // entries are dropped, so "A,,B" yields two rows, A
                                                            // and B.
                                                            if (dcustMandRows != null && (dcustMandRows[0][Shared.WBS.Columns.LOV_TYPE].ToString() == "1"))
                                                            {
                                                                //SPLIT MULTIPLE SELECTION VALUE AND INSERT TO DATASET
                                                                arrayCCField = drTask[step].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                                                if (arrayCCField.Length > 0)
                                                                {
                                                                    strCusChar = string.Empty;
                                                                    for (index = 0; index < arrayCCField.Length; index++)
                                                                    {
                                                                        strCusChar = arrayCCField[index];
                                                                        drCustom = dsSchema.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                                                        drCustom[Shared.WBS.Columns.PROCESS_ID] = iProcessId;
                                                                        drCustom[Shared.WBS.Columns.OBJECT_ID] = drTask[Shared.WBS.Columns.TASK_ID].ToString();
                                                                        drCustom[Shared.WBS.Columns.OBJECT_TYPE] = 1;
                                                                        drCustom[Shared.WBS.Columns.CHAR_FIELD] = step;
                                                                        // The column type is read from
                                                                        // oDsTaskToSave.Tables[1] by field name. A DateTime
                                                                        // column gets each item converted and reformatted
                                                                        // like the date fields above, and any other type
                                                                        // keeps the item text.
                                                                        switch (oDsTaskToSave.Tables[1].Columns[step].DataType.ToString())
                                                                        {
                                                                            case "System.DateTime":
                                                                                drCustom[Shared.WBS.Columns.CHAR_VALUE] = Convert.ToDateTime(strCusChar).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US"));
                                                                                break;
                                                                            default:
                                                                                drCustom[Shared.WBS.Columns.CHAR_VALUE] = strCusChar;
                                                                                break;
                                                                        }

                                                                        //FIND LOV ID
                                                                        if (oDsCustomProperties != null && oDsCustomProperties.Tables.Count > 0 && oDsCustomProperties.Tables[2].Rows.Count > 0)
                                                                        {
                                                                            drrLov = oDsCustomProperties.Tables[2].Select(Shared.WBS.Columns.CLASS_ID + " = " + drrCust[0][Shared.WBS.Columns.CLASS_ID].ToString()
                                                                                + " AND " + Shared.WBS.Columns.CHAR_ID + " = '" + drrCust[0][Shared.WBS.Columns.CHAR_ID].ToString()
                                                                                + "' AND " + Shared.WBS.Columns.ORDER_ID + "=" + iOrderId);
                                                                            if (drrLov != null && drrLov.Length > 0)
                                                                            {
                                                                                drrLov = oDsCustomProperties.Tables[2].Select(Shared.WBS.Columns.CLASS_ID + " = " + drrCust[0][Shared.WBS.Columns.CLASS_ID].ToString()
                                                                                    + " AND " + Shared.WBS.Columns.CHAR_ID + " = '" + drrCust[0][Shared.WBS.Columns.CHAR_ID].ToString()
                                                                                    + "' AND " + Shared.WBS.Columns.LOV_DISPLAY + " = '" + oTools.CompileSQL(strCusChar.ToString())
                                                                                    + "' AND " + Shared.WBS.Columns.ORDER_ID + "=" + iOrderId);
                                                                            }
                                                                            else if (oDsCustomProperties != null && oDsCustomProperties.Tables.Count > 0 && oDsCustomProperties.Tables[1].Rows.Count > 0)
                                                                            {
                                                                                drrLov = oDsCustomProperties.Tables[1].Select(Shared.WBS.Columns.CLASS_ID + " = " + drrCust[0][Shared.WBS.Columns.CLASS_ID].ToString()
                                                                                    + " AND " + Shared.WBS.Columns.CHAR_ID + " = '" + drrCust[0][Shared.WBS.Columns.CHAR_ID].ToString()
                                                                                    + "' AND " + Shared.WBS.Columns.LOV_DISPLAY + " = '" + oTools.CompileSQL(strCusChar.ToString()) + "'");
                                                                            }
                                                                        }
                                                                        else if (oDsCustomProperties != null && oDsCustomProperties.Tables.Count > 0 && oDsCustomProperties.Tables[1].Rows.Count > 0)
                                                                        {
                                                                            drrLov = oDsCustomProperties.Tables[1].Select(Shared.WBS.Columns.CLASS_ID + " = " + drrCust[0][Shared.WBS.Columns.CLASS_ID].ToString()
                                                                                + " AND " + Shared.WBS.Columns.CHAR_ID + " = '" + drrCust[0][Shared.WBS.Columns.CHAR_ID].ToString()
                                                                                + "' AND " + Shared.WBS.Columns.LOV_DISPLAY + " = '" + oTools.CompileSQL(strCusChar.ToString()) + "'");
                                                                        }

                                                                        // When a matching LOV row exists, its LOV_ID is
                                                                        // attached. Otherwise the property row is still
                                                                        // added without LOV_ID.
                                                                        if (drrLov != null && drrLov.Length > 0)
                                                                        {
                                                                            drCustom[Shared.WBS.Columns.LOV_ID] = drrLov[0][Shared.WBS.Columns.LOV_ID];
                                                                        }
                                                                        dsSchema.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drCustom);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // A value that is not split goes into a single
                                                                // property row, and no LOV_ID is looked up for it.
                                                                drCustom = dsSchema.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                                                drCustom[Shared.WBS.Columns.PROCESS_ID] = iProcessId;
                                                                drCustom[Shared.WBS.Columns.OBJECT_ID] = drTask[Shared.WBS.Columns.TASK_ID].ToString();
                                                                drCustom[Shared.WBS.Columns.OBJECT_TYPE] = 1;
                                                                drCustom[Shared.WBS.Columns.CHAR_FIELD] = step;
                                                                switch (oDsTaskToSave.Tables[1].Columns[step].DataType.ToString())
                                                                {
                                                                    case "System.DateTime":
                                                                        drCustom[Shared.WBS.Columns.CHAR_VALUE] = Convert.ToDateTime(drTask[step].ToString()).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US"));
                                                                        break;
                                                                    default:
                                                                        drCustom[Shared.WBS.Columns.CHAR_VALUE] = drTask[step];
                                                                        break;
                                                                }

                                                                dsSchema.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drCustom);
                                                            }

                                                        }
                                                        else if (drTask[step] != DBNull.Value)
                                                        {
                                                            drCustom = dsSchema.Tables["TASK_CUSTOM_PROPERTY"].NewRow();
                                                            drCustom[Shared.WBS.Columns.PROCESS_ID] = iProcessId;
                                                            drCustom[Shared.WBS.Columns.OBJECT_ID] = drTask[Shared.WBS.Columns.TASK_ID].ToString();
                                                            drCustom[Shared.WBS.Columns.OBJECT_TYPE] = 1;
                                                            drCustom[Shared.WBS.Columns.CHAR_FIELD] = step;
                                                            drCustom[Shared.WBS.Columns.CHAR_VALUE] = string.Empty;
                                                            dsSchema.Tables["TASK_CUSTOM_PROPERTY"].Rows.Add(drCustom);


                                                        }
                                                    }

                                                }
                                            }
                                        }

                                        // Commits the property rows added for this task before the
                                        // details and main rows are appended.
                                        dsSchema.AcceptChanges();

                                    }
                                }

                                // Rows with no detected change add nothing to INPUT_TASK_DETAILS
                                // or INPUT_MAIN. The INPUT_MAIN row carries the same PROCESS_ID as
                                // the details and property rows, together with the task ID.
                                if (isModified == true)
                                {
                                    dsSchema.Tables["INPUT_TASK_DETAILS"].Rows.Add(dr);
                                    // dr is reused: after the details row is added, it is pointed
                                    // at a new INPUT_MAIN row.
                                    dr = dsSchema.Tables["INPUT_MAIN"].NewRow();
                                    dr[Shared.WBS.Columns.PROCESS_ID] = iProcessId;
                                    dr[Shared.WBS.Columns.TASK_ID] = iTaskId;
                                    dsSchema.Tables["INPUT_MAIN"].Rows.Add(dr);
                                    dsSchema.AcceptChanges();
                                }

                            }
                        }

                        // The server is called only when at least one row changed. If every row
                        // matched its original, the method returns 1 without a call.
                        if (dsSchema.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            if (oNucleus_WBS.ManageTask(Shared.NucleusEnumerators.Task.Operations.Update, ref dsSchema, ref err) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                // The ERROR column is added once and committed, so the merge below
                                // has a target column.
                                if (!oDsTaskToSave.Tables["TASKS"].Columns.Contains(Shared.WBS.Columns.ERROR))
                                {
                                    oDsTaskToSave.Tables["TASKS"].Columns.Add(Shared.WBS.Columns.ERROR, typeof(string));
                                    oDsTaskToSave.Tables["TASKS"].AcceptChanges();
                                }

                                dtMessage = new DataTable();
                                oDsTemp = new DataSet();
                                // Reads distinct pairs of task ID and error message from
                                // INPUT_MAIN as returned through the ref schema. The message
                                // column is renamed ERROR so that it matches the column in TASKS.
                                dtMessage = new DataView(dsSchema.Tables["INPUT_MAIN"]).ToTable(true, new string[] { Shared.WBS.Columns.TASK_ID, Shared.WBS.Columns._NUCLEUS_ERROR_MESSAGE_ });
                                dtMessage.Columns[Shared.WBS.Columns._NUCLEUS_ERROR_MESSAGE_].ColumnName = Shared.WBS.Columns.ERROR;
                                oDsTemp.Tables.Add(dtMessage);
                                // Setting TASK_ID as the key on both tables lets Merge match rows
                                // by task, so each message lands on its own task row. Under
                                // standard DataTable.Merge rules, a TASK_ID missing from TASKS
                                // would be added as a new row.
                                oDsTemp.Tables["INPUT_MAIN"].PrimaryKey = new DataColumn[] { oDsTemp.Tables["INPUT_MAIN"].Columns[Shared.WBS.Columns.TASK_ID] };
                                oDsTaskToSave.Tables["TASKS"].PrimaryKey = new DataColumn[] { oDsTaskToSave.Tables["TASKS"].Columns[Shared.WBS.Columns.TASK_ID] };
                                oDsTaskToSave.Tables["TASKS"].Merge(oDsTemp.Tables["INPUT_MAIN"]);
                                // Commits the merged messages so that they do not appear as
                                // pending edits in the caller's dataset.
                                oDsTaskToSave.AcceptChanges();

                                // The thrown text reaches the caller as sErr through the catch
                                // block below, and the method returns -1.
                                throw new Exception(MsgManager.GetMessage("M_3569"));
                            }
                        }
                    }
                }
                // Also reached when no row needed saving or when the custom-property schema was
                // empty.
                functionReturnValue = 1;
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                functionReturnValue = -1;
                return functionReturnValue;
            }
        }
        #endregion

        #region GenerateTemplate
        /// <summary>
        /// GenerateTemplate
        /// </summary>
        private void GenerateTemplate(bool bBasic)
        {
            int iReturnValue = -1;
            // This local helper hides the form's oTools field. The field itself is passed by ref
            // into the helper and is used again through this.oTools in the catch and finally
            // blocks.
            ImportWizard.WBSTools oTools = new ImportWizard.WBSTools(ref this.oTools);

            try
            {
                // Order ID, WBS ID and the package-based progress setting are copied onto the
                // helper before it runs, and the template flag is set first.
                oTools.iOrderID = this.iOrderId;
                oTools.iWbsID = this.iWBS_ID;
                oTools.iPackageBasedProgress = iPackageBasedProgress;
                oTools.bGenerateTemplate = true;
                oTools.GenerateTemplate(bBasic);
            }
            catch (Exception oException)
            {
                // Errors are shown as an information box with the application name as caption and
                // are not rethrown, so callers never see them.
                MessageBox.Show(oException.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Runs on success and on failure alike. It restores the default cursor and calls
                // this.oTools.Msg().
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.oTools.Msg();
            }
        }
        #endregion

        #region GetTaskCustomProperties

        /// <summary>
        /// Returns a one-column CAPTION table with one row per task characteristic, formatted as
        /// CL_DESCR#CAPTION; class "General" with caption "Color" gives "General#Color". Returns
        /// null when the lookup returns -1, returns no tables, or throws, and an empty table when
        /// the first table has no rows.
        /// </summary>
        DataTable GetTaskCustomProperties()
        {
            string strError = "";
            DataSet oDataSet = new DataSet();
            DataTable datatableVal = null;
            try
            {
                Utilities.CustomPropertyTools oTltCustomProperty = new Utilities.CustomPropertyTools(ref oTools);

                // Only -1 is treated as a failure code. Any other return value goes on to read the
                // first table.
                if (oTltCustomProperty.GetTaskCharacterList(ref oDataSet, ref strError) != -1 && oDataSet != null)
                {
                    if (oDataSet.Tables.Count > 0)
                    {
                        datatableVal = new DataTable();
                        datatableVal.Columns.Add("CAPTION");
                        datatableVal.AcceptChanges();

                        foreach (DataRow dr in oDataSet.Tables[0].Rows)
                        {
                            DataRow oCustomRow = datatableVal.NewRow();
                            oCustomRow["CAPTION"] = dr["CL_DESCR"] + "#" + dr["CAPTION"];
                            datatableVal.Rows.Add(oCustomRow);
                        }
                        datatableVal.AcceptChanges();
                        return datatableVal;
                    }
                }

                return datatableVal;
            }
            catch
            {
                return datatableVal;
            }
        }

        #endregion

        #region GetDocumentCustomProperties

        /// <summary>
        /// Builds the same CL_DESCR#CAPTION list for document characteristics, with the same
        /// results on failure: null on -1, no tables, or an exception.
        /// </summary>
        DataTable GetDocumentCustomProperties()
        {
            string strError = "";
            DataSet oDataSet = new DataSet();
            DataTable datatableVal = null;
            try
            {
                Utilities.CustomPropertyTools oTltCustomProperty = new Utilities.CustomPropertyTools(ref oTools);

                if (oTltCustomProperty.GetDocumentCharecterList(ref oDataSet, ref strError) != -1 && oDataSet != null)
                {
                    if (oDataSet.Tables.Count > 0)
                    {
                        datatableVal = new DataTable();
                        datatableVal.Columns.Add("CAPTION");
                        datatableVal.AcceptChanges();

                        foreach (DataRow dr in oDataSet.Tables[0].Rows)
                        {
                            DataRow oCustomRow = datatableVal.NewRow();
                            oCustomRow["CAPTION"] = dr["CL_DESCR"] + "#" + dr["CAPTION"];
                            datatableVal.Rows.Add(oCustomRow);
                        }
                        datatableVal.AcceptChanges();
                        return datatableVal;

                    }
                }

                return datatableVal;
            }
            catch
            {
                return datatableVal;
            }
        }
        #endregion

        #region CheckEmptyValuesinTable
        /// <summary>
        /// Returns true only when at least one row holds an empty string in sField. DBNull does not
        /// equal '' in a DataTable filter, so values "A", null and "" give true, while "A" and null
        /// give false. Returns false for an empty field name, a null or empty table, or a missing
        /// column.
        /// </summary>
        bool CheckEmptyValuesinTable(DataTable oDatatable, string sField, ref string sErr)
        {
            DataRow[] dr = null;

            try
            {
                if (sField != string.Empty && oDatatable != null && oDatatable.Rows.Count > 0 && oDatatable.Columns.Contains(sField))
                {
                    // The field name goes into the filter unquoted. If Select throws, the message
                    // is stored in sErr and false is returned.
                    dr = oDatatable.Select(sField + " ='' ");
                    if (dr != null && dr.Length > 0)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return false;
            }
        }
        #endregion

        #region GetTaskCustomProperty
        /// <summary>
        /// GetTaskCustomProperty
        /// </summary>
        int GetTaskCustomProperty(ref DataSet oDsCustomChar, bool bProect, ref string rsErr)
        {

            int iReturnValue = -1;
            string err = string.Empty;
            string[] strStringUda = new string[5];
            try
            {
                oDsCustomChar = new DataSet();
                // Slots 0 and 4 are filled before the first call. Slots 1 to 3 are left empty
                // until the second call.
                strStringUda[0] = "*,SELECT ISNULL(MAX(TABLE_ID),0) AS MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";
                strStringUda[4] = "*,SELECT DISTINCT FIELD_NAME FROM CUSTOM_OBJECT_TYPE_CHAR_LINK ";
                iReturnValue = oTools.GetData(oTools.Native, strStringUda, ref oDsCustomChar, ref rsErr);
                if (iReturnValue != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) { throw new Exception(rsErr); }
                // The per-task column query is built only when the largest TABLE_ID is above 1. A
                // value of 0 or 1 sends slot 1 to the fallback query at the end of this block.
                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0 && Convert.ToInt32(oDsCustomChar.Tables[0].Rows[0][0].ToString(), CultureInfo.CurrentCulture) > 1)
                {
                    try
                    {
                        StringBuilder sQuery = null;

                        // Needs exactly two result tables and at least one field name. Otherwise
                        // slot 1 gets the fallback query.
                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count == 2 && oDsCustomChar.Tables[1].Rows.Count > 0)
                        {
                            sQuery = new StringBuilder();
                            // Starts the SELECT with the task ID and revision aliased as object ID
                            // and revision number, then appends one column per field name. For
                            // example, fields CHAR_1 and CHAR_2 append ",CHAR_1,CHAR_2".
                            sQuery.Append("*,SELECT DISTINCT WD." + Shared.WBS.Columns.TASK_ID + " as " + Shared.WBS.Columns.OBJECT_ID + ", WD." + Shared.WBS.Columns.TASK_REVNO + " AS " + Shared.WBS.Columns.OBJECT_REV_NO + " ");
                            for (int row = 0; row < oDsCustomChar.Tables[1].Rows.Count; row++)
                            {
                                sQuery.Append(",");
                                sQuery.Append(oDsCustomChar.Tables[1].Rows[row][Shared.WBS.Columns.FIELD_NAME].ToString());
                            }

                            // The task table is aliased WD, and the join condition and the WHERE
                            // filter below refer to it by that alias.
                            sQuery.Append(" FROM WBS_DETAILS AS WD ");

                            int iMaxTableId = -1;
                            if (oDsCustomChar.Tables[0].Rows.Count > 0)
                                iMaxTableId = Convert.ToInt32(oDsCustomChar.Tables[0].Rows[0][0].ToString(), CultureInfo.CurrentCulture);
                            string[] strJoin = null;
                            if (iMaxTableId > 1)
                            {
                                strJoin = new string[iMaxTableId];
                                string tableName = string.Empty;
                                // Only one join on CUSTOM_TASK_CHAR_DETAILS is added. The join carries no
                                // alias or TABLE_ID condition, so further copies would be textually the
                                // same and the database would refuse the query.
                                if (iMaxTableId >= 1)
                                {
                                    tableName = "CUSTOM_TASK_CHAR_DETAILS";
                                    // The join ties each task and revision to its custom detail
                                    // row of object type 1. The trailing space keeps the WHERE
                                    // text that follows separate.
                                    strJoin[0] = " LEFT OUTER JOIN " + tableName + " ON WD." + Shared.WBS.Columns.TASK_ID + " = " + tableName + "." + Shared.WBS.Columns.OBJECT_ID
                                        + " AND WD." + Shared.WBS.Columns.TASK_REVNO + " = " + tableName + "." + Shared.WBS.Columns.OBJECT_REV_NO + " AND " + tableName + "." + Shared.WBS.Columns.OBJECT_TYPE + " = 1 ";
                                    sQuery.Append(strJoin[0].ToString());
                                }

                                // WHERE and ORDER BY are appended without spaces before them. The
                                // parentheses around the condition keep the tokens apart, and the
                                // filter limits results to the current iWBS_ID.
                                sQuery.Append("WHERE(WD." + Shared.WBS.Columns.WBS_ID + " = " + iWBS_ID + ")");
                                sQuery.Append("ORDER BY WD." + Shared.WBS.Columns.TASK_ID + ", WD." + Shared.WBS.Columns.TASK_REVNO + "");
                            }

                            strStringUda[1] = sQuery.ToString();
                        }
                        else
                        {
                            // With no linked field names, slot 1 reads the whole
                            // CUSTOM_TASK_CHAR_DETAILS table when any TABLE_ID is above 0.
                            strStringUda[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS ELSE SELECT 1";
                        }
                    }
                    catch
                    {
                        // Any error while building the query falls back to the same query instead
                        // of failing the method.
                        strStringUda[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS ELSE SELECT 1";
                    }
                }
                else
                {
                    strStringUda[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS ELSE SELECT 1";
                }


                // For a project schedule, the caption query covers only object types (GENO_KEY)
                // used by this WBS. Each row also carries constant LOV 0 and IS_SELECTED 1
                // columns.
                if (bProect)
                {
                    //ADD CC PROPERTY CAPTION TO PROJECT SCHEDULE
                    strStringUda[2] = "*,SELECT DISTINCT CM.CHAR_NAME, CM.CHAR_ID, CL.OBJ_TYPE_ID,CM.LOV_TYPE,0 AS "
                                        + Shared.WBS.Columns.LOV + " ,COT.FIELD_NAME,CM.DATA_TYPE,CM.IS_MANDATORY,1 AS " + Shared.WBS.Columns.IS_SELECTED + "  "
                                        + "FROM  "
                                        + "CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR"
                                        + " CLC ON CL.CLASS_ID = CLC.CLASS_ID LEFT OUTER JOIN CUSTOM_CHAR_MSTR"
                                        + " CM ON CLC.CHAR_ID = CM.CHAR_ID LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK"
                                        + " COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = "
                                        + "1 "
                                        + "WHERE  "
                                        + " (CL.OBJ_TYPE = 1)"
                                        + " AND (CM.FIELD_NAME IS NOT NULL) AND CL.OBJ_TYPE_ID IN (SELECT GENO_KEY AS OBJ_TYPE_ID FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + ")"
                                        + " ORDER BY CM.CHAR_NAME";

                    // Reads the LOV values of characteristics linked to this WBS's object types,
                    // for use alongside the captions in slot 2.
                    strStringUda[3] = "*,SELECT CHAR_ID,LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CHAR_ID IN "
                                        + " (SELECT DISTINCT CM.CHAR_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN "
                                        + " CUSTOM_CLASS_CHAR_MSTR CLC ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID=CM.CHAR_ID "
                                        + "WHERE (CL.OBJ_TYPE=1 ) "
                                        + "AND CM.FIELD_NAME IS NOT NULL AND CL.OBJ_TYPE_ID IN (SELECT GENO_KEY AS OBJ_TYPE_ID FROM WBS_DETAILS "
                                        + " WHERE WBS_ID=" + iWBS_ID + "))";
                }
                else
                {
                    //ADD CC PROPERTY CAPTION TO NON-PROJECT SCHEDULE TEMPLATES
                    strStringUda[2] = "*,SELECT DISTINCT CM.CHAR_NAME, CM.CHAR_ID, CL.OBJ_TYPE_ID,CM.LOV_TYPE,0 AS "
                                        + Shared.WBS.Columns.LOV + " ,COT.FIELD_NAME,CM.DATA_TYPE,CM.IS_MANDATORY,1 AS " + Shared.WBS.Columns.IS_SELECTED + "  "
                                        + "FROM  "
                                        + "CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR"
                                        + " CLC ON CL.CLASS_ID = CLC.CLASS_ID LEFT OUTER JOIN CUSTOM_CHAR_MSTR"
                                        + " CM ON CLC.CHAR_ID = CM.CHAR_ID LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK"
                                        + " COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = "
                                        + "1 "
                                        + "WHERE  "
                                        + " (CL.OBJ_TYPE = 1)"
                                        + " AND (CM.FIELD_NAME IS NOT NULL) AND CL.OBJ_TYPE_ID IN (SELECT GENO_KEY AS OBJ_TYPE_ID FROM WBS_DETAILS )"
                                        + " ORDER BY CM.CHAR_NAME";

                    // The non-project LOV query also restricts CLASS_ID to classes linked to this
                    // WBS's object types.
                    strStringUda[3] = "*,SELECT CHAR_ID,LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CHAR_ID IN  "
                                        + "(SELECT DISTINCT CM.CHAR_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN  "
                                        + "CUSTOM_CLASS_CHAR_MSTR CLC ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN "
                                        + "CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID=CM.CHAR_ID WHERE (CL.OBJ_TYPE="
                                        + "1 ) "
                                        + "AND CM.FIELD_NAME IS NOT NULL) AND CLASS_ID IN "
                                        + "(SELECT DISTINCT CLASS_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK  "
                                        + "WHERE OBJ_TYPE_ID IN (SELECT DISTINCT GENO_KEY FROM WBS_DETAILS WHERE WBS_ID="
                                        + iWBS_ID + " ) AND OBJ_TYPE="
                                        + "1)";
                }
                // Replaces the first batch's results. The caller receives only the output of the
                // second call.
                oDsCustomChar = new DataSet();
                iReturnValue = oTools.GetData(oTools.Native, strStringUda, ref oDsCustomChar, ref rsErr);
                if (iReturnValue != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) { throw new Exception(rsErr); }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
        #endregion
        #endregion

        #region Menu Item Clicks
        /// <summary>
        /// Handles the Click event of the tsmBasicTemplate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tsmBasicTemplate_Click(object sender, EventArgs e)
        {
            // GenerateTemplate shows its own errors, so this empty catch only swallows anything
            // thrown outside that method.
            try
            {
                //Display Site Basic Template
                GenerateTemplate(true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the Click event of the tsmAdvancedTemplate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tsmAdvancedTemplate_Click(object sender, EventArgs e)
        {
            // Same as the basic handler except that it passes false, which selects the advanced
            // template.
            try
            {
                //Display Site Advanced Template
                GenerateTemplate(false);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
    #endregion
}
