/*
 * Builds the local file paths the client uses under the user's local application data folder,
 * inside three fixed nested folders. Each getter goes through GetWorkDirPath, which creates any
 * missing folders, so asking for a path also creates directories on disk. GetCacheDir adds a
 * per-game folder under chache, e.g. <work dir>\chache\g1 for "g1".
 */
using System.IO;

namespace ClientPresentations
{
    public class PathManager
    {
        private static string CompanyName = "GARVETRA";
        private static string Project = "eacloud";
        private static string Application = "e-AMUSEMENT_CLOUD_CLIENT";

        static public string GetSettingFile()
        {
            // The settings and reports files sit directly in the work folder; only their folders
            // are created here, not the files.
            string workdir = GetWorkDirPath();
            string fname = "usersettings.xml";

            return workdir + @"\" + fname;
        }

        static public string GetReportFile()
        {
            string workdir = GetWorkDirPath();
            string fname = "userreports.xml";

            return workdir + @"\" + fname;
        }

        static public string GetOutputDir()
        {
            return GetWorkDirPath() + @"\output";
        }

        static public string GetCacheDir(string name)
        {
            // A null or empty name returns null before any folder is created; cacheImage treats
            // that as failure.
            if (name == null || name == "") return null;
            string cacheDir = GetWorkDirPath() + @"\chache\" + name;

            if (Directory.Exists(cacheDir) == false)
            {
                Directory.CreateDirectory(cacheDir);
            }
            return cacheDir;
        }

        static public string GetWorkDirPath()
        {
            string appd = GetCurrentDirPath() + @"\" + CompanyName + @"\" + Project + @"\" + Application;

            if (Directory.Exists(appd) == false)
            {
                Directory.CreateDirectory(appd);
            }
            return appd;

        }

        static public string GetCurrentDirPath()
        {
            string appd = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

            if (Directory.Exists(appd) == false)
            {
                Directory.CreateDirectory(appd);
            }
            return appd;
        }
    }
}
