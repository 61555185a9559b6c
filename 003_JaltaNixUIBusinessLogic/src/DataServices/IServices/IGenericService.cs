/*
 * Generic asynchronous data-access contract for any reference-type entity: single and range add,
 * update and delete that report bool, lookups by id or predicate, filtered and ordered lists with
 * includes, and paged streaming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using JaltaNix.Data.Data;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

public interface IGenericService<T> where T : class
{
    Task<bool> AddAsync(T entity);

    Task<bool> AddRangeAsync(List<T> entity);

    /// <summary>
    /// Takes both the new and the old entity.
    /// </summary>
    Task<bool> UpdateAsync(T newEntity, T oldEntity);

    Task<bool> UpdateRangeAsync(List<T> entities);

    Task<bool> DeleteAsync(T entity);

    Task<bool> DeleteRangeAsync(List<T> entity);

    /// <summary>
    /// Yields pages as read-only lists; pageSize defaults to 100 and every other argument is
    /// optional.
    /// </summary>
    IAsyncEnumerable<IReadOnlyList<T>> StreamPagedAsync(
        Expression<Func<T, bool>> filter = null,
        Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
        Expression<Func<T, object>> include = null,
        int pageSize = 100,
        CancellationToken cancellationToken = default);

    Task<List<T>> GetListAsync();

    Task<List<T>> GetListAsync(Func<IQueryable<T>, IQueryable<T>> select, Expression<Func<T, bool>> filter);

    Task<T> GetByIdAsync(int id);

    /// <summary>
    /// include has no default and must be passed; AsNoTracking defaults to false.
    /// </summary>
    Task<T> GetFirstOrDefaultAsync(Expression<Func<T, bool>> filter, Expression<Func<T, object>> include, bool AsNoTracking = false);

    /// <summary>
    /// The caller supplies the context to save.
    /// </summary>
    Task<bool> SaveChanges(JaltanixContext context);

    /// <summary>
    /// A bare GetListAsync() call binds to the parameterless overload, because C# prefers a
    /// candidate needing no defaults or params expansion.
    /// </summary>
    Task<List<T>> GetListAsync(
        Expression<Func<T, bool>> filter = null,
        Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
        params Expression<Func<T, object>>[] includeProperties);
}
