/*
 * Three settable strings per row, Texto, Valor and a RowType tag, each null until set.
 */
namespace JaltaNix.Utilities
{
    public class VolantePago
    {
        public string Texto { get; set; }
        public string Valor { get; set; }
        public string RowType { get; set; }
    }
}
