/*
 * Holds the user's choices for opening a payroll, which are a payroll type, start and end dates
 * and an optional payment date. OpenPayroll passes these to PayrollService and stores the returned
 * answer in Result.
 */
using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
public partial class PayrollOpenWindowViewModel : ObservableObject
{
    [ObservableProperty]
    private TiposNominaViewModel selectedTipoNomina;

    [ObservableProperty]
    private Result result = new Result();

    [ObservableProperty]
    private DateTime selectedStartDate = DateTime.Now;

    [ObservableProperty]
    private DateTime selectedEndDate = DateTime.Now;

    [ObservableProperty]
    private DateTime? selectedFechaPago = null;


    public async Task OpenPayroll()
    {
        // A fresh service is created on each call.
        var payrollService = new PayrollService();

        // A missing payment date stays null. Otherwise only its date part is kept.
        var fechaPago = selectedFechaPago != null ? DateOnly.FromDateTime((DateTime)selectedFechaPago) : (DateOnly?)null;

        // Time of day is dropped from both dates. Since both default to DateTime.Now, an untouched
        // form opens a one-day period for today.
        Result.Data = await payrollService.OpenPayroll(SelectedTipoNomina, DateOnly.FromDateTime(SelectedStartDate), 
                                                                           DateOnly.FromDateTime(SelectedEndDate),
                                                                           fechaPago);
        // PayrollOpenWindow shows Message when the answer is not "Nomina Aperturada": the refusal's text.
        Result.Message = Result.Data;
    }
}
