/*
 * Builds a work-contract page where the user picks an employee, enters working and lunch hours,
 * and produces the contract in one of two ways. The print button reloads view-model data, writes
 * the contract fields as a one-row CSV and starts an external Crystal report executable. The Word
 * button reloads the same data, fills a company-specific Word template with placeholder values and
 * opens the result as a PDF, or as a .docx when conversion fails. Both outputs are built from the
 * view model's Empleado and RepresentanteLegal, which are set by the employee search dialog or by
 * typing a code. Messages from the view model and from these actions all go to the shared message
 * bar.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;

using Microsoft.EntityFrameworkCore;

using MLogic = JaltaNix.UI.BusinessLogic;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Rrhh.WorkContract
{
    /// <summary>
    /// Interaction logic for WorkContractFormPage.xaml
    /// </summary>
    public partial class WorkContractFormPage : Page
    {
        #region Constructor
        /// <summary>
        /// Wires the ribbon for this form: it hides the editing buttons and sends both the print
        /// button and the repurposed New button to Btn_Click.
        /// </summary>
        public WorkContractFormPage()
        {
            this.InitializeComponent();

            // The DataContext is created by the XAML, so this cast only works after
            // InitializeComponent has run; the view model's Notification event drives the message
            // bar.
            var dc = (WorkContractFormPageViewModel)this.DataContext;
            dc.Notification += Notification;

            //
            //eliminado botones que no se usaran en esta form
            //
            this.customRibbon.btnCancel.Visibility = Visibility.Collapsed;
            this.customRibbon.btnSave.Visibility = Visibility.Collapsed;
            this.customRibbon.btnEdit.Visibility = Visibility.Collapsed;
            this.customRibbon.btnDelete.Visibility = Visibility.Collapsed;

            this.customRibbon.BtnPrint.Visibility = Visibility.Visible;
            this.customRibbon.BtnPrint.Click += Btn_Click;

            this.customRibbon.btnNew.Label = "Contrato Word";
            this.customRibbon.btnNew.ToolTip = "Generar contrato desde plantilla Word";
            this.customRibbon.btnNew.SetIcon(MahApps.Metro.IconPacks.PackIconMaterialKind.FileWord, "AppInfoBrush");
            // From here on, New no longer creates a record; Btn_Click tells it apart from Print by
            // comparing the sender.
            this.customRibbon.btnNew.Click += Btn_Click;              
        }
        #endregion

        #region Events   
        private void Page_Loaded(
            object sender,
            RoutedEventArgs e)
        {
        }
        #endregion

        #region Action Events
        /// <summary>
        /// Dispatches ribbon and link clicks by sender reference; e.Handled stops the click from
        /// bubbling further. Both output paths await LoadData first and do nothing unless both the
        /// legal representative and the employee are loaded.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (WorkContractFormPageViewModel)this.DataContext;
            e.Handled = true;

            if (sender == customRibbon.BtnPrint)
            {
                // Print reads RepresentanteLegal from the freshly loaded data, so the reload must
                // finish before the null checks below.
                await viewModel.LoadData();

                if (viewModel.RepresentanteLegal is not null && viewModel.Empleado is not null)
                    try { Print(); }
                    catch (Exception ex) { this.msgbar.SetWarningAlert("Error al imprimir el contrato: " + ex.Message, duration: 5); }
            }
            else if (sender == this.customRibbon.btnNew)
            {
                // The contract names the legal representative LoadData read, as Print does.
                await viewModel.LoadData();

                // GenerateWordReport starts the async work without awaiting it, so this handler
                // returns before the document is ready; errors are reported inside
                // GenerateWordReportAsync, not here.
                if (viewModel.RepresentanteLegal is not null && viewModel.Empleado is not null)
                    GenerateWordReport();
            }
            else if (sender == this.empleadoLink)
            {
                SearchEmployeeRequest();
            }
        }

        /// <summary>
        /// Any exception from GetData, including a lunch hour that fails to parse, surfaces in
        /// Btn_Click's catch as a warning.
        /// </summary>
        private void Print()
        {
            // The CSV is written under the name WorkContractForm, the same name passed as the last
            // argument, and it is written before the report process starts.
            FunctionCsv.ToExportCsv(GetData(), "WorkContractForm");

            string exePath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
            var startInfo = new ProcessStartInfo(exePath);
            // ArgumentList quotes each entry separately, so company names or addresses with spaces
            // arrive as single arguments. The order here is positional: report path, company name,
            // address, RNC, phones, user name, then two names.
            startInfo.ArgumentList.Add("Rrhh\\WorkContractForm");
            startInfo.ArgumentList.Add(SharedData.NombreCompany.Trim());
            startInfo.ArgumentList.Add(SharedData.AddressCompany.Trim());
            startInfo.ArgumentList.Add(SharedData.RNC.Trim());
            startInfo.ArgumentList.Add(SharedData.Tels.Trim());
            startInfo.ArgumentList.Add(SharedData.Nombre.Trim());
            startInfo.ArgumentList.Add("WorkContract");
            startInfo.ArgumentList.Add("WorkContractForm");

            // Process.Start returns right away; the page does not wait for the report program or
            // check its exit.
            Process.Start(startInfo);
        }

        /// <summary>
        /// The returned Task is discarded on purpose here; GenerateWordReportAsync catches its own
        /// exceptions, so none go unobserved.
        /// </summary>
        private void GenerateWordReport() => _ = GenerateWordReportAsync();

        /// <summary>
        /// Finds the company's WorkContract template type, fills it with GetPlaceholders, saves it
        /// under a unique base name and opens the file with the shell.
        /// </summary>
        private async System.Threading.Tasks.Task GenerateWordReportAsync()
        {
            var viewModel = (WorkContractFormPageViewModel)this.DataContext;

            try
            {
                using var db = new JaltanixContext();
                // Codes and names are trimmed on both sides, so padded values stored in the table
                // still match. Only the first matching type is used.
                var templateType = await db.ReportTemplatesTypes
                    .AsNoTracking()
                    .FirstOrDefaultAsync(t =>
                        t.CiaCodigo.Trim() == JaltaNix.Utilities.SharedData.CiaCodigo.Trim() &&
                        t.Name.Trim() == "WorkContract");

                // GetPlaceholders runs only when a template type exists, so a missing template
                // never reaches the hour parsing. A missing type and a null result from
                // ProcessAsync lead to the same warning.
                byte[]? processedDocx = templateType is not null
                    ? await MLogic.Services.WordTemplatePdfService.ProcessAsync(
                        idType: templateType.Id,
                        placeholders: GetPlaceholders())
                    : null;

                if (processedDocx is null)
                {
                    this.msgbar.SetWarningAlert(
                        "No hay una plantilla configurada para Contrato de Trabajo. Configure una en Sis → Plantillas de Reportes.",
                        duration: 6);
                    return;
                }

                // The second-resolution timestamp keeps repeated generations for one employee from
                // sharing a file name. Empleado is known to be non-null because Btn_Click checked
                // it.
                var baseName = $"Contrato_{viewModel.Empleado!.EmpCod?.Trim()}_{DateTime.Now:yyyyMMddHHmmss}";
                // TryConvertToPdf gives back the path of whichever file it produced: the PDF when
                // converted is true, otherwise the .docx, so one Process.Start covers both cases.
                var (converted, outputPath) = PdfConverter.TryConvertToPdf(processedDocx, baseName);

                // UseShellExecute opens the file with the program the system associates with its
                // extension rather than running it.
                Process.Start(new ProcessStartInfo(outputPath) { UseShellExecute = true });

                if (!converted)
                    this.msgbar.SetWarningAlert(
                        "Microsoft Word no está instalado. Se abrió el documento .docx.",
                        duration: 4);
            }
            catch (Exception ex)
            {
                // Also catches database errors and parse errors from the lunch hours in
                // GetPlaceholders.
                this.msgbar.SetWarningAlert("Error al generar el contrato: " + ex.Message, duration: 5);
            }
        }

        /// <summary>
        /// Maps template placeholder names to text; the keys must match the names in the Word
        /// template, and a null value is passed on as is for ProcessAsync to handle.
        /// </summary>
        private Dictionary<string, string?> GetPlaceholders()
        {
            var viewModel = (WorkContractFormPageViewModel)this.DataContext;

            DateTime born = new(1, 1, 1);
            // Requires a birth date: EmpFechan.Value throws when it is null. Only the date part is
            // used, so the time of day stored with it does not shift the age.
            TimeSpan ts = DateTime.Now - new DateTime(viewModel.Empleado!.EmpFechan.Value.Year, viewModel.Empleado!.EmpFechan.Value.Month, viewModel.Empleado!.EmpFechan.Value.Day);

            // Adds the elapsed span to year 1 and subtracts one to get whole years. For a birth
            // date of 15 June 1990 checked on 20 June 2024, the span is 34 years and 5 days, the
            // sum lands in year 35, and the age is 34.
            int years = (born + ts).Year - 1;
            // The boxes take digits and put the colon themselves, so they hold "12", "12:" or "12:30".
            // The trailing colon is dropped and ":00" added, so a bare hour reads as hours, not
            // as days. With 12:00 and 13:30 this gives 1.5, shown as "1.5 hora/s".
            TimeSpan timeStart = (TimeSpan.Parse(viewModel.HoraFinAlmuerzo!.Trim().TrimEnd(':') + ":00") - TimeSpan.Parse(viewModel.HoraInicioAlmuerzo!.Trim().TrimEnd(':') + ":00"));

            // Every value is trimmed text, so padded fixed-width columns do not leave gaps in the
            // contract.
            return new Dictionary<string, string?>
            {
                ["ciudad"] = SharedData.cityCompany?.Trim(),
                ["propietario"] = viewModel.RepresentanteLegal?.AdmNombre?.Trim(),
                ["nacionalidad_propietario"] = viewModel.RepresentanteLegal?.Nacionalidad?.NacNombre?.Trim(),
                ["estado_civil_Propietario"] = viewModel.RepresentanteLegal?.AdmEstadoCivil?.Trim(),
                ["cedula_propietario"] = viewModel.RepresentanteLegal?.AdmCedula?.Trim(),
                ["direccion_propietario"] = viewModel.RepresentanteLegal?.AdmDireccion?.Trim(),
                ["nombre_empleado"] = viewModel.Empleado?.EmpNom?.Trim(),
                ["nacionalidad_empleado"] = viewModel.Empleado?.Nacionalidad?.NacNombre?.Trim(),
                ["edad_empleado"] = years.ToString(),
                ["estado_civil_empleado"] = viewModel.Empleado?.EmpEstcivil?.Trim(),
                ["cargo_empleado"] = viewModel.Empleado?.EmpCargo?.Trim(),
                ["cedula_empleado"] = viewModel.Empleado?.EmpCed?.Trim(),
                ["direccion_empleado"] = viewModel.Empleado?.EmpDir?.Trim(),
                ["sector_empleado"] = viewModel.Empleado?.EmpSector?.Trim(),
                ["ciudad_empleado"] = viewModel.Empleado?.EmpCiu?.Trim(),
                ["provincia_empleado"] = viewModel.Empleado?.EmpProvincia?.Trim(),
                ["dia_ingreso_empleado"] = viewModel.Empleado?.EmpFechai.Day.ToString(),
                ["mes_ingreso_empleado"] = viewModel.Empleado?.EmpFechai.Month.ToString(),
                ["ano_ingreso_empleado"] = viewModel.Empleado?.EmpFechai.Year.ToString(),
                ["dia_ingreso_letra"] = viewModel.Empleado == null ? null : JaltaNix.Utilities.NumberByLetter.NumberByLetter.DiaALetras(viewModel.Empleado.EmpFechai.Day),
                ["ano_ingreso_letra"] = viewModel.Empleado == null ? null : JaltaNix.Utilities.NumberByLetter.NumberByLetter.NumeroALetras(viewModel.Empleado.EmpFechai.Year),
                ["dia_letra"] = viewModel.Empleado?.EmpFechai.Day.ToString(),
                ["mes_letra"] = viewModel.Empleado?.EmpFechai.Month.ToString(),
                ["ano_letra"] = viewModel.Empleado?.EmpFechai.Year.ToString(),
                ["dia_numero"] = viewModel.Empleado?.EmpFechai.Day.ToString(),
                ["mes_numero"] = viewModel.Empleado?.EmpFechai.Month.ToString(),
                ["ano_numero"] = viewModel.Empleado?.EmpFechai.Year.ToString(),
                ["sueldo_letra"] = JaltaNix.Utilities.NumberByLetter.NumberByLetter.TRADUCIR(viewModel.Empleado?.EmpSue ?? 0.00M),
                ["sueldo_empleado"] = viewModel.Empleado?.EmpSue.ToString("N2"),
                ["horario_semanal_inicial"] = viewModel.HoraInicioLunes?.Trim(),
                ["horario_semanal_fin"] = viewModel.HoraFinLunes?.Trim(),
                ["horario_finsemanal_inicio"] = viewModel.HoraInicioSabado?.Trim(),
                ["horario_finsemanal_fin"] = viewModel.HoraFinSabado?.Trim(),
                ["cant_horas_almuerzo"] =  (timeStart.TotalHours.ToString() + " hora/s" ),
                ["horario_almuerzo_inicio"] = viewModel.HoraInicioAlmuerzo?.Trim(),
                ["horario_almuerzo_fin"] = viewModel.HoraFinAlmuerzo?.Trim(),
            };
        }

        /// <summary>
        /// Builds the single-row table that Print exports to CSV, with the same field names as
        /// GetPlaceholders but fewer date fields.
        /// </summary>
        private DataTable GetData()
        {
            var viewModel = (WorkContractFormPageViewModel)this.DataContext;

            DateTime born = new(1, 1, 1);
            // Same whole-year age as GetPlaceholders; a null Empleado or a null birth date throws
            // here, and Btn_Click reports it as a print error.
            TimeSpan ts = DateTime.Now - new DateTime(viewModel.Empleado.EmpFechan.Value.Year, viewModel.Empleado.EmpFechan.Value.Month, viewModel.Empleado.EmpFechan.Value.Day);

            int years = (born + ts).Year - 1;

            // Values are a mix of strings and ints (age and the entry day, month and year); all of
            // them go into the string columns below.
            Dictionary<string, object>? rowData = new()
            {
                { "ciudad", SharedData.cityCompany?.Trim() },
                { "propietario", viewModel.RepresentanteLegal?.AdmNombre?.Trim() },
                { "nacionalidad_propietario", viewModel.RepresentanteLegal?.Nacionalidad?.NacNombre?.Trim() },
                { "estado_civil_Propietario", viewModel.RepresentanteLegal?.AdmEstadoCivil?.Trim() },
                { "cedula_propietario", viewModel.RepresentanteLegal?.AdmCedula?.Trim() },
                { "direccion_propietario", viewModel.RepresentanteLegal?.AdmDireccion?.Trim() },
                { "nombre_empleado", viewModel.Empleado?.EmpNom?.Trim() },
                { "nacionalidad_empleado", viewModel.Empleado?.Nacionalidad?.NacNombre?.Trim() },
                { "edad_empleado", years },
                { "estado_civil_empleado", viewModel.Empleado?.EmpEstcivil?.Trim() },
                { "cargo_empleado", viewModel.Empleado?.EmpCargo?.Trim() },
                { "cedula_empleado", viewModel.Empleado?.EmpCed?.Trim() },
                { "direccion_empleado", viewModel.Empleado?.EmpDir?.Trim() },
                { "sector_empleado", viewModel.Empleado?.EmpSector?.Trim() },
                { "ciudad_empleado", viewModel.Empleado?.EmpCiu?.Trim() },
                { "provincia_empleado", viewModel.Empleado?.EmpProvincia?.Trim() },
                { "dia_ingreso_empleado", viewModel.Empleado?.EmpFechai.Day },
                { "mes_ingreso_empleado", viewModel.Empleado?.EmpFechai.Month },
                { "ano_ingreso_empleado", viewModel.Empleado?.EmpFechai.Year },
                { "sueldo_letra", JaltaNix.Utilities.NumberByLetter.NumberByLetter.TRADUCIR(viewModel.Empleado?.EmpSue ?? 0.00M) },
                { "sueldo_empleado", viewModel.Empleado?.EmpSue.ToString("N2") },
                { "horario_semanal_inicial", viewModel.HoraInicioLunes?.Trim() },
                { "horario_semanal_fin", viewModel.HoraFinLunes?.Trim() },
                { "horario_finsemanal_inicio", viewModel.HoraInicioSabado?.Trim() },
                { "horario_finsemanal_fin", viewModel.HoraFinSabado?.Trim() },
                { "cant_horas_almuerzo", ((TimeSpan.Parse(viewModel.HoraFinAlmuerzo?.Trim().TrimEnd(':') + ":00") - TimeSpan.Parse(viewModel.HoraInicioAlmuerzo?.Trim().TrimEnd(':') + ":00")).TotalHours.ToString() + "hora/s") },
                { "horario_almuerzo_inicio", viewModel.HoraInicioAlmuerzo?.Trim() },
                { "horario_almuerzo_fin", viewModel.HoraFinAlmuerzo?.Trim() }
            };


            // Every column is typed string, and each key in rowData has a column of the same name.
            // The indexer below throws for a key with no matching column, so a new field must be
            // added in both places.
            var dataSet = new DataTable();

            dataSet.Columns.Add("ciudad", typeof(string));
            dataSet.Columns.Add("propietario", typeof(string));
            dataSet.Columns.Add("nacionalidad_propietario", typeof(string));
            dataSet.Columns.Add("estado_civil_Propietario", typeof(string));
            dataSet.Columns.Add("cedula_propietario", typeof(string));
            dataSet.Columns.Add("direccion_propietario", typeof(string));
            dataSet.Columns.Add("nombre_empleado", typeof(string));
            dataSet.Columns.Add("nacionalidad_empleado", typeof(string));
            dataSet.Columns.Add("edad_empleado", typeof(string));
            dataSet.Columns.Add("estado_civil_empleado", typeof(string));
            dataSet.Columns.Add("cargo_empleado", typeof(string));
            dataSet.Columns.Add("cedula_empleado", typeof(string));
            dataSet.Columns.Add("direccion_empleado", typeof(string));
            dataSet.Columns.Add("sector_empleado", typeof(string));
            dataSet.Columns.Add("ciudad_empleado", typeof(string));
            dataSet.Columns.Add("provincia_empleado", typeof(string));
            dataSet.Columns.Add("dia_ingreso_empleado", typeof(string));
            dataSet.Columns.Add("mes_ingreso_empleado", typeof(string));
            dataSet.Columns.Add("ano_ingreso_empleado", typeof(string));
            dataSet.Columns.Add("sueldo_letra", typeof(string));
            dataSet.Columns.Add("sueldo_empleado", typeof(string));
            dataSet.Columns.Add("horario_semanal_inicial", typeof(string));
            dataSet.Columns.Add("horario_semanal_fin", typeof(string));
            dataSet.Columns.Add("horario_finsemanal_inicio", typeof(string));
            dataSet.Columns.Add("horario_finsemanal_fin", typeof(string));
            dataSet.Columns.Add("cant_horas_almuerzo", typeof(string));
            dataSet.Columns.Add("horario_almuerzo_inicio", typeof(string));
            dataSet.Columns.Add("horario_almuerzo_fin", typeof(string));

            var dr = dataSet.NewRow();

            // Copies values by column name, so the order of the dictionary does not need to match
            // the column order.
            foreach (var items in rowData)
            {
                dr[items.Key] = items.Value;
            }

            dataSet.Rows.Add(dr);

            return dataSet;
        }

        /// <summary>
        /// Runs before typed text reaches the box, letting TimeValidation act on the keystroke
        /// through e.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e) =>
            TextBoxHelper.TimeValidation((TextBox)sender, e);

        /// <summary>
        /// Opens a search dialog over all employees of the current company and, if the user
        /// confirms, sets the chosen one as the view model's Empleado.
        /// </summary>
        private void SearchEmployeeRequest()
        {
            using (var db = new JaltanixContext())
            {
                // Nacionalidad is loaded eagerly because the context is disposed at the end of
                // this method, and nacionalidad_empleado reads it later from the detached entity.
                var request = new ObservableCollection<Data.Models.NomEmpleado>(db.NomEmpleados.Include(x => x.Nacionalidad).Where(x => x.CiaCodigo == SharedData.CiaCodigo));

                var columns = new List<GenericColumn>()
                    {
                        new("EmpCod", "Empleado", true),
                        new("EmpNom", "Nombre", true)
                    };

                // The dialog shows only a trimmed code and a name, sorted by code; the full entity
                // is looked up again after the choice.
                var view = CollectionViewSource.GetDefaultView(CollectionViewSource.GetDefaultView(request).OfType<Data.Models.NomEmpleado>().ToList()
                    .OrderBy(x => x.EmpCod).Select(employee => new
                    {
                        code = employee.EmpCod.Trim(),
                        name = employee.EmpNom
                    }));

                GenericSearchWindow searchWin = new("Consulta de empleado", view, columns);
                searchWin.ShowDialog();

                if (searchWin.DialogResult.HasValue && searchWin.DialogResult.Value)
                {
                    // The selected item is the anonymous projection above, so its code is read
                    // through dynamic.
                    dynamic employee = searchWin.selectedItem;
                    string code = employee.code;

                    // SingleOrDefault throws if two employees of the company share the same
                    // trimmed code; with no match, Empleado is left unchanged.
                    Data.Models.NomEmpleado? employeeRow = CollectionViewSource.GetDefaultView(request).OfType<Data.Models.NomEmpleado>()
                        .SingleOrDefault(a => a.CiaCodigo == SharedData.CiaCodigo && a.EmpCod.Trim() == code.Trim());

                    if (employeeRow is not null)
                    {
                        var dc = (WorkContractFormPageViewModel)this.DataContext;
                        dc.Empleado = employeeRow;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up an employee by a typed code in a fresh copy of the company's employee list,
        /// loaded again on every call together with Nacionalidad.
        /// </summary>
        private void ValidatingEmployeeRequestCode(string code)
        {
            using (var db = new JaltanixContext())
            {
                var request = new ObservableCollection<Data.Models.NomEmpleado>(db.NomEmpleados.Include(x => x.Nacionalidad).Where(x => x.CiaCodigo == SharedData.CiaCodigo));
                // The typed code must equal the stored EmpCod of the current company exactly. If
                // nothing matches, Empleado is left unchanged.
                Data.Models.NomEmpleado? employee = request.FirstOrDefault(emp => emp.EmpCod == code);

                if (employee is not null)
                {

                    var dc = (WorkContractFormPageViewModel)this.DataContext;
                    dc.Empleado = employee;
                }
            }
        }

        /// <summary>
        /// Blank or whitespace-only text is ignored, so leaving the box empty keeps the current
        /// employee.
        /// </summary>
        private void textBoxEmpleado_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(this.textBoxEmpleado.Text))
                ValidatingEmployeeRequestCode(this.textBoxEmpleado.Text.Trim());
        }
        /// <summary>
        /// Handles the view model's Notification event: it clears the bar, then shows
        /// Result.Message as a success for 3 seconds or as a warning for 5.
        /// </summary>
        private void Notification(object sender, EventArgs e)
        {
            var dc = (WorkContractFormPageViewModel)this.DataContext;
            this.msgbar.Clear();

            if (dc.Result.Success)

                this.msgbar.SetSuccessAlert(dc.Result.Message, duration: 3);
            else
                this.msgbar.SetWarningAlert(dc.Result.Message, duration: 5);
        }
        #endregion
    }
}
