namespace Utilities.CONSTGCLASSES { class _x{} }
namespace Utilities {
public partial class DocumentTools { public DocumentTools(){} public DocumentTools(ref Shared.Tools o){} }
public partial class frmHelpGrid : System.Windows.Forms.Form { public bool bAskToContinue; public frmHelpGrid(string s, System.Data.DataSet d, string k=null){} }
}
