namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>Elemento listado dentro de una alerta: un empleado, un préstamo, un descuento...</summary>
public sealed record AlertItem(string Subject, string Detail);

/// <summary>
/// Alerta resuelta de un período: de cuál regla viene, qué tan urgente es, qué ocurrió y a quién
/// afecta. Es lo que la página del tablero muestra y lo que el reporte imprime.
/// </summary>
public sealed record DashboardAlert(
    string Rule,
    AlertSeverity Severity,
    string Title,
    string Detail,
    IReadOnlyList<AlertItem> Items);

/// <summary>
/// Lo que una regla necesita para evaluarse: el período seleccionado (con su contraparte) y la
/// fecha "hoy" contra la que se juzgan vencimientos y anticipaciones.
/// </summary>
public sealed record AlertContext(DashboardFilter Filter, DateOnly Today);
