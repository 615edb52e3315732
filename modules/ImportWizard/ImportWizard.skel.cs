namespace ImportWizard
{
    public class frmImportWizard : System.Windows.Forms.Form
    {
    }
    public class WBSTools
    {
    }
}
