/*
 * Holds the representative data that the liquidation configuration form edits: name, civil status,
 * ID number and address as required strings. Nationality and city are chosen by id, and each also
 * has an optional navigation object.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomConfLiquidacionInfoViewModel : ValidatableModel
{
    [Required(ErrorMessage = "El nombre del representante es obligatorio")] [ObservableProperty] private string admNombre;
    /// <summary>
    /// Range starting at 1 makes the unselected default of 0 fail with this message; ciudadId below
    /// follows the same rule.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar la nacionalidad")] [ObservableProperty] private int nacionalidadId;
    [Required(ErrorMessage = "El estado civil del representante es obligatorio")] [ObservableProperty] private string admEstadoCivil;
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar la ciudad")] [ObservableProperty] private int ciudadId;
    [Required(ErrorMessage = "La cédula del representante es obligatoria")] [ObservableProperty] private string admCedula;
    [Required(ErrorMessage = "La dirección del representante es obligatoria")] [ObservableProperty] private string admDireccion;
    [ObservableProperty] private int id;
    /// <summary>
    /// Ciudad and Nacionalidad are held apart from ciudadId and nacionalidadId, and nothing here
    /// keeps each object and its id in step.
    /// </summary>
    [ObservableProperty] private SisCiudadeViewModel? ciudad;
    [ObservableProperty] private NomNacionalidadeViewModel? nacionalidad;
}
