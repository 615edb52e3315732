namespace EPCBL
{
    public class WBS
    {
    }
}
