namespace JaltaNix.Utilities
{
    /// <summary>
    /// Session state: the connection chosen at login, the user who logged in and the company chosen
    /// in CompanyWindow. Every screen reads it.
    /// </summary>
    public static class SharedData
    {
        public static Connection Connection { get; set; } = new();

        /// <summary>SisUsuario.UsuaItem of the user who logged in (id holds the same key).</summary>
        public static decimal UsuaItem { get; set; }
        public static decimal id { get; set; }
        public static string Nombre { get; set; } = string.Empty;

        public static string CiaCodigo { get; set; } = string.Empty;
        public static string NombreCompany { get; set; } = string.Empty;
        public static string AddressCompany { get; set; } = string.Empty;
        public static string RNC { get; set; } = string.Empty;
        public static string Tels { get; set; } = string.Empty;
        public static string cityCompany { get; set; } = string.Empty;
        public static string CiaRDatos { get; set; } = string.Empty;

        public static string? PayrollMessage { get; set; }
        public static byte[]? DefaultImageBytesEmployee { get; set; }
    }
}
