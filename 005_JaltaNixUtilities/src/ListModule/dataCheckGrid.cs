/*
 * Row of a checkable grid: description, code, a check flag that starts false, and photo bytes.
 */
namespace JaltaNix.Utilities.ListModule
{
    public class dataCheckGrid
    {
        public string descripcion { get; set; }
        public string codigo { get; set; }
        public bool check { get; set; } = false;
        public byte[] foto { get; set; }
    }
}
