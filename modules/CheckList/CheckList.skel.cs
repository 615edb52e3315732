namespace CheckList
{
    public class Functions
    {
    }
    public class frmCheckPointUpdations : System.Windows.Forms.Form
    {
    }
}
