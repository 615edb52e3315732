namespace WorkspaceCustomer
{
    public class CWTools
    {
    }
    public class frmMultipleCustumerWS : System.Windows.Forms.Form
    {
    }
    public class WsObjectCheckin
    {
    }
}
