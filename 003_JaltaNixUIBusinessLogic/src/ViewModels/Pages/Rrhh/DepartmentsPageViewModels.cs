using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Departments of the session's company; one that an employee belongs to is not deleted.
/// </summary>
public class DepartmentsViewPageViewModel : ListPageViewModel<NomDepartamento, NomDepartamentoViewModel>
{
    protected override IQueryable<NomDepartamento> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomDepartamentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo);

    protected override Task<string?> CheckDeleteAsync(NomDepartamento entity) => DepartmentsFormPageViewModel.RefuseInUseAsync(entity);
}

/// <summary>
/// A department is found by its code (the page's lookup), so a code is used once per company.
/// </summary>
public class DepartmentsFormPageViewModel : FormPageViewModel<NomDepartamento, NomDepartamentoViewModel>
{
    public NomDepartamentoViewModel? Departamento { get => Item; set => Item = value; }

    protected override async Task<string?> CheckSaveAsync(NomDepartamento entity)
    {
        entity.CiaCodigo ??= SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        return await context.NomDepartamentos.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.DepCodigo == entity.DepCodigo && x.Id != entity.Id)
            ? "Ya existe un departamento con este código" : null;
    }

    protected override Task<string?> CheckDeleteAsync(NomDepartamento entity) => RefuseInUseAsync(entity);

    internal static Task<string?> RefuseInUseAsync(NomDepartamento entity) =>
        Refusals.IfAnyAsync<NomEmpleado>(e => e.CiaCodigo == entity.CiaCodigo && e.DepCodigo == entity.DepCodigo, Refusals.InUse);

    public async Task<List<NomDepartamentoViewModel>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        return Mapper.Map<List<NomDepartamentoViewModel>>(await context.NomDepartamentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }

    public async Task LoadRecordAsync(string depCodigo)
    {
        using var context = new JaltanixContext();
        await LoadRecordAsync(await context.NomDepartamentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.DepCodigo == depCodigo).Select(x => x.Id).FirstOrDefaultAsync());
    }

    /// <summary>
    /// An account picked for one of the page's account links, named by the link's Tag.
    /// </summary>
    public void SetAccount(string field, string code) => typeof(NomDepartamentoViewModel).GetProperty(field)?.SetValue(Item, code);
}
