namespace DeclareDefinitions
{
    public class wWorkFlow
    {
    }
}
