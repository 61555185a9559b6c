/*
 * Covers shared business-logic plumbing: every AutoMapper map declared by AutoMapperConfig,
 * GenericService's add, update and delete with the audit rows they leave, and the absence-type
 * list and form pages from save through history. Each test runs as user 1 of company 0001, which
 * the audit rows are expected to record.
 */
using AutoMapper;
using AutoMapper.Internal;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

[Collection("database"), FreshDatabase]
public class BusinessLogicTests
{
    /// <summary>
    /// The audit assertion below expects these values on every row.
    /// </summary>
    public BusinessLogicTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    [Fact]
    public void Every_declared_map_maps_its_pair()
    {
        // Any map AutoMapper cannot carry out throws from Map and fails the test. Source types
        // without a public parameterless constructor are skipped, since no instance can be built
        // for them.
        var config = AutoMapperConfig.CreateMap();
        var mapper = config.CreateMapper();
        foreach (var map in config.Internal().GetAllTypeMaps())
            if (map.SourceType.GetConstructor(Type.EmptyTypes) != null)
                mapper.Map(Activator.CreateInstance(map.SourceType), map.SourceType, map.DestinationType);
    }

    [Fact]
    public async Task A_form_saved_through_GenericService_adds_updates_and_deletes_with_audit_rows()
    {
        var service = new GenericService<NomTipoSangre>();
        var added = new NomTipoSangre { SanNombre = "O+" };
        Assert.True(await service.AddAsync(added));
        // An untracked copy of the stored row is passed to UpdateAsync beside the new values.
        var stored = await new GenericService<NomTipoSangre>().GetFirstOrDefaultAsync(x => x.IdSangre == added.IdSangre, AsNoTracking: true);
        Assert.True(await service.UpdateAsync(new NomTipoSangre { IdSangre = added.IdSangre, SanNombre = "O-" }, stored));
        // A fresh context reads from the database, so the update is seen as stored.
        Assert.Equal("O-", (await new JaltanixContext().NomTipoSangres.SingleAsync(x => x.IdSangre == added.IdSangre)).SanNombre);
        // Delete gets a new instance holding only the key and name, not a tracked one.
        Assert.True(await service.DeleteAsync(new NomTipoSangre { IdSangre = added.IdSangre, SanNombre = "O-" }));

        await using var context = new JaltanixContext();
        Assert.False(await context.NomTipoSangres.AnyAsync(x => x.IdSangre == added.IdSangre));
        // Audit rows are matched by table name and a key text of the form IdSangre=<id>, and are
        // ordered by Id.
        var audit = await context.Auditoria
            .Where(a => a.Tabla == nameof(NomTipoSangre) && a.LlavePrimaria == $"IdSangre={added.IdSangre}")
            .OrderBy(a => a.Id).ToListAsync();
        Assert.Equal(["Added", "Modified", "Deleted"], audit.Select(a => a.TipoAccion));
        // Each audit row records the session user and company set in the constructor.
        Assert.All(audit, a => Assert.Equal((1m, "0001"), (a.UsuarioId, a.Compania)));
        // The Modified row's old values hold the name as it was before the update.
        Assert.Contains("O+", audit[1].ViejoValores);
    }

    [Fact]
    public async Task Absence_types_are_listed_added_edited_and_not_deleted_while_an_absence_uses_them()
    {
        // As AbsenceTypeFormPage does: Item from the list, then OpenAsync, the ribbon's save.
        var form = new AbsenceTypeFormPageViewModel { Item = new NomTipoAusenciaViewModel() };
        await form.OpenAsync(true);
        form.Item!.TipoAusNombre = "Cita médica";
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // Result is read through the generic form base type.
        var formBase = (FormPageViewModel<NomTipoAusencia, NomTipoAusenciaViewModel>)form;
        Assert.True(formBase.Result!.Success, formBase.Result.Message);

        var list = new AbsenceTypeViewPageViewModel();
        var listBase = (ListPageViewModel<NomTipoAusencia, NomTipoAusenciaViewModel>)list;
        await list.LoadCommand.ExecuteAsync(null);
        var type = Assert.Single(list.Items, t => t.TipoAusNombre == "Cita médica");

        var edit = new AbsenceTypeFormPageViewModel { Item = type };
        await edit.OpenAsync(false);
        edit.RibbonEditCommand.Execute(null);
        edit.Item!.TipoAusNombre = "Cita";
        await edit.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(((FormPageViewModel<NomTipoAusencia, NomTipoAusenciaViewModel>)edit).Result!.Success);

        // A second new type with the edited name is refused as a duplicate.
        var twin = new AbsenceTypeFormPageViewModel { Item = new NomTipoAusenciaViewModel() };
        await twin.OpenAsync(true);
        twin.Item!.TipoAusNombre = "Cita";
        await twin.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Ya existe una Ausencia con este nombre", ((FormPageViewModel<NomTipoAusencia, NomTipoAusenciaViewModel>)twin).Result!.Message);

        await using (var context = new JaltanixContext())
        {
            // An employee with an absence of this type makes it a dependent, so the list then
            // refuses the delete and keeps the row.
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "AUS1", EmpNombres = "Luis", EmpApellidos = "Mota", EmpImagen = [] });
            context.NomEmpAusencias.Add(new NomEmpAusencia
            {
                CiaCodigo = "0001", EmpCod = "AUS1", IdTipoAusencia = type.IdTipoAusencia,
                AusFecha = new DateOnly(2026, 3, 2), AusFechaf = new DateOnly(2026, 3, 2),
            });
            await context.SaveChangesAsync();
        }
        await list.LoadCommand.ExecuteAsync(null);
        list.SelectedItem = list.Items.Single(t => t.IdTipoAusencia == type.IdTipoAusencia);
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.Equal("Este registro no se puede eliminar pues tiene datos dependientes", listBase.Result!.Message);
        Assert.Contains(list.Items, t => t.TipoAusNombre == "Cita");

        // The ribbon's history: the type's audit rows, newest first, each with its user's login for the panel.
        await list.RibbonHistoryCommand.ExecuteAsync(null);
        // The history loads the selected type's audit rows newest first, and user 1's login is
        // expected to read ADMIN.
        Assert.Equal([("Modified", "ADMIN"), ("Added", "ADMIN")], listBase.AuditoriumList!.Cast<AuditoriumViewModel>().Select(a => (a.TipoAccion, a.Usuario?.Login)));
    }
}
