namespace Phoenix
{
    public class ProcessAutomationBL
    {
    }
}
