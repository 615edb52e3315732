namespace PartMaster
{
    public class frmPartSearch : System.Windows.Forms.Form
    {
    }
    public class frmPartMaster : System.Windows.Forms.Form
    {
    }
    public class frmPartDetails : System.Windows.Forms.Form
    {
    }
}
