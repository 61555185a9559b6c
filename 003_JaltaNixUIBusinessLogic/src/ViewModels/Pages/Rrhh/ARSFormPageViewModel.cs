/*
 * Backs an edit form for NomAdmRiesgo records: the bound NomAdmRiesgo view model is loaded by
 * Reload, written by Save and removed by Delete. Each command opens its own JaltanixContext and
 * maps between the view model and the entity with a freshly built AutoMapper. Before writing, Save
 * and Delete both run the view model's validation, and both check whether the row was deleted
 * elsewhere. Each outcome goes into Result and is announced through the Notification event.
 * Successful writes also raise RefreshView so the page can redraw.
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

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class ARSFormPageViewModel : FormPageViewModel<NomAdmRiesgo, NomAdmRiesgoViewModel>
    {
        /// <summary>
        /// The page (StandardFormPage) saves through the base with the rule of Save below: the
        /// name is trimmed and no two ARS share it.
        /// </summary>
        protected override async Task<string?> CheckSaveAsync(NomAdmRiesgo entity)
        {
            // The name is trimmed on the entity itself, so the query compares the trimmed value
            // and the entity keeps it afterwards.
            entity.AdmRiesgoNombre = entity.AdmRiesgoNombre.Trim();
            using var dbContext = new JaltanixContext();
            // Excluding the entity's own id lets an edit that keeps its name pass; for a new
            // entity (id 0) any row with the name clashes. A message means refusal, null means
            // allowed.
            return await dbContext.NomAdmRiesgos.AnyAsync(x => x.AdmRiesgoNombre == entity.AdmRiesgoNombre && x.AdmRiesgoId != entity.AdmRiesgoId)
                ? "Ya existe un AdmRiesgo con este nombre" : null;
        }

        /// <summary>
        /// The record the form edits; every command reads it and some replace it.
        /// </summary>
        [ObservableProperty]
        private NomAdmRiesgoViewModel nomAdmRiesgo;

        [ObservableProperty]
        private bool enabled;

        /// <summary>
        /// Outcome of the last command, read by Notification handlers.
        /// </summary>
        [ObservableProperty]
        private Result result;

        /// <summary>
        /// True while a delete is under way; Delete clears it only when it stops early.
        /// </summary>
        [ObservableProperty]
        private bool isDelete;

        public event EventHandler<EventArgs> Notification;

        public event EventHandler<EventArgs> RefreshView;

        [RelayCommand]
        public void Reload()
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            // A positive id whose row still exists gets a fresh mapped copy from the database; id
            // 0 or a missing row resets the form to an empty view model.
            NomAdmRiesgo = NomAdmRiesgo.AdmRiesgoId > 0 &&
                new JaltanixContext().NomAdmRiesgos
                .FirstOrDefault(x => x.AdmRiesgoId == NomAdmRiesgo.AdmRiesgoId) is { } entity ?
                mapper.Map<NomAdmRiesgoViewModel>(entity) :
                new NomAdmRiesgoViewModel();
        }

        [RelayCommand]
        private async Task Save()
        {
            // A new Result, so Success and Message from an earlier command never carry over.
            Result = new Result();

            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<NomAdmRiesgo>(dbContext);

            // "  Sura " becomes "Sura"; a null name becomes empty so validation judges it.
            NomAdmRiesgo.AdmRiesgoNombre = NomAdmRiesgo.AdmRiesgoNombre?.TrimStart().TrimEnd() ?? string.Empty;

            var validationResults = NomAdmRiesgo
                .Validate(new ValidationContext(NomAdmRiesgo!))
                .ToList();

            // Only the first validation error is shown.
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage!;
                OpenNotification();
                return;
            }

            // Id 0 marks a record not yet stored.
            if (NomAdmRiesgo.AdmRiesgoId == 0)
            {
                var newEntity = mapper.Map<NomAdmRiesgo>(NomAdmRiesgo);
                System.Linq.Expressions.Expression<Func<NomAdmRiesgo, bool>> filter = x => x.AdmRiesgoNombre == newEntity.AdmRiesgoNombre;
                if (await repository.GetFirstOrDefaultAsync(filter) is not null)
                {
                    Result.Message = $"Ya existe un AdmRiesgo con este nombre";
                    OpenNotification();
                    return;
                }

                if (await repository.AddAsync(newEntity))
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    // The id read from newEntity after the add is copied to the form, so a later
                    // Save on a positive id takes the update branch.
                    Result.Data = await repository.GetByIdAsync(newEntity.AdmRiesgoId);
                    NomAdmRiesgo.AdmRiesgoId = newEntity.AdmRiesgoId;
                    RefresViewPage();
                }
                else Result.Message = "Error inesperado al insertar el registro";
            }

            else
            {
                // If the row was deleted elsewhere, the form is cleared instead of updated.
                if (WasRemoved())
                {
                    Result.Message = "El elemento ya había sido eliminado previamente";
                    NomAdmRiesgo = new NomAdmRiesgoViewModel();
                    OpenNotification();
                    return;
                }

                var UpdateEntity = mapper.Map<NomAdmRiesgo>(NomAdmRiesgo);
                // Leaving out the record's own id lets it keep its current name.
                System.Linq.Expressions.Expression<Func<NomAdmRiesgo, bool>> filter = x => x.AdmRiesgoNombre == UpdateEntity.AdmRiesgoNombre && x.AdmRiesgoId != UpdateEntity.AdmRiesgoId;
                if (await repository.GetFirstOrDefaultAsync(filter) is not null)
                {
                    Result.Message = $"Ya existe un AdmRiesgo con ese nombre";
                    OpenNotification();
                    return;
                }

                // UpdateAsync gets the mapped form values and the row currently stored under that
                // id.
                if (await repository.UpdateAsync(UpdateEntity, await repository.GetByIdAsync(NomAdmRiesgo.AdmRiesgoId)))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    Result.Data = await repository.GetByIdAsync(NomAdmRiesgo.AdmRiesgoId);
                    RefresViewPage();
                }
                else Result.Message = "Error inesperado al actualizar el registro";
            }
            // Add and update outcomes, success or error, are announced here; the early returns
            // announce their own, so each Save notifies once.
            OpenNotification();
        }
        /// <summary>
        /// True only when the form has a positive id that no stored row has; a null form or id 0
        /// gives false.
        /// </summary>
        public bool WasRemoved()
        {
            using var db = new JaltanixContext();
            var currentNivel = NomAdmRiesgo;
            return currentNivel != null && currentNivel.AdmRiesgoId > 0 &&
                    !db.NomAdmRiesgos
                   .ToList()
                   .Any(x => x.AdmRiesgoId == currentNivel.AdmRiesgoId);
        }


        [RelayCommand]
        private async Task Delete()
        {
            Result = new Result();
            IsDelete = true;

            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // Validation runs before deleting too, so an invalid form blocks the delete.
            var validationResults = NomAdmRiesgo.Validate(new ValidationContext(NomAdmRiesgo!))
                .ToList();

            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage!;
                IsDelete = false;
                OpenNotification();
                return;
            }

            if (WasRemoved())
            {
                Result.Message = "El elemento ya había sido eliminado previamente";
                IsDelete = false;
                NomAdmRiesgo = new NomAdmRiesgoViewModel();
                OpenNotification();
                return;
            }

            using var dbContext = new JaltanixContext();
            var repository = new GenericService<NomAdmRiesgo>(dbContext);

            // The entity to delete is mapped from the form, which must still exist as checked
            // above.
            if (await repository.DeleteAsync(mapper.Map<NomAdmRiesgo>(NomAdmRiesgo)))
            {
                Result.Success = true;
                RefresViewPage();
            }
            else Result.Message = "Error inesperado al eliminar el registro";

            OpenNotification();
        }

        protected void OpenNotification()
        {
            // With no subscribers, nothing happens.
            Notification?.Invoke(this, EventArgs.Empty);
        }

        protected void RefresViewPage()
        {
            RefreshView?.Invoke(this, EventArgs.Empty);
        }
    }
}
