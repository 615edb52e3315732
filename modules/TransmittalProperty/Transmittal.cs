namespace TransmittalProperty
{
    /// <summary>Properties of a transmittal (imported under an alias).</summary>
    public class Transmittal
    {
    }
}
