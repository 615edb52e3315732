namespace Search
{
    public class CommomSearch
    {
    }
    public class frmSearchWBSCode : System.Windows.Forms.Form
    {
    }
    public class SearchExplorerUI
    {
    }
}
