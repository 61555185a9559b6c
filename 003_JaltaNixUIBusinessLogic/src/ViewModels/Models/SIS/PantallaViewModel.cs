/*
 * A screen entry with a required name, an optional route, the owning module id, an optional
 * submodule and its user permissions.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class PantallaViewModel : ValidatableModel
{
    [ObservableProperty] public int id;
    [Required(ErrorMessage = "El nombre de la pantalla es obligatorio")] [ObservableProperty] public string nombre = null!;
    [ObservableProperty] public string? ruta;
    /// <summary>
    /// A module id of 0, the default, fails Range; idSubModulo below is nullable and unchecked.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar el módulo")] [ObservableProperty] public int idModulo;
    [ObservableProperty] public int? idSubModulo;
    [ObservableProperty] public ICollection<PermisosUsuariosViewModel>? permisosUsuarios;
}
