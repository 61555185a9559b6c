using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

/// <summary>
/// One audited transaction (the sis.auditoria rows sharing an id_transaccion) with its totals and lines.
/// </summary>
public partial class TransaccionAuditoriaViewModel : ObservableObject
{
    [ObservableProperty] private Guid? idTransaccion;
    [ObservableProperty] private string? proceso;
    [ObservableProperty] private DateTime fechaHora;
    [ObservableProperty] private UsuarioViewModel? usuario;
    [ObservableProperty] private int totalCambios;
    [ObservableProperty] private int totalTablas;
    [ObservableProperty] private List<AuditoriumViewModel> detalles = new();
}
