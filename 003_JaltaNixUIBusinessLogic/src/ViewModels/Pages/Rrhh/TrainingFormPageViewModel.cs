/*
 * Edits a training of the session company. OpenAsync loads the training centres before the base
 * form opens. The save stamps the company and refuses a centre that is not in that list, and
 * deleting goes through the in-use check on the trainings list page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Training form (TrainingFormPage): a training belongs to the session's company and is given by a
/// training centre.
/// </summary>
public partial class TrainingFormPageViewModel : FormPageViewModel<Capacitacione, CapacitacioneViewModel>
{
    [ObservableProperty] private List<Centro> centros = [];

    public override async Task OpenAsync(bool isNew)
    {
        // The centres are loaded before base.OpenAsync, so the choice is ready when the record
        // shows.
        using (var context = new JaltanixContext())
            Centros = await context.Centros.AsNoTracking().OrderBy(c => c.Nombre).ToListAsync();
        await base.OpenAsync(isNew);
    }

    protected override Task<string?> CheckSaveAsync(Capacitacione entity)
    {
        // The company is always overwritten with the session's, whatever the form held.
        entity.CiaCodigo = SharedData.CiaCodigo;
        // The centre is checked against the loaded list, so a centre id that is not among Centros
        // refuses the save.
        return Task.FromResult(Centros.Any(c => c.Id == entity.IdCentro) ? null : "Debe seleccionar el centro de la capacitación");
    }

    protected override Task<string?> CheckDeleteAsync(Capacitacione entity) => TrainingViewPageViewModel.RefuseInUseAsync(entity.Id);
}
