namespace Timesheet
{
    public class frmTaskFromWBS : System.Windows.Forms.Form
    {
    }
    public class frmWorkspaceDetails : System.Windows.Forms.Form
    {
    }
}
