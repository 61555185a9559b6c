/*
 * Generic EF Core data access for entity T. Reads run on one context held for the service's
 * lifetime, while each add, update or delete opens its own JaltanixContext, applies the change
 * there and passes it to SaveChanges. SaveChanges builds one Auditorium row per added, modified or
 * deleted entry before saving, completes the rows of added entities after the save, then stores
 * the audit rows and commits, all inside one transaction. StreamPagedAsync yields untracked pages
 * of a query one at a time.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.IServices;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services;

/// <summary>
/// Reads through the context it is given (or its own); every write opens a new JaltanixContext
/// and is saved with its audit rows in one transaction.
/// </summary>
public class GenericService<T> : IGenericService<T> where T : class
{
    /// <summary>
    /// Context used by every read method; the write methods each use a fresh context instead.
    /// </summary>
    private readonly JaltanixContext _context;

    public GenericService() : this(new JaltanixContext()) { }

    public GenericService(JaltanixContext context) => _context = context;

    public Task<bool> AddAsync(T entity) => Write(c => c.Add(entity));

    public Task<bool> AddRangeAsync(List<T> entity) => Write(c => c.AddRange(entity));

    /// <summary>
    /// Update in a fresh context knows no earlier values, so the old entity is passed for the audit
    /// to take its before-values from.
    /// </summary>
    public Task<bool> UpdateAsync(T newEntity, T oldEntity) => Write(c => c.Update(newEntity), newEntity, oldEntity);

    public Task<bool> UpdateRangeAsync(List<T> entities) => Write(c => c.UpdateRange(entities));

    public Task<bool> DeleteAsync(T entity) => Write(c => c.Remove(entity));

    public Task<bool> DeleteRangeAsync(List<T> entity) => Write(c => c.RemoveRange(entity));

    public async IAsyncEnumerable<IReadOnlyList<T>> StreamPagedAsync(
        Expression<Func<T, bool>>? filter = null,
        Func<IQueryable<T>, IOrderedQueryable<T>>? orderBy = null,
        Expression<Func<T, object>>? include = null,
        int pageSize = 100,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        IQueryable<T> query = Query(filter, include).AsNoTracking();
        if (orderBy != null) query = orderBy(query);
        // Pages by Skip/Take and stops after the first page shorter than pageSize: 200 rows with
        // pageSize 100 run a third, empty query that yields nothing.
        for (int skip = 0; ; skip += pageSize)
        {
            var page = await query.Skip(skip).Take(pageSize).ToListAsync(cancellationToken);
            if (page.Count > 0) yield return page;
            if (page.Count < pageSize) yield break;
        }
    }

    public Task<List<T>> GetListAsync() => _context.Set<T>().ToListAsync();

    public Task<List<T>> GetListAsync(Func<IQueryable<T>, IQueryable<T>> select, Expression<Func<T, bool>> filter)
        => select(Query(filter)).ToListAsync();

    /// <summary>
    /// FindAsync returns an entity this context already tracks without querying the database.
    /// </summary>
    public async Task<T> GetByIdAsync(int id) => (await _context.Set<T>().FindAsync(id))!;

    public async Task<T> GetFirstOrDefaultAsync(Expression<Func<T, bool>> filter, Expression<Func<T, object>>? include = null, bool AsNoTracking = false)
    {
        var query = Query(null, include);
        // Tracking is the default here, unlike StreamPagedAsync.
        if (AsNoTracking) query = query.AsNoTracking();
        return (await query.FirstOrDefaultAsync(filter))!;
    }

    public Task<List<T>> GetListAsync(
        Expression<Func<T, bool>>? filter = null,
        Func<IQueryable<T>, IOrderedQueryable<T>>? orderBy = null,
        params Expression<Func<T, object>>[] includes)
    {
        IQueryable<T> query = _context.Set<T>();
        foreach (var include in includes) query = query.Include(include);
        if (filter != null) query = query.Where(filter);
        return (orderBy != null ? orderBy(query) : query).ToListAsync();
    }

    /// <summary>
    /// Saves what the context tracks and writes one Auditorium row per added, modified or
    /// deleted entry, all in one transaction; false when anything fails (nothing is kept).
    /// </summary>
    public Task<bool> SaveChanges(JaltanixContext context) => SaveChanges(context, null);

    private IQueryable<T> Query(Expression<Func<T, bool>>? filter, Expression<Func<T, object>>? include = null)
    {
        IQueryable<T> query = _context.Set<T>();
        if (include != null) query = query.Include(include);
        return filter != null ? query.Where(filter) : query;
    }

    private async Task<bool> Write(Action<JaltanixContext> change, T? newEntity = null, T? oldEntity = null)
    {
        // The context is disposed when the save returns, so the entities passed in end up tracked
        // by no context.
        using var context = new JaltanixContext();
        change(context);
        return await SaveChanges(context, newEntity, oldEntity);
    }

    private static async Task<bool> SaveChanges(JaltanixContext context, T? newEntity, T? oldEntity = null)
    {
        using var transaction = await context.Database.BeginTransactionAsync();
        try
        {
            var history = new History(context);
            // Entries and states are captured before saving because SaveChangesAsync resets them
            // to Unchanged, and the loop after the save still needs to know which were Added.
            var entries = context.ChangeTracker.Entries()
                .Where(e => e.State is EntityState.Added or EntityState.Modified or EntityState.Deleted)
                .Select(e => (Entry: e, State: e.State)).ToList();
            var audits = entries.Select(e =>
            {
                // An updated entity is compared with the untracked old one it replaces.
                EntityEntry? old = oldEntity != null && e.Entry.Entity == newEntity ? context.Entry(oldEntity) : null;
                return new Auditorium
                {
                    UsuarioId = SharedData.id,
                    Tabla = e.Entry.Entity.GetType().Name,
                    FechaHora = DateTime.Now,
                    TipoAccion = e.State.ToString(),
                    Compania = SharedData.CiaCodigo,
                    Machine = Environment.MachineName + "\\" + Environment.UserName,
                    LlavePrimaria = history.GetPrimaryKey(e.Entry),
                    IdTransaccion = AuditScope.CurrentId,
                    Proceso = AuditScope.CurrentProcess ?? string.Empty,
                    ViejoValores = e.State == EntityState.Added ? string.Empty
                        : old != null ? history.GetValuesBefore(e.Entry, old) : history.GetValuesBefore(e.Entry, e.State == EntityState.Deleted),
                    NuevoValores = e.State != EntityState.Modified ? string.Empty
                        : old != null ? history.GetNewValues(e.Entry, old) : history.GetNewValues(e.Entry),
                };
            }).ToList();

            // This save stores the data so generated keys exist; the audit rows follow in a second
            // save within the same transaction.
            await context.SaveChangesAsync();
            // Store-generated keys are known only after the save.
            for (int i = 0; i < entries.Count; i++)
                if (entries[i].State == EntityState.Added)
                {
                    audits[i].LlavePrimaria = history.GetPrimaryKey(entries[i].Entry);
                    // New values of added rows are also read only now, so they include the
                    // generated key.
                    audits[i].NuevoValores = history.GetNewValues(entries[i].Entry, true);
                }

            await context.Auditoria.AddRangeAsync(audits);
            await context.SaveChangesAsync();
            await transaction.CommitAsync();
            return true;
        }
        catch
        {
            // An exception in either save or while building the audit rows undoes both and reaches
            // the caller only as false.
            await transaction.RollbackAsync();
            return false;
        }
    }
}
