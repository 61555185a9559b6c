/*
 * A job-title row for the list and the edit form; CargoDesc mirrors CargoNombre so the Descripción
 * column can show it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomCargoViewModel : ValidatableModel
{
    [ObservableProperty] public int cargoId;
    [ObservableProperty] public string? ciaCodigo;
    /// <summary>
    /// NotifyPropertyChangedFor makes each CargoNombre change also raise PropertyChanged for
    /// CargoDesc, otherwise the column keeps the old name.
    /// </summary>
    [Required(ErrorMessage = "El nombre del cargo es obligatorio")] [NotifyPropertyChangedFor(nameof(CargoDesc))] [ObservableProperty] public string cargoNombre = null!;
    [ObservableProperty] public string? cargoNota;
    /// <summary>Lo que muestra la columna Descripción de la lista de cargos.</summary>
    public string? CargoDesc => CargoNombre;
}
