/*
 * A nationality catalog row with a required name and a nullable flag, where null is a separate
 * state from false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomNacionalidadeViewModel : ValidatableModel
{
    [ObservableProperty] public int nacionalidadId;
    [Required(ErrorMessage = "El nombre de la nacionalidad es obligatorio")] [ObservableProperty] public string nacNombre = null!;
    [ObservableProperty] public bool? nacNoaplicaretenciones;
}
