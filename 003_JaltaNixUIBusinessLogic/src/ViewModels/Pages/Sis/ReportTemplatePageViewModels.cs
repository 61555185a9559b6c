/*
 * Two pages around the active company's Word report templates. The manager lists templates with
 * their type and size, and holds a pending .docx until the next save. It saves by finding or
 * creating the type row, then either inserting through WordTemplatePdfService or updating the row
 * directly. Each operation reports through Notify. The generator loads a type's templates when the
 * type is picked, resolves an employee by code, and builds the text and image placeholder maps the
 * page fills in.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Admin;
using JaltaNix.Utilities;
using JaltaNix.Utilities.NumberByLetter;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

/// <summary>A template type (report_templates_type.name) offered as the template's module.</summary>
public record ReportModuleOption(string Code, string Name);

/// <summary>
/// Word templates of the active company: upload a .docx under a type, edit its name, description
/// and type, replace its file (Word edit session) and delete it.
/// </summary>
public partial class ReportTemplateManagerPageViewModel : ObservableObject
{
    /// <summary>The types the program asks for by name (the work contract form asks for WorkContract).</summary>
    public static readonly ReportModuleOption[] KnownModules = [new("WorkContract", "Contrato de trabajo")];

    [ObservableProperty] private List<SysReportTemplateViewModel> templates = [];
    [ObservableProperty] private SysReportTemplateViewModel? selectedTemplate = new();
    /// <summary>
    /// Holds only the known types until LoadData adds the company's own.
    /// </summary>
    [ObservableProperty] private List<ReportModuleOption> moduleOptions = [.. KnownModules];
    [ObservableProperty] private ReportModuleOption? selectedModuleCode;
    [ObservableProperty] private string? pendingFileName;
    [ObservableProperty] private Result operationResult = new();
    /// <summary>
    /// Not observable: the bytes wait here until SaveTemplate, and LoadData clears them.
    /// </summary>
    private byte[]? pendingFile;

    public event EventHandler? Notification;

    /// <summary>
    /// Reloads types and templates, then ends with an empty selection and no pending file. As a
    /// result, a file already saved is not written again by the next Save.
    /// </summary>
    [RelayCommand]
    public async Task LoadData()
    {
        using var db = new JaltanixContext();
        var cia = SharedData.CiaCodigo.Trim();
        var types = await db.ReportTemplatesTypes.AsNoTracking().Where(t => t.CiaCodigo.Trim() == cia).Select(t => t.Name.Trim()).ToListAsync();
        // Known types come first with their Spanish labels. After them comes each distinct stored
        // name that is not already known, labelled with itself. Stored "WorkContract" and "Carta"
        // give "Contrato de trabajo" and "Carta".
        ModuleOptions = [.. KnownModules, .. types.Distinct().Where(n => KnownModules.All(k => k.Code != n)).Select(n => new ReportModuleOption(n, n))];
        // The projection keeps only the file's length, so the rows do not carry the template
        // bytes.
        var rows = await db.ReportTemplates.AsNoTracking().Where(t => t.CiaCodigo.Trim() == cia).OrderBy(t => t.Name)
            .Select(t => new { t.Id, t.Name, t.Description, Type = t.IdTypeNavigation.Name, t.CreatedAt, Size = t.TemplateFile.Length }).ToListAsync();
        // A type missing from ModuleOptions leaves ModuleName null. A 2560-byte file shows as 2.5
        // KB (2560 / 1024.0).
        Templates = rows.Select(t => new SysReportTemplateViewModel
        {
            Id = t.Id, Name = t.Name, Description = t.Description, ModuleCode = t.Type.Trim(),
            ModuleName = ModuleOptions.FirstOrDefault(m => m.Code == t.Type.Trim())?.Name, FileSize = $"{t.Size / 1024.0:N1} KB", CreatedDate = t.CreatedAt,
        }).ToList();
        (SelectedTemplate, PendingFileName, pendingFile) = (new(), null, null);
    }

    /// <summary>The .docx chosen or dropped on the page, saved with the next Save.</summary>
    public void SetPendingFile(string fileName, byte[] fileData)
    {
        (PendingFileName, pendingFile) = (fileName, fileData);
        SelectedTemplate ??= new();
        // Only an empty name is filled: "Contrato.docx" gives "Contrato".
        if (SelectedTemplate.Name.Length == 0) SelectedTemplate.Name = System.IO.Path.GetFileNameWithoutExtension(fileName);
    }

    /// <summary>
    /// A new template needs a name, a type and a file; a new one named like one of its type
    /// replaces that one's file. An existing one keeps its file unless another was chosen.
    /// </summary>
    [RelayCommand]
    public async Task SaveTemplate()
    {
        var t = SelectedTemplate;
        // Checked in order and the first failure wins. A stored template (Id not 0) may be saved
        // without a new file.
        string? error = string.IsNullOrWhiteSpace(t?.Name) ? "El nombre de la plantilla es obligatorio"
            : string.IsNullOrWhiteSpace(t.ModuleCode) ? "Seleccione el módulo de la plantilla"
            : t.Id == 0 && pendingFile == null ? "Seleccione el archivo Word (.docx) de la plantilla" : null;
        if (error == null)
        {
            using var db = new JaltanixContext();
            var cia = SharedData.CiaCodigo.Trim();
            // The type is looked up by company and trimmed stored name. A missing one is added.
            var type = await db.ReportTemplatesTypes.FirstOrDefaultAsync(x => x.CiaCodigo.Trim() == cia && x.Name.Trim() == t!.ModuleCode)
                ?? db.ReportTemplatesTypes.Add(new ReportTemplatesType { CiaCodigo = cia, Name = t!.ModuleCode! }).Entity;
            // Saved now so that a newly added type has its Id before type.Id is used below.
            await db.SaveChangesAsync();
            // For a new template, the service looks for one with the same name under this type. A
            // match turns the insert into an update of that row.
            int? id = t.Id != 0 ? t.Id : await WordTemplatePdfService.FindIdByNameAsync(type.Id, t.Name);
            if (id == null)
                await WordTemplatePdfService.SaveTemplateAsync(type.Id, t.Name.Trim(), pendingFile!, t.Description);
            else
            {
                // SingleAsync expects exactly one row with this id.
                var row = await db.ReportTemplates.SingleAsync(x => x.Id == id);
                (row.Name, row.Description, row.IdType, row.UpdatedAt) = (t.Name.Trim(), t.Description, type.Id, DateTime.Now);
                // Without a new file, the stored one stays.
                if (pendingFile != null) row.TemplateFile = pendingFile;
                await db.SaveChangesAsync();
            }
            // Refreshes the list and clears the selection and the pending file.
            await LoadData();
        }
        // Reports the first validation message, or success when every check passed.
        Notify(error == null, error ?? "Plantilla guardada correctamente");
    }

    [RelayCommand]
    public async Task DeleteTemplate()
    {
        // Refused when nothing is selected or the selection is not stored yet (Id not above 0).
        if (SelectedTemplate is not { Id: > 0 } t) { Notify(false, "Seleccione una plantilla"); return; }
        await WordTemplatePdfService.DeleteTemplateAsync(t.Id);
        await LoadData();
        Notify(true, $"Plantilla '{t.Name}' eliminada");
    }

    /// <summary>Stores the file Word saved in the edit session.</summary>
    public async Task UpdateTemplateFile(int id, string name, byte[] bytes)
    {
        // Writes the bytes without reloading the list, so the shown size stays until the next
        // LoadData.
        await WordTemplatePdfService.ReplaceTemplateFileAsync(id, bytes);
        Notify(true, $"Plantilla '{name}' actualizada");
    }

    private void Notify(bool success, string message)
    {
        // The result is set before the event, so handlers read the new message.
        OperationResult = new Result { Success = success, Message = message };
        Notification?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// Fills a template of the chosen type with an employee's and the company's data; the page turns
/// the document into a PDF. Placeholders are written (clave) in the .docx.
/// </summary>
public partial class ReportGeneratorPageViewModel : ObservableObject
{
    [ObservableProperty] private List<ReportTemplatesType> templateTypes = [];
    [ObservableProperty] private ReportTemplatesType? selectedTemplateType;
    [ObservableProperty] private List<ReportTemplate> templates = [];
    [ObservableProperty] private ReportTemplate? selectedTemplate;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private NomEmpleado? selectedEmployee;
    [ObservableProperty] private bool isGenerating;
    [ObservableProperty] private Result operationResult = new();

    public event EventHandler? Notification;

    public async Task LoadData()
    {
        using var db = new JaltanixContext();
        TemplateTypes = await db.ReportTemplatesTypes.AsNoTracking().Where(t => t.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim()).OrderBy(t => t.Name).ToListAsync();
        // Only an empty type list raises a notification.
        if (TemplateTypes.Count > 0) return;
        OperationResult = new Result { Message = "No hay plantillas registradas: agréguelas en Plantillas de Reportes" };
        Notification?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs without being awaited. Changing the type replaces the template list and selects its
    /// first entry.
    /// </summary>
    partial void OnSelectedTemplateTypeChanged(ReportTemplatesType? value) => _ = LoadTemplates(value);

    /// <summary>The templates of the type, with their files.</summary>
    public async Task LoadTemplates(ReportTemplatesType? type)
    {
        using var db = new JaltanixContext();
        // A null type empties the list. Templates are read whole, file included.
        Templates = type == null ? [] : await db.ReportTemplates.AsNoTracking().Where(t => t.IdType == type.Id).OrderBy(t => t.Name).ToListAsync();
        SelectedTemplate = Templates.FirstOrDefault();
    }

    /// <summary>The active company's employee with the typed code, or null.</summary>
    public async Task ResolveEmployeeByCodeAsync()
    {
        using var db = new JaltanixContext();
        var cod = EmpCod?.Trim() ?? "";
        // Both codes are trimmed before comparing. Nacionalidad is included because the
        // placeholders read its name.
        SelectedEmployee = await db.NomEmpleados.AsNoTracking().Include(e => e.Nacionalidad)
            .FirstOrDefaultAsync(e => e.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim() && e.EmpCod.Trim() == cod);
    }

    public Dictionary<string, string> BuildPlaceholders()
    {
        // Needs a resolved employee, so ResolveEmployeeByCodeAsync must run first.
        var e = SelectedEmployee!;
        // Dates use dd/MM/yyyy and the salary uses N2. sueldo_letra comes from
        // NumberByLetter.TRADUCIR on the same salary. Null text fields become empty strings.
        return new()
        {
            ["empresa"] = SharedData.NombreCompany.Trim(), ["rnc_empresa"] = SharedData.RNC.Trim(), ["ciudad"] = SharedData.cityCompany.Trim(),
            ["fecha"] = DateTime.Today.ToString("dd/MM/yyyy"), ["codigo_empleado"] = e.EmpCod.Trim(), ["nombre_empleado"] = e.EmpNom?.Trim() ?? "",
            ["cedula_empleado"] = e.EmpCed?.Trim() ?? "", ["cargo_empleado"] = e.EmpCargo?.Trim() ?? "", ["direccion_empleado"] = e.EmpDir?.Trim() ?? "",
            ["nacionalidad_empleado"] = e.Nacionalidad?.NacNombre?.Trim() ?? "", ["estado_civil_empleado"] = e.EmpEstcivil?.Trim() ?? "",
            ["fecha_ingreso"] = e.EmpFechai.ToString("dd/MM/yyyy"), ["sueldo_empleado"] = e.EmpSue.ToString("N2"), ["sueldo_letra"] = NumberByLetter.TRADUCIR(e.EmpSue),
        };
    }

    /// <summary>
    /// Only a photo with at least one byte becomes foto_empleado. Otherwise the map is empty.
    /// </summary>
    public Dictionary<string, byte[]> BuildImagePlaceholders() =>
        SelectedEmployee?.EmpImagen is { Length: > 0 } foto ? new() { ["foto_empleado"] = foto } : [];

    /// <summary>
    /// Clearing SelectedTemplateType fires OnSelectedTemplateTypeChanged. LoadTemplates(null) then
    /// empties Templates and sets SelectedTemplate to null.
    /// </summary>
    public void Reset() => (EmpCod, SelectedEmployee, SelectedTemplateType) = (null, null, null);
}
