/*
 * Holds one database connection's settings; the XmlType attribute makes XML serialization name the
 * element Connection, and the string properties default to empty rather than null.
 */
namespace JaltaNix.Launcher;
[System.Xml.Serialization.XmlType("Connection")]
public sealed class ConnectionDto
{
    public int Order { get; set; }
    public bool Active { get; set; }
    public string Name { get; set; } = "";
    public string Host { get; set; } = "";
    public int Port { get; set; } = 5432;
    public string Database { get; set; } = "";
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
}
