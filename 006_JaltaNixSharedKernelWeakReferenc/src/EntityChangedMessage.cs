namespace JaltaNix.SharedKernel.WeakReferenceMessages;

/// <summary>
/// Indica que ha cambiado una entidad del tipo indicado
/// </summary>
public class EntityChangedMessage(Type entityType)
{
    /// <summary>
    /// Receivers can filter on this type to refresh only matching lists.
    /// </summary>
    public Type EntityType { get; } = entityType;
}
