/*
 * Loads the current company's employees, excluding those whose EmpAct is 76, from the database
 * into a bindable list for a report page. LoadData raises the progress flag, awaits the query in
 * GetData, then clears the flag.
 */
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public partial class FixedEmployeeSheetReportPageViewModel : ObservableObject
{
    [ObservableProperty]
    private Boolean showProgressBar = false;

    [ObservableProperty]
    public List<NomEmpleadoViewModel> listEmpleado;

    public async Task LoadData()
    {
        ShowProgressBar = true;
        await GetData();
        ShowProgressBar = false;
    }

    private async Task GetData()
    {
        using (var context = new JaltanixContext())
        {
            // Both company codes are trimmed so padded values still match; the filter and
            // projection run as one asynchronous query.
            var data = await context.NomEmpleados
                .Where(empleado => empleado.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim() && empleado.EmpAct != 76)
                .Select(empleado => new NomEmpleadoViewModel
                {
                    EmpNom = empleado.EmpNom.Trim(),
                    EmpCed = empleado.EmpCed.Trim(),
                    EmpSex = empleado.EmpSex,
                    EmpFechan = empleado.EmpFechan,
                    EmpSsn = empleado.EmpSsn.Trim(),
                    EmpFechai = empleado.EmpFechai,
                    EmpCargo = empleado.EmpCargo.Trim(),
                    EmpSue = empleado.EmpSue,
                    EmpNacio = empleado.EmpNacio.Trim()
                }).ToListAsync();

            // Assigning through the generated property raises change notification, so a bound view
            // refreshes with the new list.
            ListEmpleado = data.ToList();
        }
    }
}
