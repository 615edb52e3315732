namespace WBizLogics.Utlities
{
    public class TaskStatus
    {
    }
}
