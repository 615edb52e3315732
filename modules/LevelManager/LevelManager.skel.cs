namespace LevelManager
{
    public class LevelTools
    {
    }
    public class LevelSecurity
    {
    }
}
