/*
 * Records a direct payment against an employee's salary advance. SetEmployeeAsync picks the
 * employee's oldest advance with a positive balance and fills the document and the full balance as
 * the amount. CheckSaveAsync reloads that advance and checks that the amount is above zero and
 * within the balance. It then lowers the balance, saves it, and stores the new balance on the
 * payment.
 */
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>A direct payment of an employee's salary advance (prestamos_pago).</summary>
public partial class AdvancePaymentRow : ObservableObject
{
    /// <summary>
    /// Fields mirror PrestamosPago for the form.
    /// </summary>
    [ObservableProperty] private int pagoId;
    [ObservableProperty] private string? ciaCodigo;
    /// <summary>
    /// EmpCod is the only field with a validation attribute.
    /// </summary>
    [ObservableProperty] [property: Required(ErrorMessage = "Debe indicar el empleado")] private string? empCod;
    [ObservableProperty] private string? preDoc;
    /// <summary>
    /// New payments default to today.
    /// </summary>
    [ObservableProperty] private DateOnly pagoFecha = DateOnly.FromDateTime(DateTime.Today);
    [ObservableProperty] private string? pagoNota;
    [ObservableProperty] private decimal pagoMonto;
    /// <summary>
    /// The advance's balance after this payment, set in CheckSaveAsync.
    /// </summary>
    [ObservableProperty] private decimal pagoBalance;
}

/// <summary>
/// Pays an employee's open advance directly: the employee's oldest advance with a balance is
/// chosen, the payment is stored and the advance's balance goes down by the amount paid.
/// </summary>
public partial class DirectPaymentAdvanceSalaryFormPageViewModel : FormPageViewModel<PrestamosPago, AdvancePaymentRow>
{
    public async Task SetEmployeeAsync(string? code)
    {
        using var context = new JaltanixContext();
        // The advance with the earliest PreFecha among those with PreBalance above zero is chosen.
        var loan = await context.NomPrestamos.Where(p => p.CiaCodigo == SharedData.CiaCodigo && p.EmpCod == code && p.PreBalance > 0)
            .OrderBy(p => p.PreFecha).FirstOrDefaultAsync();
        if (loan == null)
        {
            // The record is left unchanged when nothing is pending.
            Notify(false, "El empleado no tiene avances pendientes");
            return;
        }
        // Item! expects a record to be open.
        Item!.EmpCod = code;
        Item.PreDoc = loan.PreDoc;
        // The amount starts at the full balance and may be lowered before saving.
        Item.PagoMonto = loan.PreBalance;
    }

    protected override async Task<string?> CheckSaveAsync(PrestamosPago entity)
    {
        using var context = new JaltanixContext();
        // The advance is read with tracking, so the balance change below is saved by this context.
        var loan = await context.NomPrestamos.FirstOrDefaultAsync(p => p.CiaCodigo == SharedData.CiaCodigo && p.EmpCod == entity.EmpCod && p.PreDoc == entity.PreDoc);
        if (loan == null) return "El empleado no tiene avances pendientes";
        // With a balance of 500, amounts of 0 or 600 are refused and 200 is accepted.
        if (entity.PagoMonto <= 0 || entity.PagoMonto > loan.PreBalance) return "El monto debe ser mayor que cero y no exceder el balance del avance";
        entity.CiaCodigo = SharedData.CiaCodigo;
        // The compound assignment lowers the tracked balance, and the same result goes to
        // PagoBalance: 500 minus 200 leaves 300 in both.
        entity.PagoBalance = loan.PreBalance -= entity.PagoMonto;
        // This context holds only the advance, so only its balance is written here; the payment
        // entity is not attached to it.
        await context.SaveChangesAsync();
        return null;
    }
}
