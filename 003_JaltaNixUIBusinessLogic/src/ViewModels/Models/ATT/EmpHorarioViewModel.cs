/*
 * Bindable work schedule: entry, exit and break times as strings, the punch window, flexibility
 * and overtime settings, and the per-day detail rows. It validates through ValidatableModel, and
 * NomHorario carries the only field rule declared here.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

public partial class EmpHorarioViewModel : ValidatableModel
{
    [ObservableProperty] public string? empMentrada;
    [ObservableProperty] public string empMsalida = null!;
    [ObservableProperty] public string empVentrada = null!;
    [ObservableProperty] public string empVsalida = null!;
    [ObservableProperty] public string empDias = null!;
    /// <summary>
    /// When a form saves, this message becomes the FieldErrors entry keyed
    /// EmpHorarioViewModel.NomHorario.
    /// </summary>
    [Required(ErrorMessage = "El nombre del horario es obligatorio")] [ObservableProperty] public string nomHorario = null!;
    [ObservableProperty] public string? codHorario;
    [ObservableProperty] public bool? horCorrido;
    [ObservableProperty] public string inicioLabor = null!;
    [ObservableProperty] public string finalLabor = null!;
    [ObservableProperty] public string inicioDescanso = null!;
    [ObservableProperty] public string finalDescanso = null!;
    [ObservableProperty] public int id;
    /// <summary>
    /// The punch window bounds are strings, like the other times in this model.
    /// </summary>
    [ObservableProperty] public string? horaMinimaParaPonchar;
    [ObservableProperty] public string? horaMaximaParaPonchar;
    [ObservableProperty] public bool flexible;
    [ObservableProperty] public int? flexibilidadEntrada;
    [ObservableProperty] public int horasExtras;
    [ObservableProperty] public bool usaHorarioNocturno;
    /// <summary>
    /// A new schedule starts with its seven days, times blank; a stored one's days replace them when it is read.
    /// </summary>
    [ObservableProperty] public List<EmpHorariosDetalleViewModel>? empHorariosDetalles =
        [.. Pages.ATT.EmployeeDayOffFormPageViewModel.Dias.Select(d => new EmpHorariosDetalleViewModel { EmpDias = d, InicioLabor = "", FinalLabor = "", InicioDescanso = "", FinalDescanso = "" })];
}
