/*
 * Loads the current company's payroll and hour-policy configuration row into an editable view
 * model, then saves the edits back. Load finds the first Configuraciones row whose trimmed
 * CiaCodigo equals the trimmed SharedData.CiaCodigo and copies every column into Politicahora. The
 * UI binds to that object, and Save validates it, then inserts a new row or updates the stored
 * one. The outcome goes into Result, and Notification is raised so the page can show it. Load must
 * run before Save, because Save reads Politicahora without creating it, and each command opens its
 * own short-lived JaltanixContext.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT
{
    public partial class HourPolicyFormPageViewModel: ObservableObject
    {
        /// <summary>
        /// The editable copy the form binds to, exposed by the toolkit's source generator as
        /// Politicahora with change notification; it stays null until Load assigns it.
        /// </summary>
        [ObservableProperty] 
        public ConfiguracioneViewModel politicahora;

        /// <summary>
        /// The generator exposes this as Enabled, starting at false; nothing in this class reads or
        /// changes it.
        /// </summary>
        [ObservableProperty] 
        public bool enabled = false;

        /// <summary>
        /// Replaced with a new instance at the start of every Save, so a subscriber to Notification
        /// should read it only after the event fires; Success, Message and Data describe that one
        /// save.
        /// </summary>
        [ObservableProperty] 
        public Result result;

        /// <summary>
        /// Carries no payload (EventArgs.Empty), so handlers must read Result for the message and
        /// success flag.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;

        #region Load - Save - Close
        /// <summary>
        /// The toolkit generates an async LoadCommand from this method. When no row matches the
        /// company, a fresh Configuracione is copied instead, so the form shows that entity's
        /// defaults and CiaCodigo keeps whatever the new entity holds; Save treats a null or blank
        /// code as the cue to insert.
        /// </summary>
        [RelayCommand]
        public async Task Load()
        {
            using JaltanixContext dbContext = new();
            // Both sides are trimmed so padded values still match, e.g. a stored "C01  " equals a
            // shared "C01". The ?? fallback means Politicahora is never left null after Load, even
            // for a company with no saved policies.
            var entity = await dbContext.Configuraciones.FirstOrDefaultAsync(x => x.CiaCodigo.Trim().Equals(SharedData.CiaCodigo.Trim())) ?? new Configuracione();

            // A plain field-by-field copy with no mapping helper, so a column added to
            // Configuracione has to be added here and in both entity builders inside Save, or its
            // value is silently dropped on the round trip.
            Politicahora = new ConfiguracioneViewModel()
            {
                CiaCodigo = entity.CiaCodigo,
                EmpSecuencia = entity.EmpSecuencia,
                MaxDenominacion = entity.MaxDenominacion,
                AvisoXCumpleanos = entity.AvisoXCumpleanos,
                SabadoLaboral = entity.SabadoLaboral,
                DomingoLaboral = entity.DomingoLaboral,
                CantDiasOcio = entity.CantDiasOcio,
                PagarVacaciones = entity.PagarVacaciones,
                MostrarEmpleadoVacaciones = entity.MostrarEmpleadoVacaciones,
                AvisoXVacaciones = entity.AvisoXVacaciones,
                DiasSalarioDiario = entity.DiasSalarioDiario,
                HorasSalarioHoras = entity.HorasSalarioHoras,
                PorcientoHorasExtras = entity.PorcientoHorasExtras,
                PorcientoHorasNocturnas = entity.PorcientoHorasNocturnas,
                PorcientoHorasExtraordinarias = entity.PorcientoHorasExtraordinarias,
                PorcientoDiasFeriados = entity.PorcientoDiasFeriados,
                EntradaContable = entity.EntradaContable,
                TipoEntrada = entity.TipoEntrada,
                TipoNomina = entity.TipoNomina,
                SalarioCotizable = entity.SalarioCotizable,
                CantidadSalarioCotizable = entity.CantidadSalarioCotizable,
                NotaCredito = entity.NotaCredito,
                RetenerTss = entity.RetenerTss,
                TipoIngresoDiasFeriados = entity.TipoIngresoDiasFeriados,
                VolanteMetodo = entity.VolanteMetodo,
                TransferirNominacntCierre = entity.TransferirNominacntCierre,
                PorcientoRetencionTssExtranjeros = entity.PorcientoRetencionTssExtranjeros,
                TipoIngresoHorasNormales = entity.TipoIngresoHorasNormales,
                TipoIngresoHorasExtras = entity.TipoIngresoHorasExtras,
                TipoDescuentoSeguroSocial = entity.TipoDescuentoSeguroSocial,
                TipoIngresoComision = entity.TipoIngresoComision,
                SecuenciaEmpleadoManual = entity.SecuenciaEmpleadoManual,
                TipoSolicitudCk = entity.TipoSolicitudCk,
                ManejaPonche = entity.ManejaPonche,
                ManejaHorasExtras = entity.ManejaHorasExtras,
                GenerarNdBanco = entity.GenerarNdBanco,
                FormatoNdBanco = entity.FormatoNdBanco,
                TipoIngresoHorasNocturnas = entity.TipoIngresoHorasNocturnas,
                Mostrarhorasen = entity.Mostrarhorasen,
                TipoIngresoHorasDoble = entity.TipoIngresoHorasDoble,
                MostraPrecioHoras = entity.MostraPrecioHoras,
                CuentaContableVacaciones = entity.CuentaContableVacaciones,
                PorcientoInfotep = entity.PorcientoInfotep,
                TipoRopagodirectoprestamo = entity.TipoRopagodirectoprestamo,
                TipoDescuentoLicenciaHosp = entity.TipoDescuentoLicenciaHosp,
                ConfDescuentoIsr = entity.ConfDescuentoIsr,
                ChkMetodoVacaciones = entity.ChkMetodoVacaciones,
                MontoSalarioMinCotAfp = entity.MontoSalarioMinCotAfp,
                MontoSalarioMinCotSfs = entity.MontoSalarioMinCotSfs,
                SetBonoVacacional = entity.SetBonoVacacional,
                SetMostrarOpcionesLiquidacionEmpleado = entity.SetMostrarOpcionesLiquidacionEmpleado,
                SetDescuentoIsrFijo = entity.SetDescuentoIsrFijo,
                SetFechaArchivoAutodeterminacion = entity.SetFechaArchivoAutodeterminacion,
                TipoNominaBonificacion = entity.TipoNominaBonificacion,
                TipoIngresoBonificacion = entity.TipoIngresoBonificacion,
                AfectaCaja = entity.AfectaCaja,
                InicioHorasNocturnas = entity.InicioHorasNocturnas,
                FinHorasNocturnas = entity.FinHorasNocturnas
            };
        }

        /// <summary>
        /// Generated as SaveCommand. Validation, normalising of nullable strings, the
        /// insert-or-update choice, the write and the notification all happen in this order within
        /// one context.
        /// </summary>
        [RelayCommand]
        private async Task Save()
        {
            // A new Result per call keeps the Message and Data of an earlier save from showing
            // through when this one fails.
            Result = new();
            using JaltanixContext dbContext = new();
            // The repository shares this method's context, so the lookup, the write and the reread
            // below all go through one context.
            var repository = new GenericService<Configuracione>(dbContext);

            // Validate is called directly on the view model, so its own rules decide which fields
            // are rejected; the results are materialised with ToList so they can be counted and
            // indexed.
            var validationResults = Politicahora.Validate(new ValidationContext(Politicahora)).ToList();

            // Any failure stops the save before the database is touched.
            if (validationResults.Count > 0)
            {
                // Only the first error message is shown even when several rules fail; Success is
                // left unset, so the page sees a failed save.
                Result.Message = validationResults[0].ErrorMessage;
                // The event still fires on a validation failure, so the page can show the error
                // through the same handler as a database result.
                OpenNotification();
                return;
            }

            // The night-hour start and end strings are turned from null into empty strings, so the
            // row written below never carries null in those two columns.
            if (Politicahora.InicioHorasNocturnas == null) Politicahora.InicioHorasNocturnas = string.Empty;
            if (Politicahora.FinHorasNocturnas == null) Politicahora.FinHorasNocturnas = string.Empty;
            // A null code is turned into an empty string first, so the Trim on the next line
            // cannot fail on it.
            if (Politicahora.CiaCodigo == null) Politicahora.CiaCodigo = string.Empty;
            // A blank code means Load found no row for this company: a loaded row always brings
            // its own code into Politicahora. So this branch inserts, and the else branch updates.
            if (Politicahora.CiaCodigo.Trim().Equals(string.Empty))
            {
                // The trimmed company code is written back into Politicahora as well as the new
                // entity. Pressing Save a second time therefore finds a non-blank code and takes
                // the update branch, so no second insert is made for the same company.
                Politicahora.CiaCodigo = SharedData.CiaCodigo.Trim();
                // This builds a new entity from the same column list as Load, copied in the
                // opposite direction.
                var newEntity = new Configuracione()
                {
                    CiaCodigo = Politicahora.CiaCodigo,
                    EmpSecuencia = Politicahora.EmpSecuencia,
                    MaxDenominacion = Politicahora.MaxDenominacion,
                    AvisoXCumpleanos = Politicahora.AvisoXCumpleanos,
                    SabadoLaboral = Politicahora.SabadoLaboral,
                    DomingoLaboral = Politicahora.DomingoLaboral,
                    CantDiasOcio = Politicahora.CantDiasOcio,
                    PagarVacaciones = Politicahora.PagarVacaciones,
                    MostrarEmpleadoVacaciones = Politicahora.MostrarEmpleadoVacaciones,
                    AvisoXVacaciones = Politicahora.AvisoXVacaciones,
                    DiasSalarioDiario = Politicahora.DiasSalarioDiario,
                    HorasSalarioHoras = Politicahora.HorasSalarioHoras,
                    PorcientoHorasExtras = Politicahora.PorcientoHorasExtras,
                    PorcientoHorasNocturnas = Politicahora.PorcientoHorasNocturnas,
                    PorcientoHorasExtraordinarias = Politicahora.PorcientoHorasExtraordinarias,
                    PorcientoDiasFeriados = Politicahora.PorcientoDiasFeriados,
                    EntradaContable = Politicahora.EntradaContable,
                    TipoEntrada = Politicahora.TipoEntrada,
                    TipoNomina = Politicahora.TipoNomina,
                    SalarioCotizable = Politicahora.SalarioCotizable,
                    CantidadSalarioCotizable = Politicahora.CantidadSalarioCotizable,
                    NotaCredito = Politicahora.NotaCredito,
                    RetenerTss = Politicahora.RetenerTss,
                    TipoIngresoDiasFeriados = Politicahora.TipoIngresoDiasFeriados,
                    VolanteMetodo = Politicahora.VolanteMetodo,
                    TransferirNominacntCierre = Politicahora.TransferirNominacntCierre,
                    PorcientoRetencionTssExtranjeros = Politicahora.PorcientoRetencionTssExtranjeros,
                    TipoIngresoHorasNormales = Politicahora.TipoIngresoHorasNormales,
                    TipoIngresoHorasExtras = Politicahora.TipoIngresoHorasExtras,
                    TipoDescuentoSeguroSocial = Politicahora.TipoDescuentoSeguroSocial,
                    TipoIngresoComision = Politicahora.TipoIngresoComision,
                    SecuenciaEmpleadoManual = Politicahora.SecuenciaEmpleadoManual,
                    TipoSolicitudCk = Politicahora.TipoSolicitudCk,
                    ManejaPonche = Politicahora.ManejaPonche,
                    ManejaHorasExtras = Politicahora.ManejaHorasExtras,
                    GenerarNdBanco = Politicahora.GenerarNdBanco,
                    FormatoNdBanco = Politicahora.FormatoNdBanco,
                    TipoIngresoHorasNocturnas = Politicahora.TipoIngresoHorasNocturnas,
                    Mostrarhorasen = Politicahora.Mostrarhorasen,
                    TipoIngresoHorasDoble = Politicahora.TipoIngresoHorasDoble,
                    MostraPrecioHoras = Politicahora.MostraPrecioHoras,
                    CuentaContableVacaciones = Politicahora.CuentaContableVacaciones,
                    PorcientoInfotep = Politicahora.PorcientoInfotep,
                    TipoRopagodirectoprestamo = Politicahora.TipoRopagodirectoprestamo,
                    TipoDescuentoLicenciaHosp = Politicahora.TipoDescuentoLicenciaHosp,
                    ConfDescuentoIsr = Politicahora.ConfDescuentoIsr,
                    ChkMetodoVacaciones = Politicahora.ChkMetodoVacaciones,
                    MontoSalarioMinCotAfp = Politicahora.MontoSalarioMinCotAfp,
                    MontoSalarioMinCotSfs = Politicahora.MontoSalarioMinCotSfs,
                    SetBonoVacacional = Politicahora.SetBonoVacacional,
                    SetMostrarOpcionesLiquidacionEmpleado = Politicahora.SetMostrarOpcionesLiquidacionEmpleado,
                    SetDescuentoIsrFijo = Politicahora.SetDescuentoIsrFijo,
                    SetFechaArchivoAutodeterminacion = Politicahora.SetFechaArchivoAutodeterminacion,
                    TipoNominaBonificacion = Politicahora.TipoNominaBonificacion,
                    TipoIngresoBonificacion = Politicahora.TipoIngresoBonificacion,
                    AfectaCaja = Politicahora.AfectaCaja,
                    InicioHorasNocturnas = Politicahora.InicioHorasNocturnas,
                    FinHorasNocturnas = Politicahora.FinHorasNocturnas
                };
                // AddAsync reports success as a bool. Only on true is the stored row read back, so
                // Result.Data holds what the database now has, not the in-memory entity.
                if (await repository.AddAsync(newEntity))
                {
                    Result.Success = true;
                    Result.Message = "Políticas aplicadas con éxito";
                    // The reread matches on the trimmed code, just as Load does.
                    Result.Data = await repository.GetFirstOrDefaultAsync(x => x.CiaCodigo.Trim().Equals(newEntity.CiaCodigo.Trim()));
                }
                else
                {
                    // On a failed insert, Data stays empty and Success is left as the fresh Result
                    // set it.
                    Result.Message = "Error inesperado al aplicar la políticas";
                }
            }
            else
            {
                // The update path builds a separate entity holding the edited values; it is not
                // the tracked row itself.
                var newEntity = new Configuracione()
                {
                    CiaCodigo = Politicahora.CiaCodigo,
                    EmpSecuencia = Politicahora.EmpSecuencia,
                    MaxDenominacion = Politicahora.MaxDenominacion,
                    AvisoXCumpleanos = Politicahora.AvisoXCumpleanos,
                    SabadoLaboral = Politicahora.SabadoLaboral,
                    DomingoLaboral = Politicahora.DomingoLaboral,
                    CantDiasOcio = Politicahora.CantDiasOcio,
                    PagarVacaciones = Politicahora.PagarVacaciones,
                    MostrarEmpleadoVacaciones = Politicahora.MostrarEmpleadoVacaciones,
                    AvisoXVacaciones = Politicahora.AvisoXVacaciones,
                    DiasSalarioDiario = Politicahora.DiasSalarioDiario,
                    HorasSalarioHoras = Politicahora.HorasSalarioHoras,
                    PorcientoHorasExtras = Politicahora.PorcientoHorasExtras,
                    PorcientoHorasNocturnas = Politicahora.PorcientoHorasNocturnas,
                    PorcientoHorasExtraordinarias = Politicahora.PorcientoHorasExtraordinarias,
                    PorcientoDiasFeriados = Politicahora.PorcientoDiasFeriados,
                    EntradaContable = Politicahora.EntradaContable,
                    TipoEntrada = Politicahora.TipoEntrada,
                    TipoNomina = Politicahora.TipoNomina,
                    SalarioCotizable = Politicahora.SalarioCotizable,
                    CantidadSalarioCotizable = Politicahora.CantidadSalarioCotizable,
                    NotaCredito = Politicahora.NotaCredito,
                    RetenerTss = Politicahora.RetenerTss,
                    TipoIngresoDiasFeriados = Politicahora.TipoIngresoDiasFeriados,
                    VolanteMetodo = Politicahora.VolanteMetodo,
                    TransferirNominacntCierre = Politicahora.TransferirNominacntCierre,
                    PorcientoRetencionTssExtranjeros = Politicahora.PorcientoRetencionTssExtranjeros,
                    TipoIngresoHorasNormales = Politicahora.TipoIngresoHorasNormales,
                    TipoIngresoHorasExtras = Politicahora.TipoIngresoHorasExtras,
                    TipoDescuentoSeguroSocial = Politicahora.TipoDescuentoSeguroSocial,
                    TipoIngresoComision = Politicahora.TipoIngresoComision,
                    SecuenciaEmpleadoManual = Politicahora.SecuenciaEmpleadoManual,
                    TipoSolicitudCk = Politicahora.TipoSolicitudCk,
                    ManejaPonche = Politicahora.ManejaPonche,
                    ManejaHorasExtras = Politicahora.ManejaHorasExtras,
                    GenerarNdBanco = Politicahora.GenerarNdBanco,
                    FormatoNdBanco = Politicahora.FormatoNdBanco,
                    TipoIngresoHorasNocturnas = Politicahora.TipoIngresoHorasNocturnas,
                    Mostrarhorasen = Politicahora.Mostrarhorasen,
                    TipoIngresoHorasDoble = Politicahora.TipoIngresoHorasDoble,
                    MostraPrecioHoras = Politicahora.MostraPrecioHoras,
                    CuentaContableVacaciones = Politicahora.CuentaContableVacaciones,
                    PorcientoInfotep = Politicahora.PorcientoInfotep,
                    TipoRopagodirectoprestamo = Politicahora.TipoRopagodirectoprestamo,
                    TipoDescuentoLicenciaHosp = Politicahora.TipoDescuentoLicenciaHosp,
                    ConfDescuentoIsr = Politicahora.ConfDescuentoIsr,
                    ChkMetodoVacaciones = Politicahora.ChkMetodoVacaciones,
                    MontoSalarioMinCotAfp = Politicahora.MontoSalarioMinCotAfp,
                    MontoSalarioMinCotSfs = Politicahora.MontoSalarioMinCotSfs,
                    SetBonoVacacional = Politicahora.SetBonoVacacional,
                    SetMostrarOpcionesLiquidacionEmpleado = Politicahora.SetMostrarOpcionesLiquidacionEmpleado,
                    SetDescuentoIsrFijo = Politicahora.SetDescuentoIsrFijo,
                    SetFechaArchivoAutodeterminacion = Politicahora.SetFechaArchivoAutodeterminacion,
                    TipoNominaBonificacion = Politicahora.TipoNominaBonificacion,
                    TipoIngresoBonificacion = Politicahora.TipoIngresoBonificacion,
                    AfectaCaja = Politicahora.AfectaCaja,
                    InicioHorasNocturnas = Politicahora.InicioHorasNocturnas,
                    FinHorasNocturnas = Politicahora.FinHorasNocturnas
                };

                // The stored row for this company is fetched first, matched by trimmed code, and
                // passed as the second argument; the new values go first. UpdateAsync's bool then
                // picks the success or failure message, just as on the insert path.
                if (await repository.UpdateAsync(newEntity, await repository.GetFirstOrDefaultAsync(x => x.CiaCodigo.Trim().Equals(newEntity.CiaCodigo.Trim()))))
                {
                    Result.Success = true;
                    Result.Message = "Políticas aplicadas con éxito";
                    // After a successful update the row is read again, so Data reflects the values
                    // as saved.
                    Result.Data = await repository.GetFirstOrDefaultAsync(x => x.CiaCodigo.Trim().Equals(newEntity.CiaCodigo.Trim()));
                }
                else
                {
                    // This is the same failure text as the insert path, so the page cannot tell
                    // from the message alone whether an insert or an update failed.
                    Result.Message = "Error inesperado al aplicar la políticas";
                }
            }

            // Reached by both branches whatever their outcome, so exactly one notification follows
            // each save that passed validation.
            OpenNotification();
        }

        /// <summary>
        /// The single place that raises Notification; the null-conditional invoke makes it a no-op
        /// when nothing has subscribed.
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
