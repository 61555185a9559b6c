/*
 * Lists and edits the ISR balances in the employees' favour for the session's company. The form
 * keeps the Saldo alias in step with Item. Its save check enforces an employee, a four-digit year,
 * a positive amount and one record per employee and year. SetEmployeeAsync accepts only codes
 * PayrollEmployees finds, and GetLookupAsync projects rows with the employee's full name.
 */
using System.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>A row of the form's [ID] link search.</summary>
public record IncomeTaxLookup(int IdIsrSaldoFavor, string? EmpCod, string EmpNom, string? Ano, decimal MontoIsrFavor);

/// <summary>The company's ISR balances in the employees' favour (saldo_favor_isr).</summary>
public partial class IncomeTaxViewPageViewModel : ListPageViewModel<SaldoFavorIsr, SaldoFavorIsrViewModel>
{
    /// <summary>
    /// Newest balances come first, by IdIsrSaldoFavor.
    /// </summary>
    protected override IQueryable<SaldoFavorIsr> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.SaldoFavorIsrs.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdIsrSaldoFavor);
}

/// <summary>One employee's ISR balance in favour for a year: one per employee and year.</summary>
public partial class IncomeTaxFormPageViewModel : FormPageViewModel<SaldoFavorIsr, SaldoFavorIsrViewModel>
{
    public SaldoFavorIsrViewModel? Saldo { get => Item; set => Item = value; }

    /// <summary>
    /// Each change of Item also raises Saldo, so bindings made to the alias refresh.
    /// </summary>
    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        if (e.PropertyName == nameof(Item)) OnPropertyChanged(nameof(Saldo));
    }

    protected override async Task<string?> CheckSaveAsync(SaldoFavorIsr entity)
    {
        // The company is set before the checks and before the duplicate query uses it.
        entity.CiaCodigo = SharedData.CiaCodigo;
        if (string.IsNullOrWhiteSpace(entity.EmpCod)) return "Debe indicar el empleado";
        // Ano must be exactly four characters, all digits; null, three digits or letters fail.
        if (entity.Ano is not { Length: 4 } || !entity.Ano.All(char.IsDigit)) return "El año debe tener cuatro dígitos";
        // Zero or a negative amount is refused.
        if (entity.MontoIsrFavor <= 0) return "El monto debe ser mayor que cero";
        using var context = new JaltanixContext();
        // The record's own IdIsrSaldoFavor is excluded, so saving an edit does not collide with
        // itself.
        return await context.SaldoFavorIsrs.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.Ano == entity.Ano && x.IdIsrSaldoFavor != entity.IdIsrSaldoFavor)
            ? "Este empleado ya tiene un saldo a favor para ese año" : null;
    }

    /// <summary>Code typed or picked: an employee of the company fills the record, another code is refused.</summary>
    public async Task SetEmployeeAsync(string? code)
    {
        // A blank code, or no open record, is ignored with no message.
        if (string.IsNullOrWhiteSpace(code) || Item == null) return;
        if (await PayrollEmployees.FindAsync(code) is not { } employee)
        {
            Notify(false, "El empleado no existe");
            return;
        }
        // Only the code is stored; no name is filled on this form.
        Item.EmpCod = employee.EmpCod;
    }

    public async Task<List<IncomeTaxLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // The projection runs in the database, and EmpNom joins names and surnames with one space.
        return await context.SaldoFavorIsrs.Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .Select(x => new IncomeTaxLookup(x.IdIsrSaldoFavor, x.EmpCod, x.NomEmpleado!.EmpNombres + " " + x.NomEmpleado.EmpApellidos, x.Ano, x.MontoIsrFavor)).ToListAsync();
    }
}
