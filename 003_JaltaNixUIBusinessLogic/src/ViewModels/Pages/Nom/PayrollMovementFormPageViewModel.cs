/*
 * Handles other incomes and other discounts of an employee in an open payroll. PayrollMovementRow
 * is both the edited record and the grid row: Id and TipoSecuencia hold the payroll's key and
 * TipoId holds the type. Choosing a payroll or an employee, a successful notification, and
 * removing a row each reload the grid, which reads the entity's columns by name. PayrollEmployees
 * is the employee lookup shared with the other payroll form pages.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// One other income or other discount of an employee in a payroll (type Id, sequence); its amount is its type's.
/// </summary>
public partial class PayrollMovementRow : ValidatableModel
{
    [ObservableProperty] private int serial;
    /// <summary>
    /// Holds the payroll type Id, not a key of the movement itself. LoadRowsAsync and
    /// CheckSaveAsync compare it to the payroll header's Id.
    /// </summary>
    [ObservableProperty] private int id;
    [ObservableProperty] private string? ciaCodigo;
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] private string? empCod;
    [ObservableProperty] private int tipoSecuencia;
    /// <summary>
    /// A range starting at 1 makes the default 0 fail validation until a type is picked.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar un tipo")] [ObservableProperty] private int tipoId;
}

/// <summary>
/// The employee of the session's company that a payroll form's code box names.
/// </summary>
internal static class PayrollEmployees
{
    public static async Task<NomEmpleado?> FindAsync(string code)
    {
        using var context = new JaltanixContext();
        // The code is trimmed before comparing. A code with no employee in the session's company
        // gives null, which callers report as a missing employee.
        return await context.NomEmpleados.AsNoTracking().FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == code.Trim());
    }
}

/// <summary>
/// Other incomes (OtrosIngreso) or discounts (OtrosDescuento) entered for an employee in an open
/// payroll; the grid shows the employee's rows of that payroll.
/// </summary>
public abstract partial class PayrollMovementFormPageViewModel<TEntity> : FormPageViewModel<TEntity, PayrollMovementRow> where TEntity : class
{
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private List<EncabezadoViewModel> nominas = [];
    [ObservableProperty] private EncabezadoViewModel? selectedNomina;
    [ObservableProperty] private List<PayrollMovementRow> rows = [];

    /// <summary>
    /// Changing the selection re-evaluates whether RemoveRowCommand can run.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RemoveRowCommand))]
    private PayrollMovementRow? selectedRow;

    protected PayrollMovementFormPageViewModel() => Notification += async (_, _) =>
    {
        // Only a successful Result reloads the grid, so a saved movement shows up in it. Failures
        // leave the grid as it was.
        if (Result?.Success == true) await LoadRowsAsync();
    };

    public override async Task OpenAsync(bool isNew)
    {
        await base.OpenAsync(isNew);
        using var context = new JaltanixContext();
        // Only open payrolls (state other than 'C') are offered, reloaded on every open.
        Nominas = Mapper.Map<List<EncabezadoViewModel>>(await context.Encabezados.Where(h => h.CiaCodigo == SharedData.CiaCodigo && h.TipoEstado != 'C').AsNoTracking().ToListAsync());
    }

    /// <summary>
    /// Opened from the payroll or an employee: that employee, and that payroll when one is given.
    /// </summary>
    public async Task PreloadAsync(string? empCod, int tipoNomina, int secuencia)
    {
        // Needs Nominas already loaded by OpenAsync, or nothing matches. A secuencia of 0 takes
        // the first payroll of that type in the list. No match leaves SelectedNomina null.
        SelectedNomina = Nominas.FirstOrDefault(n => n.Id == tipoNomina && (secuencia == 0 || n.TipoSecuencia == secuencia));
        // Setting the employee after the payroll means the grid's last load uses both. The load
        // triggered by the payroll change returns early while no employee is set.
        await SetEmployeeAsync(empCod);
    }

    // A new entry (New) keeps the payroll the combo still shows.
    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        // A new record (Id 0) gets the payroll key the combo still shows, because an unchanged
        // SelectedNomina would not call its handler on its own.
        if (e.PropertyName == nameof(Item) && Item?.Id == 0) OnSelectedNominaChanged(SelectedNomina);
    }

    partial void OnSelectedNominaChanged(EncabezadoViewModel? value)
    {
        if (value != null && Item != null) (Item.Id, Item.TipoSecuencia) = (value.Id, value.TipoSecuencia);
        // The reload is not awaited. It returns at once while no employee is chosen.
        _ = LoadRowsAsync();
    }

    public async Task SetEmployeeAsync(string? code)
    {
        if (string.IsNullOrWhiteSpace(code) || Item == null) return;
        if (await PayrollEmployees.FindAsync(code) is not { } employee)
        {
            Notify(false, "El empleado no existe");
            return;
        }
        (Item.EmpCod, EmpNom) = (employee.EmpCod, $"{employee.EmpNombres} {employee.EmpApellidos}");
        // The grid now shows this employee's movements in the chosen payroll.
        await LoadRowsAsync();
    }

    protected override async Task<string?> CheckSaveAsync(TEntity entity)
    {
        // CiaCodigo is set by reflection because TEntity is only constrained to class. A TEntity
        // without that property makes GetProperty return null and this line throw.
        typeof(TEntity).GetProperty("CiaCodigo")!.SetValue(entity, SharedData.CiaCodigo);
        using var context = new JaltanixContext();
        // The payroll key comes from Item, not from the entity, so Item must be set. The payroll
        // must belong to the company and not be closed.
        return await context.Encabezados.AnyAsync(h => h.CiaCodigo == SharedData.CiaCodigo && h.Id == Item!.Id && h.TipoSecuencia == Item.TipoSecuencia && h.TipoEstado != 'C')
            ? null : "Debe seleccionar una nómina abierta";
    }

    [RelayCommand(CanExecute = nameof(HasSelectedRow))]
    private async Task RemoveRow()
    {
        // The selected row is mapped to the entity and deleted through GenericService. A false
        // result is reported, and the grid reloads either way.
        if (!await new GenericService<TEntity>().DeleteAsync(Mapper.Map<TEntity>(SelectedRow!)))
            Notify(false, "Error inesperado al eliminar el registro");
        await LoadRowsAsync();
    }

    private bool HasSelectedRow() => SelectedRow != null;

    private async Task LoadRowsAsync()
    {
        // Without an employee there is nothing to show, and the grid keeps its previous rows.
        if (Item?.EmpCod == null) return;
        using var context = new JaltanixContext();
        // EF.Property reads the columns by name, so every TEntity must have CiaCodigo, EmpCod, Id
        // and TipoSecuencia. The filter keeps only this employee's rows in the chosen payroll.
        Rows = Mapper.Map<List<PayrollMovementRow>>(await context.Set<TEntity>().Where(e => EF.Property<string>(e, "CiaCodigo") == SharedData.CiaCodigo
            && EF.Property<string>(e, "EmpCod") == Item.EmpCod && EF.Property<int>(e, "Id") == Item.Id && EF.Property<int>(e, "TipoSecuencia") == Item.TipoSecuencia).AsNoTracking().ToListAsync());
    }
}

public partial class NewOtherIncomeFormPageViewModel : PayrollMovementFormPageViewModel<OtrosIngreso>
{
    [ObservableProperty] private List<TiposIngresoViewModel> tipos = [];

    public async Task LoadTiposIngresoAsync()
    {
        using var context = new JaltanixContext();
        // Only the session company's income types are loaded for the type picker, on the page's
        // request.
        Tipos = Mapper.Map<List<TiposIngresoViewModel>>(await context.TiposIngresos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }
}

public partial class NewOtherDiscountFormPageViewModel : PayrollMovementFormPageViewModel<OtrosDescuento>
{
    [ObservableProperty] private List<TiposDescuentoViewModel> tipos = [];

    public async Task LoadTiposDescuentoAsync()
    {
        using var context = new JaltanixContext();
        // Only the session company's discount types are loaded for the type picker.
        Tipos = Mapper.Map<List<TiposDescuentoViewModel>>(await context.TiposDescuentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }
}
