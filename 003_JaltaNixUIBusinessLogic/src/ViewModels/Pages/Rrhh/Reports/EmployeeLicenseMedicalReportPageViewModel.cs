/*
 * Drives a medical-leave report for the company in SharedData.CiaCodigo. A FilterPanelViewModel
 * holds the filter fields. LoadData fills the choice lists. When the panel raises SearchRequested,
 * LoadLicenciaMedica records the criteria in appliedCriteria and replaces ListLicenciaMedica with
 * the query result. FilterData then turns the recorded criteria into a one-row table describing
 * the filters. ShowProgressBar is raised around both loads.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public partial class EmployeeLicenseMedicalReportPageViewModel : ObservableObject
{
   [ObservableProperty]
   private double progressPercentage;

   /// <summary>
   /// Replaced as a whole on every search, so bindings get the new rows through the generated
   /// property.
   /// </summary>
   [ObservableProperty]
   public List<NomLicenciasMedicaViewModel> listLicenciaMedica;

   public FilterPanelViewModel Filters { get; } = new();

   /// <summary>
   /// The first constructor argument of each field is the key that GetData later reads from the
   /// criteria, so renaming one here also means renaming it there.
   /// </summary>
   private readonly MultiChoiceFilterField empleado = new("Empleado", "Empleado", pinned: true) { ShowPhotos = true };
   private readonly MultiChoiceFilterField tipoLicencia = new("TipoLicencia", "Tipo de Licencia", pinned: true);
   private readonly DateRangeFilterField fecha = new("Fecha", "Fecha", pinned: true);
   private readonly ChoiceFilterField baseFecha;
   private readonly MultiChoiceFilterField departamento = new("Departamento", "Departamento");
   private readonly MultiChoiceFilterField autorizadaPor = new("AutorizadaPor", "Autorizada Por") { ShowPhotos = true };
   private readonly BoolFilterField esHospitalaria = new("EsHospitalaria", "Solo Hospitalarias");
   private readonly TextFilterField medico = new("Medico", "Medico");
   private readonly TextFilterField nota = new("Nota", "Nota");
   private readonly ChoiceFilterField agruparPor;

   /// <summary>
   /// Codes of the "En Base a Fecha" choice; GetData compares the selection with FechaFinal to
   /// decide which date column the range applies to.
   /// </summary>
   private const string FechaInicio = "I";
   private const string FechaFinal = "F";
   [ObservableProperty]
   private bool showProgressBar = false;
   /// <summary>
   /// Starts empty so FilterData can run before any search has been made.
   /// </summary>
   private FilterCriteria appliedCriteria = new(Array.Empty<FilterCriterion>());

   public EmployeeLicenseMedicalReportPageViewModel()
   {
      this.baseFecha = new ChoiceFilterField("BaseFecha", "En Base a Fecha", [
             new FilterOption(FechaInicio, "De Inicio"),
             new FilterOption(FechaFinal, "De Final"),
         ], pinned: true)
      { DefaultCode = FechaInicio };

      this.agruparPor = new ChoiceFilterField("AgruparPor", "Agrupar Por", [
             new FilterOption("0", "Sin Agrupar"),
             new FilterOption("1", "Por Empleado"),
             new FilterOption("2", "Por Tipo de Licencia"),
             new FilterOption("3", "Por Departamento"),
         ])
      { DefaultCode = "0" };

      this.Filters.Register(empleado, tipoLicencia, fecha, this.baseFecha, this.agruparPor, departamento, autorizadaPor, esHospitalaria, medico, nota);

      // The handler is async void in effect, so a failed load is caught here rather than returned
      // to Filters; the load itself hides the progress bar either way.
      this.Filters.SearchRequested += async (_, criteria) =>
      {
         try
         {
            await this.LoadLicenciaMedica(criteria);
         }
         catch (Exception ex)
         {
            System.Diagnostics.Debug.WriteLine(ex);
         }
      };
      // The panel starts open, so the filters are offered before any data is shown.
      this.Filters.IsOpen = true;
   }

   /// <summary>
   /// Turns the grouping code into a number, for example "2" gives 2 (Por Tipo de Licencia); a
   /// missing or non-numeric code gives 0, the same as Sin Agrupar.
   /// </summary>
   public int AgruparSelecionado => int.TryParse(this.agruparPor.SelectedCode, out int value) ? value : 0;

   public string AgruparPorLabel => this.agruparPor.HasValue ? this.agruparPor.ValueSummary : "Sin Agrupar";

   /// <summary>
   /// Loads the lists one after another; autorizadaPor gets its own LoadEmpleados result, so its
   /// items are separate objects from those of empleado and their check marks don't mix.
   /// </summary>
   public async Task LoadData()
   {
      ShowProgressBar = true;
      this.empleado.Items = await LoadEmpleados();
      this.tipoLicencia.Items = await LoadTipoLicenciaMedica();
      this.departamento.Items = await LoadDepartamentos();
      this.autorizadaPor.Items = await LoadEmpleados();
      ShowProgressBar = false;
   }

   /// <summary>
   /// Lists only employees of the current company, with trimmed names (a null name stays null) and
   /// the image that ShowPhotos displays.
   /// </summary>
   private static async Task<List<dataCheckGrid>> LoadEmpleados()
   {
      JaltanixContext dbContext = new JaltanixContext();
      var listEmpleados = new List<dataCheckGrid>();
      var query = from emp in dbContext.NomEmpleados
                  where emp.CiaCodigo == SharedData.CiaCodigo
                  select emp;

      foreach (var empleado in query)
      {
         listEmpleados.Add(new dataCheckGrid()
         {
            codigo = empleado.EmpCod,
            descripcion = empleado.EmpNom?.Trim(),
            check = false,
            foto = empleado.EmpImagen
         });
      }

      return listEmpleados;
   }

   /// <summary>
   /// Types are not filtered by company; the numeric id becomes the string code that GetData parses
   /// back with int.Parse.
   /// </summary>
   private static async Task<List<dataCheckGrid>> LoadTipoLicenciaMedica()
   {
      JaltanixContext dbContext = new JaltanixContext();
      var listTipoLicencia = new List<dataCheckGrid>();
      var query = from tipo in dbContext.NomTiposLicenciasMedicas
                  select tipo;

      foreach (var tipoLicencia in query)
      {
         listTipoLicencia.Add(new dataCheckGrid()
         {
            codigo = tipoLicencia.IdTipoLicencia.ToString(),
            descripcion = tipoLicencia.TipoLicNombre.Trim(),
            check = false,
         });
      }

      return listTipoLicencia;
   }

   /// <summary>
   /// Department codes are the values GetData matches against each leave's employee DepCodigo.
   /// </summary>
   private static async Task<List<dataCheckGrid>> LoadDepartamentos()
   {
      JaltanixContext dbContext = new JaltanixContext();
      var listDepartamentos = new List<dataCheckGrid>();
      var query = from dep in dbContext.NomDepartamentos
                  where dep.CiaCodigo == SharedData.CiaCodigo
                  select dep;

      foreach (var departamento in query)
      {
         listDepartamentos.Add(new dataCheckGrid()
         {
            codigo = departamento.DepCodigo,
            descripcion = departamento.DepNombre.Trim(),
            check = false,
         });
      }

      return listDepartamentos;
   }

   /// <summary>
   /// Builds the criteria from the panel's current state instead of taking them from an event.
   /// </summary>
   public Task LoadLicenciaMedica() => LoadLicenciaMedica(this.Filters.BuildCriteria());

   public async Task LoadLicenciaMedica(FilterCriteria criteria)
   {
      ShowProgressBar = true;
      // Recorded before the query, so FilterData describes these criteria even if the query then
      // throws; the finally block hides the progress bar and the exception still reaches the
      // caller.
      this.appliedCriteria = criteria;
      try
      {
         await this.GetData(criteria);
      }
      finally
      {
         ShowProgressBar = false;
      }
   }

   // The company's medical leaves that match every filter of the panel; the date range is read
   // against the start or the end date as "En Base a Fecha" says.
   private async Task GetData(FilterCriteria criteria)
   {
      using var dbContext = new JaltanixContext();
      var empleados = criteria.Codes("Empleado");
      // Type codes come from LoadTipoLicenciaMedica as integers in text, so they convert back to
      // the key type of IdTipoLicencia.
      var tipos = criteria.Codes("TipoLicencia").Select(int.Parse).ToList();
      var departamentos = criteria.Codes("Departamento");
      var autorizadores = criteria.Codes("AutorizadaPor");
      var (desde, hasta) = criteria.Range("Fecha");
      // True only for the code "F"; with "I" or no selection the range is applied to the start
      // date.
      var porFinal = criteria.Text("BaseFecha") == FechaFinal;
      var soloHospitalarias = criteria.Flag("EsHospitalaria");
      var medico = criteria.Text("Medico");
      var nota = criteria.Text("Nota");

      // Each condition is skipped when its filter is empty: an empty list, a null bound, an unset
      // flag or empty text. The bounds are inclusive. For example, with desde 1 March, no hasta
      // and porFinal false, the query keeps the leaves that start on or after 1 March. Rows are
      // always sorted by start date, even when the end date is used for filtering.
      ListLicenciaMedica = await (from l in dbContext.NomLicenciasMedicas
                                  where l.CiaCodigo == SharedData.CiaCodigo
                                        && (empleados.Count == 0 || empleados.Contains(l.EmpCod))
                                        && (tipos.Count == 0 || tipos.Contains(l.IdTipoLicencia))
                                        && (departamentos.Count == 0 || departamentos.Contains(l.NomEmpleado.DepCodigo))
                                        && (autorizadores.Count == 0 || autorizadores.Contains(l.LicAutorizada))
                                        && (desde == null || (porFinal ? l.LicFechaFinal : l.LicFechaInicial) >= desde)
                                        && (hasta == null || (porFinal ? l.LicFechaFinal : l.LicFechaInicial) <= hasta)
                                        && (!soloHospitalarias || l.EsHospitalaria)
                                        && (string.IsNullOrEmpty(medico) || l.LicMedico.Contains(medico))
                                        && (string.IsNullOrEmpty(nota) || l.LicNota.Contains(nota))
                                  orderby l.LicFechaInicial
                                  select new NomLicenciasMedicaViewModel
                                  {
                                     // NameAutorizador is found by matching LicAutorizada to an
                                     // employee code in the same company, and stays null when no
                                     // employee matches.
                                     CiaCodigo = l.CiaCodigo, EmpCod = l.EmpCod, IdLicencia = l.IdLicencia, IdTipoLicencia = l.IdTipoLicencia,
                                     LicFechaAdd = l.LicFechaAdd, LicFechaInicial = l.LicFechaInicial, LicFechaFinal = l.LicFechaFinal,
                                     LicFechaEfectiva = l.LicFechaEfectiva, LicDias = l.LicDias, LicAutorizada = l.LicAutorizada,
                                     LicMedico = l.LicMedico, LicReferencia = l.LicReferencia, LicNota = l.LicNota, EsHospitalaria = l.EsHospitalaria,
                                     EmpNom = l.NomEmpleado.EmpNom, TipoLicNombre = l.IdTipoLicenciaNavigation.TipoLicNombre,
                                     NameAutorizador = dbContext.NomEmpleados.Where(e => e.CiaCodigo == l.CiaCodigo && e.EmpCod == l.LicAutorizada)
                                        .Select(e => e.EmpNom).FirstOrDefault()
                                  }).ToListAsync();
   }

   /// <summary>
   /// Builds a single row from the last applied criteria, not from the panel's current state. Only
   /// employee, leave type and the date bounds are included; the other filters don't appear.
   /// </summary>
   public DataTable FilterData()
   {
      DataTable tableFilteredData = new DataTable();
      tableFilteredData.Columns.Add("Empleado", typeof(string));
      tableFilteredData.Columns.Add("TipoLicencia", typeof(string));
      tableFilteredData.Columns.Add("Desde", typeof(string));
      tableFilteredData.Columns.Add("Hasta", typeof(string));
      var (fechaDesde, fechaHasta) = this.appliedCriteria.Range("Fecha");
      DataRow row = tableFilteredData.NewRow();
      row["Empleado"] = this.appliedCriteria.DetailOf("Empleado", "Todos...");
      row["TipoLicencia"] = this.appliedCriteria.DetailOf("TipoLicencia", "Todos...");
      // Dates are written as dd/MM/yyyy, and a missing bound becomes an empty string.
      row["Desde"] = fechaDesde?.ToString("dd/MM/yyyy") ?? string.Empty;
      row["Hasta"] = fechaHasta?.ToString("dd/MM/yyyy") ?? string.Empty;
      tableFilteredData.Rows.Add(row);

      return tableFilteredData;
   }
}
