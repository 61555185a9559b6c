using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomTipoSangreViewModel : ValidatableModel
{
    [ObservableProperty] public int idSangre;
    [Required(ErrorMessage = "El tipo de sangre es obligatorio")] [NotifyPropertyChangedFor(nameof(Desc))] [ObservableProperty] public string sanNombre = null!;
    /// <summary>Lo que muestra la columna Descripción de la lista de tipos de sangre.</summary>
    public string? Desc => SanNombre;
}
