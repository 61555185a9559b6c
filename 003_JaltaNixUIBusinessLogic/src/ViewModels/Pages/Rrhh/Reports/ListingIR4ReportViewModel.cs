/*
 * Builds a per-person IR4 listing for one month and hands it to an Excel generator. A month filter
 * registered on the filter panel feeds LoadIR4, which toggles the progress bar around GetData.
 * GetData reads (code, tipo, column, amount) rows, adjusts each amount by payroll configuration,
 * and adds it into the column of a DataIR row keyed by identification number. It then publishes
 * the generated Result, raises Notification, and exposes the rows through DataIRList. Errors
 * raised from a panel search end up in Result.Message; errors from a direct LoadIR4 call reach the
 * caller.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using DocumentFormat.OpenXml.Office2016.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports
{
    public partial class ListingIR4ReportViewModel : ObservableObject
    {
        /// <summary>
        /// Generated observable property ProgressPercentage; nothing in this class writes it.
        /// </summary>
        [ObservableProperty]
        private double progressPercentage;
        /// <summary>
        /// Holds the outcome of the last run: either what GenerateExcelIR4 returned, or a Result
        /// carrying only the exception message when a panel-triggered search failed.
        /// </summary>
        [ObservableProperty]
        public Result result;
        /// <summary>
        /// Raised by OpenNotification after Result has been set, so subscribers read the new Result
        /// when handling it.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;
        /// <summary>
        /// True only while LoadIR4 is running; the finally block in LoadIR4 resets it even when
        /// GetData throws.
        /// </summary>
        [ObservableProperty]
        bool showProgressBar = false;
        /// <summary>
        /// Replaced as a whole at the end of GetData rather than mutated, so the generated setter
        /// raises a property change once per load.
        /// </summary>
        [ObservableProperty]
        private List<DataIR> dataIRList = new List<DataIR>();

        public FilterPanelViewModel Filters { get; } = new FilterPanelViewModel();

        /// <summary>
        /// Pinned month/year field whose key "Mes" is the name GetData looks up in the criteria; if
        /// the lookup fails, GetData falls back to the current date.
        /// </summary>
        private readonly MonthYearFilterField mes =
            new("Mes", "Mes a Listar", pinned: true)
            {
                DefaultValue = DateTime.Now
            };
        /// <summary>
        /// Starts as an empty criteria set and is overwritten with the criteria of every LoadIR4
        /// call.
        /// </summary>
        private FilterCriteria appliedCriteria = new(Array.Empty<FilterCriterion>());
        public ListingIR4ReportViewModel()
        {          
            // Sets the current value as well as DefaultValue so the first search already targets
            // the current month.
            mes.Value = DateTime.Now;
            Filters.Register(mes);
            // Async lambda handler: it cannot be awaited by the panel, so any exception must be
            // caught here or it would escape the event.
            Filters.SearchRequested += async (_, criteria) =>
            {
                try
                {
                    await LoadIR4(criteria);
                }
                catch (Exception ex)
                {
                    // Only the message is kept; Result's other members stay at their defaults for
                    // this failure case.
                    Result = new Result { Message = ex.Message };
                    OpenNotification();
                }
            };
            // Opens the panel on construction so the month field is visible before the first
            // search.
            Filters.IsOpen = true;
        }

        /// <summary>
        /// Convenience overload that builds criteria from the panel's current field values; unlike
        /// the event path, it lets exceptions propagate to the caller.
        /// </summary>
        public Task LoadIR4() => LoadIR4(Filters.BuildCriteria());

        public async Task LoadIR4(FilterCriteria criteria)
        {
            // Set before storing criteria and awaiting, so the bar shows for the whole load.
            ShowProgressBar = true;
            appliedCriteria = criteria;
            try
            {
                await GetData(criteria);
            }
            finally
            {
                // In finally so a throwing GetData does not leave the progress bar visible.
                ShowProgressBar = false;
            }
        }

        [ObservableProperty]
        public bool isDelete = false;

        /// <summary>
        /// Processes the source rows one by one, awaiting a configuration lookup and an employee
        /// lookup for each, so the cost grows with the row count.
        /// </summary>
        public async Task GetData(FilterCriteria criteria)
        {
            var yearSetting = criteria.Find("Mes");
            // The pattern match accepts only a DateTime value; a missing criterion or a value of
            // another type uses DateTime.Now.
            DateTime YearFilter = yearSetting is { Value: DateTime dt } ? dt : DateTime.Now;

            List<DataIR> dataIRs = [];
            using var db = new JaltanixContext();
            // Year and month narrow to Int16; the 5 is passed through unchanged, as in the later
            // TotalGastosInter call.
            var resultIng = await ListingIR4.ListingTotalIngFunc(Convert.ToInt16(YearFilter.Year), Convert.ToInt16(YearFilter.Month), 5);
            foreach (var item in resultIng)
            {
                string code = item.Item1;
                string tipo = item.Item2;
                string column = item.Item3;
                decimal Montos = item.Item4;
                // Configuration is fetched per row using that row's code and the selected year and
                // month; its EmpleadoId later decides which person the amount belongs to.
                var config = await ListingIR4.GetConfiguracionesNominaAsync("00", code, Convert.ToInt16(YearFilter.Year), Convert.ToInt16(YearFilter.Month));
                // Tipo and column comparisons are exact, case-sensitive string matches; a tipo or
                // column matched by no branch leaves Montos as read.
                if (tipo == "D")
                {
                    switch (column)
                    {
                        // Example: Montos 1000 with PorcentajeIngreso 0.25 becomes 250.
                        case "OXA":
                            Montos = Montos * config.PorcentajeIngreso;
                            break;
                        // The fine is subtracted only when positive, then the percentage is
                        // applied: 1000 minus a fine of 200 at 0.25 gives 800 × 0.25 = 200.
                        case "ICR":
                            decimal montMul = Montos;
                            if (config.MontoMulta > 0)
                            {
                                montMul = Montos - config.MontoMulta;
                            }
                            Montos = montMul * config.PorcentajeIngreso;                          
                            break;
                        case "IMA":
                            // Uses the year and month stored on the configuration rather than
                            // YearFilter.
                            var (Gas, Inter) = await ListingIR4.TotalGastosInter(Convert.ToInt16(config.Year), Convert.ToInt16(config.Mes), 5);
                            if (Gas != null)
                            {
                                // Replaces the incoming amount: Gas 24000 gives 2000; with Inter
                                // 6000 the next step adds 500, giving 2500. If Gas is null,
                                // Inter/12 is added to the original amount instead.
                                Montos = Convert.ToDecimal(Gas) / 12;
                            }
                            if (Inter != null)
                            {
                                Montos = Montos + (Convert.ToDecimal(Inter) / 12);
                            }
                            // When the result is exactly zero, the amount is set to 3000.
                            if (Montos == 0)
                            {
                                Montos = 3000;
                            }
                            break;
                    }
                }
                else if (tipo == "I")
                {
                    // The "I" branch keeps the part remaining after the percentage, unlike the "D"
                    // branch, which keeps the percentage itself.
                    switch (column)
                    {
                        case "OXA":
                            Montos = Montos * config.PorcentajeIngreso;
                            break;
                        case "ICR":
                            decimal montMul = Montos;
                            if (config.MontoMulta > 0)
                            {
                                montMul = Montos - config.MontoMulta;
                            }
                            // Example: 1000 minus a fine of 200 gives 800; at 0.25 the result is
                            // 800 − 200 = 600.
                            Montos = montMul - (montMul * config.PorcentajeIngreso);
                            break;
                    }
                }
                else if (tipo == "C")
                {
                    // Every column of tipo "C" is scaled, with no column check.
                    Montos = Montos * config.PorcentajeIngreso;
                }
                else if (tipo == "V")
                {
                    // Only "VAC" is scaled; "EL" and any other column keep the amount unchanged.
                    switch (column)
                    {
                        case "VAC":
                            Montos = Montos * config.PorcentajeIngreso;
                            break;
                        case "EL":
                            break;
                    }
                }

				// Person lookup goes through the configuration's EmpleadoId, not the row's code;
				// when it returns null, the row contributes nothing to the listing.
				var cliente = await ListingIR4.GetEmpleadoIR4(config.EmpleadoId);
                if (cliente != null)
                {
                    var NombreC = cliente.NombreCompleto;
                    var Ced = cliente.IdentificacionOriginal;
                    // Rows are matched by identification number, and a new row is added only when
                    // none matches, so the list holds at most one row per identification number.
                    DataIR? itemCliente = dataIRs.FirstOrDefault(x => x.Cedula == Ced);
                    if (itemCliente != null)
                    {
                        // Adds the amount into the existing total for that column; a column name
                        // matching no case (for example "OXA" or "VAC") adds nothing.
                        switch (column)
                        {
                            case "A02":
                                itemCliente.A02 = itemCliente.A02 + Montos;
                                break;
                            case "A03":
                                itemCliente.A03 = itemCliente.A03 + Montos;
                                break;
                            case "A04":
                                itemCliente.A04 = itemCliente.A04 + Montos;
                                break;
                            case "A05":
                                itemCliente.A05 = itemCliente.A05 + Montos;
                                break;
                            case "A06":
                                itemCliente.A06 = itemCliente.A06 + Montos;
                                break;
                            case "A07":
                                itemCliente.A07 = itemCliente.A07 + Montos;
                                break;
                            case "A08":
                                itemCliente.A08 = itemCliente.A08 + Montos;
                                break;
                            case "A09":
                                itemCliente.A09 = itemCliente.A09 + Montos;
                                break;
                            case "A10":
                                itemCliente.A10 = itemCliente.A10 + Montos;
                                break;
                            case "B":
                                itemCliente.B = itemCliente.B + Montos;
                                break;
                            case "C":
                                itemCliente.C = itemCliente.C + Montos;
                                break;
                            case "DMA":
                                itemCliente.DMA = itemCliente.DMA + Montos;
                                break;
                            case "D":
                                itemCliente.D = itemCliente.D + Montos;
                                break;
                            case "E":
                                itemCliente.E = itemCliente.E + Montos;
                                break;
                            case "F":
                                itemCliente.F = itemCliente.F + Montos;
                                break;
                            case "G":
                                itemCliente.G = itemCliente.G + Montos;
                                break;
                            case "H":
                                itemCliente.H = itemCliente.H + Montos;
                                break;

                            case "I":
                                itemCliente.I = itemCliente.I + Montos;
                                break;
                            case "J":
                                itemCliente.J = itemCliente.J + Montos;
                                break;
                            case "K":
                                itemCliente.K = itemCliente.K + Montos;
                                break;
                            case "L":
                                itemCliente.L = itemCliente.L + Montos;
                                break;

                            case "M":
                                itemCliente.M = itemCliente.M + Montos;
                                break;
                            case "N":
                                itemCliente.N = itemCliente.N + Montos;
                                break;
                            case "O":
                                itemCliente.O = itemCliente.O + Montos;
                                break;
                            case "P":
                                itemCliente.P = itemCliente.P + Montos;
                                break;
                            case "Q":
                                itemCliente.Q = itemCliente.Q + Montos;
                                break;

                            case "R":
                                itemCliente.R = itemCliente.R + Montos;
                                break;
                            case "S":
                                itemCliente.S = itemCliente.S + Montos;
                                break;
                            case "T":
                                itemCliente.T = itemCliente.T + Montos;
                                break;
                            case "U":
                                itemCliente.U = itemCliente.U + Montos;
                                break;
                            case "V":
                                itemCliente.V = itemCliente.V + Montos;
                                break;
                            case "X":
                                itemCliente.X = itemCliente.X + Montos;
                                break;
                        }
                    }
                    else
                    {
                        // All amount columns start at zero so later additions in the branch above
                        // accumulate from a defined value.
                        var dataIRItem = new DataIR
                        {
                            A02 = 0,
                            A03 = 0,
                            A04 = 0,
                            A05 = 0,
                            A06 = 0,
                            A07 = 0,
                            A08 = 0,
                            A09 = 0,
                            A10 = 0,
                            B = 0,
                            C = 0,
                            D = 0,
                            DMA = 0,
                            E = 0,
                            F = 0,
                            G = 0,
                            H = 0,
                            I = 0,
                            J = 0,
                            K = 0,
                            L = 0,
                            M = 0,
                            N = 0,
                            O = 0,
                            P = 0,
                            Q = 0,
                            R = 0,
                            S = 0,
                            T = 0,
                            U = 0,
                            V = 0,
                            X = 0,

                            Nombre = NombreC,
                            Cedula = Ced,
                            DocIdentificacionResidente = "",
                        };
                        // Same column mapping as the accumulation switch, but it assigns instead
                        // of adding because the row is new; an unmatched column leaves the row all
                        // zeros, yet the row is still added.
                        switch (column)
                        {
                            case "A02":
                                dataIRItem.A02 = Montos;
                                break;
                            case "A03":
                                dataIRItem.A03 = Montos;
                                break;
                            case "A04":
                                dataIRItem.A04 = Montos;
                                break;
                            case "A05":
                                dataIRItem.A05 = Montos;
                                break;
                            case "A06":
                                dataIRItem.A06 = Montos;
                                break;
                            case "A07":
                                dataIRItem.A07 = Montos;
                                break;
                            case "A08":
                                dataIRItem.A08 = Montos;
                                break;
                            case "A09":
                                dataIRItem.A09 = Montos;
                                break;
                            case "A10":
                                dataIRItem.A10 = Montos;
                                break;
                            case "B":
                                dataIRItem.B = Montos;
                                break;
                            case "C":
                                dataIRItem.C = Montos;
                                break;
                            case "DMA":
                                dataIRItem.DMA = Montos;
                                break;
                            case "D":
                                dataIRItem.D = Montos;
                                break;
                            case "E":
                                dataIRItem.E = Montos;
                                break;
                            case "F":
                                dataIRItem.F = Montos;
                                break;
                            case "G":
                                dataIRItem.G = Montos;
                                break;
                            case "H":
                                dataIRItem.H = Montos;
                                break;
                            case "I":
                                dataIRItem.I = Montos;
                                break;
                            case "J":
                                dataIRItem.J = Montos;
                                break;
                            case "K":
                                dataIRItem.K = Montos;
                                break;
                            case "L":
                                dataIRItem.L = Montos;
                                break;
                            case "M":
                                dataIRItem.M = Montos;
                                break;
                            case "N":
                                dataIRItem.N = Montos;
                                break;
                            case "O":
                                dataIRItem.O = Montos;
                                break;
                            case "P":
                                dataIRItem.P = Montos;
                                break;
                            case "Q":
                                dataIRItem.Q = Montos;
                                break;
                            case "R":
                                dataIRItem.R = Montos;
                                break;
                            case "S":
                                dataIRItem.S = Montos;
                                break;
                            case "T":
                                dataIRItem.T = Montos;
                                break;
                            case "U":
                                dataIRItem.U = Montos;
                                break;
                            case "V":
                                dataIRItem.V = Montos;
                                break;
                            case "X":
                                dataIRItem.X = Montos;
                                break;

                        }
                        // Added after the column is set, so a later source row for the same person
                        // finds it and accumulates.
                        dataIRs.Add(dataIRItem);
                    }
                }
            }
            // Passes only the year to the generator, although the data was gathered for a single
            // month.
            Result = await ListingIR4.GenerateExcelIR4(dataIRs, YearFilter.Year);
            // Notifies before DataIRList is assigned, so handlers that read DataIRList still see
            // the previous list.
            OpenNotification();
            DataIRList = dataIRs;
        }

        /// <summary>
        /// Null-conditional invoke: with no subscribers the call does nothing.
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }
    }

}
