/*
 * Loads and saves the session company's payroll configuration, a single Configuraciones row per
 * company, as a ConfiguracioneViewModel. Load fills the three type lists for the combos, then
 * reads the stored row or starts a new one. Save validates, then adds or updates the row by
 * comparing with the stored copy. Each outcome is put in Result and announced through the
 * Notification event.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// The company's payroll configuration (one configuracione row per company), with the payroll, income
/// and discount types its combos offer.
/// </summary>
public partial class ConfigurationsPageViewModel : ObservableObject
{
    /// <summary>
    /// The instance builds its own AutoMapper mapper from AutoMapperConfig.CreateMap.
    /// </summary>
    private readonly IMapper mapper = new Mapper(AutoMapperConfig.CreateMap());

    [ObservableProperty] private ConfiguracioneViewModel configuracionView = new();
    /// <summary>
    /// Holds the last outcome; Notify sets it before raising Notification.
    /// </summary>
    [ObservableProperty] private Result? result;
    [ObservableProperty] private List<TiposNomina> tiposNomina = [];
    [ObservableProperty] private List<TiposIngreso> tiposIngreso = [];
    [ObservableProperty] private List<TiposDescuento> tiposDescuento = [];

    public event EventHandler? Notification;

    /// <summary>
    /// The three type lists are filtered by company and read without tracking. When no
    /// configuration row exists, a blank view model with only the company code is used, so the next
    /// Save adds a row.
    /// </summary>
    public async Task Load()
    {
        using var context = new JaltanixContext();
        TiposNomina = await context.TiposNominas.AsNoTracking().Where(t => t.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        TiposIngreso = await context.TiposIngresos.AsNoTracking().Where(t => t.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        TiposDescuento = await context.TiposDescuentos.AsNoTracking().Where(t => t.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        var stored = await context.Configuraciones.AsNoTracking().FirstOrDefaultAsync(c => c.CiaCodigo == SharedData.CiaCodigo);
        ConfiguracionView = stored == null ? new() { CiaCodigo = SharedData.CiaCodigo } : mapper.Map<ConfiguracioneViewModel>(stored);
    }

    /// <summary>Drops the unsaved changes.</summary>
    [RelayCommand]
    public Task CancelProcess() => Load();

    public async Task Save()
    {
        var c = ConfiguracionView;
        // Validate is called directly on the view model, and only the first message is kept; later
        // rules are not reported together with it.
        var error = c.Validate(new ValidationContext(c)).FirstOrDefault()?.ErrorMessage;
        // These four columns are required references to the company's types.
        if (error == null && (c.TipoNomina == 0 || c.TipoIngresoDiasFeriados == 0 || c.TipoIngresoHorasDoble == 0 || c.TipoDescuentoLicenciaHosp == 0))
            error = "Debe seleccionar el tipo de nómina, el ingreso por feriado, el ingreso por hora doble y el descuento por hospitalización";
        // Any error stops the save before the database is touched.
        if (error != null)
        {
            Notify(false, error);
            return;
        }
        // The company code is forced in case the view model carries another or none.
        ConfiguracionView.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        // old is read without tracking and kept unchanged; the copy fetched below is a separate
        // instance, so mapping onto it does not alter old.
        var old = await context.Configuraciones.AsNoTracking().FirstOrDefaultAsync(c => c.CiaCodigo == SharedData.CiaCodigo);
        // Mapped onto a copy of the stored row, so the columns this page does not show keep their values.
        var entity = mapper.Map(ConfiguracionView, old == null ? new Configuracione() : await context.Configuraciones.AsNoTracking().FirstAsync(c => c.CiaCodigo == SharedData.CiaCodigo));
        var service = new GenericService<Configuracione>();
        // The service adds when no row existed; otherwise it updates, given both the mapped row
        // and the stored one. Its bool result chooses the message.
        bool saved = old == null ? await service.AddAsync(entity) : await service.UpdateAsync(entity, old);
        Notify(saved, saved ? "Registro guardado con éxito" : "Error inesperado al guardar el registro");
    }

    private void Notify(bool success, string message)
    {
        // Result is assigned before the event fires, so handlers read the new outcome.
        Result = new Result { Success = success, Message = message };
        Notification?.Invoke(this, EventArgs.Empty);
    }
}
