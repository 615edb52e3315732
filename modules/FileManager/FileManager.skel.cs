namespace FileManager
{
    public class FileManager
    {
    }
}
