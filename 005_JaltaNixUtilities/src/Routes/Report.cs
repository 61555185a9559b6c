/*
 * Returns the path of a Report folder under the application's base directory. The first call
 * creates the folder and marks it hidden; an existing folder is returned without its attributes
 * being touched.
 */
using System;
using System.IO;
using static System.Environment;

namespace JaltaNix.Utilities.Routes
{
    public class Report
    {
        public static string FileView()
        {
            //carpeta oculta "Report" dentro del directorio de la aplicación
            string path = $@"{AppDomain.CurrentDomain.BaseDirectory}Report\";
            if (!System.IO.Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                DirectoryInfo d = new DirectoryInfo(path);
                d.Attributes = d.Attributes | FileAttributes.Hidden;
            }

            return path;
        }
    }
}
