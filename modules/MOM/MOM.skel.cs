namespace MOM
{
    public class MOMTools
    {
    }
    public class ManageMOM
    {
    }
    public class frmMOM : System.Windows.Forms.Form
    {
    }
}
