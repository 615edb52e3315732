namespace DeclareDefinitions
{
    /// <summary>Workflow item declaration (imported under an alias).</summary>
    public class wWorkFlow
    {
    }
}
