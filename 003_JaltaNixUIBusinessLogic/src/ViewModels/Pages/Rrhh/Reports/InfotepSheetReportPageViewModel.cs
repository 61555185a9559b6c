using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Diagnostics.CodeAnalysis;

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
}
