/*
 * Settles a task's three generated numbers (document, client document and vendor document) by
 * calling number generator services. UpdateStatus works through each kind using three values: the
 * pending generated number (sNumDocNo, sNumClientDocNo, sNumVenderDocNo), the previous number
 * (sOldDocNumber, sOldClientDocNumber, sOldVendorDocNumber) and the value GetValue returns for the
 * field now. From how these compare, it picks Update_Status, Update_ObjectInfo, MarkDeletedNumbers
 * or UpdateDeletedStatusOfGeneratedNumber. UpdateDeleteStatus instead reads the task property grid
 * and sends table 0 or table 2 of each kind's flag DataSet to Update_Status. Both methods need the
 * flag DataSets and number fields set before they run, and both log failures through
 * oTools.ErrorLog instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Shared;

using Nucleus_GateWay;

namespace WorkBreakdown
{
	public partial class frmTaskDetails : System.Windows.Forms.Form
	{
        /// <summary>
        /// Handles DOC_NO, CLIENT_DOC_NO and VENDOR_DOC_NO in that order with the same decision
        /// table; only the fields, flag DataSet and ObjectType change. With a pending number, a
        /// match with the current value commits it and a mismatch means it was typed over; without
        /// one, only the current and old values decide. A failed service call is logged and the
        /// method goes on, but an exception jumps to the outer catch and skips every later section.
        /// </summary>
        private void UpdateStatus()
        {
            int i = -1;
            // n serves Update_Status, Update_ObjectInfo and UpdateDeletedStatusOfGeneratedNumber,
            // and ogenerator serves MarkDeletedNumbers; all receive the form's oTools by
            // reference.
            NumberGenerator.NumberGen n = new NumberGenerator.NumberGen(ref oTools);
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            Nucleus_GateWay.cNumberGenerator ogenerator = new Nucleus_GateWay.cNumberGenerator(ref oTools);
            // Holds the filtered copy of table 1 used to find TEMPLATE_ID, and is reused by all
            // three sections.
            DataTable dt = null;
            try
            {
                // A non-empty sNumDocNo means a generated number is pending for DOC_NO; an empty
                // one goes to the else branch, which decides only from the current and old values.
                if (sNumDocNo != string.Empty)
                {
                    // Both sides are trimmed, so a current value of ' D-7 ' still matches a
                    // pending 'D-7' and the generated number is treated as kept.
                    if (sNumDocNo.Trim().Equals(GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // Update_Status runs only when table 0 has rows; an empty table 0 skips it
                        // but the table 1 check below still runs.
                        if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 0 && oDsUpdateFlag.Tables[0].Rows.Count > 0)
                        {
                            i = n.Update_Status(oDsUpdateFlag);
                        }
                        // Table 1 is read for GENERATED_NO and TEMPLATE_ID; without a GENERATED_NO
                        // column the object-info step is skipped.
                        if (oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Columns.Contains("GENERATED_NO"))
                        {
                            // Narrows table 1 to the pending number's rows; the number passes
                            // through oTools.CompileSQL before it is placed inside the quoted
                            // filter literal. The filter stays on this DefaultView after the
                            // method returns.
                            oDsUpdateFlag.Tables[1].DefaultView.RowFilter = " GENERATED_NO='" + oTools.CompileSQL(sNumDocNo) + "'";
                            // ToTable copies only the rows visible through the filter, so dt is
                            // empty when no row of table 1 carries this GENERATED_NO.
                            dt = oDsUpdateFlag.Tables[1].DefaultView.ToTable();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // Only the first matching row's TEMPLATE_ID is used, converted
                                // from its text to int, so a non-numeric value throws into the
                                // outer catch. The link is recorded with Nucleus_Objects.WBS and
                                // this task's iTask_ID.
                                if (n.Update_ObjectInfo(Convert.ToInt32(dt.Rows[0]["TEMPLATE_ID"].ToString()), sNumDocNo, iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.WBS) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                                {
                                    // The logging call has its own try so a failure inside
                                    // ErrorLog cannot stop the remaining steps; every log call
                                    // below is wrapped the same way.
                                    try
                                    {
                                        oTools.ErrorLog("Failed to Update Number Generation Table.", "Failed to Update Number Generation Table.", "Update Status", this.Name, "Document");
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                        // With the generated number kept, a different non-empty previous number is
                        // released: old 'D-1' with current 'D-2' marks 'D-1' deleted, while an old
                        // value that is blank or equal to the current one does nothing.
                        if (sOldDocNumber.Trim().Length > 0 && !sOldDocNumber.Trim().Equals(GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                        {
                            // MarkDeletedNumbers returns an enum code and fills sErr, which is
                            // logged as both detail and message when the code is not SUCCESS.
                            NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldDocNumber, 0, ref sErr);
                            if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                try
                                {
                                    oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                                }
                                catch (Exception exc) { }
                            }
                        }
                    }
                    else if (sOldDocNumber.Length > 0 && !sOldDocNumber.Trim().Equals(GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // The pending number differs from the current value, meaning the field was
                        // typed over; a previous number that is set and differs from the current
                        // value is released as in the kept case.
                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                    // When the current value is non-empty and differs from the pending number, it
                    // goes to UpdateDeletedStatusOfGeneratedNumber. Example: pending 'D-10', field
                    // changed to 'D-12', old 'D-9' calls MarkDeletedNumbers('D-9') above and then
                    // this call for 'D-12'; a kept number fails this test.
                    if (sNumDocNo.Length > 0 && GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && !sNumDocNo.Equals(GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // Passes ObjectType.WBS, the trimmed current value, 0 and iTask_ID; a
                        // non-SUCCESS integer result is logged with sErr.
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.WBS, GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                }
                else
                {
                    // No pending number, so one of three exclusive cases applies depending on
                    // whether the current and old values are empty. Here both are set and differ,
                    // so the current value is reported first and the old number is released
                    // second. If both are set and equal, none of the cases match and nothing is
                    // called for DOC_NO.
                    if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && sOldDocNumber.Length > 0 && !sOldDocNumber.Trim().Equals(GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.WBS, GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }

                        // Runs even when the call above failed, since failures are only logged.
                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                    else if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && sOldDocNumber.Length == 0)
                    {
                        // Current value set with no previous number, as when a number is entered
                        // for the first time: only the current value is reported.
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.WBS, GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }
                    else if (GetValue("DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0 && sOldDocNumber.Length > 0)
                    {
                        // Field cleared while a previous number existed: only the old number is
                        // released. If both are empty, nothing is called.
                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                }
                //To Update Client Doc No

                if (sNumClientDocNo != string.Empty)
                {
                    // Same decision table for CLIENT_DOC_NO, driven by sNumClientDocNo,
                    // sOldClientDocNumber and oDsClientUpdateFlag.
                    if (sNumClientDocNo.Trim().Equals(GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // Commits the pending client number's flag rows from table 0 when there
                        // are any.
                        if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 0 && oDsClientUpdateFlag.Tables[0].Rows.Count > 0)
                        {
                            i = n.Update_Status(oDsClientUpdateFlag);                           
                        }
                        if (oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Columns.Contains("GENERATED_NO"))
                        {
                            // Same filtered TEMPLATE_ID lookup as for DOC_NO, keyed on the pending
                            // client number.
                            oDsClientUpdateFlag.Tables[1].DefaultView.RowFilter = " GENERATED_NO='" + oTools.CompileSQL(sNumClientDocNo) + "'";
                            dt = oDsClientUpdateFlag.Tables[1].DefaultView.ToTable();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // Passes Nucleus_Objects.WBS here, as the DOC_NO section does.
                                if (n.Update_ObjectInfo(Convert.ToInt32(dt.Rows[0]["TEMPLATE_ID"].ToString()), sNumClientDocNo, iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.WBS) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                                {
                                    try
                                    {
                                        oTools.ErrorLog("Failed to Update Number Generation Table.", "Failed to Update Number Generation Table.", "Update Status", this.Name, "Document");
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                        // Releases a previous client number that is set and differs from the kept
                        // one.
                        if (sOldClientDocNumber.Trim().Length > 0 && !sOldClientDocNumber.Trim().Equals(GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                        {
                            NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldClientDocNumber, 0, ref sErr);
                            if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                try
                                {
                                    oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                                }
                                catch (Exception exc) { }
                            }
                        }
                    }
                    else if (sOldClientDocNumber.Length > 0 && !sOldClientDocNumber.Trim().Equals(GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // The pending client number was typed over; the previous one is released
                        // if it differs from the current value.
                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldClientDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }
                    // Reports the current client value when it is set and differs from the pending
                    // number.
                    if (sNumClientDocNo.Length > 0 && GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && !sNumClientDocNo.Equals(GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // Client numbers are reported with ObjectType.Task, where the DOC_NO
                        // section uses ObjectType.WBS and the vendor section ObjectType.VendorDoc.
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Task, GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                }
                else
                {
                    // No pending client number, and both values are set and differ: the current
                    // value is reported, then the old one is released.
                    if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && sOldClientDocNumber.Length > 0 && !sOldClientDocNumber.Trim().Equals(GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Task, GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }

                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldClientDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                    else if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && sOldClientDocNumber.Length == 0)
                    {
                        // Client value set with no previous one: report only.
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.Task, GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }
                    else if (GetValue("CLIENT_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0 && sOldClientDocNumber.Length > 0)
                    {
                        // Client field cleared with a previous number: release only.
                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldClientDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }
                }

                //To Update Vendor Doc No
                if (sNumVenderDocNo != string.Empty)
                {
                    // Same decision table for VENDOR_DOC_NO, using sNumVenderDocNo,
                    // sOldVendorDocNumber and oDsVenderUpdateFlag.
                    if (sNumVenderDocNo.Trim().Equals(GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // Commits the pending vendor number's flag rows from table 0 when there
                        // are any.
                        if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 0 && oDsVenderUpdateFlag.Tables[0].Rows.Count > 0)
                        {
                            i = n.Update_Status(oDsVenderUpdateFlag);                           
                        }
                        if (oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Columns.Contains("GENERATED_NO"))
                        {
                            // Filters table 1 by the pending vendor number to find its
                            // TEMPLATE_ID.
                            oDsVenderUpdateFlag.Tables[1].DefaultView.RowFilter = " GENERATED_NO='" + oTools.CompileSQL(sNumVenderDocNo) + "'";
                            dt = oDsVenderUpdateFlag.Tables[1].DefaultView.ToTable();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // Also recorded with Nucleus_Objects.WBS and iTask_ID.
                                if (n.Update_ObjectInfo(Convert.ToInt32(dt.Rows[0]["TEMPLATE_ID"].ToString()), sNumVenderDocNo, iTask_ID, Shared.NucleusEnumerators.Nucleus_Objects.WBS) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                                {
                                    try
                                    {
                                        oTools.ErrorLog("Failed to Update Number Generation Table.", "Failed to Update Number Generation Table.", "Update Status", this.Name, "Document");
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                        // Releases a previous vendor number that is set and differs from the kept
                        // one.
                        if (sOldVendorDocNumber.Trim().Length > 0 && !sOldVendorDocNumber.Trim().Equals(GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                        {
                            NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldVendorDocNumber, 0, ref sErr);
                            if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                try
                                {
                                    oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                                }
                                catch (Exception exc) { }
                            }
                        }
                    }
                    else if (sOldVendorDocNumber.Length > 0 && !sOldVendorDocNumber.Trim().Equals(GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // The pending vendor number was typed over; the previous one is released
                        // if it differs from the current value.
                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldVendorDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }
                    // Reports the current vendor value when it is set and differs from the pending
                    // number.
                    if (sNumVenderDocNo.Length > 0 && GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && !sNumVenderDocNo.Equals(GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        // Vendor numbers are reported with ObjectType.VendorDoc.
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.VendorDoc, GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                }
                else
                {
                    // No pending vendor number, and both values are set and differ: report the
                    // current value, then release the old one.
                    if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && sOldVendorDocNumber.Length > 0 && !sOldVendorDocNumber.Trim().Equals(GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim()))
                    {
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.VendorDoc, GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }

                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldVendorDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                    else if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length > 0 && sOldVendorDocNumber.Length == 0)
                    {
                        // Vendor value set with no previous one: report only.
                        if (n.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.VendorDoc, GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim(), 0, this.iTask_ID, ref sErr) != Convert.ToInt32(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }
                    else if (GetValue("VENDOR_DOC_NO", UICustomizationDSColumns.VALUE.ToString(), ref sUICErr).Trim().Length == 0 && sOldVendorDocNumber.Length > 0)
                    {
                        // Vendor field cleared with a previous number: release only.
                        NucleusEnumerators.ReturnCode_Nucleus error = ogenerator.MarkDeletedNumbers(sOldVendorDocNumber, 0, ref sErr);
                        if (error != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, " xtlTasks_ValidateNode", this.Name, " WBS");

                            }
                            catch (Exception exc) { }
                        }
                    }

                }
                // Pending numbers are cleared only after all three sections finish. If anything
                // throws earlier, the outer catch skips these lines and the pending values stay
                // set. Old-number fields and flag DataSets are left unchanged.
                sNumDocNo=string.Empty;
                sNumClientDocNo=string.Empty;
                sNumVenderDocNo=string.Empty;
                
            }
            
            catch (Exception exc)
            {
                // Logs the full exception text and its message; the nested try keeps a failing
                // logger from escaping the method.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "UpdateStatus", this.Name, " WorkBreakdown");
                }
                catch { }
            }
            finally
            {
                oDocTools=null;
            }
        }
        
        /// <summary>
        /// For each number kind, chooses which prepared flag table goes to Update_Status. If the
        /// first GENERATED_NO in table 1 equals the grid's VALUE for the field, table 0 is sent;
        /// otherwise, including when table 1 is empty, table 2 is sent. Example: table 1 'D-10' and
        /// grid DOC_NO 'D-10' send table 0, while grid 'D-12' sends table 2. A flag DataSet with
        /// two or fewer tables is skipped.
        /// </summary>
        private void UpdateDeleteStatus()
        {
            try
            {
                // Merge copies the chosen table into this new DataSet, so Update_Status receives
                // at most one table; if that table is empty, nothing is merged and the DataSet
                // stays empty.
                DataSet dsFinal = new DataSet();
                int i = -1;
                NumberGenerator.NumberGen n = new NumberGenerator.NumberGen(ref oTools);
                if (oDsUpdateFlag != null)
                {
                    // The cast requires the grid's DataSource to be a DataView; any other type
                    // throws, and the outer catch then skips the client and vendor sections as
                    // well.
                    System.Data.DataView oDataView = (System.Data.DataView)grdTaskProperties.DataSource;
                    DataTable dotb = oDataView.ToTable();
                    // Finds the property row whose FIELD_NAME is DOC_NO. drowDoc[0] is read only
                    // when table 1 has rows, and it throws into the outer catch if the grid has no
                    // such row.
                    DataRow[] drowDoc = dotb.Select("FIELD_NAME = 'DOC_NO'");

                    // Both branches need table 2 to exist, so with fewer tables nothing is sent
                    // for DOC_NO.
                    if (oDsUpdateFlag.Tables.Count > 2)
                    {                       
                        // A plain, case-sensitive comparison with no trimming, so ' D-10' does not
                        // match 'D-10'.
                        if(oDsUpdateFlag.Tables[1].Rows.Count > 0 && oDsUpdateFlag.Tables[1].Rows[0]["GENERATED_NO"].ToString().Equals(drowDoc[0]["VALUE"].ToString()))
                        {
                            if (oDsUpdateFlag.Tables.Count > 2 && oDsUpdateFlag.Tables[0].Rows.Count > 0)
                            {
                                dsFinal.Merge(oDsUpdateFlag.Tables[0]);                                
                            }
                        }
                        else
                        {
                            if (oDsUpdateFlag.Tables.Count > 2 && oDsUpdateFlag.Tables[2].Rows.Count > 0)
                            {
                                dsFinal.Merge(oDsUpdateFlag.Tables[2]);                                
                            }
                        }
                        // Called once for DOC_NO with whatever DataSet was built above, even an
                        // empty one.
                        i=n.Update_Status(dsFinal);
                    }
                }

                //For Client Doc
                DataSet ds = new DataSet();
                // Repeats the same choice for CLIENT_DOC_NO, building its own DataSet ds.
                if (oDsClientUpdateFlag != null)
                {
                    System.Data.DataView oDataView = (System.Data.DataView)grdTaskProperties.DataSource;
                    DataTable dotb = oDataView.ToTable();
                    // Each section copies the grid view again and looks up its own field row.
                    DataRow[] drowDoc = dotb.Select("FIELD_NAME = 'CLIENT_DOC_NO'");

                    if (oDsClientUpdateFlag.Tables.Count > 2)
                    {
                        if (oDsClientUpdateFlag.Tables[1].Rows.Count > 0 && oDsClientUpdateFlag.Tables[1].Rows[0]["GENERATED_NO"].ToString().Equals(drowDoc[0]["VALUE"].ToString()))
                        {
                            if (oDsClientUpdateFlag.Tables.Count > 2 && oDsClientUpdateFlag.Tables[0].Rows.Count > 0)
                            {
                                ds.Merge(oDsClientUpdateFlag.Tables[0]);  
                            }
                        }
                        else
                        {
                            if (oDsClientUpdateFlag.Tables.Count > 2 && oDsClientUpdateFlag.Tables[2].Rows.Count > 0)
                            {
                                ds.Merge(oDsClientUpdateFlag.Tables[2]);  
                            }
                        }
                        // Sends the chosen client flag table, or an empty DataSet if nothing was
                        // merged.
                        i = n.Update_Status(ds);
                    }
                }
                //For Vendor Doc
                DataSet dsVendor = new DataSet();
                // Repeats the same choice for VENDOR_DOC_NO with dsVendor.
                if (oDsVenderUpdateFlag != null)
                {
                    System.Data.DataView oDataView = (System.Data.DataView)grdTaskProperties.DataSource;
                    DataTable dotb = oDataView.ToTable();
                    // As above, a missing VENDOR_DOC_NO row throws only when table 1 has rows.
                    DataRow[] drowDoc = dotb.Select("FIELD_NAME = 'VENDOR_DOC_NO'");

                    if (oDsVenderUpdateFlag.Tables.Count > 2)
                    {
                        if (oDsVenderUpdateFlag.Tables[1].Rows.Count > 0 && oDsVenderUpdateFlag.Tables[1].Rows[0]["GENERATED_NO"].ToString().Equals(drowDoc[0]["VALUE"].ToString()))
                        {
                            if (oDsVenderUpdateFlag.Tables.Count > 2 && oDsVenderUpdateFlag.Tables[0].Rows.Count > 0)
                            {
                                dsVendor.Merge(oDsVenderUpdateFlag.Tables[0]);  
                            }
                        }
                        else
                        {
                            if (oDsVenderUpdateFlag.Tables.Count > 2 && oDsVenderUpdateFlag.Tables[2].Rows.Count > 0)
                            {
                                dsVendor.Merge(oDsVenderUpdateFlag.Tables[2]);
                            }
                        }
                        // Sends the chosen vendor flag table, or an empty DataSet.
                        i = n.Update_Status(dsVendor);
                    }
                }
            }
            catch (Exception exc)
            {
                // Logs the exception under UpdateDeleteStatus; the nested try keeps a failing
                // logger from escaping.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "UpdateDeleteStatus", this.Name, " Document");
                }
                catch { }
            }
        }

	}
}
