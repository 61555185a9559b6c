/*
 * Shows the company's audit transactions a page at a time. LoadData fills the user filter and then
 * searches. Every search or page move goes through Query, which checks the dates, builds
 * AuditFiltros from the bound filters and asks AuditQueryService for one page plus the total
 * count. It then updates the list and the page counters together. Success and failure both end in
 * a new Result and a Notification event for the page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

/// <summary>
/// The audit trail (sis.auditoria) of the active company, one row a transaction, searched by date
/// range, user, action and text through AuditQueryService, a page at a time.
/// </summary>
public partial class AuditViewPageViewModel : ObservableObject
{
    public const int PageSize = 50;

    [ObservableProperty] private List<TransaccionAuditoriaViewModel> transacciones = [];
    [ObservableProperty] private List<UsuarioViewModel> usuarios = [];
    /// <summary>
    /// The default range runs from one month back up to today.
    /// </summary>
    [ObservableProperty] private DateTime fechaInicio = DateTime.Today.AddMonths(-1);
    [ObservableProperty] private DateTime fechaFin = DateTime.Today;
    [ObservableProperty] private decimal usuarioId;
    [ObservableProperty] private string tipoAccion = "";
    [ObservableProperty] private string? texto;
    [ObservableProperty] private int pageIndex;
    [ObservableProperty] private int totalPages;
    [ObservableProperty] private Result result = new();

    /// <summary>
    /// The keys go into TipoAccion. The first entry, shown as "Todas", is the default.
    /// </summary>
    public Dictionary<string, string> Acciones { get; } = new() { [""] = "Todas", ["Added"] = "Agregar", ["Modified"] = "Modificar", ["Deleted"] = "Eliminar" };

    public event EventHandler? Notification;

    /// <summary>The users for the filter (0 = all), then the first page.</summary>
    [RelayCommand]
    public async Task LoadData()
    {
        using (var context = new JaltanixContext())
            Usuarios = [new UsuarioViewModel { Id = 0, Login = "Todos" },
                .. (await context.SisUsuarios.AsNoTracking().OrderBy(u => u.UsuaNombre).ToListAsync())
                    .Select(u => new UsuarioViewModel { Id = (int)u.UsuaItem, Login = u.UsuaNombre?.Trim() ?? "" })];
        await Buscar();
    }

    [RelayCommand]
    public Task Buscar() => Query(0);

    [RelayCommand] private Task FirstPage() => Query(0);
    [RelayCommand] private Task PreviousPage() => Query(Math.Max(PageIndex - 1, 0));
    /// <summary>
    /// Clamped to the last page. With no results TotalPages is 0, so the target stays page 0.
    /// </summary>
    [RelayCommand] private Task NextPage() => Query(Math.Min(PageIndex + 1, Math.Max(TotalPages - 1, 0)));
    [RelayCommand] private Task LastPage() => Query(Math.Max(TotalPages - 1, 0));

    private async Task Query(int page)
    {
        try
        {
            // Checked before any query. The message reaches Result.Message through the catch.
            if (FechaFin < FechaInicio)
                throw new InvalidOperationException("La fecha final no puede ser anterior a la inicial");
            // FechaFin becomes the end of that day, 10 ticks (one microsecond) before the next
            // midnight. A search up to 5 March therefore includes rows from 23:59 that day.
            var filtros = new AuditFiltros
            {
                CiaCodigo = SharedData.CiaCodigo, FechaInicio = FechaInicio.Date, FechaFin = FechaFin.Date.AddDays(1).AddTicks(-10),
                UsuarioId = UsuarioId, TipoAccion = TipoAccion, Texto = Texto,
            };
            // Ceiling division for the page count: 120 rows give (120 + 49) / 50 = 3 pages, and 0
            // rows give 0.
            var (items, total) = await new AuditQueryService().GetTransaccionesAsync(filtros, page, PageSize);
            (Transacciones, PageIndex, TotalPages) = (items, page, (total + PageSize - 1) / PageSize);
            Result = new Result { Success = true, Message = $"{total} transacciones encontradas" };
        }
        catch (Exception ex)
        {
            Result = new Result { Message = ex.Message };
        }
        Notification?.Invoke(this, EventArgs.Empty);
    }
}
