/*
 * Holds one payroll header as bindable properties: its type and sequence, state, period, close and
 * pay dates, totals, accounting entry, currency and flags. Status turns TipoEstado and
 * TotalIngresos into a label, and the two attributes on those fields re-raise Status whenever
 * either of them changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class EncabezadoViewModel : ObservableObject
{
    [ObservableProperty] public int id;
    [ObservableProperty] public string ciaCodigo = null!;
    [ObservableProperty] public int tipoSecuencia;
    [ObservableProperty] public int tipoDiasFrecuencia;
    /// <summary>
    /// Also notifies Status, because Status reads this value first: 'C' yields "Cerrada" whatever
    /// the totals are.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(Status))] [ObservableProperty] public char tipoEstado;
    [ObservableProperty] public DateOnly fechaInicio;
    [ObservableProperty] public DateOnly fechaFinal;
    [ObservableProperty] public DateOnly fechaCierre;
    /// <summary>
    /// Also notifies Status; for example, with TipoEstado 'A', a total of 0 gives "Abierta" and
    /// 1500 gives "Generada".
    /// </summary>
    [NotifyPropertyChangedFor(nameof(Status))] [ObservableProperty] public decimal totalIngresos;
    [ObservableProperty] public decimal totalRetensiones;
    [ObservableProperty] public decimal totalDescuentos;
    [ObservableProperty] public DateTime fechaAdd;
    [ObservableProperty] public string tipoEntradacnt = null!;
    [ObservableProperty] public string documentoEntradacnt = null!;
    [ObservableProperty] public DateOnly fechaPago;
    [ObservableProperty] public bool generarEntrada;
    [ObservableProperty] public decimal totalAfpPatrono;
    [ObservableProperty] public decimal totalSfsPatrono;
    [ObservableProperty] public bool notasdebitoGeneradas;
    [ObservableProperty] public decimal tasaMoneda;
    [ObservableProperty] public int idMoneda;
    [ObservableProperty] public bool nominaPagadaBanco;
    /// <summary>
    /// The payroll type this header belongs to; it is null until assigned.
    /// </summary>
    [ObservableProperty] public TiposNominaViewModel? idNavigation;
    /// <summary>Estado que muestran las plantillas: C cerrada; abierta con totales calculados, generada; si no, abierta.</summary>
    public string Status => TipoEstado == 'C' ? "Cerrada" : TotalIngresos != 0 ? "Generada" : "Abierta";
}
