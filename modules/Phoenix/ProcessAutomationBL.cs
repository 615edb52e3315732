namespace Phoenix
{
    /// <summary>Process automation business layer.</summary>
    public class ProcessAutomationBL
    {
        /// <summary>Its business component (imported under an alias).</summary>
        public class BC
        {
        }
    }
}
