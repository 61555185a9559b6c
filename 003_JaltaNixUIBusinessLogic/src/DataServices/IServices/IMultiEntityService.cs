/*
 * Pairs two entities of independent types in one add, delete or update call, each reporting
 * success as a bool.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

public interface IMultiEntityService
{
    Task<bool> AddMultipleAsync<TEntity, TOtherEntity>(TEntity entity, TOtherEntity otherEntity)
        where TEntity : class
        where TOtherEntity : class;

    Task<bool> DeleteMultipleAsync<TEntity, TOtherEntity>(TEntity entity, TOtherEntity otherEntity)
        where TEntity : class
        where TOtherEntity : class;

    /// <summary>
    /// Each entity comes with its own predicate of matching type.
    /// </summary>
    Task<bool> UpdateMultipleAsync<TEntity, TOtherEntity>(
        TEntity entity,
        Expression<Func<TEntity, bool>> entityFilter,
        TOtherEntity otherEntity,
        Expression<Func<TOtherEntity, bool>> otherEntityFilter)
        where TEntity : class
        where TOtherEntity : class;
}
