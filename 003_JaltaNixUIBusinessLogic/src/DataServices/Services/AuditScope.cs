/*
 * Holds an audit transaction id and process name in AsyncLocal slots, so they flow with the
 * current async call chain. Only the outermost Begin creates them; nested scopes share them, and
 * only the owning scope's Dispose clears them.
 */
using System;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services;

public sealed class AuditScope : IDisposable
{
  private readonly bool _owns;
  private static readonly System.Threading.AsyncLocal<Guid?>   _current  = new();
  private static readonly System.Threading.AsyncLocal<string?> _process  = new();

  public static Guid?  CurrentId      => _current.Value;
  public static string? CurrentProcess => _process.Value;

  private AuditScope(bool owns) { _owns = owns; }

  public static AuditScope Begin(string proceso)
  {
    if (_current.Value.HasValue)
      return new AuditScope(false); // scope anidado, no genera id nuevo

    _current.Value  = Guid.NewGuid();
    _process.Value  = proceso;
    return new AuditScope(true);
  }

  public void Dispose()
  {
    if (_owns)
    {
      _current.Value  = null;
      _process.Value  = null;
    }
  }
}
