/*
 * Payroll lifecycle contract: find active headers for a payroll type, open, generate, close and
 * reverse a payroll, and fetch the latest header by type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

public interface IPayrollService
{
    Task<List<EncabezadoViewModel>> CheckActiveNomina(TiposNominaViewModel tiposNomina);

    /// <summary>
    /// FechaPago defaults to null and AperturarNueva to false.
    /// </summary>
    Task<string> ClosePayroll(EncabezadoViewModel Encabezado, DateOnly? FechaPago = null, bool AperturarNueva = false);

    Task<ObservableCollection<NominaRetornoDetalleViewModel>> GeneratePayroll(EncabezadoViewModel encabezado);

    Task<EncabezadoViewModel> GetLastEncabezadoByType(TiposNominaViewModel TipoNomina);

    /// <summary>
    /// Returns a Result rather than the string the open and close methods return.
    /// </summary>
    Task<Result> ReversePayroll(RevertirNominaViewModel encabezado);

    Task<string> OpenPayroll(TiposNominaViewModel tiposNomina, DateOnly? Start, DateOnly? End, DateOnly? FechaPago = null);
}
