/*
 * Message carrying a window string; the generic subclass adds an optional reference-type Data
 * payload.
 */
namespace JaltaNix.SharedKernel.WeakReferenceMessages;

public class OpenWindowMessage
{
    public string WindowMessage { get; set; }

    public OpenWindowMessage(string windowMessage)
    {
        WindowMessage = windowMessage;
    }
}

public class OpenWindowMessage<T> : OpenWindowMessage where T : class
{
    /// <summary>
    /// Nullable because the setter allows any value later, even though the constructor takes
    /// non-null data.
    /// </summary>
    public T? Data { get; set; }

    public OpenWindowMessage(string windowMessage, T data) : base(windowMessage)
    {
        Data = data;
    }
}
