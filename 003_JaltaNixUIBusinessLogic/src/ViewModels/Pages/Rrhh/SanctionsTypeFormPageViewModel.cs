/*
 * Backs an edit form for sanction types: it loads every type into a list, reloads the record being
 * edited, and inserts, updates or deletes it in the database. Save and Delete each reset Result,
 * run their checks in a fixed order, and report the outcome by filling Result and raising
 * Notification. Only changes that reach the database raise RefreshView. Each operation opens its
 * own JaltanixContext rather than sharing one. The same name and in-use rules also appear in the
 * two overrides that the base class calls.
 */
#nullable enable
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class SanctionsTypeFormPageViewModel : FormPageViewModel<NomTipoSancione, NomTipoSancioneViewModel>
{
    /// <summary>
    /// The page (StandardFormPage) saves and deletes through the base, with the rules of Save and
    /// Delete below: no two types with one name, and no delete while a sanction uses the type.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(NomTipoSancione entity)
    {
        // A null note becomes an empty string before the duplicate check runs, so the entity never
        // carries a null note.
        entity.TipoSanNota ??= string.Empty;
        // The predicate matches another row with the same name. Excluding the entity's own Id lets
        // an unchanged record pass its own check.
        return Refusals.IfAnyAsync<NomTipoSancione>(x => x.TipoSanNombre == entity.TipoSanNombre && x.IdTipoSancion != entity.IdTipoSancion,
            "Ya existe una TipoSancion con este nombre");
    }

    /// <summary>
    /// The in-use rule is delegated so that this form and the list page share one check.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(NomTipoSancione entity) => SanctionsTypeViewPageViewModel.RefuseInUseAsync(entity.IdTipoSancion);

    [ObservableProperty]
    public List<NomTipoSancioneViewModel>? listTipoSancionView;

    [ObservableProperty]
    public NomTipoSancioneViewModel tipoSancionView;

    [ObservableProperty]
    private bool showProgressBar = false;

    [ObservableProperty]
    private int idTipoSancionView;

    [ObservableProperty]
    public bool enabled;

    public event EventHandler<EventArgs>? Notification;

    public event EventHandler<EventArgs>? RefreshView;

    /// <summary>
    /// Almacena la información para desplegar mensajes
    /// </summary>
    [ObservableProperty]
    private Result result;

    /// <summary>
    /// Indica si el elemento será eliminado
    /// </summary>
    [ObservableProperty]
    public bool isDelete;

    /// <summary>
    /// The progress flag is raised before the query and lowered only after GetData finishes.
    /// </summary>
    public async Task LoadData()
    {
        ShowProgressBar = true;
        await GetData();
        ShowProgressBar = false;
    }

    private async Task GetData()
    {
        // The using block disposes the context even if the query throws.
        using (JaltanixContext dbContext = new JaltanixContext())
        {
            // Obtener datos
            var lstSanciones = await dbContext.NomTipoSanciones.Select(santions => new { santions }).ToListAsync();

            // The list is built in full first and assigned once at the end, so bindings receive a
            // single change notification.
            List<NomTipoSancioneViewModel> lstSancionesView = new List<NomTipoSancioneViewModel>();
            foreach (var item in lstSanciones)
            {
                // Only the Id, name and note are copied into each view model.
                NomTipoSancioneViewModel tmp = new NomTipoSancioneViewModel
                {
                    IdTipoSancion = item.santions.IdTipoSancion,
                    TipoSanNombre = item.santions.TipoSanNombre,
                    TipoSanNota = item.santions.TipoSanNota
                };

                lstSancionesView.Add(tmp);
            }

            ListTipoSancionView = lstSancionesView;
        }
    }

    /// <summary>
    /// Recargar los datos en el formulario de nuevo
    /// </summary>
    [RelayCommand()]
    public void Reload()
    {
        // A new mapper is built from AutoMapperConfig on every call.
        AutoMapper.Mapper mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
        // A negative Id, or an Id with no matching row, yields an empty view model. For example,
        // Id 5 deleted elsewhere finds nothing and clears the form, while Id 5 still present is
        // re-read and mapped from the database.
        TipoSancionView = TipoSancionView.IdTipoSancion >= 0
            ? new JaltanixContext().NomTipoSanciones
                .FirstOrDefault(x => x.IdTipoSancion == TipoSancionView.IdTipoSancion) is NomTipoSancione entity
                ? mapper.Map<NomTipoSancioneViewModel>(entity)
                : new NomTipoSancioneViewModel()
            : new NomTipoSancioneViewModel();
    }

    /// <summary>
    /// comando para guardar el registro actual
    /// </summary>
    [RelayCommand]
    public async Task Save()
    {
        // Result is replaced first so that no message or Data from the previous call leaks into
        // this one.
        Result = new Result();
        JaltanixContext dbContext = new JaltanixContext();

        try
        {
            GenericService<NomTipoSancione> repository = new GenericService<NomTipoSancione>(dbContext);
            AutoMapper.Mapper mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());

            // Validacion
            List<ValidationResult> validationResults = TipoSancionView.Validate(new ValidationContext(TipoSancionView)).ToList();
            // Only the first validation error is shown, and nothing is written.
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }

            // An Id of 0 marks a record that has not been inserted yet.
            if (TipoSancionView.IdTipoSancion == 0)
            {
                // The expression reads TipoSancionView when the query runs, not when it is built,
                // so it matches the name currently in the form.
                System.Linq.Expressions.Expression<Func<NomTipoSancione, bool>> filter = x => (x.TipoSanNombre == TipoSancionView.TipoSanNombre);
                if (await repository.GetFirstOrDefaultAsync(filter) != null)
                {
                    Result.Message = "Ya existe una TipoSancion con este nombre";
                    OpenNotification();
                    return;
                }

                NomTipoSancione newEntity = mapper.Map<NomTipoSancione>(TipoSancionView);
                // The note is normalised to an empty string, as in CheckSaveAsync.
                newEntity.TipoSanNota = newEntity.TipoSanNota is null ? string.Empty : newEntity.TipoSanNota;

                bool created = await repository.AddAsync(newEntity);

                if (created)
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    // The saved row is re-read by name through the same filter.
                    Result.Data = await repository.GetFirstOrDefaultAsync(filter);
                    // Copying the key back makes the next Save on this form take the update branch
                    // instead of inserting again.
                    TipoSancionView.IdTipoSancion = newEntity.IdTipoSancion;
                    RefreshViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al insertar el registro";
                }
            }
            else
            {
                // A record that was deleted since it was loaded is not updated. The form is
                // cleared and IsDelete is turned off.
                if (WasRemoved())
                {
                    Result.Message = "El elemento ya había sido eliminado previamente";
                    IsDelete = false;
                    TipoSancionView = new NomTipoSancioneViewModel();
                    OpenNotification();
                    return;
                }
                // Excluding the record's own Id allows it to keep its current name. Only a
                // different row with that name blocks the update.
                System.Linq.Expressions.Expression<Func<NomTipoSancione, bool>> filter =
                    x => (x.TipoSanNombre == TipoSancionView.TipoSanNombre
                          && x.IdTipoSancion != TipoSancionView.IdTipoSancion);
                if (await repository.GetFirstOrDefaultAsync(filter) != null)
                {
                    Result.Message = "Ya existe una TipoSancion con este nombre";
                    OpenNotification();
                    return;
                }
                TipoSancionView.TipoSanNota = TipoSancionView.TipoSanNota is null ? string.Empty : TipoSancionView.TipoSanNota;
                // UpdateAsync receives the mapped values together with the row just loaded by Id.
                bool edited = await repository.UpdateAsync(mapper.Map<NomTipoSancione>(TipoSancionView),
                    await repository.GetByIdAsync(TipoSancionView.IdTipoSancion));

                if (edited)
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    Result.Data = await repository.GetByIdAsync(TipoSancionView.IdTipoSancion);
                    RefreshViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al actualizar el registro";
                }
            }
            // Both the success and the failure outcomes of insert and update reach this shared
            // notification. The early returns above notify on their own.
            OpenNotification();
        }
        finally
        {
            // The context is disposed on every path, including returns and exceptions.
            dbContext?.Dispose();
        }
    }

    /// <summary>
    /// Verifica si el nivel actual ha sido eliminado por otro usuario
    /// </summary>
    public bool WasRemoved()
    {
        // Verificar si el nivel actual ha sido eliminado
        using JaltanixContext dbContext = new JaltanixContext();
        // A null view model or an Id of 0 makes the result false, so a record that was never saved
        // is never treated as removed.
        NomTipoSancioneViewModel? currentNivel = TipoSancionView;

        // Every row is loaded with ToList, and the Id match runs in memory over that list.
        return currentNivel != null && currentNivel.IdTipoSancion != 0 &&
            !dbContext.NomTipoSanciones
                .ToList()
                .Any(x => x.IdTipoSancion == currentNivel.IdTipoSancion);
    }

    /// <summary>
    /// Comando para eliminar el registro
    /// </summary>
    [RelayCommand]
    public async Task Delete()
    {
        // IsDelete is set before any check runs. Only the removed branch resets it.
        Result = new Result();
        IsDelete = true;

        AutoMapper.Mapper mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
        List<ValidationResult> validationResults = TipoSancionView.Validate(new ValidationContext(TipoSancionView)).ToList();

        if (validationResults.Count > 0)
        {
            Result.Message = validationResults[0].ErrorMessage;
            OpenNotification();
            return;
        }

        // A record already removed elsewhere clears the form instead of trying to delete it again.
        if (WasRemoved())
        {
            Result.Message = "El elemento ya había sido eliminado previamente";
            IsDelete = false;
            TipoSancionView = new NomTipoSancioneViewModel();
            OpenNotification();
            return;
        }
        // This context is created only after validation and the removal check pass, and the
        // finally block disposes it.
        var dbContext = new JaltanixContext();

        try
        {
            GenericService<NomTipoSancione> repository = new GenericService<NomTipoSancione>(dbContext);

            // Verificacion si existe un valor relacionado
            var Existingvalue = dbContext.NomEmpSanciones.FirstOrDefault(x => x.IdTipoSancion == TipoSancionView.IdTipoSancion);
            // The record is deleted only when no employee sanction row references this type Id.
            if (Existingvalue == null)
            {
                bool deleted = await repository.DeleteAsync(mapper.Map<NomTipoSancione>(TipoSancionView));

                if (deleted)
                {
                    // A successful delete sets Success but no Message.
                    Result.Success = true;
                    RefreshViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al actualizar el registro";
                }
            }
            else
            {
                Result.Message = "Este registro no se puede eliminar pues tiene datos dependientes";
                // A blocked delete notifies and returns, so no refresh is raised.
                OpenNotification();
                return;
            }
            OpenNotification();
        }
        finally
        {
            dbContext?.Dispose();
        }
    }

    protected void OpenNotification()
    {
        // With no subscribers the null-conditional call does nothing. Listeners read the outcome
        // from Result, since the event arguments are empty.
        Notification?.Invoke(this, EventArgs.Empty);
    }

    protected void RefreshViewPage()
    {
        // This is raised only after an insert, update or delete succeeds.
        RefreshView?.Invoke(this, EventArgs.Empty);
    }
}
