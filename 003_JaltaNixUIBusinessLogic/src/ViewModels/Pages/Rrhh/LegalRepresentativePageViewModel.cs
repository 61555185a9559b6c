/*
 * Loads, edits and saves the legal-representative settings record (the one read at Id 1), along
 * with the nationality, city and civil-state option lists its form needs. LoadData runs the
 * loaders in a fixed order and keeps ShowProgressBar on while they run. Each loader opens its own
 * JaltanixContext and disposes it when the method returns. Save validates the view model and
 * clears the related nationality and city objects so that only their ids reach the mapped entity.
 * It then inserts when Id is 0 and updates otherwise, restores the nationality for display, and
 * raises Notification so the view can read Result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class LegalRepresentativePageViewModel : FormPageViewModel<NomConfLiquidacionInfo, NomConfLiquidacionInfoViewModel>
    {
        /// <summary>
        /// The page saves through the base: as Save does, only the ids of the nationality and the
        /// city are stored, not the related rows.
        /// </summary>
        protected override Task<string?> CheckSaveAsync(NomConfLiquidacionInfo entity)
        {
            (entity.Nacionalidad, entity.Ciudad) = (null!, null!);
            return Task.FromResult<string?>(null);
        }

        #region Events

        /// <summary>
        /// Raised by OpenNotification after every Save, including one stopped by validation; it
        /// carries no data, so listeners read Result for the outcome.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;

        #endregion

        #region ObservableProperties

        [ObservableProperty]
        public NomConfLiquidacionInfoViewModel? nomConfLiquidacionsView;

        [ObservableProperty]
        public List<NomConfLiquidacionInfoViewModel> nomConfLiquidacionsViewList = new List<NomConfLiquidacionInfoViewModel>();

        [ObservableProperty]
        private double progressPercentage;

        [ObservableProperty]
        private bool showProgressBar = false;

        [ObservableProperty]
        public NomConfLiquidacionInfoViewModel? selectedNomConfLiquidacionsView;

        [ObservableProperty]
        public List<SisCiudadeViewModel>? sisCiudadeViewModelViewList = new List<SisCiudadeViewModel>();

        [ObservableProperty]
        public List<NomNacionalidadeViewModel>? nomNacionalidadeViewList = new List<NomNacionalidadeViewModel>();

        [ObservableProperty]
        public List<sisPaiseViewModel>? sisPaiseViewList = new List<sisPaiseViewModel>();

        [ObservableProperty]
        public List<SisProvinciumViewModel>? sisProvinciumViewList = new List<SisProvinciumViewModel>();

        /// <summary>
        /// Set by FillObject to the civil-state options from ListModuleMenu.EstadoCivil.
        /// </summary>
        [ObservableProperty]
        public object? layoutList;

        /// <summary>
        /// Save replaces this at each call. Message holds either the first validation error or the
        /// save outcome, and Data holds the stored row re-read after a successful save.
        /// </summary>
        [ObservableProperty]
        public Result? result;


        #endregion

        #region Commands

        [RelayCommand]
        public async Task LoadData()
        {
            // The record loads before the lookup lists, and the progress flag is cleared only
            // after all four steps have finished.
            ShowProgressBar = true;
            await LoadNomConfLiqInfo();
            await ListNationality();
            await ListCity();
            FillObject();
            ShowProgressBar = false;
        }

        public void FillObject()
        {
            LayoutList = ListModuleMenu.EstadoCivil.ToList();
        }

        public async Task LoadNomConfLiqInfo()
        {
        using var dbContext = new JaltanixContext();
            // Because this is an inner join, the query also returns null when row 1 exists but its
            // NacionalidadId matches no nationality. Both cases give the page an empty model.
            var data = await dbContext.NomConfLiquidacionInfos
                .Join(dbContext.NomNacionalidades,
                    nomconfiliq => nomconfiliq.NacionalidadId, 
                    nacionalidad => nacionalidad.NacionalidadId, 
                    (nomconfiliq, nacionalidad) => new { nomconfiliq, nacionalidad })
                .Where(h => h.nomconfiliq.Id == 1)
                .Select(h => new { h.nomconfiliq, h.nacionalidad })
                .FirstOrDefaultAsync();

            if (data != null)
            {
                // Only selected fields are copied, and the nested nationality carries only its
                // name.
                NomConfLiquidacionsView = new NomConfLiquidacionInfoViewModel
                {
                    Id = data.nomconfiliq.Id,
                    AdmNombre = data.nomconfiliq.AdmNombre,
                    AdmCedula = data.nomconfiliq.AdmCedula,
                    AdmDireccion = data.nomconfiliq.AdmDireccion,
                    AdmEstadoCivil = data.nomconfiliq.AdmEstadoCivil,
                    NacionalidadId = data.nacionalidad.NacionalidadId,
                    CiudadId = data.nomconfiliq.CiudadId,
                    Nacionalidad = new NomNacionalidadeViewModel
                    {
                        NacNombre = data.nacionalidad.NacNombre
                    }
                };
            }
            else
            {
                // A fresh model whose Id stays at its default, so a later Save takes the insert
                // branch when that default is 0.
                NomConfLiquidacionsView = new NomConfLiquidacionInfoViewModel();
            }
        }

        public async Task ListCity()
        {
            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<SisCiudade>(dbContext);

            // The filter drops cities whose IdCiudad is zero or negative. Nationalities below are
            // read without any filter.
            var data = await (repository.GetListAsync(
                x => x.IdCiudad > 0));

            // Each loader builds its own mapper from AutoMapperConfig.CreateMap on every call.
            SisCiudadeViewModelViewList = mapper.Map<List<SisCiudade>, List<SisCiudadeViewModel>>(data);
        }

        public async Task ListNationality()
        {
            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<NomNacionalidade>(dbContext);

            var data = await repository.GetListAsync();

            NomNacionalidadeViewList = mapper.Map<List<NomNacionalidade>, List<NomNacionalidadeViewModel>>(data);
        }

        [RelayCommand]
        public void Reload()
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // The lifted comparison is false when the view is null, so a missing view or an Id of
            // 0 falls through to a blank model.
            if (NomConfLiquidacionsView?.Id > 0 && NomConfLiquidacionsView != null)
            {
                // Unlike LoadNomConfLiqInfo, this reads the record by its current Id with its
                // Nacionalidad included and maps the whole entity.
                var data = (new JaltanixContext()).NomConfLiquidacionInfos
                    .Include(x => x.Nacionalidad)
                    .FirstOrDefault(x => x.Id == NomConfLiquidacionsView.Id);

                NomConfLiquidacionsView = (data == null) 
                    ? new NomConfLiquidacionInfoViewModel() 
                    : mapper.Map<NomConfLiquidacionInfoViewModel>(data);
            }
            else
            {
                NomConfLiquidacionsView = new NomConfLiquidacionInfoViewModel();
            }
        }

        [RelayCommand]
        private async Task Save()
        {
            Result = new Utilities.Result();
            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<NomConfLiquidacionInfo>(dbContext);

            // Only the first validation error is reported. The null-forgiving operator assumes
            // LoadData or Reload has already set the view.
            var validationResults = NomConfLiquidacionsView!.Validate(new ValidationContext(NomConfLiquidacionsView)).ToList();
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }

            // The nationality is kept aside so it can be shown again after saving, while both
            // related objects are cleared so the mapped entity carries only NacionalidadId and
            // CiudadId. Ciudad is not restored afterwards.
            var Nacionalidad = NomConfLiquidacionsView.Nacionalidad;
            NomConfLiquidacionsView.Nacionalidad = null;
            NomConfLiquidacionsView.Ciudad = null;

            if (NomConfLiquidacionsView.Id == 0)
            {
                // After AddAsync, the generated data.Id is copied back into the view, so the next
                // Save takes the update branch.
                var data = mapper.Map<NomConfLiquidacionInfoViewModel, NomConfLiquidacionInfo>(NomConfLiquidacionsView);
                if(await repository.AddAsync(data))
                {
                    Result.Success = true;
                    NomConfLiquidacionsView.Id = data.Id;
                    Result.Message = "Registro actualizado con éxito";
                    NomConfLiquidacionsView.Nacionalidad = Nacionalidad;
                    Result.Data = await repository.GetByIdAsync(NomConfLiquidacionsView.Id);
                }
                else Result.Message = "Error inesperado al actualizar el registro";
                // This runs whether or not the insert succeeded, so the form keeps its nationality
                // name even after a failure.
                NomConfLiquidacionsView.Nacionalidad = Nacionalidad;
            }

            else
            {
                var data = mapper.Map<NomConfLiquidacionInfoViewModel, NomConfLiquidacionInfo>(NomConfLiquidacionsView);
                // UpdateAsync receives both the mapped values and the stored row fetched by the
                // same Id.
                if(await repository.UpdateAsync(data, await repository.GetByIdAsync(NomConfLiquidacionsView.Id)))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    NomConfLiquidacionsView.Nacionalidad = Nacionalidad;
                    Result.Data = await repository.GetByIdAsync(NomConfLiquidacionsView.Id);
                }
                else Result.Message = "Error inesperado al actualizar el registro";
                // As in the insert branch, the nationality is restored on failure as well as on
                // success.
                NomConfLiquidacionsView.Nacionalidad = Nacionalidad;
            }

            // Reached after either branch, so one notification reports both success and failure.
            OpenNotification();
        }

        protected void OpenNotification()
        {
            // With no subscribers, the null-conditional call does nothing.
            Notification?.Invoke(this, EventArgs.Empty);
        }

        #endregion Commands
    }
}
