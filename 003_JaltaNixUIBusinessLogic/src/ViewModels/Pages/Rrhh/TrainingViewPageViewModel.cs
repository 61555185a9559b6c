/*
 * Lists the session company's trainings and refuses to delete one while any employee is linked to
 * it; the form page shares the same check.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Trainings of the session's company (TrainingViewPage): a training with employees is not deleted.
/// </summary>
public partial class TrainingViewPageViewModel : ListPageViewModel<Capacitacione, CapacitacioneViewModel>
{
    protected override IQueryable<Capacitacione> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.Capacitaciones.Where(c => c.CiaCodigo == SharedData.CiaCodigo);

    protected override Task<string?> CheckDeleteAsync(Capacitacione entity) => RefuseInUseAsync(entity.Id);

    /// <summary>
    /// Hands Refusals.IfAnyAsync a test for employee links to this training, with Refusals.InUse as
    /// the message.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(int id) =>
        Refusals.IfAnyAsync<CapacitacionesEmpleado>(x => x.IdCapacitaciones == id, Refusals.InUse);
}
