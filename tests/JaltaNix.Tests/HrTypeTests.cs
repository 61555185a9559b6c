/*
 * Drives the HR catalog pages' view models the way their pages do, against a fresh database, and
 * checks the stored results. The helpers Save, Load and Delete copy the order of calls a form or
 * list page makes: pick the item, open, edit if it is stored, fill, then save or delete. Add
 * writes rows straight through the data context, with a shared employee they can point at, to put
 * a record in use and show the block on deleting it. Every test runs as company "0001", set in the
 * constructor. The later tests cover a work contract filled into a Word template and the bonus
 * split of a profit.
 */
using JaltaNix.Data.Data;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>HR catalogs through the view models their pages drive.</summary>
[Collection("database"), FreshDatabase]
public class HrTypeTests
{
    /// <summary>
    /// Message every list or form returns when a delete is refused because other rows still point
    /// at the record.
    /// </summary>
    private const string InUse = "Este registro no se puede eliminar pues tiene datos dependientes";

    /// <summary>
    /// Runs before each test, so each one starts as user 1 in company "0001"; saved records take
    /// their company from SharedData.CiaCodigo and lists filter on it, which is why the bank test
    /// can switch to "0002" and see nothing.
    /// </summary>
    public HrTypeTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>As a form page does: Item from the list, OpenAsync, Edit for a stored one, fill, Save.</summary>
    private static async Task<Result> Save<TE, TM>(FormPageViewModel<TE, TM> form, TM item, Action<TM> fill, bool isNew = true)
        where TE : class where TM : class
    {
        // The item must be set before OpenAsync, since opening acts on the item the list handed
        // over.
        form.Item = item;
        await form.OpenAsync(isNew);
        // A stored record opens read-only, so Edit has to run before its fields are changed and
        // saved.
        if (!isNew) form.RibbonEditCommand.Execute(null);
        // Filling after OpenAsync and Edit means the values land on whatever Item the form holds
        // once opened.
        fill(form.Item!);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        return form.Result!;
    }

    /// <summary>
    /// Returns the list's Items after LoadCommand, so a call gives the current database state, not
    /// an earlier snapshot.
    /// </summary>
    private static async Task<List<TM>> Load<TE, TM>(ListPageViewModel<TE, TM> list) where TE : class where TM : class
    {
        await list.LoadCommand.ExecuteAsync(null);
        return list.Items;
    }

    private static async Task<Result> Delete<TE, TM>(ListPageViewModel<TE, TM> list, Func<TM, bool> row) where TE : class where TM : class
    {
        // Reloads first so the selected row is a fresh one; Single throws unless exactly one row
        // matches.
        list.SelectedItem = (await Load(list)).Single(row);
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        return list.Result!;
    }

