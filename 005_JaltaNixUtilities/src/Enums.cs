namespace JaltaNix.Utilities
{
    public class Enums
    {
        public enum DialogType
        {
            Ok,
            YesNo,
            YesNoCancel

        }

        public enum MessageType
        {
            Error,
            Success,
            Alert,
            Info,
            None
        }
    }
}
