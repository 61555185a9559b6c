/*
 * Row of an IR-13 listing with string identity columns and decimal amounts; every member is
 * nullable, so a missing amount is null rather than 0.
 */
namespace JaltaNix.Utilities
{
    public class IR13Row
    {
        public string? cantidad { get; set; }
        public string? nombre { get; set; }
        public string? codigo { get; set; }
        public string? cedula { get; set; }
        public decimal? sueldos { get; set; }
        public decimal? otrosre { get; set; }
        public decimal? otrospagos { get; set; }
        public decimal? totalpag { get; set; }
        public decimal? afp { get; set; }
        public decimal? isr { get; set; }
        public decimal? comision { get; set; }
        public decimal? regalia { get; set; }
        public decimal? vacaciones { get; set; }
        public decimal? bonificacion { get; set; }
    }
}
