using System.Data.Common;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Windows;
using JaltaNix.Data.ClockModels;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Clock;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Npgsql;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Clock
{
    public partial class ClockViewModel : ObservableObject
    {
        #region Observable

        [ObservableProperty]
        private NomEmpleadoViewModel employeeView;

        [ObservableProperty]
        private string textTime;

        [ObservableProperty]
        private string textTimeLetter;

        [ObservableProperty]
        private Result result;

        [ObservableProperty]
        private bool valido;

        [ObservableProperty]
        private List<NomPonchexViewModel> listPonche = [];

        [ObservableProperty]
        private string imageLogo;

        [ObservableProperty]
        private string imageUpdate;

        [ObservableProperty]
        private NomPonchexViewModel poncheView = new();

        [ObservableProperty]
        private string bienvenida;

        [ObservableProperty]
        private bool verification = true;

        [ObservableProperty]
        private string message;

        [ObservableProperty]
        private DateTime fechaHora;

        #endregion

        #region Actions

        public event EventHandler<EventArgs> Notification;
        public event EventHandler<EventArgs> EmployeeDataNotification;

        #endregion

        #region Methods

        public void GetDateTimeFromServer()
        {
            // A new context per call; none of these methods share a context or its tracked
            // entities.
            using var dbContext = new ClockContext();
            // Ejecuta la consulta para obtener la fecha y hora desde el servidor
            FechaHora = dbContext.Database.SqlQuery<DateTime>($"SELECT now() AT TIME ZONE 'America/Santo_Domingo'").ToList().FirstOrDefault();
        }

        public void LoadTemporal()
        {
            using var dbContext = new ClockContext();

            Result = new Result();

            try
            {
                // Only used to force a round trip to the database (the clock window's start); an empty
                // table (no punch yet) is no connection error.
                NomPonchex? query = dbContext.NomPonchexes.FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorNotifyEmail(ex);

                Result.Success = false;
                Result.Message = $"Error de conexion: {ex.Message}";
                OpenNotification();
            }
        }

        private byte[]? LoadImage(string code, string empleado)
        {
            Result = new Result();

            try
            {
                using var dbContext = new ClockContext();

                // FirstOrDefault can return null, and the next line then throws
                // NullReferenceException, which this catch for NpgsqlException does not handle.
                NomEmpleado empleado2 = dbContext.NomEmpleados.Where(x => x.CiaCodigo == code && x.EmpCod == empleado).FirstOrDefault();

                return empleado2.EmpImagen;
            }
            catch (NpgsqlException e)
            {
                ErrorNotifyEmail(e);

                Result.Success = false;
                Result.Message = $"Error de conexion: {e.Message}";
                OpenNotification();
            }
            return null;
        }

        public async Task FilterEmployee(string filter)
        {
            Result = new Result();

            using var dbContext = new ClockContext();

            AutoMapper.Mapper mapper = new(ClockAutoMapperConfig.CreateMap());

            try
            {
                // A null, empty or blank filter leaves Result as a fresh Result and raises no
                // notification.
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    // Eliminar guiones y espacios, convertir a minúsculas y eliminar espacios al inicio y al final
                    filter = filter.Replace("-", "").Replace(" ", "").ToLower().Trim();

                    // The query keeps only rows with EmpAct == 'A', and a row matches when its
                    // cleaned EmpCed equals the cleaned input, so input "001-1234567-8"
                    // becomes "00112345678" and matches a stored "001 1234567 8".
                    NomEmpleado query = await dbContext.NomEmpleados.Where(empleado => filter == empleado.EmpCed.Replace("-", "").Replace(" ", "").ToLower().Trim() && empleado.EmpAct == 'A').FirstOrDefaultAsync();

                    if (query != null)
                    {
                        // Because the query already requires EmpAct == 'A', this branch and the
                        // 'D' branch below are never reached; a liquidated or deactivated employee
                        // ends in the not-found message instead.
                        if (query.EmpAct == 'L')
                        {
                            Result.Success = false;
                            Result.Message = "El nomEmpleado que corresponde a: " + filter + " ya a sido liquidado";
                            OpenNotification();
                        }
                        else if (query.EmpAct == 'D')
                        {
                            Result.Success = false;
                            Result.Message = "El nomEmpleado que corresponde a: " + filter + " esta Desactivado";
                            OpenNotification();
                        }
                        else
                        {
                            // Mapea el registro a un objeto NomEmpleadoViewModel
                            EmployeeView = mapper.Map<NomEmpleado, NomEmpleadoViewModel>(query);

                            // The punch is created only after the daily check passes;
                            // VerificationEmployee raises its own notification when it refuses.
                            if (VerificationEmployee())
                            {
                                await CreatePonche();
                            }
                        }
                    }
                    else
                    {
                        Result.Success = false;
                        Result.Message = "No se encontro un nomEmpleado activo con este valor: " + filter;
                        OpenNotification();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorNotifyEmail(ex);

                Result.Success = false;
                Result.Message = $"Error de conexion: " + ex.Message;
                OpenNotification();
            }

        }

        private async Task CreatePonche()
        {
            PoncheView = new();

            // Se rellica la instancia de EmployeeView, a poncheView
            if (EmployeeView != null)
            {
                PoncheView.CiaCodigo = EmployeeView.CiaCodigo;
                PoncheView.EmpCod = EmployeeView.EmpCod.Trim();
                PoncheView.EmpNom = EmployeeView.EmpNom.Trim();
                // Fecha comes from the local machine clock while Hora comes from TextTime, so both
                // depend on TextTime being kept current by the caller.
                PoncheView.Fecha = DateOnly.FromDateTime(DateTime.Now);
                PoncheView.Hora = TextTime;                       // Mapea la información sobre las espeficaciones del equipo
                // Throws when the host has no IPv4 address; the exception propagates out of
                // CreatePonche to the catch in FilterEmployee.
                PoncheView.Ip = GetLocalIPAddress();
                PoncheView.EmpImagen = EmployeeView.EmpImagen;
                PoncheView.NombreEquipo = Environment.MachineName;
                PoncheView.IdHorario = EmployeeView.IdHorario;

                await Save();
            }
        }

        private bool VerificationEmployee()
        {
            Result = new Result();

            using var dbContext = new ClockContext();

            Valido = true;

            try
            {
                // Verifica que si el empleado necesita ponchar
                if (EmployeeView.RequierePonche == 1)
                {
                    // Obtiene la lista de los poncehes del empleado en el día actual
                    List<NomPonchex> ponchexes = dbContext.NomPonchexes.Where(x => x.CiaCodigo.Trim() == EmployeeView.CiaCodigo.Trim()
                                                                                && x.EmpCod.Trim() == EmployeeView.EmpCod.Trim()
                                                                                && x.Fecha == DateOnly.FromDateTime(DateTime.Now)).ToList();

                    // Obtiene el ultimo ponche del empleado a través de la lista de poncehes del empleado

                    NomPonchex ponche = ponchexes.OrderByDescending(x =>
                    {
                        // Limpia la hora
                        string horario = x.Hora.Replace(" ", "").ToLower();

                        // Convierte la hora desde un string a un DateTime
                        return ConvertToDateTime(horario);
                    }).FirstOrDefault();

                    // Verifica si el último ponche del empleado no es null
                    if (ponche != null)
                    {
                        // Validad fuertemente que el ponche anterior y la hora actual en la que se va a ponchar, no sean iguales
                        Valido = HasTwoMinutesPassed(ponche.Hora, DateTime.Now.ToString("hh:mm tt"));
                    }

                    // Valido starts true, so the first punch of the day, with no earlier row,
                    // always passes.
                    if (!Valido)
                    {
                        Result.Success = false;
                        Result.Message = $"El nomEmpleado  {EmployeeView.EmpCod} - {EmployeeView.EmpNom.Trim()} a ponchado recientemente";
                        OpenNotification();
                    }

                    return Valido;
                }
                else
                {
                    Result.Success = false;
                    Result.Message = $"El nomEmpleado  {EmployeeView.EmpCod} no a sido configurado para ponchar";
                    OpenNotification();
                    return false;
                }
            }
            catch (NpgsqlException e)
            {
                ErrorNotifyEmail(e);

                Result.Success = false;
                Result.Message = $"Error de conexion: {e.Message}";
                OpenNotification();
                return false;
            }
        }

        /// <summary>
        /// Both times are parsed onto the same date, so the gap never crosses midnight: "11:59 PM"
        /// against "12:01 AM" gives 1438 minutes, not 2; "08:00 AM" against "08:01 AM" gives 1 and
        /// is refused.
        /// </summary>
        private static bool HasTwoMinutesPassed(string time1, string time2)
        {
            // Realizar la comparación
            return Math.Abs((ConvertToDateTime(time2) - ConvertToDateTime(time1)).TotalMinutes) >= 2;
        }

        private static DateTime ConvertToDateTime(string input)
        {
            // Drops tabs and newlines but keeps plain spaces, which are then removed on the next
            // line together with dots, so "08:05 a.m." becomes "08:05am" for the "hh:mmtt"
            // pattern.
            string time = new(input.Where(c => !char.IsWhiteSpace(c) || c == ' ').ToArray());

            // Pasa el texto a minúscula y Elimina espacios en blanco
            string horaTrim = time.ToLower().Replace(" ", "").Replace(".", "");

            // Formato de las horas: el del reloj, o las 24 horas de un ponche entrado a mano
            string format = "hh:mmtt";

            // Convertir a DateTime
            DateTime dateTime = DateTime.ParseExact(horaTrim, [format, "HH:mm"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);

            // ParseExact throws FormatException on a stored Hora that fits neither format;
            // VerificationEmployee only catches NpgsqlException, so that error reaches the catch
            // in FilterEmployee.
            return dateTime;
        }

        /// <summary>
        /// Returns the first IPv4 address in resolver order, which on a machine with several
        /// adapters may not be the one on the office network.
        /// </summary>
        private static string GetLocalIPAddress()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            // Reached only when no address in the list is IPv4, including an IPv6-only host.
            throw new Exception("No se encontró una dirección IP local.");
        }

        /// <summary>
        /// async void: the caller cannot await it, so a failure (no database, no EmployeeView) is
        /// caught here and shown as the other lookups show theirs.
        /// </summary>
        public async void LoadDepartamento()
        {
            try
            {
                using var DbContext = new ClockContext();

                NomDepartamento departamento = await DbContext.NomDepartamentos.FirstOrDefaultAsync(x => x.DepCodigo == EmployeeView.DepCodigo);

                if (departamento != null)
                {
                    EmployeeView.DepNombre = departamento.DepNombre.Trim();
                }
            }
            catch (Exception ex)
            {
                ErrorNotifyEmail(ex);

                Result = new Result { Success = false, Message = $"Error de conexion: {ex.Message}" };
                OpenNotification();
            }
        }

        private async Task Save()
        {
            using var dbContext = new ClockContext();
            Result = new Result();

            // The duplicate lookup and the insert run inside this transaction; disposing it
            // without commit, as on the duplicate path, rolls it back.
            using var transaction = await dbContext.Database.BeginTransactionAsync();

            AutoMapper.Mapper mapper = new(ClockAutoMapperConfig.CreateMap());

            // Elimina puntos de las horas
            string horaConPuntos = PoncheView.Hora;
            // Dots are removed before the duplicate lookup so "08:05 a.m." and "08:05 am" are
            // stored and compared as the same text.
            string horaSinPuntos = horaConPuntos.Replace(".", "");
            PoncheView.Hora = horaSinPuntos;

            // Archivo is set to an empty string rather than left null before mapping.
            PoncheView.Archivo = string.Empty;

            // Mapea el ViewModel al objeto de DataModel
            var newEntity = mapper.Map<NomPonchexViewModel, NomPonchex>(PoncheView);

            // Filtro para verificar si exixste un registro parecido
            System.Linq.Expressions.Expression<Func<NomPonchex, bool>> filter = x => x.EmpCod == newEntity.EmpCod
                                                                               && x.CiaCodigo == newEntity.CiaCodigo
                                                                               && x.Fecha == newEntity.Fecha
                                                                              && x.Hora == newEntity.Hora;

            // Verificar si ya existe un registro con la misma combinación de EmpCod, Fecha y Hora
            NomPonchex existingEntity = await dbContext.NomPonchexes.FirstOrDefaultAsync(filter);

            // Si existe ya un registro con el mismo valor, establece la instancia en la lista y detiene el proceso
            if (existingEntity != null)
            {
                Result.Success = false;
                Result.Message = $"Ya existe un Ponche con esta fecha y hora";
                OpenNotification();
            }
            else // Si no existe un registro parecido, lo guarda
            {
                try
                {
                    //Guardar entidades
                    await dbContext.NomPonchexes.AddAsync(newEntity);

                    // A failure here is logged to file and emailed, while errors raised before the
                    // try in this method go to the caller instead.
                    await dbContext.SaveChangesAsync();

                    await transaction.CommitAsync();

                    // EmpNombres must not be null here; if Trim throws, the commit has already
                    // happened and the catch below will still try to roll back.
                    Bienvenida = "REGISTRO EXITOSO DE: " + EmployeeView.EmpNombres.Trim();

                    OpenEmployeeDataNotification();

                    Result.Success = true;
                    OpenNotification();
                }
                catch (Exception ex)
                {
                    await transaction.RollbackAsync();
                    Result.Success = false;
                    Result.Message = $"Error inesperado al insertar el registro del nomEmpleado {EmployeeView.EmpCod} - {EmployeeView.EmpNombres?.Trim()}: {ex.Message}";
                    // Only this path writes a log file; the other handlers in this class only
                    // email.
                    GuardarExcepcionEnArchivo(ex);
                    ErrorNotifyEmail(ex);
                    OpenNotification();
                }
            }
        }

        #endregion

        #region Proteceteds
        protected void OpenNotification()
        {
            // Handlers read Result for the outcome, so Result must be filled before this is
            // raised.
            Notification?.Invoke(this, EventArgs.Empty);
        }

        protected void OpenEmployeeDataNotification()
        {
            EmployeeDataNotification?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Nothing in this class reads or writes this flag.
        /// </summary>
        public static class NotificationManagerBoolClock
        {
            public static bool IsNotificationActive { get; set; }
        }
        #endregion

        private void GuardarExcepcionEnArchivo(Exception exception)
        {
            try
            {
                // Obtenemos la ruta del directorio de la aplicación
                string appDirectory = AppDomain.CurrentDomain.BaseDirectory;

                // Creamos la ruta completa del directorio "Logs"
                string logsDirectory = Path.Combine(appDirectory, "Logs");

                // Verificamos si el directorio "Logs" no existe
                if (!Directory.Exists(logsDirectory))
                {
                    // Si no existe, lo creamos
                    Directory.CreateDirectory(logsDirectory);
                }

                // Creamos un nombre único para el archivo basado en la fecha y hora actual
                string fileName = $"error_log_{DateTime.Now:yyyy_MM_dd__HH_mm_ss}.txt";

                // Creamos la ruta completa del archivo de registro
                string logFilePath = Path.Combine(logsDirectory, fileName);

                // Abrimos el archivo de registro en modo de escritura
                using StreamWriter writer = new(logFilePath, true);

                // Escribimos información sobre la excepción en el archivo
                writer.WriteLine($"\nFecha y hora: {DateTime.Now}");
                writer.WriteLine("\nMensaje de excepción: " + exception.Message);
                if (exception.InnerException != null)
                    writer.WriteLine("\nMensaje de la interna excepción: " + exception.InnerException.Message);
                writer.WriteLine($"\nTipo de excepción: {exception.GetType()}");
                writer.WriteLine("\nUsuario: " + SharedData.Nombre);
                writer.WriteLine("\nCompañía: " + SharedData.NombreCompany);
                writer.WriteLine("\n\n\nDetalle: " + exception.StackTrace);
                if (exception.InnerException != null)
                    writer.WriteLine("\n\n\nDetalle de la excepcion interna: " + exception.InnerException.StackTrace);
            }
            catch (IOException ex)
            {
                MessageBox.Show("Error al intentar guardar la excepción en el archivo: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The SMTP connection blocks the calling thread, and every failure to send is swallowed so
        /// reporting never raises a second error.
        /// </summary>
        private void ErrorNotifyEmail(Exception exception)
        {
            try
            {
                // Construir el cuerpo del correo
                string body = $"El {DateTime.Now} " +
                                $"desde el equipo {Environment.MachineName}\\{Environment.UserName} " +
                                $" <br>" +
                                $"<br>Ocurrió la siguiente excepción: <br> {exception?.Message ?? "NO HUBO"} <br><br>" +
                                $"Interna excepción:  <br> {exception?.InnerException?.Message ?? "NO HUBO"} <br>" +
                                $"<br>Detalle:  <br> {exception?.StackTrace ?? "NO HUBO"}";

                // Configurar el mensaje
                MailMessage mailMessage = new("clock.logs@mail.example", "clock.logs@mail.example", "JaltaNix Migracion " + SharedData.NombreCompany, body)
                {
                    IsBodyHtml = true
                };

                // Conectarse al servidor SMTP con autenticación SSL/TLS
                SmtpClient smtpClient = new("smtp.gmail.com", 587)
                {
                    Credentials = new NetworkCredential("clock.logs@mail.example", "<SMTP_PASSWORD>"),
                    EnableSsl = true
                };

                // Enviar el correo
                smtpClient.Send(mailMessage);
            }
            catch (Exception)
            {
            }
        }
    }
}
