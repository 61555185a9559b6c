/*
 * A punch-clock location with a required name and address, decimal coordinates and an optional
 * image held as a byte array.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class PoncheLocalizacionViewModel : ValidatableModel
{
    [ObservableProperty] private int locationId;
    [Required(ErrorMessage = "El nombre de la localización es obligatorio")] [ObservableProperty] private string locationName;
    [Required(ErrorMessage = "La dirección de la localización es obligatoria")] [ObservableProperty] private string location;
    /// <summary>
    /// Neither coordinate has a Range rule, so both default to 0 and pass validation when unset.
    /// </summary>
    [ObservableProperty] private decimal latitude;
    [ObservableProperty] private decimal longitude;
    [ObservableProperty] private byte[]? locImage;
}
