/*
 * Plain holder pairing a project name with its path string.
 */
namespace ChaosDesktopCommonCode.Classes
{
    public class ChaosProject
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
