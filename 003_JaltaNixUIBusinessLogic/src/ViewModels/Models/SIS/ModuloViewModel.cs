/*
 * An application module with a required code and name, an image, a resource name and its screens.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class ModuloViewModel : ValidatableModel
{
    [ObservableProperty] public int id;
    [Required(ErrorMessage = "El código del módulo es obligatorio")] [ObservableProperty] public string codigo = null!;
    [Required(ErrorMessage = "El nombre del módulo es obligatorio")] [ObservableProperty] public string nombre = null!;
    [ObservableProperty] public byte[] imagen = null!;
    [ObservableProperty] public string nombreRecurso = null!;
    /// <summary>
    /// The screens are PantallaViewModel objects, and each one's idModulo must be at least 1 to
    /// validate.
    /// </summary>
    [ObservableProperty] public ICollection<PantallaViewModel>? pantallas;
}
