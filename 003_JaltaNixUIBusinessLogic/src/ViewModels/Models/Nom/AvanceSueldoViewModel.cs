/*
 * Holds one salary-advance record as bindable state. The toolkit generates a property for each
 * field marked [ObservableProperty], for example Monto from monto, and that property raises
 * PropertyChanged when its value changes; there is no other logic.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class AvanceSueldoViewModel : ObservableObject
{
    [ObservableProperty]
    public string ciaCodigo;
    [ObservableProperty]
    public int avanceId;
    [ObservableProperty]
    public int id;
    [ObservableProperty]
    public int tipoSecuencia;
    [ObservableProperty]
    public string empCod;
    [ObservableProperty]
    public string autorizadoId;
    [ObservableProperty]
    public decimal monto;
    [ObservableProperty]
    public string nota;
    [ObservableProperty]
    public DateOnly fecha;
}
