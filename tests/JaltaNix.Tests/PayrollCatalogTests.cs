/*
 * Exercises the payroll catalog and entry screens through their view models against a fresh
 * database, and checks the Spanish result message each command leaves behind. Save drives a form
 * the way a page does (set Item, open, optionally Edit, fill, save), and Load and Delete drive a
 * list the way its ribbon does. Employee, Store and Payroll insert prerequisite rows directly,
 * each through its own short-lived JaltanixContext. Each test adds data, then checks validation,
 * listing, editing, refusal of a duplicate name and refusal to delete a row that another record
 * references.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>Payroll catalogs and transactions: types, advances, commissions, per-capita, other income and discounts.</summary>
[Collection("database"), FreshDatabase]
public class PayrollCatalogTests
{
    /// <summary>
    /// Message a list's delete returns when the selected row is still referenced, as the loan-type
    /// and income-type tests expect.
    /// </summary>
    private const string InUse = "Este registro no se puede eliminar pues tiene datos dependientes";
    /// <summary>
    /// Message a save of a new record returns on success, compared by most tests here and by
    /// callers in PayrollTests.
    /// </summary>
    private const string Added = "Registro añadido con éxito";

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test and puts user 1,
    /// id 1 and company "0001" back into SharedData. A change such as the advance test's switch to
    /// user 2 therefore does not carry into the next test.
    /// </summary>
    public PayrollCatalogTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>As a form page does: Item from the list, OpenAsync, (Edit,) the fields, the ribbon's save.</summary>
    internal static async Task<string> Save<TE, TM>(FormPageViewModel<TE, TM> form, TM item, Action<TM> fill, bool isNew = true)
        where TE : class where TM : class
    {
        // The item is assigned before OpenAsync so the form opens on that record; for an edit
        // (isNew false) the ribbon's Edit runs next so that the filled fields are saved as an
        // update.
        form.Item = item;
        await form.OpenAsync(isNew);
        if (!isNew) form.RibbonEditCommand.Execute(null);
        // fill works on form.Item as it stands after opening, not on the argument, so the values
        // it sets are the ones the save command sees.
        fill(form.Item!);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // Returns the message for a failure as well as for a success, so callers assert the
        // validation text and the success text the same way; a save that leaves Result null throws
        // here.
        return form.Result!.Message;
    }

    private static async Task<List<TM>> Load<TE, TM>(ListPageViewModel<TE, TM> list) where TE : class where TM : class
    {
        // Returns the list's Items after the command runs; a caller that keeps the list view model
        // can read Items again after later commands, as the discount-type test does after
        // deleting.
        await list.LoadCommand.ExecuteAsync(null);
        return list.Items;
    }

    /// <summary>As the list's ribbon Delete on the selected row.</summary>
    private static async Task<string> Delete<TE, TM>(ListPageViewModel<TE, TM> list, Func<TM, bool> row) where TE : class where TM : class
    {
        // Single reloads the list and throws unless exactly one row matches, so a duplicate or
        // missing row fails the test here instead of deleting some other record.
        list.SelectedItem = (await Load(list)).Single(row);
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        return list.Result!.Message;
    }

    /// <summary>
    /// Inserts a minimal employee of company "0001" with the given code, for tests whose records
    /// need an existing employee.
    /// </summary>
    private static async Task Employee(string code)
    {
        await using var context = new JaltanixContext();
        context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = code, EmpNombres = "Ana", EmpApellidos = "Peña", EmpImagen = [] });
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Saves any entity through a fresh context; EF Core writes store-generated keys back onto the
    /// passed object, which is why callers read type.TipoPrestamoId or type.IdTipo after this
    /// returns.
    /// </summary>
    private static async Task Store(object row)
    {
        await using var context = new JaltanixContext();
        context.Add(row);
        await context.SaveChangesAsync();
    }

    /// <summary>A payroll type and its header in the given state ('A' open, 'C' closed).</summary>
    private static async Task<Encabezado> Payroll(char state)
    {
        // The type is stored first so its generated Id exists before the header is built; every
        // call adds another type with the same code.
        var type = new TiposNomina { CiaCodigo = "0001", TipoCodigo = "Q", TipoDescripcion = "Quincenal", TipoEstado = 'A', TipoSecuencia = 1, CuentaSueldo = "", CuentaAfp = "", CuentaSfs = "", CuentaSeg = "", CuentaIsr = "", IdentificadorTss = "", IndetificadorTssSalarioMinimo = "" };
        await Store(type);
        // The header takes the type's Id and sequence 1, the first period of that type, with the
        // given state; a commission or other entry points at a payroll through this Id and
        // sequence pair.
        var head = new Encabezado { Id = type.Id, CiaCodigo = "0001", TipoSecuencia = 1, TipoEstado = state, TipoEntradacnt = "", DocumentoEntradacnt = "", FechaInicio = new DateOnly(2026, 3, 1), FechaFinal = new DateOnly(2026, 3, 15), FechaAdd = DateTime.Now };
        await Store(head);
        return head;
    }

    [Fact]
    public async Task Loan_types_are_named_once_listed_edited_and_kept_while_an_advance_uses_them()
    {
        // A fill that sets nothing leaves the name empty, and the required-name message comes back
        // before anything is stored.
        Assert.Equal("El nombre del tipo de préstamo es obligatorio", await Save(new LoanTypeFormPageViewModel(), new TiposPrestamoViewModel(), _ => { }));
        Assert.Equal(Added, await Save(new LoanTypeFormPageViewModel(), new TiposPrestamoViewModel(), t => t.TipoPrestamoNombre = "Vehículo"));
        var type = Assert.Single(await Load(new LoanTypeViewPageViewModel()), t => t.TipoPrestamoNombre == "Vehículo");
        var edit = new LoanTypeFormPageViewModel();
        Assert.Equal("Registro actualizado con éxito", await Save(edit, type, _ => edit.SetAccount("1101"), isNew: false));
        // The same name as the saved type is refused, with a message that speaks of an advance
        // type.
        Assert.Equal("Ya existe un tipo de avance con ese nombre", await Save(new LoanTypeFormPageViewModel(), new TiposPrestamoViewModel(), t => t.TipoPrestamoNombre = "Vehículo"));

        await Employee("PRE1");
        // An advance that points at the type is stored directly, which makes the delete on the
        // next line fail with InUse.
        await Store(new NomPrestamo { CiaCodigo = "0001", EmpCod = "PRE1", TipoPrestamoId = type.TipoPrestamoId, PreMonto = 500 });
        Assert.Equal(InUse, await Delete(new LoanTypeViewPageViewModel(), t => t.TipoPrestamoId == type.TipoPrestamoId));
        // The refused delete left the type in place, and the lookup still carries the account set
        // in the edit.
        Assert.Equal("1101", Assert.Single(await new LoanTypeFormPageViewModel().GetLookupAsync(), t => t.TipoPrestamoId == type.TipoPrestamoId).CuentaPrestamos);
    }

    [Fact]
    public async Task Discount_types_of_the_company_are_listed_edited_named_once_and_deleted()
    {
        var form = new DiscountTypeFormPageViewModel();
        Assert.Equal(Added, await Save(form, new TiposDescuentoViewModel(), t => t.TipoNombre = "Cooperativa"));
        var list = new DiscountTypeViewPageViewModel();
        var type = Assert.Single(await Load(list), t => t.TipoNombre == "Cooperativa");
        // The fill only named the record, so the company code shown here was set by the form
        // itself and matches the "0001" the constructor put into SharedData.
        Assert.Equal("0001", type.CiaCodigo);
        Assert.Equal("Registro actualizado con éxito", await Save(new DiscountTypeFormPageViewModel(), type, t => t.TipoNombre = "Club", isNew: false));
        // After the rename, "Club" is the taken name; a new record with it is refused.
        Assert.Equal("Ya existe un Descuento con ese nombre", await Save(new DiscountTypeFormPageViewModel(), new TiposDescuentoViewModel(), t => t.TipoNombre = "Club"));
        // Nothing references this type, so the delete succeeds, unlike in the loan-type and
        // income-type tests.
        Assert.Equal("Se ha eliminado con exito el registro", await Delete(list, t => t.IdTipo == type.IdTipo));
        // The same list object no longer holds the deleted row once the delete command has run.
        Assert.DoesNotContain(list.Items, t => t.IdTipo == type.IdTipo);
    }

    [Fact]
    public async Task Income_types_take_an_account_are_listed_and_kept_while_other_income_uses_them()
    {
        var form = new IncomeTypeFormPageViewModel();
        Assert.Equal(Added, await Save(form, new TiposIngresoViewModel(), t => t.TipoNombre = "Incentivo"));
        // The form that just added the type is switched to edit and saved again, so the account is
        // written by a second save on the same instance.
        form.RibbonEditCommand.Execute(null);
        form.SetAccount("4101");
        await form.RibbonSaveCommand.ExecuteAsync(null);
        var type = Assert.Single(await Load(new IncomeTypeViewPageViewModel()), t => t.TipoNombre == "Incentivo");
        // The account set through SetAccount comes back as CuentaIncentivo from the list.
        Assert.Equal("4101", type.CuentaIncentivo);
        Assert.Equal("Ya existe un Ingreso con ese nombre", await Save(new IncomeTypeFormPageViewModel(), new TiposIngresoViewModel(), t => t.TipoNombre = "Incentivo"));

        await Employee("ING1");
        // An other-income row that uses the type makes the delete on the next line return InUse.
        await Store(new OtrosIngreso { CiaCodigo = "0001", EmpCod = "ING1", TipoId = type.IdTipo });
        Assert.Equal(InUse, await Delete(new IncomeTypeViewPageViewModel(), t => t.IdTipo == type.IdTipo));
    }

    [Fact]
    public async Task A_per_capita_discount_needs_an_employee_of_the_company_once()
    {
        // The form is given its starting record through Descuento rather than Item before it
        // opens.
        var form = new InsuranceDiscountFormPageViewModel { Descuento = new DescuentoSeguroViewModel() };
        await form.OpenAsync(true);
        // An unknown employee code does not throw; it leaves the lookup message in Result and sets
        // no employee.
        await form.SetEmployeeAsync("NOPE");
        Assert.Equal("El empleado no existe", form.Result!.Message);
        // Saving with no valid employee gives a different message from the failed lookup above.
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Debe indicar el empleado", form.Result!.Message);

        await Employee("SEG1");
        await form.SetEmployeeAsync("SEG1");
        // A monthly amount of 1,200; PayrollTests shows it becoming 600 in a fortnightly payroll.
        form.Item!.SegDependiente = 1200;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // EmpNom holds the employee's first and last names joined by a space, filled in by
        // SetEmployeeAsync.
        Assert.Equal((Added, "Ana Peña"), (form.Result!.Message, form.EmpNom));
        var row = Assert.Single(await Load(new InsuranceDiscountViewPageViewModel()), d => d.EmpCod == "SEG1");
        Assert.Equal(1200, row.SegDependiente);
        Assert.Contains(await form.GetLookupAsync(), l => l.Id == row.Id && l.EmpNom == "Ana Peña");

        // A second per-capita discount for the same employee is refused through a new form.
        Assert.Equal("Este empleado ya tiene un descuento per cápita", await Save(new InsuranceDiscountFormPageViewModel(), new DescuentoSeguroViewModel(), d => d.EmpCod = "SEG1"));
    }

    [Fact]
    public async Task A_salary_advance_needs_an_employee_and_a_type_owes_its_amount_and_is_listed_by_employee()
    {
        // Without an employee the save is refused before the type is checked.
        Assert.Equal("Debe seleccionar un empleado", await Save(new SalaryAdvanceFormPageViewModel(), new NomPrestamoViewModel(), p => p.PreMonto = 100));
        await Employee("AVA1");
        // With the employee set, the missing type is the next rule that fails.
        Assert.Equal("Debe seleccionar un tipo de avance", await Save(new SalaryAdvanceFormPageViewModel(), new NomPrestamoViewModel(), p => (p.EmpCod, p.PreMonto) = ("AVA1", 100)));
        var type = new TiposPrestamo { CiaCodigo = "0001", TipoPrestamoNombre = "Personal" };
        await Store(type);
        // The starting item already carries the employee code, so the fill only sets the amount
        // and the type.
        Assert.Equal(Added, await Save(new SalaryAdvanceFormPageViewModel(), new NomPrestamoViewModel { EmpCod = "AVA1" }, p => (p.PreMonto, p.TipoPrestamoId) = (3000, type.TipoPrestamoId)));

        // The search text is the employee code, and exactly one advance matches it.
        var list = new SalaryAdvanceViewPageViewModel { SearchText = "AVA1" };
        await list.SearchCommand.ExecuteAsync(null);
        var advance = Assert.Single(list.Items);
        // A new advance starts with its balance equal to the amount (3,000) and is dated today.
        Assert.Equal((3000m, DateOnly.FromDateTime(DateTime.Today)), (advance.PreBalance, advance.PreFecha));
        Assert.Equal("Registro actualizado con éxito", await Save(new SalaryAdvanceFormPageViewModel(), advance, p => p.PreCuotas = 6, isNew: false));

        // Its cheque is voided with it, on a bank that checks the signed-in user's rights (not ADMIN's).
        await using (var context = new JaltanixContext())
        {
            // User 2 and its company link in SisMovCia are needed before the bank rights row below
            // can refer to user 2.
            context.SisUsuarios.Add(new SisUsuario { UsuaItem = 2, UsuaLogin = "CAJA", UsuaNombre = "Caja", UsuaClave = "", UsuaStatus = ' ', UsuaAutoriza = ' ' });
            context.SisMovCia.Add(new SisMovCium { UsuaItem = 2, CiaCodigo = "0001" });
            await context.SaveChangesAsync();
            // Adds an account, a CK document type, a bank BP with validarperban set, a
            // cntbancocentro row for user 2 on that bank, and a CK transaction with its item. It
            // then points the advance's documento_generado at that transaction's document.
            await context.Database.ExecuteSqlRawAsync($"""
                INSERT INTO cntrecue (cia_codigo, cuecue) VALUES ('0001', '1101');
                INSERT INTO cntretip (cia_codigo, tiptip) VALUES ('0001', 'CK');
                INSERT INTO cntrebat (cia_codigo, cueban, cuecue, tipban, validarperban) VALUES ('0001', 'BP', '1101', 'BP', true);
                INSERT INTO cntbancocentro (cia_codigo, usua_item, numcen, codban, usua_cheque) VALUES ('0001', 2, '', 'BP', 1);
                INSERT INTO cntretra (cia_codigo, pertra, lottra, tiptra, doctra, codban) VALUES ('0001', '202603', '202603', 'CK', 'BP000001', 'BP');
                INSERT INTO cntreite (cia_codigo, pertra, lottra, tiptra, doctra) VALUES ('0001', '202603', '202603', 'CK', 'BP000001');
                UPDATE nom_prestamo SET documento_generado = 'BP000001' WHERE prestamo_id = {advance.PrestamoId};
                """);
        }
        // The delete now runs as user 2, so the bank row inserted above for user 2 is what the
        // rights check reads.
        SharedData.UsuaItem = 2;
        Assert.Equal("Se ha eliminado con exito el registro", await Delete(list, p => p.PrestamoId == advance.PrestamoId));
        // The list held only this advance, so it is empty after the delete.
        Assert.Empty(list.Items);
        await using (var context = new JaltanixContext())
            Assert.Equal('*', (await context.Cntretras.SingleAsync()).Estado);
    }

    [Fact]
    public async Task A_commission_goes_into_an_open_payroll_of_the_company_and_is_listed_by_employee()
    {
        await Employee("COM1");
        // A closed payroll is created first, so the save below can be aimed at it and refused.
        var closed = await Payroll('C');
        // As EmployeeActions opens it: a new commission for the employee.
        var form = new CommissionFormPageViewModel { Comision = new ComisioneViewModel { EmpCod = "COM1", CiaCodigo = "0001" } };
        // The form opens on the commission set in Comision, which already holds the employee and
        // company.
        await form.OpenAsync(true);
        form.Item!.Monto = 750;
        (form.Item.Id, form.Item.TipoSecuencia) = (closed.Id, closed.TipoSecuencia);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // Pointing the item at the closed header's Id and sequence is refused.
        Assert.Equal("Debe seleccionar una nómina abierta", form.Result!.Message);

        // Payroll adds another type each call, so the open header has its own Id while its
        // sequence is also 1.
        var open = await Payroll('A');
        // Nominas is reloaded so that the open payroll inserted after OpenAsync becomes a choice.
        await form.LoadNominasAsync();
        // Picking SelectedNomina is enough for the next save to succeed.
        form.SelectedNomina = Assert.Single(form.Nominas, n => n.Id == open.Id);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal((Added, "Ana Peña"), (form.Result!.Message, form.EmpNom));
        // The lookup shows the payroll by its type description and the amount 750 entered above.
        Assert.Contains(await form.GetLookupAsync(), l => l.IdComision == form.Item!.IdComision && l.Nomina == "Quincenal" && l.Monto == 750);

        var list = new CommissionViewPageViewModel { SearchText = "COM1" };
        await list.SearchCommand.ExecuteAsync(null);
        // The search by employee code finds one commission, and its Id is the open payroll's.
        Assert.Equal(open.Id, Assert.Single(list.Items).Id);
    }

    [Fact]
    public async Task Other_income_of_an_employee_in_an_open_payroll_is_added_shown_and_removed()
    {
        await Employee("OTR1");
        var payroll = await Payroll('A');
        var type = new TiposIngreso { CiaCodigo = "0001", TipoNombre = "Bono", TipoMonto = 900, CuentaIncentivo = "" };
        await Store(type);

        // As NewOtherIncomeFormPage opened from the payroll: OpenAsync, then PreloadAsync.
        var form = new NewOtherIncomeFormPageViewModel();
        await form.OpenAsync(true);
        // Preloading fills the employee (EmpNom gets the full name) and the payroll, which is why
        // the first save fails only on the missing type.
        await form.PreloadAsync("OTR1", payroll.Id, payroll.TipoSecuencia);
        Assert.Equal("Ana Peña", form.EmpNom);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Debe seleccionar un tipo", form.Result!.Message);
        // The income types are loaded only on request; before this call Tipos does not contain the
        // "Bono" type.
        await form.LoadTiposIngresoAsync();
        form.Item!.TipoId = Assert.Single(form.Tipos, t => t.TipoNombre == "Bono").IdTipo;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal(Added, form.Result!.Message);

        // A second preload reloads Rows for that employee and payroll, which now hold the one
        // entry just saved.
        await form.PreloadAsync("OTR1", payroll.Id, payroll.TipoSecuencia);
        form.SelectedRow = Assert.Single(form.Rows);
        // Removing the selected row empties Rows, since it was the only entry.
        await form.RemoveRowCommand.ExecuteAsync(null);
        Assert.Empty(form.Rows);
    }

    [Fact]
    public async Task Other_discounts_are_refused_outside_an_open_payroll_and_New_keeps_the_payroll_shown()
    {
        await Employee("OTD1");
        var type = new TiposDescuento { CiaCodigo = "0001", TipoNombre = "Uniforme", TipoMonto = 300, CuentaDescuento = "" };
        await Store(type);
        var closed = await Payroll('C');

        // From the menu: no payroll preselected, and a closed one is not offered.
        var form = new NewOtherDiscountFormPageViewModel();
        await form.OpenAsync(true);
        // Opened from the menu, the payroll choices leave out the closed payroll.
        Assert.DoesNotContain(form.Nominas, n => n.Id == closed.Id);
        await form.SetEmployeeAsync("OTD1");
        form.Item!.TipoId = type.IdTipo;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // With employee and type set but no open payroll chosen, the save is refused.
        Assert.Equal("Debe seleccionar una nómina abierta", form.Result!.Message);

        var open = await Payroll('A');
        // The form is opened again so its choices are reloaded after the open payroll was
        // inserted.
        await form.OpenAsync(true);
        // The preload passes the open payroll's Id with sequence 0, and the save below still
        // succeeds.
        await form.PreloadAsync("OTD1", open.Id, 0);
        form.Item!.TipoId = type.IdTipo;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal(Added, form.Result!.Message);

        // The ribbon's New, then the employee and type again: the payroll still shown is the new entry's.
        form.RibbonNewCommand.Execute(null);
        await form.SetEmployeeAsync("OTD1");
        form.Item!.TipoId = type.IdTipo;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // The second save succeeding shows the payroll was carried over to the new entry.
        Assert.Equal(Added, form.Result!.Message);
    }

    [Fact]
    public async Task An_ISR_table_needs_a_code_is_listed_edited_kept_unique_and_deleted()
    {
        // An empty code is refused before anything is stored.
        Assert.Equal("El código de la tabla es obligatorio", await Save(new IncomeTaxTableFormPageViewModel(), new NomTablaisrViewModel(), _ => { }));
        Assert.Equal(Added, await Save(new IncomeTaxTableFormPageViewModel(), new NomTablaisrViewModel(), t => (t.Codigo, t.Desdef, t.Hastav1, t.Porcie2) = ("2026", new DateOnly(2026, 1, 1), 416220m, 15m)));
        var list = new IncomeTaxTableViewPageViewModel();
        var table = Assert.Single(await Load(list), t => t.Codigo == "2026");
        // Edits the third-bracket rate of the listed table to 20.
        Assert.Equal("Registro actualizado con éxito", await Save(new IncomeTaxTableFormPageViewModel(), table, t => t.Porcie3 = 20, isNew: false));
        // A new table with the code of an existing one is refused.
        Assert.Equal("Ya existe una tabla con ese código", await Save(new IncomeTaxTableFormPageViewModel(), new NomTablaisrViewModel(), t => t.Codigo = "2026"));
        // After the refused duplicate, the stored table still has the edited rate.
        Assert.Equal(20, Assert.Single(await Load(list), t => t.Codigo == "2026").Porcie3);
        // Nothing references the table, so the delete succeeds.
        Assert.Equal("Se ha eliminado con exito el registro", await Delete(list, t => t.Codigo == "2026"));
    }

    [Fact]
    public async Task Holiday_days_are_other_income_of_the_configured_holiday_type()
    {
        await Employee("FER1");
        var payroll = await Payroll('A');
        var income = new TiposIngreso { CiaCodigo = "0001", TipoNombre = "Días feriados", CuentaIncentivo = "" };
        var discount = new TiposDescuento { CiaCodigo = "0001", TipoNombre = "Licencia", CuentaDescuento = "" };
        await Store(income);
        await Store(discount);
        // ExecuteSqlInterpolatedAsync sends the interpolated values as parameters. The same income
        // type is stored as both the holiday and the double-hours type.
        await using (var context = new JaltanixContext())
            await context.Database.ExecuteSqlInterpolatedAsync($@"INSERT INTO configuracione (cia_codigo, tipo_nomina, tipo_ingreso_dias_feriados, tipo_ingreso_horas_doble, tipo_descuento_licencia_hosp)
                VALUES ('0001', {payroll.Id}, {income.IdTipo}, {income.IdTipo}, {discount.IdTipo}) ON CONFLICT (cia_codigo) DO NOTHING");
        // ON CONFLICT DO NOTHING keeps any configuration row that already exists for the company,
        // so the configured holiday type is read back instead of assuming income.IdTipo.
        var holidayType = await new JaltanixContext().Configuraciones.Where(c => c.CiaCodigo == "0001").Select(c => c.TipoIngresoDiasFeriados).SingleAsync();

        var form = new EmployeeHolidaysPageViewModel();
        await form.OpenAsync(true);
        // The preload gives the payroll but no employee, so the first save is refused for the
        // missing employee.
        await form.PreloadAsync(null, payroll.Id, payroll.TipoSecuencia);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Debe seleccionar un empleado", form.Result!.Message);
        await form.SetEmployeeAsync("FER1");
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal(Added, form.Result!.Message);
        // Exactly one other-income row exists for the employee, and its type is the configured
        // holiday type, not one picked on the form.
        Assert.Equal(holidayType, Assert.Single(await new JaltanixContext().OtrosIngresos.Where(o => o.EmpCod == "FER1").ToListAsync()).TipoId);
    }
}
