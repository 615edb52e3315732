namespace DocGen
{
    public class frmDocGen : System.Windows.Forms.Form
    {
    }
    public class Generator
    {
    }
}
