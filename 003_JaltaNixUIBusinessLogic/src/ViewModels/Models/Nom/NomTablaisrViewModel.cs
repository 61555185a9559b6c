/*
 * Holds one ISR table as bindable properties: a code, an optional date range, four income bands
 * each made of a from and to value, four percentages and the Descontar flag.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class NomTablaisrViewModel : ValidatableModel
{
    [ObservableProperty] private string? ciaCodigo;
    /// <summary>
    /// Nullable so that an empty code gives null, which Required rejects just as it rejects blank
    /// text.
    /// </summary>
    [Required(ErrorMessage = "El código de la tabla es obligatorio")] [ObservableProperty] private string? codigo;
    [ObservableProperty] private DateOnly? desdef;
    [ObservableProperty] private DateOnly? hastaf;
    /// <summary>
    /// Each Desdev/Hastav pair with the same digit is one band; all of them default to 0 until they
    /// are set.
    /// </summary>
    [ObservableProperty] private decimal desdev1;
    [ObservableProperty] private decimal hastav1;
    [ObservableProperty] private decimal desdev2;
    [ObservableProperty] private decimal hastav2;
    [ObservableProperty] private decimal desdev3;
    [ObservableProperty] private decimal hastav3;
    [ObservableProperty] private decimal desdev4;
    [ObservableProperty] private decimal hastav4;
    /// <summary>
    /// Porcie1 to Porcie4 line up by digit with the four bands above.
    /// </summary>
    [ObservableProperty] private decimal porcie1;
    [ObservableProperty] private decimal porcie2;
    [ObservableProperty] private decimal porcie3;
    [ObservableProperty] private decimal porcie4;
    [ObservableProperty] private bool descontar;
}
