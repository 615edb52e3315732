namespace TransmittalProperty
{
    public class Transmittal
    {
    }
}
