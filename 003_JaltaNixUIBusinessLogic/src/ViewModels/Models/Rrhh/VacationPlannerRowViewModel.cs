/*
 * Represents one employee row in a vacation planner, covering the employee, department and center
 * details, a start and end date, paid and enjoyed day counts, and a status text. Each of these is
 * generated as an observable property from a private field.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class VacationPlannerRowViewModel : ObservableObject
{
    /// <summary>
    /// SolVacaId, EsProcesada and SolEstado are plain auto-properties, so changing them raises no
    /// PropertyChanged.
    /// </summary>
    public int SolVacaId { get; set; }
    public bool EsProcesada { get; set; }

    /// <summary>
    /// New rows start with ApplyPlanification set to true.
    /// </summary>
    [ObservableProperty]
    private bool applyPlanification = true;

    [ObservableProperty]
    private string empCod;
    [ObservableProperty]
    private string empNom;
    [ObservableProperty]
    private string depCodigo;
    [ObservableProperty]
    private string depNombre;
    [ObservableProperty]
    private string empCargo;
    [ObservableProperty]
    private string numcen;
    [ObservableProperty]
    private string descCen;

    [ObservableProperty]
    private DateTime fechaInicio;
    [ObservableProperty]
    private DateTime fechaFinal;

    [ObservableProperty]
    private int diasPago;
    [ObservableProperty]
    private int diasDisfrute;

    [ObservableProperty]
    private string estado;

    /// <summary>
    /// Defaults to a space character rather than '\0'.
    /// </summary>
    public char SolEstado { get; set; } = ' ';
}
