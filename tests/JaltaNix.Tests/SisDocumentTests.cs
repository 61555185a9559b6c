using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.DataServices.Services.UserPermission;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>The map page (#18), the audit trail (#19), Word templates (#20) and documents from them (#21).</summary>
[Collection("database"), FreshDatabase]
public class SisDocumentTests
{
    public SisDocumentTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    private static async Task AddEmployee(string code)
    {
        await using var context = new JaltanixContext();
        if (await context.NomEmpleados.AnyAsync(e => e.EmpCod == code)) return;
        context.NomEmpleados.Add(new NomEmpleado
        {
            CiaCodigo = "0001", EmpCod = code, EmpNombres = "Ana", EmpApellidos = "Peña", EmpNom = "Ana Peña", EmpCed = "001-1234567-8",
            EmpCargo = "Contadora", EmpSue = 25000, EmpFechai = new(2021, 5, 3), EmpImagen = [],
        });
        await context.SaveChangesAsync();
    }

    private static byte[] Docx(string text)
    {
        var stream = new MemoryStream();
        using (var word = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            word.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text(text)))));
        return stream.ToArray();
    }

    private static string Text(byte[] docx) => WordprocessingDocument.Open(new MemoryStream(docx), false).MainDocumentPart!.Document.Body!.InnerText;

    [Fact]
    public async Task The_map_lists_every_punch_location_or_those_of_the_punch_employee()
    {
        await AddEmployee("MAP1");
        await using (var context = new JaltanixContext())
        {
            var sede = new PoncheLocalizacion { LocationName = "Mapa sede", Location = "Calle 1", Latitude = 18.47m, Longitude = -69.93m };
            context.PoncheLocalizacions.AddRange(sede, new PoncheLocalizacion { LocationName = "Mapa almacén", Location = "Calle 2", Latitude = 19.45m, Longitude = -70.69m });
            context.NomEmpleadoPoncheLocalizacions.Add(new NomEmpleadoPoncheLocalizacion { CiaCodigo = "0001", EmpCod = "MAP1", Location = sede });
            await context.SaveChangesAsync();
        }
        // The menu reaches the map (with no punch: every location), the audit trail and the template pages.
        var routes = (await new UsuarioModulosService().GetModulosWithInclude(1m, "0001")).SelectMany(x => x.Pantallas).Select(p => p.Ruta).ToList();
        Assert.All(new[] { "/Utilities/MapViewPage.xaml", "/Pages/Sis/Audit/AuditViewPage.xaml", "/Pages/Sis/ReportTemplate/ReportTemplateManagerPage.xaml",
            "/Pages/Sis/ReportTemplate/ReportGeneratorPage.xaml" }, r => Assert.Contains(r, routes));
        var menu = new MapViewPageViewModel();
        await menu.LoadData();
        Assert.Contains(menu.Locations, l => (l.LocationName, l.Latitude, l.Longitude) == ("Mapa almacén", 19.45m, -70.69m));

        var punch = new MapViewPageViewModel();
        await punch.LoadData("MAP1 ");
        Assert.Equal([("Mapa sede", 18.47m, -69.93m)], punch.Locations.Select(l => (l.LocationName, l.Latitude, l.Longitude)));
    }

    [Fact]
    public async Task The_audit_trail_shows_saved_changes_by_action_and_refuses_a_reversed_range()
    {
        var service = new GenericService<NomTipoSangre>();
        var added = new NomTipoSangre { SanNombre = "AB+" };
        Assert.True(await service.AddAsync(added));
        Assert.True(await new GenericService<NomTipoSangre>().DeleteAsync(new NomTipoSangre { IdSangre = added.IdSangre, SanNombre = "AB+" }));
        string key = $"IdSangre={added.IdSangre}";

        // As the page: LoadData from the constructor, then a filter change runs Buscar.
        var page = new AuditViewPageViewModel { Texto = nameof(NomTipoSangre) };
        int notified = 0;
        page.Notification += (_, _) => notified++;
        await page.LoadData();
        Assert.True(page.Result.Success, page.Result.Message);
        Assert.Contains(page.Usuarios, u => u.Id == 1);
        var details = page.Transacciones.SelectMany(t => t.Detalles).Where(d => d.LlavePrimaria == key).ToList();
        Assert.Equal(["Eliminar", "Agregar"], details.Select(d => d.TipoAccionTexto));
        Assert.Contains(details[1].Cambios, c => c.Campo == "SanNombre" && c.Despues == "AB+");

        page.TipoAccion = "Deleted";
        await page.BuscarCommand.ExecuteAsync(null);
        Assert.All(page.Transacciones.SelectMany(t => t.Detalles), d => Assert.Equal("Deleted", d.TipoAccion));
        await page.NextPageCommand.ExecuteAsync(null);
        Assert.Equal(0, page.PageIndex);

        (page.FechaInicio, page.FechaFin) = (DateTime.Today, DateTime.Today.AddDays(-1));
        await page.BuscarCommand.ExecuteAsync(null);
        Assert.Equal((false, "La fecha final no puede ser anterior a la inicial"), (page.Result.Success, page.Result.Message));
        Assert.Equal(4, notified);
    }

    [Fact]
    public async Task Templates_are_uploaded_listed_edited_replaced_and_deleted_and_need_name_and_file()
    {
        var page = new ReportTemplateManagerPageViewModel();
        await page.LoadData();
        Assert.Contains(page.ModuleOptions, m => m.Code == "WorkContract");

        page.SelectedTemplate!.ModuleCode = "Cartas";
        await page.SaveTemplate();
        Assert.Equal("El nombre de la plantilla es obligatorio", page.OperationResult.Message);
        page.SelectedTemplate.Name = "Carta de trabajo";
        await page.SaveTemplate();
        Assert.Equal("Seleccione el archivo Word (.docx) de la plantilla", page.OperationResult.Message);

        // As a file dropped on the page, then the save button.
        page.SetPendingFile("Carta.docx", Docx("v1"));
        await page.SaveTemplate();
        Assert.True(page.OperationResult.Success, page.OperationResult.Message);
        var row = Assert.Single(page.Templates, t => t.Name == "Carta de trabajo");
        Assert.Equal(("Cartas", "Cartas"), (row.ModuleCode, row.ModuleName));
        Assert.Contains(page.ModuleOptions, m => m.Code == "Cartas");

        // A new upload with the same name and type replaces the file; an edit keeps it.
        page.SelectedTemplate = new() { Name = "Carta de trabajo", ModuleCode = "Cartas" };
        page.SetPendingFile("Carta2.docx", Docx("v2"));
        await page.SaveTemplate();
        page.SelectedTemplate = row = Assert.Single(page.Templates, t => t.Name == "Carta de trabajo");
        row.Description = "Para bancos";
        await page.SaveTemplate();
        Assert.Equal("Para bancos", Assert.Single(page.Templates, t => t.Name == "Carta de trabajo").Description);
        Assert.Equal("v2", Text((await WordTemplatePdfService.GetTemplateBytesAsync(row.Id))!.Value.bytes));

        // As the Word edit session does when Word saves.
        await page.UpdateTemplateFile(row.Id, row.Name, Docx("v3"));
        Assert.Equal("v3", Text((await WordTemplatePdfService.GetTemplateBytesAsync(row.Id))!.Value.bytes));

        page.SelectedTemplate = row;
        await page.DeleteTemplate();
        Assert.True(page.OperationResult.Success);
        Assert.DoesNotContain(page.Templates, t => t.Name == "Carta de trabajo");
        await page.DeleteTemplate();
        Assert.Equal("Seleccione una plantilla", page.OperationResult.Message);
    }

    [Fact]
    public async Task A_document_is_generated_from_a_template_for_an_employee()
    {
        await AddEmployee("DOC1");
        var manager = new ReportTemplateManagerPageViewModel();
        await manager.LoadData();
        (manager.SelectedTemplate!.Name, manager.SelectedTemplate.ModuleCode) = ("Constancia", "Constancias");
        manager.SetPendingFile("Constancia.docx", Docx("(nombre_empleado), cédula (cedula_empleado), gana (sueldo_empleado) desde (fecha_ingreso)."));
        await manager.SaveTemplate();

        var page = new ReportGeneratorPageViewModel();
        await page.LoadData();
        page.SelectedTemplateType = Assert.Single(page.TemplateTypes, t => t.Name == "Constancias");
        await page.LoadTemplates(page.SelectedTemplateType);
        Assert.Equal("Constancia", page.SelectedTemplate!.Name);

        page.EmpCod = "NOEXISTE";
        await page.ResolveEmployeeByCodeAsync();
        Assert.Null(page.SelectedEmployee);

        // As the Generate button: resolve the typed code, fill the template.
        page.EmpCod = " DOC1";
        await page.ResolveEmployeeByCodeAsync();
        var docx = ReportTemplateEngine.Process(page.SelectedTemplate.TemplateFile, page.BuildPlaceholders(), page.BuildImagePlaceholders());
        Assert.Equal("Ana Peña, cédula 001-1234567-8, gana 25,000.00 desde 03/05/2021.", Text(docx));

        page.Reset();
        Assert.Equal((null, null, null), (page.EmpCod, page.SelectedEmployee, page.SelectedTemplateType));
    }
}
