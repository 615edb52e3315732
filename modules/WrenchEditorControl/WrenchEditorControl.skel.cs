namespace WrenchEditorControl
{
    public class LAMBEditor : System.Windows.Forms.Control
    {
    }
    public class FontSize
    {
    }
}
