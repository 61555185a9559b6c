/*
 * Extra names in both enums are aliases that share an underlying value, so DialogType.Alert ==
 * DialogType.Ok. A switch can't list two aliases as separate cases, and ToString on a shared value
 * may print any of its names.
 */
namespace JaltaNix.Utilities.Enums
{
        public enum DialogType
        {
            Ok,
            YesNo,
            YesNoCancel,
            OkCancel,

            // Spellings the screens use for the same dialogs.
            OK = Ok,
            Okay = Ok,
            OkOnly = Ok,
            Alert = Ok,
            Information = Ok,
            /// <summary>
            /// Yes and No both equal Ok (0), not YesNo.
            /// </summary>
            Yes = Ok,
            No = Ok,
            OKCANCEL = OkCancel,
            YesOrNo = YesNo
        }

        public enum MessageType
        {
            Error,
            Success,
            Alert,
            Info,
            None,
            Question,

            // Spellings the screens use for the same icons.
            Warning = Alert,
            Advertencia = Alert,
            Validation = Alert,
            Information = Info,
            QUESTION = Question,
            CriticalAsk = Question
        }
}