    /// <summary>
    /// Each call makes sure employee HR2 exists exactly once before saving the rows, since several
    /// tests reference it and a second insert would repeat its key. With no rows it only creates
    /// that employee.
    /// </summary>
    private static async Task Add(params object[] rows)
    {
        await using var context = new JaltanixContext();
        if (!await context.NomEmpleados.AnyAsync(e => e.EmpCod == "HR2"))
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "HR2", EmpNombres = "Ana", EmpApellidos = "Rosa", EmpImagen = [] });
        context.AddRange(rows);
        await context.SaveChangesAsync();
    }

    [Fact]
    public async Task Trainings_need_a_centre_are_listed_for_the_company_edited_and_kept_while_employees_took_them()
    {
        var centre = new Centro { Nombre = "INFOTEP" };
        await Add(centre);
        var form = new TrainingFormPageViewModel();
        // A training without a centre is refused with a message and is not stored; the second save
        // with the centre's generated Id succeeds.
        Assert.Equal("Debe seleccionar el centro de la capacitación", (await Save(form, new CapacitacioneViewModel(), t => t.Curso = "Excel")).Message);
        Assert.True((await Save(form, new CapacitacioneViewModel(), t => (t.Curso, t.IdCentro) = ("Excel", centre.Id))).Success);

        var list = new TrainingViewPageViewModel();
        var training = Assert.Single(await Load(list), t => t.Curso == "Excel");
        // The company comes from SharedData, not from anything the form filled.
        Assert.Equal("0001", training.CiaCodigo);
        Assert.True((await Save(new TrainingFormPageViewModel(), training, t => t.Horas = 8, isNew: false)).Success);

        // Linking the training to an employee makes the delete below fail, and the reload shows
        // the edited hours were kept.
        await Add(new CapacitacionesEmpleado { IdCapacitaciones = training.Id, CiaCodigo = "0001", EmpCod = "HR2" });
        Assert.Equal(InUse, (await Delete(list, t => t.Id == training.Id)).Message);
        Assert.Equal(8, (await Load(list)).Single(t => t.Id == training.Id).Horas);
    }

    [Fact]
    public async Task Admonition_types_need_a_unique_name_and_are_kept_while_an_admonition_uses_them()
    {
        Assert.Equal("El nombre del tipo de amonestación es obligatorio",
            (await Save(new AdmonitionTypeFormPageViewModel(), new NomTipoAmonestacionViewModel(), _ => { })).Message);
        Assert.True((await Save(new AdmonitionTypeFormPageViewModel(), new NomTipoAmonestacionViewModel(), t => t.TipoAmoNombre = "Tardanza")).Success);
        // A second type with the same name is refused, so names are unique among these types.
        Assert.Equal("Ya existe un tipo de amonestación con este nombre",
            (await Save(new AdmonitionTypeFormPageViewModel(), new NomTipoAmonestacionViewModel(), t => t.TipoAmoNombre = "Tardanza")).Message);

        var list = new AdmonitionTypeViewPageViewModel();
        var type = Assert.Single(await Load(list), t => t.TipoAmoNombre == "Tardanza");
        // An admonition pointing at the type keeps it from being deleted through the list.
        await Add(new NomEmpAmonestacione { CiaCodigo = "0001", EmpCod = "HR2", IdTipoAmonestacion = type.IdTipoAmonestacion, AmoFecha = new DateOnly(2026, 4, 1) });
        Assert.Equal(InUse, (await Delete(list, t => t.IdTipoAmonestacion == type.IdTipoAmonestacion)).Message);
    }

    [Fact]
    public async Task Medical_license_types_are_added_edited_and_deleted_from_their_form()
    {
        var form = new MedicalLicenseTypeFormPageViewModel();
        Assert.True((await Save(form, new NomTiposLicenciasMedicaViewModel(), t => (t.TipoLicNombre, t.TipoLicDias) = ("Maternidad", 98))).Success);
        var list = new MedicalLicenseTypeViewPageViewModel();
        var type = Assert.Single(await Load(list), t => t.TipoLicNombre == "Maternidad");
        // Reuses the same form with the loaded row as a stored record, so Save runs Edit before
        // changing the percentage.
        Assert.True((await Save(form, type, t => t.TipoPorcientoDescontar = 50, isNew: false)).Success);
        Assert.Equal(50, (await Load(list)).Single(t => t.IdTipoLicencia == type.IdTipoLicencia).TipoPorcientoDescontar);

        // Deleting from the form raises its Deleted event; the flag proves it fired, and the
        // reload proves the row is gone.
        bool deleted = false;
        form.Deleted += (_, _) => deleted = true;
        await form.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.True(deleted);
        Assert.DoesNotContain(await Load(list), t => t.IdTipoLicencia == type.IdTipoLicencia);
    }

    [Fact]
    public async Task Permission_types_are_listed_after_saving_and_a_free_one_is_deleted_from_the_list()
    {
        Assert.True((await Save(new PermissionTypeFormPageViewModel(), new NomTippermisoViewModel(), t => t.TipopNombre = "Estudios")).Success);
        Assert.Equal("Ya existe un tipo de permiso con este nombre",
            (await Save(new PermissionTypeFormPageViewModel(), new NomTippermisoViewModel(), t => t.TipopNombre = "Estudios")).Message);
        var list = new PermissionTypeViewPageViewModel();
        // A type nothing references deletes from the list, and the list's Items no longer hold it
        // without a reload.
        Assert.True((await Delete(list, t => t.TipopNombre == "Estudios")).Success);
        Assert.DoesNotContain(list.Items, t => t.TipopNombre == "Estudios");
    }

    [Fact]
    public async Task Recognition_motives_need_a_description_and_are_kept_while_a_recognition_uses_them()
    {
        Assert.Equal("La descripción del motivo es obligatoria", (await Save(new MotiveFormPageViewModel(), new MotivoViewModel(), _ => { })).Message);
        Assert.True((await Save(new MotiveFormPageViewModel(), new MotivoViewModel(), m => m.Descripcion = "Puntualidad")).Success);
        var list = new MotiveViewPageViewModel();
        var motive = Assert.Single(await Load(list), m => m.Descripcion == "Puntualidad");
        // A recognition pointing at the motive blocks its delete.
        await Add(new Reconocimiento { CiaCodigo = "0001", EmpCod = "HR2", IdMotivo = motive.Id });
        Assert.Equal(InUse, (await Delete(list, m => m.Id == motive.Id)).Message);
    }

    [Fact]
    public async Task Sanction_types_keep_their_old_rules_through_the_page_bases()
    {
        // Typed as the base form class so the test goes through the shared page logic, not members
        // of the derived class.
        FormPageViewModel<NomTipoSancione, NomTipoSancioneViewModel> form = new SanctionsTypeFormPageViewModel();
        Assert.True((await Save(form, new NomTipoSancioneViewModel(), t => t.TipoSanNombre = "Suspensión")).Success);
        // A note left unset is stored as an empty string, not as null.
        Assert.Equal("", (await new JaltanixContext().NomTipoSanciones.SingleAsync(t => t.TipoSanNombre == "Suspensión")).TipoSanNota);
        Assert.Equal("Ya existe una TipoSancion con este nombre",
            (await Save(new SanctionsTypeFormPageViewModel(), new NomTipoSancioneViewModel(), t => t.TipoSanNombre = "Suspensión")).Message);

        // After saving, form.Item holds the generated IdTipoSancion, which the sanction row then
        // references, so deleting from the form is refused.
        await Add(new NomEmpSancione { CiaCodigo = "0001", EmpCod = "HR2", IdTipoSancion = form.Item!.IdTipoSancion });
        await form.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.Equal(InUse, form.Result!.Message);
        Assert.Contains(await Load(new SanctionsTypeViewPageViewModel()), t => t.TipoSanNombre == "Suspensión");
    }

    [Fact]
    public async Task Banks_belong_to_the_company_need_a_free_code_and_are_kept_while_an_employee_is_paid_through_them()
    {
        var form = new BankMaintenanceFormPageViewModel();
        // A bank needs a code; a second bank with the same code is refused even with another name.
        Assert.Equal("El código del banco es obligatorio", (await Save(form, new CxcBancoViewModel(), b => b.BancNombre = "Banco Popular")).Message);
        Assert.True((await Save(form, new CxcBancoViewModel(), b => (b.BancCodigo, b.BancNombre) = ("BPD", "Banco Popular"))).Success);
        Assert.Equal("Ya existe un banco con este código",
            (await Save(new BankMaintenanceFormPageViewModel(), new CxcBancoViewModel(), b => (b.BancCodigo, b.BancNombre) = ("BPD", "Otro"))).Message);

        var lookup = new BankMaintenanceFormPageViewModel();
        // The lookup returns only this company's banks, here the one just saved, and
        // LoadRecordAsync fills Banco by code with its company and name.
        var bank = Assert.Single(await lookup.GetLookupAsync());
        await lookup.LoadRecordAsync(bank.BancCodigo);
        Assert.Equal(("0001", "Banco Popular"), (lookup.Banco!.CiaCodigo, lookup.Banco.BancNombre));

        var list = new BankMaintenanceViewPageViewModel();
        // Called with no rows to make sure employee HR2 exists before it is paid through the bank.
        await Add();
        await using (var context = new JaltanixContext())
            await context.NomEmpleados.Where(e => e.EmpCod == "HR2").ExecuteUpdateAsync(s => s.SetProperty(e => e.BancCodigo, "BPD"));
        Assert.Equal(InUse, (await Delete(list, b => b.BancCodigo == "BPD")).Message);
        // Switching company makes the same list load empty, showing banks are listed per company.
        SharedData.CiaCodigo = "0002";
        Assert.Empty(await Load(list));
    }

    [Fact]
    public async Task A_work_contract_needs_its_hours_and_an_employee_and_fills_the_company_Word_template()
    {
        var contract = new WorkContractFormPageViewModel();
        // The first check fails on the missing weekday start hour; once all hours are set the next
        // check fails on the missing employee, so the hours are checked first.
        await contract.LoadData();
        Assert.Equal("Debe establecer una hora inicial para el horario de lunes a viernes", contract.Result.Message);
        (contract.HoraInicioLunes, contract.HoraFinLunes, contract.HoraInicioSabado, contract.HoraFinSabado, contract.HoraInicioAlmuerzo, contract.HoraFinAlmuerzo) =
            ("08:00", "17:00", "08:00", "12:00", "12:00", "13:00");
        await contract.LoadData();
        Assert.Equal("Debe seleccionar un nomEmpleado", contract.Result.Message);

        var type = new ReportTemplatesType { CiaCodigo = "0001", Name = "WorkContract" };
        // Stores the template type and the legal representative's settings, with their
        // nationality, city, province and country created through navigation properties.
        await Add(type, new NomConfLiquidacionInfo
        {
            AdmNombre = "Marta Peña", AdmEstadoCivil = "CASADA", AdmCedula = "001-0000001-1", AdmDireccion = "C/ Duarte 1",
            Nacionalidad = new NomNacionalidade { NacNombre = "Dominicana" },
            Ciudad = new SisCiudade { CiuNombre = "Santiago", SisProvincium = new SisProvincium { ProvNombre = "Santiago", IdPaisNavigation = new SisPaise() } },
        });
        await using (var context = new JaltanixContext())
        {
            contract.Empleado = await context.NomEmpleados.SingleAsync(e => e.EmpCod == "HR2");
            // The template is a one-paragraph document built by Docx, with its two placeholders
            // written in parentheses.
            context.ReportTemplates.Add(new ReportTemplate { CiaCodigo = "0001", IdType = type.Id, Name = "Contrato", TemplateFile = Docx("Entre (propietario) y (nombre_empleado)."), CreatedAt = DateTime.Now });
            await context.SaveChangesAsync();
        }
        // With an employee and these settings saved, LoadData fills RepresentanteLegal from them.
        await contract.LoadData();
        Assert.Equal("Marta Peña", contract.RepresentanteLegal.AdmNombre);

        // As the page's "Contrato Word" button: the template of type WorkContract with the placeholders filled.
        var document = await WordTemplatePdfService.ProcessAsync(type.Id, new() { ["propietario"] = contract.RepresentanteLegal.AdmNombre, ["nombre_empleado"] = "Ana Rosa" });
        using var word = WordprocessingDocument.Open(new MemoryStream(document!), false);
        Assert.Equal("Entre Marta Peña y Ana Rosa.", word.MainDocumentPart!.Document.Body!.InnerText);
    }

    [Fact]
    public async Task Bonuses_share_the_profit_by_salary_up_to_the_legal_cap_and_are_saved_for_the_year()
    {
        // Two employees with monthly salaries 30000 and 20000; the second started in March 2024,
        // so inside the bonus year.
        await Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "BON1", EmpNom = "Rosa Díaz", EmpNombres = "Rosa", EmpApellidos = "Díaz", EmpImagen = [], EmpSue = 30000, EmpFechai = new(2020, 1, 1) },
            new NomEmpleado { CiaCodigo = "0001", EmpCod = "BON2", EmpNom = "Juan Gil", EmpNombres = "Juan", EmpApellidos = "Gil", EmpImagen = [], EmpSue = 20000, EmpFechai = new(2024, 3, 1) });
        await using (var context = new JaltanixContext())
        {
            // Inserted with SQL: one payroll type flagged for bonuses and one not, then a header
            // using the bonus type's id with sequence 7.
            await context.Database.ExecuteSqlRawAsync("INSERT INTO nom.tipos_nominas (cia_codigo, tipo_descripcion, nomina_bonificacion) VALUES ('0001', 'Bonificación', true), ('0001', 'Quincenal', false)");
            int id = await context.TiposNominas.Where(t => t.TipoDescripcion == "Bonificación").Select(t => t.Id).SingleAsync();
            await context.Database.ExecuteSqlRawAsync($"INSERT INTO nom.encabezado (id, cia_codigo, tipo_secuencia, tipo_estado, fecha_inicio, fecha_final, fecha_cierre, fecha_add, fecha_pago) VALUES ({id}, '0001', 7, 'A', '2025-01-01', '2025-01-15', '2025-01-15', now(), '2025-01-15')");
        }

        // As BonusFormPage: the period, the payrolls, then what its fields bind (payroll, sequence, profit, F5).
        var bonus = new BonusFormPageViewModel { StartYearSelected = new(2024, 1, 1), EndYearSelected = new(2024, 12, 31) };
        // LoadNomina offers only the bonus payroll, so exactly one is listed; saving before one is
        // chosen is refused.
        await bonus.LoadNomina();
        var payroll = Assert.Single(bonus.Nominas);
        await bonus.SaveCommand.ExecuteAsync(null);
        Assert.Equal("Debe seleccionar la nómina de bonificación", bonus.Result.Message);
        bonus.SelectedNominaId = payroll.NominId;
        // Choosing a payroll fills SecuenciaList in the background, so the loop polls every 20 ms
        // for at most 100 tries, about two seconds.
        for (int i = 0; i < 100 && bonus.SecuenciaList.Count == 0; i++) await Task.Delay(20);
        bonus.SelectedSequenceBonus = Assert.Single(bonus.SecuenciaList);
        bonus.GrossProfitToEmployees = 100000;
        await bonus.CallSearchCommand.ExecuteAsync(null);

        var senior = bonus.Bonificacion.Single(b => b.EmployeeId == "BON1");
        var junior = bonus.Bonificacion.Single(b => b.EmployeeId == "BON2");
        // The profit of 100000 is split by salary, 30000 to 20000, giving 60000 and 40000. The
        // first share is paid in full; the second is cut by the legal cap to 37767.52.
        Assert.Equal((60000m, 60000m), (senior.CompanyProfit, senior.AmountProfit));
        Assert.Equal((40000m, 37767.52m), (junior.CompanyProfit, junior.AmountProfit));
        senior.RefundAmount = 500;
        // Totals are recomputed after the refund: 60000 + 37767.52 + 500 = 98267.52.
        bonus.CalculateTotals();
        Assert.Equal(98267.52m, bonus.NetProfit);

        await bonus.SaveCommand.ExecuteAsync(null);
        Assert.True(bonus.Result.Success, bonus.Result.Message);
        await using var db = new JaltanixContext();
        var saved = await db.NomBonificacions.Where(b => b.Ano == "2024").OrderBy(b => b.EmpCod).ToListAsync();
        // Each saved amount includes its refund, so the first employee gets 60000 + 500 = 60500,
        // and both rows keep the chosen sequence 7.
        Assert.Equal([("BON1", 60500m, 7), ("BON2", 37767.52m, 7)], saved.Select(b => (b.EmpCod!, b.Monto, b.TipoNominaSecuencia ?? 0)));
    }

    [Fact]
    public async Task The_bonus_summary_splits_the_salaries_of_the_period()
    {
        await Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "BF1", EmpNombres = "Rosa", EmpApellidos = "Díaz", EmpImagen = [], EmpSue = 30000, EmpFechai = new(2020, 1, 1), EmpAct = 'V' },
            new NomEmpleado { CiaCodigo = "0001", EmpCod = "BF2", EmpNombres = "Juan", EmpApellidos = "Gil", EmpImagen = [], EmpSue = 20000, EmpFechai = new(2024, 3, 1), EmpAct = 'L' });
        // As BonusFormPage: the period, the profit, then F5.
        var bonus = new BonusFormPageViewModel { StartYearSelected = new(2024, 1, 1), EndYearSelected = new(2024, 12, 31), GrossProfitToEmployees = 100000 };
        await bonus.CallSearchCommand.ExecuteAsync(null);
        // The test expects 30000 and 20000 to come out as separate salary totals for the period,
        // with the active, on-leave and liquidated states in separate fields. The deductions are
        // 40000 − 37767.52 = 2232.48.
        Assert.Equal((30000m, 60000m, 20000m, 30000m, 20000m, 2232.48m), (bonus.PreviousSalaryPerYear, bonus.PreviousPayrollTwoMonthsPerYear,
            bonus.TotalIncome, bonus.FurloughSalary, bonus.LiquidatedSalaries, bonus.TotalDeductionsFromEmployee));
    }

    /// <summary>
    /// Builds a minimal Word document in memory holding one paragraph with one run of text. The
    /// document is disposed before ToArray so its content is written to the stream.
    /// </summary>
    private static byte[] Docx(string text)
    {
        var stream = new MemoryStream();
        using (var word = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            word.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text(text)))));
        return stream.ToArray();
    }
}
