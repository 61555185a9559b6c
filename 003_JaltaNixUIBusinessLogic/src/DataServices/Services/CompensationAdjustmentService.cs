using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services
{
    /// <summary>
    /// Each delete method removes one record type inside a transaction and writes an audit row
    /// through SaveChanges.
    /// </summary>
    class CompensationAdjustmentService : IServices.ICompensationAdjustementService
    {
        /// <summary>
        /// _context: Contexto de la base de datos;
        /// </summary>
        private readonly JaltanixContext _context = new JaltanixContext();
        /// <summary>
        /// CompensationAdjustmentService: Constructor de la clase CompensationAdjustmentService;
        /// </summary>
        public CompensationAdjustmentService() { }
        /// <summary>
        /// CompensationAdjustmentService: Constructor de la clase CompensationAdjustmentService;
        /// </summary>
        /// <param name="context"></param>
        public CompensationAdjustmentService(JaltanixContext context)
        {
            // The injected context is stored, but each delete method opens its own new context for
            // its work.
            _context = context;
        }

        /// <summary>
        /// DeleteHoursAsync: Eliminar registros de hors dobles
        /// </summary>
        /// <param name="nomHorasDoble"></param>
        /// <returns></returns>
        public async Task<bool> DeleteHoursAsync(NomHorasDoble nomHorasDoble)
        {
            using JaltanixContext _context = new JaltanixContext(); 

            // Remove marks the entity as Deleted in this short-lived context. SaveChanges then
            // picks it up as a Deleted entry and logs its old values.
            _context.Set<NomHorasDoble>().Remove(nomHorasDoble);

            // The result is false when the delete or its audit failed, after the user has already
            // been shown the error.
            return await SaveChanges(_context);
        }
        /// <summary>
        /// DeleteHoursAsync: Eliminar registros de horas extras
        /// </summary>
        /// <param name="nomHorasExtras"></param>
        /// <returns></returns>
        public async Task<bool> DeleteHoursAsync (NomHorasExtra nomHorasExtras)
        {
            using JaltanixContext _context = new JaltanixContext();
            _context.Set<NomHorasExtra>().Remove(nomHorasExtras);

            return await SaveChanges(_context);
        }
        /// <summary>
        /// DeleteHoursAsync: Eliminar registros de hora normales
        /// </summary>
        /// <param name="nomHorasNormale"></param>
        /// <returns></returns>
        public async Task<bool> DeleteHoursAsync (NomHorasNormale nomHorasNormale)
        {
            using JaltanixContext _context = new JaltanixContext();
            _context.Set<NomHorasNormale>().Remove(nomHorasNormale);

            return await SaveChanges(_context);
        }
        /// <summary>
        /// DeleteHoursAsync: Eliminar registros de horas feriadas
        /// </summary>
        /// <param name="nomHorasFeriadas"></param>
        /// <returns></returns>
        public async Task<bool> DeleteHoursAsync(NomHorasFeriada nomHorasFeriadas)
        {
            using JaltanixContext _context = new JaltanixContext();
            _context.Set<NomHorasFeriada>().Remove(nomHorasFeriadas);

            return await SaveChanges(_context);
        }
        /// <summary>
        /// DeleteHoursAsync: Eliminar registros de horas nocturnas
        /// </summary>
        /// <param name="nomHorasNocturnas"></param>
        /// <returns></returns>
        public async Task<bool> DeleteHoursAsync(NomHorasNocturna nomHorasNocturnas)
        {
            using JaltanixContext _context = new JaltanixContext();
            _context.Set<NomHorasNocturna>().Remove(nomHorasNocturnas);

            return await SaveChanges(_context);
        }
        /// <summary>
        /// SaveChanges: Guardar cambios en la base de datos y crear log de auditoría
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public async Task<bool> SaveChanges(JaltanixContext context, Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry entityEntry = null)
        {
            // Iniciar una transacción
            using var transaction = context.Database.BeginTransaction();

            // The list is taken before any save in the loop, so audit rows added by the loop are
            // never themselves audited.
            try
            {
                // Create new instance for generating the histories
                var history = new Data.Data.History(context);
                // Get the records to log
                var modifiedEntries = context.ChangeTracker.Entries()
                    .Where(e => e.State == EntityState.Deleted
                        || e.State == EntityState.Modified
                        || e.State == EntityState.Added)
                    .ToList();

                // Foreach records to log
                foreach (var entry in modifiedEntries)
                {
                    // Create one history field
                    var auditoria = new Auditorium()
                    {
                        UsuarioId = SharedData.id,
                        Tabla = entry.Entity.GetType().Name,
                        FechaHora = DateTime.Now,
                        TipoAccion = entry.State.ToString(),
                        Compania = SharedData.CiaCodigo,
                        Machine = Environment.MachineName + "\\" + Environment.UserName,
                        LlavePrimaria = history.GetPrimaryKey(entry),
                        ViejoValores = string.Empty,
                        NuevoValores = string.Empty
                    };

                    switch (entry.State)
                    {
                        // Create log for field added
                        case EntityState.Added:
                            // Saves the new row before auditing it, so that a store-generated key
                            // is available when the key is read again on the next line. This save
                            // runs inside the open transaction, so a later failure still rolls it
                            // back.
                            await context.SaveChangesAsync();
                            // Reads the key again because the value taken when the audit row was
                            // built may have been a temporary one before the save.
                            auditoria.LlavePrimaria = history.GetPrimaryKey(entry);
                            auditoria.ViejoValores = string.Empty;
                            auditoria.NuevoValores = history.GetNewValues(entry, entityEntry, true);
                            break;

                        // Create one log for record update
                        case EntityState.Modified:
                            // The Modified case passes false and the Deleted case passes true as
                            // the third argument to the history helpers.
                            auditoria.ViejoValores = history.GetValuesBefore(entry, entityEntry, false);
                            auditoria.NuevoValores = history.GetNewValues(entry, entityEntry, false);
                            break;

                        // Create one log for record deletion
                        case EntityState.Deleted:
                            // A deletion keeps only the old values. The new values stay empty.
                            auditoria.ViejoValores = history.GetValuesBefore(entry, entityEntry, true);
                            auditoria.NuevoValores = string.Empty;
                            break;
                    }

                    // Only queues the audit row in the same context. Nothing reaches the database
                    // until the save after the loop.
                    await context.Auditoria.AddAsync(auditoria);
                }

                // One save writes both the removals or updates still pending and every audit row
                // added in the loop, so data and audit trail are stored together.
                await context.SaveChangesAsync();
                
                // Commits only after every audit row is saved. Any exception before this point
                // leaves nothing from this call in the database.
                transaction.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back both the data change and the audit rows. The method reports failure
                // by returning false instead of rethrowing, so callers must check the result.
                transaction.Rollback();
                // The details text comes only from the inner exception. When there is none, the
                // message ends with an empty details part.
                ShowError(ex);
                return false;
            }
        }

        /// <summary>
        /// ShowError: kept apart so that SaveChanges runs without WPF where none is loaded.
        /// </summary>
        private static void ShowError(Exception ex) => MessageBox.Show("Ocurrió un error al intentar guardar, eliminar o modificar el registro. Por favor, revise los detalles y vuelva a intentarlo.\n\nDetalles del error: " + ex.InnerException?.Message, "Error al procesar los datos", MessageBoxButton.OK, MessageBoxImage.Error);
    }
}
