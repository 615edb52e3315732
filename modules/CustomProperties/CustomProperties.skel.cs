namespace CustomProperties
{
    public class Custom
    {
    }
    public class frmCUstomCharValues : System.Windows.Forms.Form
    {
    }
    public class frmSearchLOV : System.Windows.Forms.Form
    {
    }
    public class ReturnCode_Nucleus
    {
    }
    public class frmSearchWrenchLOV : System.Windows.Forms.Form
    {
    }
    public class Enumerators
    {
    }
}
