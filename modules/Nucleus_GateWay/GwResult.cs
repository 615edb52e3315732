/*
 * Records the outcome of each process of a Manage call as one PROCESS_DETAILS row and keeps counts
 * of successes and failures. Ok and Fail add the rows, and Code and Errors are worked out from
 * those counts and messages only when they are read. Attach hands the table to the caller's
 * DataSet, marks the INPUT_MAIN rows and returns the code and error text, so it should run after
 * every process has been recorded. NucleusResult wraps a ReturnCode_Nucleus so that callers can
 * compare it with the enum or with an int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NE = Shared.NucleusEnumerators;

namespace Nucleus_GateWay
{
    /// <summary>
    /// Outcome of the processes of one Manage call: the PROCESS_DETAILS table (PROCESS_ID,
    /// OBJECT_ID, OBJECT_NAME, PROCESS_STATUS 1 = done / -1 = failed, NUCLEUS_ERRORS_WARNINGS,
    /// NUCLEUS_ERROR_MESSAGE), the return code and the joined error text.
    /// </summary>
    internal sealed class GwResult
    {
        internal readonly DataTable oDt;
        private readonly List<string> lErrors = new List<string>();
        private int iOk, iFailed;

        internal GwResult()
        {
            oDt = new DataTable("PROCESS_DETAILS");
            oDt.Columns.Add("PROCESS_ID", typeof(int));
            oDt.Columns.Add("OBJECT_ID", typeof(int));
            oDt.Columns.Add("OBJECT_NAME", typeof(string));
            oDt.Columns.Add("PROCESS_STATUS", typeof(int));
            oDt.Columns.Add("NUCLEUS_ERRORS_WARNINGS", typeof(string));
            oDt.Columns.Add("NUCLEUS_ERROR_MESSAGE", typeof(string));
        }

        internal void Ok(int iProcessId, int iObjectId, string sName = null)
        {
            oDt.Rows.Add(iProcessId, iObjectId, sName, 1, null, null);
            iOk++;
        }

        internal void Fail(int iProcessId, int iObjectId, string sName, string sError)
        {
            // The error goes into both message columns, and the list entry gets the name as a
            // prefix when there is one, e.g. "Order7: not found".
            oDt.Rows.Add(iProcessId, iObjectId, sName, -1, sError, sError);
            lErrors.Add((sName != null && sName.Length > 0 ? sName + ": " : string.Empty) + sError);
            iFailed++;
        }

        /// <summary>
        /// Distinct drops repeated entries, so two failures with the same name and error show up
        /// only once.
        /// </summary>
        internal string Errors { get { return string.Join(Environment.NewLine, lErrors.Distinct()); } }

        internal NE.ReturnCode_Nucleus Code
        {
            get
            {
                // Example: 3 Ok and 1 Fail gives partial success, 0 Ok and 2 Fail gives Failure,
                // and no calls at all gives Success.
                if (iFailed == 0) return NE.ReturnCode_Nucleus.Success;
                return iOk > 0 ? NE.ReturnCode_Nucleus.ReturnPartialSuccess : NE.ReturnCode_Nucleus.Failure;
            }
        }

        /// <summary>
        /// Puts PROCESS_DETAILS into the caller's DataSet (replacing an older one) and marks each
        /// INPUT_MAIN row with _PROCESS_STATUS_.
        /// </summary>
        internal NE.ReturnCode_Nucleus Attach(DataSet oDs, ref string rsErr)
        {
            // An older table of the same name is removed so that Add does not throw. A DataTable
            // belongs to one DataSet only, so a second Attach into a different DataSet throws at
            // Add.
            if (oDs.Tables.Contains("PROCESS_DETAILS")) oDs.Tables.Remove("PROCESS_DETAILS");
            // The rows reach the caller as Unchanged rather than Added.
            oDt.AcceptChanges();
            oDs.Tables.Add(oDt);
            if (oDs.Tables.Contains("INPUT_MAIN"))
            {
                DataTable oMain = oDs.Tables["INPUT_MAIN"];
                if (!oMain.Columns.Contains("_PROCESS_STATUS_")) oMain.Columns.Add("_PROCESS_STATUS_", typeof(int));
                foreach (DataRow r in oMain.Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    // Without a PROCESS_ID column every row uses 0, so it matches the details
                    // recorded under process 0.
                    int iPid = oMain.Columns.Contains("PROCESS_ID") ? GwDb.Int(r["PROCESS_ID"]) : 0;
                    DataRow[] a = oDt.Select("PROCESS_ID = " + iPid);
                    // Details (5, 1) and (5, -1) mark process 5 as -1. A process with no detail
                    // rows counts as 1.
                    r["_PROCESS_STATUS_"] = a.Length == 0 || a.All(x => GwDb.Int(x["PROCESS_STATUS"]) == 1) ? 1 : -1;
                }
                // This commits the new status values and also any other pending changes in the
                // caller's INPUT_MAIN, including rows marked Deleted.
                oMain.AcceptChanges();
            }
            rsErr = Errors;
            return Code;
        }
    }
}

namespace Nucleus_GateWay
{
    /// <summary>
    /// Return value of GetSchema_Task / ManageTask: a ReturnCode_Nucleus that also converts to and
    /// compares with int, because callers test it both ways (<c>!= ReturnCode_Nucleus.Success</c>,
    /// <c>== -1</c>, <c>!= (int)ReturnCode_Nucleus.Successfull</c>).
    /// </summary>
    public struct NucleusResult : IEquatable<NucleusResult>
    {
        private readonly NE.ReturnCode_Nucleus eCode;

        public NucleusResult(NE.ReturnCode_Nucleus eValue) { eCode = eValue; }

        public static implicit operator NE.ReturnCode_Nucleus(NucleusResult r) { return r.eCode; }
        public static implicit operator int(NucleusResult r) { return (int)r.eCode; }
        public static implicit operator NucleusResult(NE.ReturnCode_Nucleus e) { return new NucleusResult(e); }

        public static bool operator ==(NucleusResult a, NE.ReturnCode_Nucleus b) { return a.eCode == b; }
        public static bool operator !=(NucleusResult a, NE.ReturnCode_Nucleus b) { return a.eCode != b; }
        public static bool operator ==(NE.ReturnCode_Nucleus a, NucleusResult b) { return a == b.eCode; }
        public static bool operator !=(NE.ReturnCode_Nucleus a, NucleusResult b) { return a != b.eCode; }
        public static bool operator ==(NucleusResult a, int b) { return (int)a.eCode == b; }
        public static bool operator !=(NucleusResult a, int b) { return (int)a.eCode != b; }

        public bool Equals(NucleusResult o) { return eCode == o.eCode; }
        /// <summary>
        /// Equals is also true for a boxed ReturnCode_Nucleus of the same value, but false for a
        /// boxed int.
        /// </summary>
        public override bool Equals(object o) { return o is NucleusResult && Equals((NucleusResult)o) || o is NE.ReturnCode_Nucleus && eCode == (NE.ReturnCode_Nucleus)o; }
        public override int GetHashCode() { return (int)eCode; }
        public override string ToString() { return eCode.ToString(); }
    }
}
