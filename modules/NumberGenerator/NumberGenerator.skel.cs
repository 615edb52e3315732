namespace NumberGenerator
{
    public class NumberGen
    {
    }
}
