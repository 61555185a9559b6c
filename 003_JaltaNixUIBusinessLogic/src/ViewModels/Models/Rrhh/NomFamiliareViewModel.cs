/*
 * A family contact record for an employee, carrying the company and employee codes. Each relative
 * gets a fixed set of name, address and phone strings plus one char field: the parents, the
 * partner, two grandparents and four children. The class derives from ObservableObject and has no
 * validation attributes, so every field is optional here.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomFamiliareViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? nomPadre;
    [ObservableProperty] private string? dirPadre;
    [ObservableProperty] private string? telPadre;
    /// <summary>
    /// Each fall* field is a char whose default is '\0'; the same pattern repeats for every
    /// relative below.
    /// </summary>
    [ObservableProperty] private char fallPadre;
    [ObservableProperty] private string? nomMadre;
    [ObservableProperty] private string? dirMadre;
    [ObservableProperty] private string? telMadre;
    [ObservableProperty] private char fallMadre;
    [ObservableProperty] private string? nomPareja;
    [ObservableProperty] private string? dirPareja;
    [ObservableProperty] private string? telPareja;
    [ObservableProperty] private char fallPareja;
    [ObservableProperty] private string? nomAbuelo;
    [ObservableProperty] private string? dirAbuelo;
    [ObservableProperty] private string? telAbuelo;
    [ObservableProperty] private char fallAbuelo;
    [ObservableProperty] private string? nomAbuela;
    [ObservableProperty] private string? dirAbuela;
    [ObservableProperty] private string? telAbuela;
    [ObservableProperty] private char fallAbuela;
    /// <summary>
    /// Children use four fixed numbered slots rather than a collection, so a fifth child has no
    /// field.
    /// </summary>
    [ObservableProperty] private string? hijo1;
    [ObservableProperty] private string? dirHijo1;
    [ObservableProperty] private string? telHijo1;
    [ObservableProperty] private char fallHijo1;
    [ObservableProperty] private string? hijo2;
    [ObservableProperty] private string? dirHijo2;
    [ObservableProperty] private string? telHijo2;
    [ObservableProperty] private char fallHijo2;
    [ObservableProperty] private string? hijo3;
    [ObservableProperty] private string? dirHijo3;
    [ObservableProperty] private string? telHijo3;
    [ObservableProperty] private char fallHijo3;
    [ObservableProperty] private string? hijo4;
    [ObservableProperty] private string? dirHijo4;
    [ObservableProperty] private string? telHijo4;
    [ObservableProperty] private char fallHijo4;
}
