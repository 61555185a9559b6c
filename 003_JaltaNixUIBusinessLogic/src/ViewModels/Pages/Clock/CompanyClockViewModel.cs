/*
 * Loads every company except the one coded "0000" from the database into ListCompania for
 * selection, and on acceptance checks the selection held in CompaniaView. An invalid choice sets a
 * message on Result and raises Notification. A valid one copies the company into static
 * DataCompany and then raises initMainWindow. LoadData must run before ListCompania has content.
 */
using System.Text.Json;
using JaltaNix.Clock.StaticClass;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Clock;

public partial class CompanyClockViewModel : ObservableObject
{
    public event EventHandler<EventArgs>? Notification;
    public event EventHandler<EventArgs>? initMainWindow;

    [ObservableProperty] private List<SisCompaniaViewModel> listCompania;
    [ObservableProperty] private string codigoCompay;
    [ObservableProperty] private SisCompaniaViewModel companiaView = new();
    [ObservableProperty] private Result result;

    /// <summary>
    /// Metodo que ejecuta la consulta para traer todas las compañias
    /// </summary>
    public async Task LoadData()
    {
        await GetData();
    }

    /// <summary>
    /// Trae todas las compañias
    /// </summary>
    private async Task GetData()
    {
        using (var dbContext = new JaltanixContext())
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // The query is awaited inside the using block, so the context is disposed only after
            // the list is read.
            var query = await dbContext.SisCompanias
                .Where(x => x.CiaCodigo != "0000").ToListAsync();

            // The list is replaced through the generated property, which raises change
            // notification for bound views.
            ListCompania = mapper.Map<List<Data.Models.SisCompania>, List<SisCompaniaViewModel>>(query);
        }
    }

    /// <summary>
    /// Carga los datos a la capa static
    /// </summary>
    private void LoadSharedData(SisCompaniaViewModel company)
    {
        if(company is null)
            return;

        // Se guarda en la capa statica del sistema
        DataCompany.CiaCodigo = company.CiaCodigo;
        DataCompany.NombreCompany = company.CiaNombre;
    }

    /// <summary>
    /// Metodo de aceptar
    /// </summary>
    public void btnAccept()
    {
        // A new Result is created on each attempt so an earlier message does not carry over to
        // Notification handlers.
        Result = new Result();

        // CompaniaView starts as an empty instance rather than null, so the code check is also
        // needed.
        if (CompaniaView == null || CompaniaView.CiaCodigo == null)
        {
            Result.Message = "No ha seleccionado una compañia valida";
            OpenNotification();
        }
        else
        {
            // Static data is written first so handlers of initMainWindow can already read
            // DataCompany.
            LoadSharedData(CompaniaView);
            OpenMainWindow();   
        }
    }

    protected void OpenNotification()
    {
        Notification?.Invoke(this, new EventArgs());
    }

    protected void OpenMainWindow()
    {
        initMainWindow?.Invoke(this, new EventArgs());
    }
}
