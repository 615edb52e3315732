namespace AppLink
{
    public class Excel_Interface
    {
    }
    public class WrenchExcelLink
    {
    }
    public class ExcelInterface
    {
    }
    public class WrenchOutlookLink
    {
    }
    public class WBSFunctions
    {
    }
}
