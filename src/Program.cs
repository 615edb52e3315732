using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace WorkBreakdown
{
    /// <summary>
    /// The start of the module: creates the Tools object from the settings and shows the shortest main window that
    /// hosts the module (an MDI parent) with entries that open its windows through the module's own entry points.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Starts the program. A project number (ORDER_NO) on the command line opens its WBS at once.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Tools oTools = new Tools();
            frmMain oMain = new frmMain(ref oTools);
            if (args.Length > 0)
                oMain.Shown += (s, e) => oMain.OpenWBS(args[0]);
            Application.Run(oMain);
        }
    }

    /// <summary>
    /// The host's main window: an MDI parent whose menu opens the WBS of a project, the task workspace and the WBS masters.
    /// It hands the module its services (Tools.oIShowObj, HostServices) and answers its requests (Tools.HostRequest).
    /// </summary>
    public class frmMain : Form
    {
        #region Variables
        private Tools oTools;
        private MenuStrip msMain = new MenuStrip();
        private ToolStripMenuItem tsmWBS = new ToolStripMenuItem("WBS");
        private ToolStripMenuItem tsmTaskWorkspace;
        private StatusStrip ssMain = new StatusStrip();
        private ToolStripStatusLabel tslStatus = new ToolStripStatusLabel();
        private readonly HostServices oServices;
        #endregion

        /// <summary>
        /// Builds the window, lists the projects of ORDER_MASTER under the WBS menu and sets itself up as the module's host.
        /// </summary>
        public frmMain(ref Tools roTools)
        {
            oTools = roTools;
            Text = oTools.ApplicationName + " - " + oTools.LoginName;
            IsMdiContainer = true;
            Size = new System.Drawing.Size(1280, 860);
            WindowState = FormWindowState.Maximized;
            tsmTaskWorkspace = new ToolStripMenuItem("Task Workspace", null, (s, e) => OpenTaskWorkspace());
            msMain.Items.Add(tsmWBS);
            msMain.Items.Add(tsmTaskWorkspace);
            msMain.Items.Add(new ToolStripMenuItem("WBS Masters", null, (s, e) => OpenWBSMasters()));
            MainMenuStrip = msMain;
            ssMain.Items.Add(tslStatus);
            Controls.Add(ssMain);
            Controls.Add(msMain);
            LoadProjects();
            oServices = new HostServices(oTools, this);
            oTools.oIShowObj = oServices;
            oTools.HostRequest += OnHostRequest;
            Application.Idle += (s, e) => EnableAfterHiddenDialog();
        }

        /// <summary>
        /// A dialog that hides itself instead of closing (frmWBSMasterSearch, frmMasterImport) ends its ShowDialog, but Mono
        /// leaves the windows below it disabled: the top visible modal window, or with none all visible windows, are enabled again.
        /// </summary>
        private static void EnableAfterHiddenDialog()
        {
            Form[] aForms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
            Form oTop = aForms.LastOrDefault(f => f.Modal);
            foreach (Form oForm in oTop != null ? new[] { oTop } : aForms)
                if (!oForm.Enabled) oForm.Enabled = true;
        }

        /// <summary>
        /// Lists the entry that creates a WBS and the projects of ORDER_MASTER under the WBS menu.
        /// </summary>
        internal void LoadProjects()
        {
            tsmWBS.DropDownItems.Clear();
            tsmWBS.DropDownItems.Add(new ToolStripMenuItem("New WBS...", null, (s, e) => CreateWBS()));
            DataSet oDs = null;
            string sErr = string.Empty;
            if (oTools.GetData(oTools.Native, new string[] { "*, SELECT ORDER_NO, ORDER_DESCRIPTION FROM ORDER_MASTER ORDER BY ORDER_NO" }, ref oDs, ref sErr) != 1)
                MessageBox.Show(sErr, oTools.ApplicationName);
            else
                foreach (DataRow oRow in oDs.Tables[0].Rows)
                {
                    string sOrderNo = oRow["ORDER_NO"].ToString();
                    tsmWBS.DropDownItems.Add(new ToolStripMenuItem(sOrderNo + " - " + oRow["ORDER_DESCRIPTION"], null, (s, e) => OpenWBS(sOrderNo)));
                }
        }

        /// <summary>
        /// Answers the module's requests: "Msg" shows its text in the status bar; "ShowHelp" opens the help file of the setting
        /// HelpFile (else says so in the status bar); "RefreshWorkspace" refreshes the open task workspaces (All, Refresh) or shows their task count on the menu
        /// (TaskCount, TaskWorkspace); "ShowCn" raises the change of the document (HostServices.ReviseDocument).
        /// Only the main window that last took the Tools answers.
        /// </summary>
        private void OnHostRequest(string sRequest, object[] oArgs)
        {
            if (oTools.oIShowObj != oServices) return;
            string sErr = string.Empty;
            switch (sRequest)
            {
                case "Msg":
                    tslStatus.Text = Convert.ToString(oArgs[0]);
                    ssMain.Refresh();
                    break;
                case "ShowHelp":
                    string sHelp = ConfigurationManager.AppSettings["HelpFile"], sHelpErr = string.Empty;
                    if (string.IsNullOrEmpty(sHelp))
                        tslStatus.Text = "No help file is set (setting HelpFile).";
                    else if (Document.DocVault.Shell(sHelp, ref sHelpErr) != 1)
                        tslStatus.Text = sHelpErr;
                    break;
                case "RefreshWorkspace":
                    Tools.RefreshWS eRefresh = (Tools.RefreshWS)oArgs[0];
                    if (eRefresh == Tools.RefreshWS.All || eRefresh == Tools.RefreshWS.Refresh)
                        foreach (frmTaskWorkspace oFrm in Application.OpenForms.OfType<frmTaskWorkspace>().ToList()) oFrm.AutoRefresh();
                    else if (eRefresh == Tools.RefreshWS.TaskCount || eRefresh == Tools.RefreshWS.TaskWorkspace)
                        tsmTaskWorkspace.Text = "Task Workspace (" + ((int)oArgs[1] + (int)oArgs[2]) + ")";
                    break;
                case "ShowCn":
                    if (oServices.ReviseDocument((int)oArgs[0], ref sErr) == 1)
                        tslStatus.Text = "Document " + oArgs[0] + " revised.";
                    else
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }

        /// <summary>
        /// Opens the WBS window of the project with the given number (WBSTools.Get_WBS_ID, then WBSTools.Display_WBS).
        /// </summary>
        /// <returns>1 on success, -1 on failure (the message is shown)</returns>
        public int OpenWBS(string sOrderNo)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            WBSTools oWBSTools = new WBSTools(ref oTools);
            string[] saSql = { "*, SELECT ORDER_ID FROM ORDER_MASTER WHERE ORDER_NO = N'" + oTools.CompileSQL(sOrderNo) + "'" };
            if (oTools.GetData(oTools.Native, saSql, ref oDs, ref sErr) == 1 && oDs.Tables[0].Rows.Count == 0)
                sErr = "No project " + sOrderNo;
            else if (sErr.Length == 0 && oWBSTools.Get_WBS_ID(Convert.ToInt32(oDs.Tables[0].Rows[0]["ORDER_ID"]), ref oDs, ref sErr) == 1 && oDs.Tables[0].Rows.Count > 0
                && oWBSTools.Display_WBS(Convert.ToInt32(oDs.Tables[0].Rows[0]["WBS_ID"]), this, oDs.Tables[0].Rows[0]["WBS_NAME"].ToString(), ref sErr) == 1)
                return 1;
            MessageBox.Show(sErr.Length > 0 ? sErr : "No WBS for project " + sOrderNo, oTools.ApplicationName);
            return -1;
        }

        /// <summary>
        /// Creates a WBS (WBSTools.Create_WBS) and opens it (WBSTools.Display_WBS), as OpenWBS does for an existing one.
        /// </summary>
        /// <returns>1 on success or when none is created, -1 on failure (the message is shown)</returns>
        public int CreateWBS()
        {
            string sErr = string.Empty;
            int iWBS_ID = 0;
            WBSTools oWBSTools = new WBSTools(ref oTools);
            if (oWBSTools.Create_WBS(ref iWBS_ID, ref sErr) == 1 && (iWBS_ID <= 0 || oWBSTools.Display_WBS(iWBS_ID, this, string.Empty, ref sErr) == 1))
                return 1;
            MessageBox.Show(sErr, oTools.ApplicationName);
            return -1;
        }

        /// <summary>
        /// Opens the task workspace of the signed-in user, filled by FillTaskWorkSpace with WBSTools.GetTaskWorkspaceData.
        /// </summary>
        public void OpenTaskWorkspace()
        {
            string sErr = string.Empty;
            string[] saSql = null;
            DataSet oDs = new DataSet();
            frmTaskWorkspace oFrm = new frmTaskWorkspace(ref oTools);
            oFrm.MdiParent = this;
            if (new WBSTools(ref oTools).GetTaskWorkspaceData(0, ref saSql, string.Empty, ref oDs, string.Empty, string.Empty, -1, string.Empty, ref sErr) != 1)
                MessageBox.Show(sErr, oTools.ApplicationName);
            oFrm.Show();
            oFrm.FillTaskWorkSpace(oDs);
        }

        /// <summary>
        /// Opens the WBS masters window (WBSFunctions.Get_Export2WBSMaster with no WBS to export).
        /// </summary>
        public void OpenWBSMasters()
        {
            string sErr = string.Empty;
            if (new WBSFunctions(ref oTools).Get_Export2WBSMaster(new DataSet(), ref sErr) != 1)
                MessageBox.Show(sErr, oTools.ApplicationName);
        }
    }
}
