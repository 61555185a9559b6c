/*
 * Declares an empty internal class that implements no interface and has no members.
 */
namespace JaltaNix.UI.WPF.Converters
{
    internal class DateOnlyToDateTimeNulllableConverter
    {
    }
}
