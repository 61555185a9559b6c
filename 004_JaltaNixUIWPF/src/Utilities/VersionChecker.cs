/*
 * Reports whether an installer named Installer.msi exists in a shared folder, returning its full
 * path or an empty string.
 */
using System.IO;

namespace JaltaNix.UI.WPF.Utilities
{
    internal class VersionChecker
    {
        /// <summary>
        /// No version is compared; the file's presence alone decides. Path.Combine throws on a null
        /// folder path.
        /// </summary>
        public static string IsNewerVersionAvailable(string sharedFolderPath)
        {
            string updateFilePath = Path.Combine(sharedFolderPath, "Installer.msi");

            if (File.Exists(updateFilePath))
            {
                return updateFilePath;
            }

            return string.Empty;

        }
        public VersionChecker()
        { }
    }
}
