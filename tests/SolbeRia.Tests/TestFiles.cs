using System.IO;

namespace SolbeRia.Tests
{
    /// <summary>
    /// Input files of a given size in a fresh folder below the temp path.
    /// </summary>
    static class TestFiles
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "solberia-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Write(string dir, string name, int size)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }
    }
}
