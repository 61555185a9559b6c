/*
 * Request message whose recipient replies with a bool; both texts default to empty strings.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace JaltaNix.SharedKernel.WeakReferenceMessages;

public class DialogWindowYesNoMessage : RequestMessage<bool>
{
    public string Window { get; set; } = "";
    public string Message { get; set; } = "";
}
