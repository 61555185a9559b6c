/*
 * Liquidation reasons are kept through a list and a form that share one in-use check against
 * settlements. The form also refuses a description that another reason already has. Settlements
 * are only listed here: the company's own, with their employee loaded, newest serial first.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Liquidation reasons: no two with one description, none deleted while a settlement gives it.
/// </summary>
public class LiquidationRatioViewPageViewModel : ListPageViewModel<RazonLiquidacion, RazonLiquidacionViewModel>
{
    protected override Task<string?> CheckDeleteAsync(RazonLiquidacion entity) => LiquidationRatioFormPageViewModel.RefuseInUseAsync(entity);
}

public class LiquidationRatioFormPageViewModel : FormPageViewModel<RazonLiquidacion, RazonLiquidacionViewModel>
{
    /// <summary>
    /// r.Id != entity.Id keeps the reason being edited from matching itself, so saving it unchanged
    /// is not refused.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(RazonLiquidacion entity) =>
        Refusals.IfAnyAsync<RazonLiquidacion>(r => r.Descripcion == entity.Descripcion && r.Id != entity.Id, "Ya existe una razón de liquidación con esta descripción");

    protected override Task<string?> CheckDeleteAsync(RazonLiquidacion entity) => RefuseInUseAsync(entity);

    /// <summary>
    /// A reason is in use when any settlement's IdRazon points to it, whichever company that
    /// settlement belongs to.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(RazonLiquidacion entity) =>
        Refusals.IfAnyAsync<NomLiquidacion>(l => l.IdRazon == entity.Id, Refusals.InUse);
}

/// <summary>
/// The company's settlements, one per employee.
/// </summary>
public class SettlementRecordViewPageViewModel : ListPageViewModel<NomLiquidacion, NomLiquidacionViewModel>
{
    /// <summary>
    /// The query ignores the criteria and always returns the session company's settlements.
    /// </summary>
    protected override IQueryable<NomLiquidacion> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomLiquidacions.Include(l => l.NomEmpleado).Where(l => l.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(l => l.SerialId);

    public Task LoadAsync() => Load();
}
