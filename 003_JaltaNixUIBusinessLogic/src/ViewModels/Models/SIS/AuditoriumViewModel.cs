/*
 * The generated half of the audit row. AuditFormatting.BuildAuditoriumViewModels fills it from
 * sis.auditoria entities. The partial class there adds TipoAccionTexto and Cambios, built from
 * tipoAccion, viejoValores and nuevoValores.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class AuditoriumViewModel : ObservableObject
{
    [ObservableProperty] public int id;
    [ObservableProperty] public decimal usuarioId;
    [ObservableProperty] public DateTime fechaHora;
    [ObservableProperty] public string tipoAccion = null!;
    [ObservableProperty] public string tabla = null!;
    [ObservableProperty] public string? viejoValores;
    [ObservableProperty] public string? nuevoValores;
    [ObservableProperty] public string llavePrimaria = null!;
    [ObservableProperty] public Guid? idTransaccion;
    [ObservableProperty] public string? machine;
    [ObservableProperty] public string compania = null!;
    [ObservableProperty] public string proceso = null!;
    /// <summary>
    /// Null when the source row has no user; otherwise the user's login arrives trimmed.
    /// </summary>
    [ObservableProperty] public UsuarioViewModel? usuario;
}
