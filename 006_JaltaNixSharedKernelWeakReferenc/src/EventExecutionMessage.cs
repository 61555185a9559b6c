/*
 * Message naming an event and a receiver, both required by the constructor and settable
 * afterwards.
 */
namespace JaltaNix.SharedKernel.WeakReferenceMessages;

public class EventExecutionMessage
{
    public string EventName { get; set; }
    public string Receiver { get; set; }

    public EventExecutionMessage(string eventName, string receiver)
    {
        EventName = eventName;
        Receiver = receiver;
    }
}
