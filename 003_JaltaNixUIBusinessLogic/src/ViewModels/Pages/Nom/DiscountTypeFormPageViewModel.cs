/*
 * Edits the discount types of the session's company. The generated observable properties hold the
 * form's model, the last outcome and the enabled and delete flags. Save validates the form and
 * checks for a duplicate name, then adds a new record or updates an existing one. Delete removes a
 * saved record. Both first check through WasRemoved that the record still exists. Each outcome is
 * stored in Result and announced through the Notification event, and successful changes also raise
 * RefreshView.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom
{
    public partial class DiscountTypeFormPageViewModel : FormPageViewModel<TiposDescuento, TiposDescuentoViewModel>
    {
        /// <summary>
        /// The page (StandardFormPage) saves through the base with Save's rules: the session's company,
        /// and no two discount types of one company with one name.
        /// </summary>
        protected override async Task<string?> CheckSaveAsync(TiposDescuento entity)
        {
            entity.CiaCodigo = SharedData.CiaCodigo;
            using var dbContext = new JaltanixContext();
            // Company codes are compared after trimming, but names must match exactly. Excluding
            // the record's own id lets an unchanged name be saved again.
            return await dbContext.TiposDescuentos.AnyAsync(x => x.CiaCodigo.Trim() == entity.CiaCodigo.Trim() && x.TipoNombre == entity.TipoNombre && x.IdTipo != entity.IdTipo)
                ? "Ya existe un Descuento con ese nombre" : null;
        }

        /// <summary>
        /// The [Código] link's search: the company's discount types.
        /// </summary>
        public async Task<List<TiposDescuentoViewModel>> GetLookupAsync()
        {
            using var dbContext = new JaltanixContext();
            // Unlike the duplicate checks, this filter compares company codes without trimming.
            // The rows are read untracked and mapped to view models.
            return Mapper.Map<List<TiposDescuentoViewModel>>(await dbContext.TiposDescuentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
        }

        /// <summary>
        /// This writes to the base form's Item, not to TiposDescuentoView. A null Item throws here.
        /// </summary>
        public void SetAccount(string code) => Item!.CuentaDescuento = code;

        /// <summary>
        /// CommunityToolkit generates a TiposDescuentoView property from this field, with change
        /// notification. Save, Delete and Reload all work through that property.
        /// </summary>
        [ObservableProperty]
        public TiposDescuentoViewModel tiposDescuentoView;
        [ObservableProperty]
        public Result result;
        [ObservableProperty]
        public bool isEnabled;
        [ObservableProperty]
        public bool isDelete;

        /// <summary>
        /// Handlers read Result to show the message of the last Save or Delete.
        /// </summary>
        public event EventHandler<EventArgs> Notification;
        public event EventHandler<EventArgs> RefreshView;

        [RelayCommand]
        public void Reload()
        {
            var auto = new Mapper(AutoMapperConfig.CreateMap());
            // A negative id gives a blank model. Otherwise the stored row with that id is mapped
            // in, or a blank model is used if the row is gone. Example: IdTipo 5 with row 5
            // deleted gives a new blank form.
            TiposDescuentoView = TiposDescuentoView.IdTipo >= 0 ? (TiposDescuento?)new JaltanixContext().TiposDescuentos.FirstOrDefault(x => x.IdTipo == TiposDescuentoView.IdTipo) is { } findTipo ? auto.Map<TiposDescuentoViewModel>(findTipo) : new TiposDescuentoViewModel() : new TiposDescuentoViewModel();
        }

        [RelayCommand]
        private async Task Save()
        {
            // A fresh Result keeps an earlier success or message from carrying into this save.
            Result = new Result();
            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<TiposDescuento>(dbContext);
            // The company is set before validation, so the checks see the session's company.
            TiposDescuentoView.CiaCodigo = SharedData.CiaCodigo;
            var validationResults = TiposDescuentoView.Validate(new ValidationContext(TiposDescuentoView)).ToList();
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }

            // An id of 0 marks a record that has not been stored yet.
            if (TiposDescuentoView.IdTipo == 0)
            {
                TiposDescuentoView.CiaCodigo ??= SharedData.CiaCodigo;
                var newEntity = mapper.Map<TiposDescuento>(TiposDescuentoView);
                var exists = await repository.GetFirstOrDefaultAsync(x => x.CiaCodigo.Trim() == newEntity.CiaCodigo.Trim() && x.TipoNombre == newEntity.TipoNombre);
                if (exists is not null)
                {
                    Result.Message = "Ya existe un Descuento con ese nombre";
                    OpenNotification();
                    return;
                }

                if (await repository.AddAsync(newEntity))
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    // The stored row is read back by the new entity's id. Its company navigation
                    // is then cleared, leaving only the row's own fields in Result.Data.
                    Result.Data = await repository.GetByIdAsync(newEntity.IdTipo);
                    (Result.Data as TiposDescuento).CiaCodigoNavigation = null;
                    // Copying the id into the form sends the next Save down the update branch
                    // instead of adding a second record.
                    TiposDescuentoView.IdTipo = newEntity.IdTipo;
                    RefresViewPage();
                }
                else Result.Message = "Error inesperado al insertar el registro";
            }
            else
            {
                // If another user deleted the row, the form is cleared instead of being updated.
                if (WasRemoved())
                {
                    Result.Message = "El elemento ya había sido eliminado previamente";
                    TiposDescuentoView = new TiposDescuentoViewModel();
                    OpenNotification();
                    return;
                }
                var updateEntity = mapper.Map<TiposDescuento>(TiposDescuentoView);
                var exists = await repository.GetFirstOrDefaultAsync(x => x.CiaCodigo.Trim() == updateEntity.CiaCodigo.Trim() && x.TipoNombre == updateEntity.TipoNombre && x.IdTipo != updateEntity.IdTipo);
                if (exists is not null)
                {
                    Result.Message = "Ya existe un Descuento con ese nombre";
                    OpenNotification();
                    return;
                }

                // The mapped form values are passed along with the row currently stored under the
                // same id.
                if (await repository.UpdateAsync(updateEntity, await repository.GetByIdAsync(TiposDescuentoView.IdTipo)))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    Result.Data = await repository.GetByIdAsync(TiposDescuentoView.IdTipo);
                    RefresViewPage();
                }
                else Result.Message = "Error inesperado al actualizar el registro";
            }
            // Reached after both add and update, whether they succeeded or failed, so every
            // outcome is announced.
            OpenNotification();
        }

        [RelayCommand]
        public async Task Delete()
        {
            Result = new Result();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            // IsDelete is set before the existence check and is cleared only on the
            // already-removed path.
            IsDelete = true;
            if (WasRemoved())
            {
                Result.Message = "El elemento ya había sido eliminado previamente";
                IsDelete = false;
                TiposDescuentoView = new TiposDescuentoViewModel();
                OpenNotification();
                return;
            }
            // An unsaved record with id 0 ends here without a database call or notification.
            if (TiposDescuentoView.IdTipo > 0)
            {
                using var dbContext = new JaltanixContext();
                var repository = new GenericService<TiposDescuento>(dbContext);
                var deleteEntity = mapper.Map<TiposDescuento>(TiposDescuentoView);

                if (await repository.DeleteAsync(deleteEntity))
                    Result.Success = true;
                else Result.Message = "Error inesperado al eliminar el registro";
                // The view is refreshed and notified whether or not the delete succeeded.
                RefresViewPage();
                OpenNotification();
            }
        }

        public bool WasRemoved()
        {
            TiposDescuentoViewModel currDescuento = TiposDescuentoView;
            // This is true only for a saved record (id above 0) whose id no longer appears among
            // all stored discount types of every company. It is false for a null or unsaved model.
            return currDescuento != null && currDescuento.IdTipo > 0 && new JaltanixContext().TiposDescuentos.ToList().Any(x => x.IdTipo == currDescuento.IdTipo) == false;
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
