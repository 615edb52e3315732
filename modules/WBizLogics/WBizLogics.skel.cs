namespace WBizLogics
{
    public class CEnum
    {
    }
    public class CChecklist
    {
    }
}
