using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.IO.Compression;


namespace BB2StatsLib
{
    public class Zipper
    {
        public Zipper()
        {
        }

        public static string UnzipReplay(string replayFile)
        {
            string replayName = Path.GetFileNameWithoutExtension(replayFile);

            // Replays with the same file name share one folder under the temp path, emptied before each unzip.
            string destination = Path.Combine(Path.GetTempPath(), "BB2Stats", replayName);

            if (Directory.Exists(destination))
            {
                Directory.Delete(destination, true);
            }
            Directory.CreateDirectory(destination);

            FastZip zip = new FastZip();

            zip.ExtractZip(replayFile, destination, ".");

            //Get the txt replay file
            return Directory.GetFiles(destination, "*.*", SearchOption.AllDirectories)[0];
        }

        public static void ZipPath(string path, string zip)
        {
            FastZip z = new FastZip();

            // Recurses into subfolders and includes files matching the ".*" pattern.
            z.CreateZip(zip, path, true, ".*");
        }
    }
}
