/*
 * Collects invoice headers of the session's company so a page can assign them. Three lookup lists
 * (cost centers, sellers, clients) are read from the database and kept in step with
 * comma-separated code fields. LoadDataContext turns ticks into field text, and
 * ValidationSearchCode turns typed text into ticks. SearchInvoices reads those fields with the
 * date range and replaces InvMovHeadList, while AddInvoices appends single invoices by number. The
 * lookup lists should be loaded before either sync method runs, since both work on the lists as
 * they stand.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using Mapster;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Reusable;

/// <summary>
/// The invoice query of InvoiceQueryAndAssignmentControl: invoices of the company between two dates,
/// narrowed by the cost centers, sellers and clients typed or ticked (codes separated by commas),
/// and invoices added one by one by number. InvMovHeadList is what the page assigns.
/// </summary>
public partial class InvoiceQueryAndAssignmentWindowViewModel : ObservableObject
{
    [ObservableProperty] private DateTime startDate = DateTime.Today;
    [ObservableProperty] private DateTime endDate = DateTime.Today;
    [ObservableProperty] private bool isEnabled = true;
    [ObservableProperty] private CxcRutaViewModel? rutaView;
    [ObservableProperty] private string centroCosto = "";
    [ObservableProperty] private string vendedor = "";
    [ObservableProperty] private string cliente = "";
    [ObservableProperty] private string factura = "";
    [ObservableProperty] private List<InvMovHeadViewModel> invMovHeadList = new();

    public List<dataCheckGrid> ListCentroCosto { get; private set; } = new();
    public List<dataCheckGrid> ListVendedor { get; private set; } = new();
    public List<dataCheckGrid> ListCliente { get; private set; } = new();

    public async Task LoadCentroCosto()
    {
        using var db = new JaltanixContext();
        // Each load builds new items and replaces the list, so ticks on the former items are not
        // carried over.
        ListCentroCosto = await db.Cntrecens.Where(c => c.CiaCodigo == SharedData.CiaCodigo)
            .Select(c => new dataCheckGrid { codigo = c.Numecen, descripcion = c.Desccen }).ToListAsync();
    }

    public async Task LoadVendedor()
    {
        using var db = new JaltanixContext();
        ListVendedor = await db.CxcVendedores.Where(v => v.CiaCodigo == SharedData.CiaCodigo)
            .Select(v => new dataCheckGrid { codigo = v.VendCodigo, descripcion = v.VendNombre }).ToListAsync();
    }

    public async Task LoadCliente()
    {
        using var db = new JaltanixContext();
        // Null client codes and names become empty strings, so the Trim calls on codigo elsewhere
        // always have a value to work on.
        ListCliente = await db.CxcClientes.Where(c => c.CiaCodigo == SharedData.CiaCodigo)
            .Select(c => new dataCheckGrid { codigo = c.ClieCodigo ?? "", descripcion = c.ClieNombre ?? "" }).ToListAsync();
    }

    /// <summary>After a lookup dialog (named by its link): the ticked codes go to the field.</summary>
    public void LoadDataContext(string name)
    {
        // Codes are trimmed and joined with bare commas in list order, so ticked " 01" and "03"
        // give "01,03". A name matching none of the three links changes nothing.
        string Ticked(List<dataCheckGrid> list) => string.Join(",", list.Where(x => x.check).Select(x => x.codigo.Trim()));
        if (name == "centroCostoLink") CentroCosto = Ticked(ListCentroCosto);
        else if (name == "vendedorelink") Vendedor = Ticked(ListVendedor);
        else if (name == "clientelink") Cliente = Ticked(ListCliente);
    }

    /// <summary>Codes typed in a field (named by its text box) tick the lookup; unknown ones are dropped.</summary>
    public void ValidationSearchCode(string name, string text)
    {
        // Any name other than the cost center or seller text box falls to the client list.
        var (list, set) = name switch
        {
            "centroCostoTextBox" => (ListCentroCosto, (Action<string>)(v => CentroCosto = v)),
            "vendedorTextBox" => (ListVendedor, v => Vendedor = v),
            _ => (ListCliente, (Action<string>)(v => Cliente = v)),
        };
        var codes = Codes(text);
        // Each item is ticked exactly when its trimmed code was typed, and the field is then
        // rewritten from the list. Typed " 03, 99,01" against codes 01 and 03 becomes "01,03": 99
        // is dropped and list order wins.
        list.ForEach(x => x.check = codes.Contains(x.codigo.Trim()));
        set(string.Join(",", list.Where(x => x.check).Select(x => x.codigo.Trim())));
    }

    public async Task SearchInvoices()
    {
        using var db = new JaltanixContext();
        // The time of day is dropped and both ends are inclusive, so equal dates give that one
        // day.
        DateOnly from = DateOnly.FromDateTime(StartDate), to = DateOnly.FromDateTime(EndDate);
        var query = db.InvMovHeads.AsNoTracking().Where(h => h.CiaCodigo == SharedData.CiaCodigo && h.MovFecha >= from && h.MovFecha <= to);
        // An empty field adds no filter; a filled one keeps only headers whose column is among its
        // codes.
        if (Codes(CentroCosto) is { Count: > 0 } centers) query = query.Where(h => centers.Contains(h.Numcen!));
        if (Codes(Vendedor) is { Count: > 0 } sellers) query = query.Where(h => sellers.Contains(h.VendCodigo!));
        if (Codes(Cliente) is { Count: > 0 } clients) query = query.Where(h => clients.Contains(h.MovCliesupl!));
        // Mapping runs after the rows are read. The whole list is replaced, so invoices added by
        // number, and their ticks, are lost on a new search.
        InvMovHeadList = (await query.OrderBy(h => h.MovSecuencia).ToListAsync()).Select(h => h.Adapt<InvMovHeadViewModel>()).ToList();
    }

    /// <summary>The invoice numbered in Factura is added to the list, ticked, once.</summary>
    public async Task AddInvoices()
    {
        // Text that is not a whole number, or a number already listed, leaves Factura as typed.
        // Otherwise Factura is cleared whether or not the invoice was found.
        if (!int.TryParse(Factura.Trim(), out int number) || InvMovHeadList.Any(x => x.MovSecuencia == number)) return;
        if (await GetFactura(number) is { } invoice)
        {
            invoice.Selected = true;
            // A new list is assigned instead of changing the old one, so the property setter sees
            // a different instance and raises its change notice.
            InvMovHeadList = [.. InvMovHeadList, invoice];
        }
        Factura = "";
    }

    public async Task<InvMovHeadViewModel?> GetFactura(int movSecuencia)
    {
        using var db = new JaltanixContext();
        // Null when no header of the company has that number.
        return (await db.InvMovHeads.AsNoTracking().FirstOrDefaultAsync(h => h.CiaCodigo == SharedData.CiaCodigo && h.MovSecuencia == movSecuencia))?.Adapt<InvMovHeadViewModel>();
    }

    /// <summary>The settlement opened in the page: its route and start date.</summary>
    public void GetLiquidacion(LiquidacionViewModel liquidacion)
    {
        RutaView = liquidacion.RutaCodigoNavigation;
        // The route is always taken, but the dates only for a settlement with a positive Id; both
        // dates are then set to its start date at midnight.
        if (liquidacion.Id > 0) StartDate = EndDate = liquidacion.FechaInicio.ToDateTime(TimeOnly.MinValue);
    }

    /// <summary>
    /// Splits on commas, trims, and drops empty pieces: "a, ,b" gives a and b, and "" gives an
    /// empty list.
    /// </summary>
    private static List<string> Codes(string text) => text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
}
