/*
 * Holds one record's fields as bindable view-model state; the CommunityToolkit source generator
 * turns each [ObservableProperty] field into a public property that raises change notifications
 * when its value actually changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
public partial class  SisSistemaViewModel : ObservableObject
{
    [ObservableProperty] string ciaCodigo;
    [ObservableProperty] string sisCodigo;
    [ObservableProperty] string sisNombre;
    [ObservableProperty] string sisDatos;
    [ObservableProperty] string sisSistemaField;
    [ObservableProperty] string sisDatosm;
    [ObservableProperty] string sisEjecutar;
    [ObservableProperty] string sisImagen;
    /// <summary>
    /// A null value means no date is set; DateOnly keeps only the calendar day.
    /// </summary>
    [ObservableProperty] DateOnly? sisInstalacion;
    [ObservableProperty] DateOnly? sisExpira;
    [ObservableProperty] string sisStatusExpira;
    [ObservableProperty] string sisStatus;
    [ObservableProperty] int sisOrden;
    [ObservableProperty] int? moduloId;
    [ObservableProperty] ModuloViewModel? modulo;
}
