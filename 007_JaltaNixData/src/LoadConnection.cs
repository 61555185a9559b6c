using JaltaNix.Utilities;
using System.Xml.Serialization;

namespace JaltaNix.Data
{
    public class LoadConnection
    {
        /// <summary>
        /// Reads the config file from the current working directory, not the executable's folder. A
        /// missing file throws, and so does XML that doesn't match Connection. The clock's App puts
        /// what it reads in SharedData.Connection, where JaltanixContext (its company list) reads it.
        /// </summary>
        public static JaltaNix.Utilities.Connection Read()
        {
            XmlSerializer reader = new(typeof(JaltaNix.Utilities.Connection));

            JaltaNix.Utilities.Connection informacionConnection = new();
            using (StreamReader file = new("App.Select.config"))
            {
                // The null-forgiving operator hides a null result from Deserialize, so a null here
                // fails later on the Host access.
                informacionConnection = (JaltaNix.Utilities.Connection)reader.Deserialize(file)!;
            }

            // Decryption runs only when all four fields are non-blank. If any one is blank, every
            // field goes into the connection string exactly as stored.
            if (!(string.IsNullOrWhiteSpace(informacionConnection.Host) ||
                string.IsNullOrWhiteSpace(informacionConnection.Database) ||
                string.IsNullOrWhiteSpace(informacionConnection.Username) ||
                string.IsNullOrWhiteSpace(informacionConnection.Password)))
            {
                informacionConnection.Host = JaltaNix.Utilities.EncryptionHelper.Decrypt(informacionConnection.Host);
                informacionConnection.Database = JaltaNix.Utilities.EncryptionHelper.Decrypt(informacionConnection.Database);
                informacionConnection.Username = JaltaNix.Utilities.EncryptionHelper.Decrypt(informacionConnection.Username);
                informacionConnection.Password = JaltaNix.Utilities.EncryptionHelper.Decrypt(informacionConnection.Password);
            }
            return informacionConnection;
        }

        internal static string GetConnection()
        {
            var informacionConnection = Read();

            // Port is never decrypted. A value containing ';' or '=' breaks this string, because
            // nothing is quoted or escaped.
            return $"Server={informacionConnection.Host};Database={informacionConnection.Database};User id={informacionConnection.Username};Password={informacionConnection.Password};Port={informacionConnection.Port}";
        }
    }
}
