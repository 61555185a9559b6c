/*
 * Holds one record's values as bindable state. The CommunityToolkit source generator turns each
 * annotated field into a public property that raises PropertyChanged when it is set to a different
 * value. The class has no logic of its own, so callers read and write only the generated
 * properties.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;

/// <summary>
/// CntreiteViewModel
/// </summary>
public partial class CntreiteViewModel : ObservableObject
{
    #region Atributos

    /// <summary>
    /// The generated property name is the field name with its first letter capitalized, so
    /// ciaCodigo becomes CiaCodigo. Assigning the public field directly skips change notification.
    /// </summary>
    [ObservableProperty]
    public string ciaCodigo;
    [ObservableProperty]
    public string pertra;
    [ObservableProperty]
    public string lottra;
    [ObservableProperty]
    public string tiptra;
    [ObservableProperty]
    public string doctra;
    [ObservableProperty]
    public string diatra;
    [ObservableProperty]
    public string cuecue;
    /// <summary>
    /// Non-nullable numeric and char fields start at their default of zero until assigned.
    /// </summary>
    [ObservableProperty]
    public decimal debite;
    [ObservableProperty]
    public decimal creite;
    [ObservableProperty]
    public char obsite;
    [ObservableProperty]
    public string ccoite;
    [ObservableProperty]
    public char colite;
    [ObservableProperty]
    public char tipaux;
    [ObservableProperty]
    public string numaux;
    [ObservableProperty]
    public string numcen;
    [ObservableProperty]
    public char pase;
    [ObservableProperty]
    public string detite;
    [ObservableProperty]
    public char tipcod;
    [ObservableProperty]
    public char nomina;
    [ObservableProperty]
    public int cntSerial;
    [ObservableProperty]
    public char estado;
    [ObservableProperty]
    public string departamento;
    [ObservableProperty]
    public string proyecto;
    /// <summary>
    /// These nullable fields start as null, so an unset value stays distinct from zero.
    /// </summary>
    [ObservableProperty]
    public int? idProyecto;
    [ObservableProperty]
    public int? idDivision;
    [ObservableProperty]
    public int? idSucursal;
    [ObservableProperty]
    public int? idSegundamoneda;
    [ObservableProperty]
    public decimal? debitoSegundamoneda;
    [ObservableProperty]
    public decimal? creditoSegundamoneda;
    [ObservableProperty]
    public int? idMonedaextranjera;
    [ObservableProperty]
    public decimal? debitoMonedaextranjera;
    [ObservableProperty]
    public decimal? creditoMonedaextranjera;
    /// <summary>
    /// Notification fires only when this reference is replaced, not when the referenced object's
    /// own properties change.
    /// </summary>
    [ObservableProperty] 
    public SisCompaniaViewModel ciaCodigoNavigation;

    #endregion
}
