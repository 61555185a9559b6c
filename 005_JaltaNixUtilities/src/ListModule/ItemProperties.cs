/*
 * Integer Height and Width pair, both 0 until set.
 */
namespace JaltaNix.Utilities.ListModule
{
    public class ItemProperties
    {
        public int Height { get; set; }
        public int Width { get; set; }
    }
}
