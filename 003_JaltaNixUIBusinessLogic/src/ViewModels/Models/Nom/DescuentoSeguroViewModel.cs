/*
 * Holds one employee's insurance deduction amounts (medical, life, dependent, complementary) with
 * a short SegAplicar value, the date it was added and an int Id.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class DescuentoSeguroViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string empCod;
    [ObservableProperty] private decimal segMedico;
    [ObservableProperty] private decimal segVida;
    [ObservableProperty] private decimal segDependiente;
    [ObservableProperty] private decimal segComplementario;
    /// <summary>
    /// Stored as a short and not a bool, so values other than 0 and 1 can pass through unchanged.
    /// </summary>
    [ObservableProperty] private short segAplicar;
    [ObservableProperty] private DateTime dateAdd;
    [ObservableProperty] private int id;
}
