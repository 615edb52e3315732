namespace Nucleus.Nucleus_GateWay
{
    /// <summary>Message numbers of the Nucleus gateway (passed to Tools.GetMessage with their default text).</summary>
    public class Nucleus_Gateway
    {
        /// <summary>Gateway message numbers.</summary>
        public enum NucleusMessages
        {
            ERR_WORKFLOW_DEFAULT_ROUTING = 2400101,
            ERR_WORKFLOW_INVALID_EVENT = 2400102
        }
    }
}
