/*
 * Contract to load and save a dashboard layout, keyed by user id and company code.
 */
namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

public interface IDashboardLayoutStore
{
    DashboardLayout Load(int userId, string ciaCodigo);
    void Save(int userId, string ciaCodigo, DashboardLayout layout);
}
