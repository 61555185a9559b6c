using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public partial class InfotepSheetReportPageViewModel : ObservableObject
{
    [ObservableProperty]
    private bool showProgressBar = false;

    [ObservableProperty]
    private bool excluirEmpleado = false;


    [ObservableProperty]
    private double progressPercentage;

    [ObservableProperty]
    [NotNull]
    public List<NomEmpleadoViewModel>? listEmpleado;


    [ObservableProperty]
    private int selectedTiposNomina;

    [ObservableProperty]
    private DateTime monthToList;

    [ObservableProperty]
    [NotNull]
    private List<string>? registros = [];


    /// <summary>
    /// Runs once, at construction, against the company code current at that moment. Both sides are
    /// trimmed so that codes padded with spaces still match.
    /// </summary>
    [ObservableProperty]
    [NotNull]
    private List<TiposNomina>? tipoNominaViewList = [.. new JaltanixContext().TiposNominas.Where(x => x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())];

    public async Task LoadData()
    {
        ShowProgressBar = true;

        await GetData();

        ShowProgressBar = false;
    }

    // The month's INFOTEP sheet as fixed-width lines: a header (E, RNC, MMyyyy), one line per
    // employee with the salary the company's closed payrolls of that type paid in the month
    // (D, cédula, name, amount) and a summary (S, lines, total). ExcluirEmpleado leaves out
    // employees who were paid nothing.
    private async Task GetData()
    {
        using var db = new JaltanixContext();
        // A date range rather than Year/Month, which a header without a pay date (-infinity) cannot be cast to.
        var desde = new DateOnly(MonthToList.Year, MonthToList.Month, 1);
        var rows = await db.NomEmpleados
            .Where(e => e.CiaCodigo == SharedData.CiaCodigo && (SelectedTiposNomina == 0 || e.TipoNominaId == SelectedTiposNomina))
            .OrderBy(e => e.EmpCod)
            .Select(e => new
            {
                e.EmpCed, e.EmpNom,
                Salario = db.Detalles.Where(d => d.CiaCodigo == e.CiaCodigo && d.EmpCod == e.EmpCod && d.Encabezado.TipoEstado == 'C'
                                                 && d.Encabezado.FechaPago >= desde && d.Encabezado.FechaPago < desde.AddMonths(1))
                    .Sum(d => (decimal?)(d.EmpSue + d.MontoVacaciones + d.Comision + d.OtrosIngresos)) ?? 0
            }).ToListAsync();
        if (ExcluirEmpleado) rows = rows.Where(r => r.Salario > 0).ToList();

        Registros = [$"EIT{SharedData.RNC.Trim(),-11}{MonthToList:MMyyyy}",
            .. rows.Select(r => $"D{r.EmpCed.Replace("-", "").Trim(),-11}{r.EmpNom?.Trim(),-50}{r.Salario,16:0.00}"),
            $"S{rows.Count:000000}{rows.Sum(r => r.Salario),16:0.00}"];
    }
}
