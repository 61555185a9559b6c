/*
 * Holds one employee's cash payroll line with the amount to pay, how it splits into denominations,
 * and any remainder left over.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
public partial class CashPayrollEmployeeViewModel : ObservableObject
{
    [ObservableProperty]
    public string employeeCode;

    [ObservableProperty]
    public string employeeName;

    [ObservableProperty]
    public string department;

    [ObservableProperty]
    public decimal totalToPay;

    /// <summary>
    /// Setting Remainder also raises a notice for HasRemainder, which is true only above zero, so 0
    /// or negatives give false.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasRemainder))]
    public decimal remainder;

    /// <summary>
    /// Starts as an empty list, not null; only assigning a new list raises a notice, adding items
    /// does not.
    /// </summary>
    [ObservableProperty]
    public List<CashDenominationCountViewModel> breakdown = [];
    public bool HasRemainder => Remainder > 0m;
}
