using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Messaging;
using Npgsql;
using JaltaNix.SharedKernel.WeakReferenceMessages;
using JaltaNix.Utilities;
using JaltaNix.UI.WPF;

namespace JaltaNix
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent(); // App.xaml resources first, so the theme ThemeService merges below is not replaced
            //cosas de la cultura
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("es-DO");
            // Only this thread's culture is set here. es-DO then governs number, date and currency
            // formatting and parsing on the UI thread.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-DO");

            //eventos del pograma
            DispatcherUnhandledException += App_DispatcherUnhandledException;

            //metodos y funciones del pograma
            EnsureAppConfigExists();

            // Aplica el tema de la configuración antes de cualquier MessageBox.
            ThemeService.InitializeFromSettings();

            // Sincroniza la barra de título de cada ventana con el tema activo.
            // Registrado por tipo (no en MainWindow) para cubrir también los CustomMessageBox
            // y cualquier ventana abierta puntualmente.
            EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, (RoutedEventHandler)((sender, _) => ThemeService.ApplyTitleBarTheme((Window)sender)));

            // Listenter de los mensajes que envia la app con Yes o No
            WeakReferenceMessenger.Default.Register<App, DialogWindowYesNoMessage>(this, (a, message) =>
            {
                // Responder a la solicitud del mensaje
                if (message.HasReceivedResponse || string.IsNullOrEmpty(message.Message))
                    return;
                // ShowDialog yields null when the dialog is closed without a choice, and
                // GetValueOrDefault turns that into a "no" reply.
                message.Reply(new CustomMessageBox(MessageType.Question, DialogType.YesNo, message.Message).ShowDialog().GetValueOrDefault());
            });
        }

        /// <summary>
        /// Writes an empty connection list only when App.config is missing next to the executable.
        /// An existing file is never overwritten.
        /// </summary>
        private void EnsureAppConfigExists()
        {
            string appConfigContent = @"<?xml version=""1.0"" encoding=""utf-8""?>
            <ArrayOfConnection xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />";

            string appConfigPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "App.config");

            if (!System.IO.File.Exists(appConfigPath))
            {
                System.IO.File.WriteAllText(appConfigPath, appConfigContent);
            }
        }

        /// <summary>
        /// Marking the exception handled keeps the app running. After the dialog, the exception is
        /// logged and mailed whichever branch ran.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marcar la excepción como manejada para que el programa no se cierre automáticamente
            e.Handled = true;

            try
            {
                // Connection loss is recognized only by this exact nesting: an Npgsql inner
                // exception wrapping a System.Net.Sockets one, with Sources compared
                // case-insensitively. Any other shape goes to the generic error dialog.
                if(e.Exception.InnerException?.InnerException?.Source?.Trim().ToLower() == "system.net.sockets" && e.Exception.InnerException?.Source?.Trim().ToLower() == "npgsql")
                {
                    bool confirm;
                    // Repeats until CanConnect succeeds or the user declines. Declining requests
                    // shutdown and leaves the loop, but logging below still runs.
                    do
                    {
                        confirm = (bool)new CustomMessageBox(MessageType.Question, DialogType.YesNo, "Se ha perdido la conexión a la base de datos. \n\n¿Quieres intentar conectarte de nuevo?").ShowDialog();
                        if (!confirm)
                        {
                            Current.Shutdown();
                            break;
                        }
                    } while (!VerificarConexión());
                }
                else
                    new CustomMessageBox(MessageType.Error, DialogType.Ok, "Se ha producido un error no controlado. \n\n" + e.Exception.Message + " \n\nPor favor, revise el registro de errores para obtener más detalles. El programa podría comportarse de manera inesperada. \n\nGracias por su comprensión.").ShowDialog();
                GuardarExcepcionEnArchivo(e.Exception);
                // Clears any wait cursor left set by the operation that failed.
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                // Si falla al mostrar el mensaje de error, se avisa con un MessageBox simple.
                MessageBox.Show("Error al intentar mostrar el mensaje del error: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        /// <summary>
        /// Builds a fresh context for each attempt. CanConnect reports failure as false instead of
        /// throwing, which is what lets the retry loop keep asking.
        /// </summary>
        public bool VerificarConexión()
        {
            var context = new Data.Data.JaltanixContext();
            return context.Database.CanConnect();
        }

        private void GuardarExcepcionEnArchivo(Exception exception)
        {
            try
            {
                // Obtén la ruta de la aplicación y añade una subcarpeta llamada "Logs"
                string logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

                // Verifica si la carpeta "Logs" existe, si no, créala
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }

                // Nombre del archivo con la fecha y hora actual
                string filePrefix = $"error_log_{DateTime.Now:yyyy_MM_dd__HH_mm_ss}.txt";

                // Especifica la ruta del archivo dentro de la carpeta "Logs"
                string filePath = Path.Combine(logFolder, filePrefix);

                using (StreamWriter writer = new StreamWriter(filePath, true))
                {
                    writer.WriteLine($"\nFecha y hora: {DateTime.Now}");
                    writer.WriteLine("\nMensaje de excepción: " + exception.Message);
                    if (exception.InnerException != null)
                        writer.WriteLine("\nMensaje de la interna excepción: " + exception.InnerException.Message);
                    writer.WriteLine($"\nTipo de excepción: {exception.GetType()}");
                    writer.WriteLine("\nMaquina: " + Environment.MachineName);
                    writer.WriteLine("\nUsuario: " + SharedData.Nombre);
                    writer.WriteLine("\nCompañía: " + SharedData.NombreCompany);
                    writer.WriteLine($"\n\n\nDetalle: " + exception.StackTrace);
                    if (exception.InnerException != null)
                        writer.WriteLine("\n\n\nDetalle de la excepcion interna: " + exception.InnerException.StackTrace);
                }
                string excepción = $"El {DateTime.Now} desde el equipo {Environment.MachineName}\\{Environment.UserName} <br>" +
                    $"<br>Ocurrió la siguiente excepción: <br> {exception?.Message ?? "NO HUBO"} <br><br>" +
                    $"Interna excepción:  <br> {exception?.InnerException?.Message ?? "NO HUBO"} <br>" +
                    $"<br>Detalle:  <br> {exception?.StackTrace ?? "NO HUBO"}";

                // Mailing happens only after the file is written. If writing throws an
                // IOException, the catch mails that write error instead of the original exception.
                // Any other failure, including from sending, propagates to the caller's catch.
                ExceptionEmail(excepción);
            }
            catch (IOException ex)
            {
                MessageBox.Show("Error al intentar guardar la excepción en el archivo: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                ExceptionEmail("Error al intentar guardar la excepción en el archivo: " + ex.Message);
            }
        }


        private void ExceptionEmail(string Message)
        {
            string excep = @"<br><p>
excepción: " + Message + @"</p><br>";
            MailMessage msg = new MailMessage("errorlogs@mail.example", "errorlogs@mail.example", "JaltaNix Migracion " + SharedData.NombreCompany, excep);
            msg.To.Add("errorlogs@mail.example");
            // The body is HTML, so the <br> tags built into the messages render as line breaks.
            msg.IsBodyHtml = true;

            SmtpClient stpClient = new SmtpClient("smtp.gmail.com", 587);
            stpClient.Credentials = new NetworkCredential("errorlogs@mail.example", "<SMTP_PASSWORD>");
            stpClient.EnableSsl = true;
            // Send is synchronous and blocks the calling UI thread until the server answers or the
            // send fails.
            stpClient.Send(msg);
        }
    }


}
