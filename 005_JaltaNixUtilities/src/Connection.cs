/*
 * Carries connection settings plus a display name, a sort value and an active flag; nothing here
 * validates them, and Port, Order and Active start at zero or false.
 */
namespace JaltaNix.Utilities
{
    public class Connection
    {
        public string? Name { get; set; }
        public string? Host { get; set; }
        public int Port { get; set; }
        public string? Database { get; set; }
        public string? Username { get; set; }
        public int Order { get; set; }
        public bool Active { get; set; }
        public string? Password { get; set; }
    }
}
