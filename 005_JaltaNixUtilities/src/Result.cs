/*
 * Untyped result envelope; Data and location are dynamic, so member access on them is checked only
 * at run time.
 */
namespace JaltaNix.Utilities
{
    public class Result
    {
        public bool Success { get; set; } = false;
        public string Message { get; set; } = String.Empty;
        public dynamic? Data { get; set; }=null;

        public dynamic? location { get; set; }=null;

        public int dayOn { get; set; }
        public int dayOff { get; set; }
    }

}
