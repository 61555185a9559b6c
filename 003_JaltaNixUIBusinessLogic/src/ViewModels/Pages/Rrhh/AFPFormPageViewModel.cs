/*
 * Keeps one AFP record (NomAdmFondosp) for a form and reloads, saves or deletes it in the
 * database, opening and disposing a separate JaltanixContext in each method. Save and Delete each
 * start a fresh Result, then raise Notification so the page can read Result.Message. RefreshView
 * is raised only after a successful write. Validation stops at its first error, and WasRemoved is
 * checked before an update or delete so that a record already gone from the database resets the
 * form instead of being written. Each method builds its own AutoMapper mapper to convert between
 * the viewmodel and the entity.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel.DataAnnotations;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class AFPFormPageViewModel : FormPageViewModel<NomAdmFondosp, NomAdmFondospViewModel>
{
    /// <summary>
    /// The page (StandardFormPage) saves through the base with the rule of Save below: the name is
    /// trimmed and no two AFPs share it.
    /// </summary>
    protected override async Task<string?> CheckSaveAsync(NomAdmFondosp entity)
    {
        // Trimming before the query makes " Prima " and "Prima" count as the same name, and
        // because the entity is changed in place the caller keeps the trimmed name.
        entity.AdmFondoNombre = entity.AdmFondoNombre.Trim();
        using var dbContext = new JaltanixContext();
        // Leaving out the record's own id lets an edit keep its unchanged name, while any other
        // row with the same name blocks the save.
        return await dbContext.NomAdmFondosps.AnyAsync(x => x.AdmFondoNombre == entity.AdmFondoNombre && x.AdmFondosId != entity.AdmFondosId)
            ? "Ya existe un AdmFondo con este nombre" : null;
    }

    [ObservableProperty]
    private NomAdmFondospViewModel nomAdmFondosp;

    [ObservableProperty]
    private bool enabled;

    [ObservableProperty]
    private Result result;

    [ObservableProperty]
    private bool isDelete;


    [RelayCommand]
    public void Reload()
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        // An id of 0 or below means the form holds an unsaved record, so there is nothing to
        // reload and the fields are cleared.
        if (NomAdmFondosp.AdmFondosId > 0)
        {
            using var dbContext = new JaltanixContext();
            var entity = dbContext.NomAdmFondosps.FirstOrDefault(x => x.AdmFondosId == NomAdmFondosp.AdmFondosId);
            // If the row was deleted elsewhere, the form falls back to an empty viewmodel and
            // drops the old id.
            NomAdmFondosp = (entity == null)
                ? new NomAdmFondospViewModel()
                : mapper.Map<NomAdmFondosp, NomAdmFondospViewModel>(entity);
        }
        else
        {
            NomAdmFondosp = new NomAdmFondospViewModel();
        }
    }

    #region Events
    /// <summary>
    /// Envía un mensaje para abrir la notificación: Error, Correcto
    /// </summary>
    public event EventHandler<EventArgs> Notification;
    /// <summary>
    /// Raised only after an insert, update or delete succeeds.
    /// </summary>
    public event EventHandler<EventArgs> RefreshView;
    #endregion

    #region Commands

    [RelayCommand]
    private async Task Save()
    {
        // A new Result on each run keeps Success and Data from an earlier save out of this run's
        // notification.
        Result = new Result();
        const string Cte_REGISTRO_ANADIDO = "Registro añadido con éxito";
        const string Cte_REGISTRO_ACTUALIZADO = "Registro actualizado con éxito";
        const string Cte_ERROR_INSERTAR = "Error inesperado al insertar el registro";
        const string Cte_ERROR_ACTUALIZAR = "Error inesperado al actualizar el registro";
        const string Cte_ELEMENTO_YA_ELIMINADO = "El elemento ya había sido eliminado previamente";

        using var dbContext = new JaltanixContext();
        var repository = new GenericService<NomAdmFondosp>(dbContext);
        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        // Map viewmodel
        NomAdmFondosp.AdmFondoNombre = (NomAdmFondosp.AdmFondoNombre is null) ? string.Empty : NomAdmFondosp.AdmFondoNombre.TrimStart().TrimEnd();

        // Run validations
        var validationContext = new ValidationContext(NomAdmFondosp);
        // Only the first validation error reaches the notification. The rules come from the
        // viewmodel's own Validate.
        var validationResults = NomAdmFondosp.Validate(validationContext).ToList();
        if (validationResults.Count > 0)
        {
            Result.Message = validationResults[0].ErrorMessage;
            OpenNotification();
            return;
        }

        // Save entity
        if (NomAdmFondosp.AdmFondosId == 0)
        {
            var newEntity = mapper.Map<NomAdmFondospViewModel, NomAdmFondosp>(NomAdmFondosp);

            //Check if exist
            System.Linq.Expressions.Expression<Func<NomAdmFondosp, bool>> filter = x => x.AdmFondoNombre == newEntity.AdmFondoNombre;
            // The name was trimmed above, so the exact match here compares trimmed text. Unlike
            // CheckSaveAsync, this check runs only on the insert path.
            var existEntity = await repository.GetFirstOrDefaultAsync(filter);
            if (existEntity != null)
            {
                Result.Message = "Ya existe un AdmFondo con este nombre";
                OpenNotification();
                return;
            }

            if (await repository.AddAsync(newEntity))
            {
                Result.Success = true;
                Result.Message = Cte_REGISTRO_ANADIDO;
                Result.Data = await repository.GetByIdAsync(newEntity.AdmFondosId);
                // Copies the id held by the entity after adding it back into the form, so a second
                // Save on the same form takes the update branch instead of inserting a duplicate.
                NomAdmFondosp.AdmFondosId = newEntity.AdmFondosId;
                RefresViewPage();
            }
            else
            {
                // On failure Success stays false, and the shared notification below still fires.
                Result.Message = Cte_ERROR_INSERTAR;
            }
        }
        else
        {
            // Instead of updating a row that no longer exists, the form is reset to a blank,
            // enabled record and the user is told it was already deleted.
            if (WasRemoved())
            {
                Result.Message = Cte_ELEMENTO_YA_ELIMINADO;
                IsDelete = false;
                Enabled = true;
                NomAdmFondosp = new NomAdmFondospViewModel();
                OpenNotification();
                return;
            }

            var newEntity = mapper.Map<NomAdmFondospViewModel, NomAdmFondosp>(NomAdmFondosp);
            // The update gets both the mapped form values and the row currently stored, both read
            // through this same context.
            var currentEntity = await repository.GetByIdAsync(NomAdmFondosp.AdmFondosId);
            if (await repository.UpdateAsync(newEntity, currentEntity))
            {
                Result.Success = true;
                Result.Message = Cte_REGISTRO_ACTUALIZADO;
                Result.Data = await repository.GetByIdAsync(NomAdmFondosp.AdmFondosId);
                RefresViewPage();
            }
            else
            {
                Result.Message = Cte_ERROR_ACTUALIZAR;
            }
        }

        OpenNotification();
    }

    [RelayCommand]
    private async Task Delete()
    {
        Result = new Result();
        const string Cte_ERROR_BORRAR = "Error inesperado al eliminar el registro";
        const string Cte_ELEMENTO_YA_ELIMINADO = "El elemento ya había sido eliminado previamente";
        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        // IsDelete stays true after both a successful and a failed delete. Only the
        // already-removed branch clears it.
        IsDelete = true;

        // Run validations
        var validationContext = new ValidationContext(NomAdmFondosp);
        var validationResults = NomAdmFondosp.Validate(validationContext).ToList();
        if (validationResults.Count > 0)
        {
            Result.Message = validationResults[0].ErrorMessage;
            OpenNotification();
            return;
        }

        // Check if record was removed previously
        if (WasRemoved())
        {
            Result.Message = Cte_ELEMENTO_YA_ELIMINADO;
            IsDelete = false;
            Enabled = true;
            NomAdmFondosp = new NomAdmFondospViewModel();
            OpenNotification();
            return;
        }

        // Delete entity
        using var dbContext = new JaltanixContext();
        var repository = new GenericService<NomAdmFondosp>(dbContext);

        var newEntity = mapper.Map<NomAdmFondospViewModel, NomAdmFondosp>(NomAdmFondosp);
        // Deletes through an entity mapped from the form rather than one loaded from the database.
        // No message is set on success.
        if (await repository.DeleteAsync(newEntity))
        {
            Result.Success = true;
            RefresViewPage();
        }
        else
        {
            Result.Message = Cte_ERROR_BORRAR;
        }

        OpenNotification();
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Returns true only when the form holds an id above 0 that no longer matches any row. A null
    /// viewmodel or an unsaved record gives false. The whole table is loaded into memory before the
    /// match.
    /// </summary>
    public bool WasRemoved()
    {
        using var dbContext = new JaltanixContext();
        var currentNivel = NomAdmFondosp;
        return currentNivel is not null && currentNivel.AdmFondosId > 0 &&
               !dbContext.NomAdmFondosps.ToList().Any(x => x.AdmFondosId == currentNivel.AdmFondosId);
    }


    protected void OpenNotification()
    {
        // The null-conditional call means raising the event with no subscribers does nothing.
        Notification?.Invoke(this, EventArgs.Empty);
    }

    protected void RefresViewPage()
    {
        RefreshView?.Invoke(this, EventArgs.Empty);
    }
    #endregion
}
