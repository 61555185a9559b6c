using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public partial class NewsSheetReportPageViewModel : ObservableObject
{
    [ObservableProperty]
    public bool showProgressBar = false;

    [ObservableProperty]
    public bool excluirEmpleado = false;

    [ObservableProperty]
    public double progressPercentage;

    [ObservableProperty]
    public List<NomEmpleadoViewModel> listEmpleado;

    [ObservableProperty]
    public List<String> registros = [];

    /// <summary>
    /// Fills the payroll types once when the page model is built, matching company codes after
    /// trimming both sides.
    /// </summary>
    [ObservableProperty]
    public List<TiposNomina> tipoNominaViewList = new JaltanixContext().TiposNominas.Where(x=>x.CiaCodigo.Trim()==SharedData.CiaCodigo.Trim()).ToList();

    [ObservableProperty]
    public int selectedTiposNomina;

    [ObservableProperty]
    public DateTime monthToList;

    /// <summary>
    /// Shows the progress bar only while the data loads; if loading throws, the bar stays visible.
    /// </summary>
    public async Task LoadData()
    {
        ShowProgressBar = true;

        await GetData();

        ShowProgressBar = false;

    }
}
