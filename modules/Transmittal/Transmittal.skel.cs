namespace Transmittal
{
    public class frmTransmittal : System.Windows.Forms.Form
    {
    }
}
