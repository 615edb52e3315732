using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// Answers the modal dialogs a job opens (message boxes, pick lists, the module windows) from a timer, so a test never
    /// hangs, and keeps what each one showed: its kind, its text (the message of a message box) and the rows of its list.
    /// </summary>
    internal sealed class JobDialogs : IDisposable
    {
        private readonly Timer oTimer = new Timer { Interval = 100 };
        private readonly Queue<Func<Form, DialogResult>> qAnswers = new Queue<Func<Form, DialogResult>>();

        /// <summary>"Kind: text" of each dialog in the order they came.</summary>
        public readonly List<string> Shown = new List<string>();

        /// <summary>The rows the list dialogs showed, in the order they came.</summary>
        public readonly List<DataTable> Lists = new List<DataTable>();

        /// <summary>Starts answering; each answer (then OK) serves the next dialog.</summary>
        public JobDialogs(params Func<Form, DialogResult>[] aAnswers)
        {
            foreach (var f in aAnswers) qAnswers.Enqueue(f);
            oTimer.Tick += (s, e) =>
            {
                foreach (Form oForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    FieldInfo oText = oForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Shown.Add(oForm.GetType().Name + ": " + (oText != null ? oText.GetValue(oForm) : oForm.Text));
                    DataGridView oGrid = Controls(oForm).OfType<DataGridView>().FirstOrDefault();
                    if (oGrid != null && oGrid.DataSource is DataView) Lists.Add(((DataView)oGrid.DataSource).ToTable());
                    oForm.DialogResult = qAnswers.Count > 0 ? qAnswers.Dequeue()(oForm) : DialogResult.OK;
                    if (oForm.Visible) oForm.Close();
                }
            };
            oTimer.Start();
        }

        /// <summary>An answer that picks the list row whose first cell is <paramref name="sValue"/>, then OK.</summary>
        public static Func<Form, DialogResult> Pick(string sValue)
        {
            return f =>
            {
                DataGridView oGrid = Controls(f).OfType<DataGridView>().First();
                foreach (DataGridViewRow oRow in oGrid.Rows) oRow.Selected = Convert.ToString(oRow.Cells[0].Value) == sValue;
                return DialogResult.OK;
            };
        }

        /// <summary>An answer with a fixed result.</summary>
        public static Func<Form, DialogResult> Answer(DialogResult eResult) { return f => eResult; }

        private static IEnumerable<Control> Controls(Control oParent)
        {
            foreach (Control c in oParent.Controls) { yield return c; foreach (Control d in Controls(c)) yield return d; }
        }

        public void Dispose() { oTimer.Dispose(); }
    }

    /// <summary>What the job tests share: the seeded database and the tasks of WBS 1 as the window hands them on.</summary>
    internal static class JobData
    {
        public static Tools oTools = new Tools();

        /// <summary>The rows of a query.</summary>
        public static DataTable Query(string sSql)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            Assert.True(oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr) == 1, sErr);
            return oDs.Tables[0];
        }

        /// <summary>The value of a query's first cell.</summary>
        public static string Value(string sSql) { return Convert.ToString(Query(sSql).Rows[0][0]); }

        /// <summary>Runs statements against the seeded database.</summary>
        public static void Exec(string sSql)
        {
            string[] saOut = new string[1];
            string sErr = string.Empty;
            Assert.True(oTools.ExecuteSQL(oTools.Native, new[] { sSql }, ref saOut, ref sErr) == 1, sErr);
        }

        /// <summary>The WBS_DETAILS rows of the tasks, as the selected rows the window hands on.</summary>
        public static DataSet Tasks(params int[] aIds)
        {
            DataSet oDs = new DataSet();
            oDs.Tables.Add(Query("SELECT * FROM WBS_DETAILS WHERE TASK_ID IN (" + string.Join(",", aIds) + ") ORDER BY TASK_ID").Copy());
            return oDs;
        }
    }

    /// <summary>
    /// Jobs 25-40 (scheduling and workflow) on the seeded project P-1001 (WBS 1, tasks 1..5; task 2 waits on admin at the
    /// last stage "Approve" of workflow team 1).
    /// </summary>
    public class SchedulingWorkflowTests
    {
        private static Tools oTools = JobData.oTools;

        #region Task status numbers

        [Fact]
        public void StatusNumbersFollowTheWindow_IssuedThreeCompletedFour()
        {
            TestDb.Reset();
            // an issued task can no longer be scheduled; a completed related object leaves its task completed (4)
            JobData.Exec("UPDATE WBS_DETAILS SET STATUS = 3 WHERE TASK_ID = 3; UPDATE WBS_DETAILS SET STATUS = 0 WHERE TASK_ID = 5");
            string sErr = string.Empty;
            using (new JobDialogs())
                new WBSTools(ref oTools).SheduleTask(1, JobData.Tasks(3, 5), ref sErr);
            Assert.Equal("3", JobData.Value("SELECT STATUS FROM WBS_DETAILS WHERE TASK_ID = 3"));
            Assert.Equal("1", JobData.Value("SELECT STATUS FROM WBS_DETAILS WHERE TASK_ID = 5"));
            Assert.Equal(Shared.NucleusEnumerators.ReturnCode_Nucleus.Success,
                new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools).UpdateRelatedTaskDetails(5, Shared.NucleusEnumerators.Nucleus_Objects.Task, ref sErr));
            Assert.Equal((int)WBS_STATUS.COMPLETED, int.Parse(JobData.Value("SELECT STATUS FROM WBS_DETAILS WHERE TASK_ID = 5")));
        }

        #endregion
    }
}
