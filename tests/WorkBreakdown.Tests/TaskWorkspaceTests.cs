using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    public class TaskWorkspaceTests
    {
        [Fact]
        public void Probe()
        {
            Tools oTools = new Tools();
            var lText = new List<string>();
            var oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f.Modal) { lText.Add(f.GetType().Name + ":" + f.Text + ":" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text))); f.Close(); } };
            oTimer.Start();
            frmMain oMain = new frmMain(ref oTools);
            oMain.Show();
            string sRes = "";
            try { oMain.OpenTaskWorkspace(); } catch (Exception ex) { sRes = ex.ToString(); }
            TestDb.Pump();
            var oWs = oMain.MdiChildren.OfType<frmTaskWorkspace>().FirstOrDefault();
            if (oWs != null)
            {
                var g = (DevExpress.XtraGrid.GridControl)oWs.GetType().GetField("grdTasks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(oWs);
                sRes += "\nrows " + ((DevExpress.XtraGrid.Views.Grid.GridView)g.MainView).RowCount;
            }
            System.IO.File.WriteAllText("/tmp/jobsij/probe.txt", "ws " + (oWs != null) + sRes + "\n" + string.Join("\n", lText));
        }
    }
}
