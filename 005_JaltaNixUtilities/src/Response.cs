/*
 * Generic result envelope: Success defaults to false, Message to empty and Data to default.
 */
namespace JaltaNix.Utilities
{
    public class Response<T>
    {
        public bool Success { get; set; } = false;
        public string Message { get; set; } = string.Empty;
        public T? Data { get; set; }
    }
}
