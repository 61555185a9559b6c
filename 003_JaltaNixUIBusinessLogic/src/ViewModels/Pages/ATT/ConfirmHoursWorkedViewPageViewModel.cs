/*
 * Lists the company's hours that still have no payroll (NominaId 0) for a date range and an
 * optional employee. It then stamps those hours with the chosen payroll's id, sequence and code.
 * LoadData and Confirm share Query, so what is shown and what is confirmed follow the same filter.
 * GetPayrolls should run first: it fills the payroll choices and the employee list that supplies
 * names. Outcomes are set in Result and then signalled through Notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Confirms the hours HoursWorkedReportPage saved awaiting a payroll (NominaId 0): LoadData lists
/// those of the dates (and employee), Save assigns them to the payroll and sequence chosen.
/// </summary>
public partial class ConfirmHoursWorkedViewPageViewModel : ObservableObject
{
    [ObservableProperty] private DateTime startDate;
    [ObservableProperty] private DateTime endDate;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private List<NomEmpleado> listNomEmpleado = [];
    [ObservableProperty] private List<TiposNominaViewModel> payrolls = [];
    [ObservableProperty] private TiposNominaViewModel? selectedPayroll;
    [ObservableProperty] private int secuencia;
    [ObservableProperty] private List<CompensationHourViewModel> hours = [];
    [ObservableProperty] private Result result = new();

    public event EventHandler? Notification;

    public async Task GetPayrolls()
    {
        using var context = new JaltanixContext();
        var mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
        Payrolls = mapper.Map<List<TiposNominaViewModel>>(await context.TiposNominas.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderBy(x => x.TipoDescripcion).ToListAsync());
        ListNomEmpleado = await context.NomEmpleados.AsNoTracking().Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
    }

    [RelayCommand]
    private async Task LoadData()
    {
        using var context = new JaltanixContext();
        // Double hours (Tipo 3) are neither listed nor confirmed here.
        Hours = [.. await Pending<NomHorasNormale>(context, 1), .. await Pending<NomHorasExtra>(context, 2), .. await Pending<NomHorasNocturna>(context, 4), .. await Pending<NomHorasFeriada>(context, 5)];
    }

    [RelayCommand]
    private async Task Save()
    {
        // Reloads first so the empty check reflects the current filter. The four tables are
        // confirmed in turn, and the first failure stops the rest, so later tables stay
        // unconfirmed.
        await LoadData();
        if (SelectedPayroll == null) Notify(false, "Seleccione una nómina");
        else if (Hours.Count == 0) Notify(false, "No hay horas por confirmar");
        else if (await Confirm<NomHorasNormale>() && await Confirm<NomHorasExtra>() && await Confirm<NomHorasNocturna>() && await Confirm<NomHorasFeriada>())
        {
            Notify(true, "Horas confirmadas con éxito");
            await LoadData();
        }
        else Notify(false, "Error inesperado al confirmar las horas");
    }

    private IQueryable<T> Query<T>(JaltanixContext context) where T : class
    {
        // Dates are compared as whole days with both ends included, and an empty EmpCod matches
        // every employee. Example: StartDate and EndDate on the same day return only that day's
        // pending rows.
        DateOnly from = DateOnly.FromDateTime(StartDate), to = DateOnly.FromDateTime(EndDate);
        string cia = SharedData.CiaCodigo, emp = EmpCod ?? "";
        return context.Set<T>().Where(x => EF.Property<int>(x, "NominaId") == 0 && EF.Property<string>(x, "CiaCodigo") == cia
            && EF.Property<DateOnly>(x, "Fecha") >= from && EF.Property<DateOnly>(x, "Fecha") <= to && (emp == "" || EF.Property<string>(x, "EmpCod") == emp));
    }

    /// <summary>
    /// Only code, date and hours are read from the database. Names are looked up in
    /// ListNomEmpleado, so they stay null until GetPayrolls has filled it.
    /// </summary>
    private async Task<List<CompensationHourViewModel>> Pending<T>(JaltanixContext context, int tipo) where T : class =>
        (await Query<T>(context).Select(x => new { EmpCod = EF.Property<string>(x, "EmpCod"), Fecha = EF.Property<DateOnly>(x, "Fecha"), Horas = EF.Property<decimal>(x, "CantHoras") }).ToListAsync())
        .Select(x => new CompensationHourViewModel { EmpCod = x.EmpCod, Codigo = x.EmpCod, Nombre = ListNomEmpleado.FirstOrDefault(e => e.EmpCod == x.EmpCod)?.EmpNom, Tipo = tipo, TipoHora = CompensationHourViewModel.TipoNombre(tipo), Fecha = x.Fecha, Horas = x.Horas })
        .ToList();

    private async Task<bool> Confirm<T>() where T : class
    {
        using var context = new JaltanixContext();
        var rows = await Query<T>(context).AsNoTracking().ToListAsync();
        foreach (var row in rows)
        {
            // The three columns are set by name through the entry, which lets the same code work
            // for each of the four classes.
            var entry = context.Entry(row);
            (entry.Property("NominaId").CurrentValue, entry.Property("NominaSecuenciaId").CurrentValue, entry.Property("TipNom").CurrentValue) = (SelectedPayroll!.Id, Secuencia, SelectedPayroll.TipoCodigo);
        }
        // A table with nothing pending counts as success, so it does not block the confirmation of
        // the others.
        return rows.Count == 0 || await new GenericService<T>().UpdateRangeAsync(rows);
    }

    private void Notify(bool success, string message)
    {
        Result = new Result { Success = success, Message = message };
        Notification?.Invoke(this, EventArgs.Empty);
    }
}
