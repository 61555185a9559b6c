/*
 * A form view model that creates or updates a liquidation header together with detail rows that
 * link inventory movement documents to it. Save works inside one database transaction on a fresh
 * context. A record with Id 0 is inserted and saved first so that its Id can key the detail rows.
 * An existing record is first checked with WasRemoved, and the form is reset if the row is gone.
 * The outcome is stored in Result and announced through the Notification event.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Logistics
{
    public partial class LiquidacionFormPageViewModel : ObservableObject
    {
        #region Properties

        /// <summary>
        /// The record being edited. Save uses its Id to choose between insert (0) and update, and
        /// WasRemoved reads the same Id.
        /// </summary>
        [ObservableProperty] private LiquidacionViewModel liquidacion;
        [ObservableProperty] private bool enabled;
        /// <summary>
        /// Replaced with a new instance at the start of each Save. Success is set true only after
        /// the commit.
        /// </summary>
        [ObservableProperty] private Result result;
        [ObservableProperty] private bool isDelete;
        [ObservableProperty] private string repartidorCode;
        [ObservableProperty] private string repartidorName;
        /// <summary>
        /// Movements linked to the record. On insert, each one becomes one detail row built from
        /// its MovCodigo and its MovTransaccion as a string.
        /// </summary>
        [ObservableProperty] private ObservableCollection<InvMovHeadViewModel> listInvMovHead = new();

        #endregion;

        #region Events

        public event EventHandler<EventArgs> Notification;
        public event EventHandler<EventArgs> RefreshView;

        #endregion;

        #region Commands

        [RelayCommand]
        public async Task Save()
        {
            Result = new Result();
            // A mapper is built from AutoMapperConfig on each call.
            AutoMapper.Mapper mapper = new(AutoMapperConfig.CreateMap());
            // The company code is stamped before mapping so that the entity carries it.
            Liquidacion.CiaCodigo = SharedData.CiaCodigo;
            using (var dbContext = new JaltanixContext())
            {
                // The rollback in the catch also undoes the header insert already saved inside
                // this transaction.
                using (var transaction = dbContext.Database.BeginTransaction())
                {
                    int newId = 0;
                    try
                    {
                        if (Liquidacion.Id == 0)
                        {
                            Liquidacion.Estado = '1';
                            var liquidacionEntity = mapper.Map<Liquidacion>(Liquidacion);
                            await dbContext.Liquidacions.AddAsync(liquidacionEntity);
                            // This first save is needed so that the entity's Id is filled in
                            // before the detail rows reference it.
                            await dbContext.SaveChangesAsync();
                            // The Id is kept aside and copied to the view model only after the
                            // commit. A failed insert therefore leaves Liquidacion.Id at 0, and
                            // the next Save inserts again.
                            newId = liquidacionEntity.Id;

                            //Respositorio de movimiento activos
                            InvMovHeadx? repositoryActions = dbContext.InvMovHeadxes.FirstOrDefault(x => x.MovSecuencia == 0);
                            
                            foreach (var item in ListInvMovHead)
                            {
                                LiquidacionDetalle liquidacionDetalle = new()
                                {
                                    IdLiquidacion = liquidacionEntity.Id,
                                    CodigoDocumento = item.MovCodigo,
                                    TipoDocumento = item.MovTransaccion.ToString()
                                };
                                await dbContext.LiquidacionDetalles.AddAsync(liquidacionDetalle);
                            }
                        }
                        else
                        {
                            // WasRemoved opens its own context, outside this transaction.
                            if (WasRemoved())
                            {
                                Result.Message = "El elemento ya había sido eliminado previamente";
                                IsDelete = false;
                                Enabled = true;
                                // The form is reset to a new record, so the next Save takes the
                                // insert path.
                                Liquidacion = new LiquidacionViewModel();
                                OpenNotification();
                                // Returning here skips the commit; the transaction ends when the
                                // using block disposes it.
                                return;
                            }
                            
                            List<LiquidacionDetalle> currentDetails = await dbContext.LiquidacionDetalles
                                                        .Where(ld => ld.IdLiquidacion == Liquidacion.Id)
                                                        .ToListAsync();
                           
                            // Sequence numbers of the movements now listed on the form.
                            List<int> nuevosDetalles = ListInvMovHead.Select(item => item.MovSecuencia).ToList();

                            // The details are cleared before mapping so that Update attaches only
                            // the header; the route is its RutaCodigo, not the route last loaded.
                            Liquidacion.LiquidacionDetalles = null;
                            var liquidacionEntity = mapper.Map<Liquidacion>(Liquidacion);
                            liquidacionEntity.RutaCodigoNavigation = null!;
                            dbContext.Liquidacions.Update(liquidacionEntity);

                            foreach (LiquidacionDetalle detalleActual in currentDetails)
                            {
                            }

                            foreach (InvMovHeadViewModel item in ListInvMovHead)
                            {
                            }
                        }

                        // A single save that serves both the insert and update paths.
                        await dbContext.SaveChangesAsync();
                        await transaction.CommitAsync();
                        if (newId != 0) Liquidacion.Id = newId;

                        Result.Success = true;
                        Result.Message = "Cambios aplicados con exito";
                    }
                    catch (Exception e)
                    {
                        // Success is not set on failure, and the exception text becomes the
                        // message shown.
                        await transaction.RollbackAsync();
                        Result.Message = e.Message;

                    }

                    // The notification is raised whether the save succeeded or failed.
                    OpenNotification();
                }
            }
        }

        #endregion;

        #region Methods

        public void LoadDetails()
        {
            AutoMapper.Mapper mapper = new(AutoMapperConfig.CreateMap());

            // Returns when there is no record or the record has no details.
            if (Liquidacion?.LiquidacionDetalles == null) return;
            if (Liquidacion.LiquidacionDetalles.Count == 0) return;
            foreach (var detail in Liquidacion.LiquidacionDetalles)
            {
            }
        }

        /// <summary>
        /// Returns true only for a record with a positive Id that has no matching row. A null
        /// record, or one with Id 0, counts as not removed, so a new record is never reported as
        /// deleted.
        /// </summary>
        public bool WasRemoved()
        {
            using JaltanixContext dbContext = new();
            var currentLiquidacion = Liquidacion;
            if (currentLiquidacion == null || currentLiquidacion.Id <= 0) return false;

            return !dbContext.Liquidacions.ToList().Any(x => x.Id == currentLiquidacion.Id);
        }

        protected void OpenNotification()
        {
            // The null-conditional call means nothing happens when no handler is attached.
            Notification?.Invoke(this, EventArgs.Empty);
        }

        protected void RefresViewPage()
        {
            RefreshView?.Invoke(this, EventArgs.Empty);
        }

        #endregion;
    }
}
