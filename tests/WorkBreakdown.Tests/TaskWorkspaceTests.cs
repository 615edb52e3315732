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
    public class TaskWorkspaceTests
    {
        static List<string> lLog = new List<string>();
        static object Call(object o, string s, params object[] a)
        {
            MethodInfo m = o.GetType().GetMethod(s, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (a.Length == 0 && m.GetParameters().Length == 2) a = new object[] { null, EventArgs.Empty };
            return m.Invoke(o, a);
        }
        static object Get(object o, string s) { return o.GetType().GetField(s, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o); }
        static string Q(string sql)
        {
            Tools t = new Tools(); DataSet ds = null; string e = "";
            t.GetData(t.Native, new[] { "*," + sql }, ref ds, ref e);
            if (ds == null || ds.Tables.Count == 0) return "ERR " + e;
            return string.Join(" | ", ds.Tables[0].Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }
        [Fact]
        public void Probe()
        {
            TestDb.Reset();
            Tools oTools = new Tools();
            var oTimer = new Timer { Interval = 300 };
            oTimer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f.Modal) { lLog.Add("  MODAL " + f.GetType().Name + ":" + f.Text + ":" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text))); if (f.AcceptButton != null) f.AcceptButton.PerformClick(); else f.Close(); } };
            oTimer.Start();
            frmMain oMain = new frmMain(ref oTools);
            oMain.Show();
            oMain.OpenTaskWorkspace();
            TestDb.Pump();
            var oWs = oMain.MdiChildren.OfType<frmTaskWorkspace>().First();
            var g = (DevExpress.XtraGrid.GridControl)Get(oWs, "grdTasks");
            var v = (DevExpress.XtraGrid.Views.Grid.GridView)g.MainView;
            Action<string> Run = h =>
            {
                lLog.Add("== " + h);
                v.ClearSelection(); v.FocusedRowHandle = 0; v.SelectRow(0);
                try { var m = oWs.GetType().GetMethod(h, BindingFlags.NonPublic | BindingFlags.Instance); m.Invoke(oWs, new object[] { null, m.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null }); } catch (Exception ex) { lLog.Add("  EXC " + ex.InnerException); }
                lLog.Add("  cwd " + Environment.CurrentDirectory + " cfg " + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile + " cs " + System.Configuration.ConfigurationManager.AppSettings["ConnectionString"]);
                TestDb.Pump();
                lLog.Add("  rows " + v.RowCount + " RH: " + Q("SELECT routing_id, routing_sub_id, sent_to, status, route_status, is_read FROM wf_run_routing_history ORDER BY 1,2") + " SS: " + Q("SELECT routing_id, stage_id, status, is_held FROM wf_run_stage_status ORDER BY 1"));
            };
            foreach (string h in new[] { "tsmWV1Week_Click", "tsmWVAll_Click", "monbiHoldTask_LinkClicked", "monbiResumeTask_LinkClicked", "tsmPercentage_Click", "monbiShowWF_LinkClicked", "toolStripMenuItem2_Click",
                "tsmSendToPFolder_Click", "tsmTimesheet_Click", "tsmCreateTransmittal_Click", "tsmGeneralTransmittal_Click", "monbiAttachDocumnet_LinkClicked", "monbiSendACopy_LinkClicked", "tsmRoute_Click" })
                Run(h);
            lLog.Add(Q("SELECT task_id, status, percent_completed FROM wbs_details WHERE task_id = 2") + " TSHT " + Q("SELECT * FROM tsht_time_logs") + " TRANS " + Q("SELECT * FROM transmittal_mst"));
            System.IO.File.WriteAllText("/tmp/jobsij/probe.txt", string.Join("\n", lLog));
        }
    }
}
