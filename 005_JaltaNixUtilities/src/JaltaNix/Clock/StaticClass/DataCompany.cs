/*
 * Process-wide mutable company code and name; every reader sees the last value set.
 */
namespace JaltaNix.Clock.StaticClass;

public static class DataCompany
{
    public static string CiaCodigo { get; set; } = string.Empty;
    public static string NombreCompany { get; set; } = string.Empty;
}
