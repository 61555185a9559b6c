using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Holidays list (HolidayViewPage), newest date first.
/// </summary>
public class HolidayViewPageViewModel : ListPageViewModel<DiasFestivo, DiasFestivosViewModel>
{
    protected override IQueryable<DiasFestivo> Query(JaltanixContext context, Filtering.FilterCriteria criteria) =>
        context.DiasFestivos.OrderByDescending(x => x.Fecha);
}

/// <summary>
/// Holiday form (HolidayFormPage, also opened from the month view): a description is required,
/// one holiday a date, and the year is taken from the date.
/// </summary>
public class HolidayFormPageViewModel : FormPageViewModel<DiasFestivo, DiasFestivosViewModel>
{
    public DiasFestivosViewModel? DiasFestivos { get => Item; set => Item = value; }

    protected override async Task<string?> CheckSaveAsync(DiasFestivo entity)
    {
        if (string.IsNullOrWhiteSpace(entity.Descripcion)) return "La descripción del día feriado es obligatoria";
        entity.Ano = entity.Fecha.Year;
        using var context = new JaltanixContext();
        return await context.DiasFestivos.AnyAsync(x => x.Fecha == entity.Fecha && x.Id != entity.Id)
            ? "Ya existe un día feriado en esta fecha" : null;
    }
}
