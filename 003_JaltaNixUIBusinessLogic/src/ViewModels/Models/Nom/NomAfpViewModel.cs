/*
 * Holds one AFP rate period as bindable properties: its start and end dates and the employee,
 * company and employer percentages for AFP, SFS, social security and work risk. The two dates
 * carry Required messages for validation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class NomAfpViewModel : ValidatableModel
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string afpCodigo;
    /// <summary>
    /// Declared nullable so an empty picker gives null, which Required then rejects with its
    /// message; a non-nullable DateOnly would always hold a value and never fail.
    /// </summary>
    [Required(ErrorMessage = "La fecha de inicio es obligatoria")] [ObservableProperty] private DateOnly? afpDesde;
    [Required(ErrorMessage = "La fecha final es obligatoria")] [ObservableProperty] private DateOnly? afpHasta;
    [ObservableProperty] private decimal afpEmple;
    [ObservableProperty] private decimal afpEmpre;
    [ObservableProperty] private decimal afpPatrono;
    [ObservableProperty] private decimal sfsPatrono;
    [ObservableProperty] private decimal seguroSocial;
    [ObservableProperty] private decimal riesgoLaboral;
    [ObservableProperty] private decimal seguroSocialPatrono;
}
