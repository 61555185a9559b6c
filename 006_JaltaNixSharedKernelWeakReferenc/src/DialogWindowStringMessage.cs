/*
 * Request message whose recipient replies with a string through the toolkit's Reply; Window may
 * stay null.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace JaltaNix.SharedKernel.WeakReferenceMessages;

public class DialogWindowStringMessage : RequestMessage<string>
{
    /// <summary>
    /// Starts as null despite the non-nullable type, so senders must set it.
    /// </summary>
    public string Message { get; set; } = null!;
    public string? Window { get; set; }
}
