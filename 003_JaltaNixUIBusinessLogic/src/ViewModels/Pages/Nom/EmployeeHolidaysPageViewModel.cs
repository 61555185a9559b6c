using System.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// Holiday days of an employee in an open payroll: other income of the type the company's payroll
/// configuration names for holidays (TipoIngresoDiasFeriados).
/// </summary>
public partial class EmployeeHolidaysPageViewModel : PayrollMovementFormPageViewModel<OtrosIngreso>
{
    private int holidayType;

    public override async Task OpenAsync(bool isNew)
    {
        using (var context = new JaltanixContext())
            holidayType = await context.Configuraciones.Where(c => c.CiaCodigo == SharedData.CiaCodigo).Select(c => c.TipoIngresoDiasFeriados).FirstOrDefaultAsync();
        await base.OpenAsync(isNew);
        if (holidayType == 0) Notify(false, "No se ha configurado el tipo de ingreso de días feriados");
    }

    /// <summary>
    /// Every new record takes the holiday income type.
    /// </summary>
    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        if (e.PropertyName == nameof(Item) && Item is { TipoId: 0 }) Item.TipoId = holidayType;
    }
}
