using JaltaNix.UI.BusinessLogic.Dashboard.Queries;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>
/// Umbrales de las alertas de nómina. Cada uno es un acuerdo explícito con el MEMO de 2026-05-28;
/// ninguno se invente fuera de estas constantes.
/// </summary>
public static class AlertThresholds
{
    /// <summary>Meses anteriores que forman el promedio de pagos del mismo concepto. El MEMO dice "promedio histórico"; seis meses cubren ~12 pagos quincenales, que es una base, no una foto.</summary>
    public const int AtypicalPaymentHistoryMonths = 6;

    /// <summary>Historial mínimo para juzgar un pago: por debajo de esto el "promedio" no es una línea base confiable y cualquier pago "se desvía".</summary>
    public const int AtypicalPaymentMinHistory = 3;

    /// <summary>Días de anticipación con los que se avisa que la nómina se paga o está por pagarse.</summary>
    public const int PayDateWarningDays = 3;

    /// <summary>Costo de nómina contra el período anterior que ya amerita mirarse.</summary>
    public const decimal PayrollVariationPercent = 10m;

    /// <summary>Pago de un concepto contra su promedio histórico que ya se considera atípico.</summary>
    public const decimal AtypicalPaymentPercent = 30m;

    /// <summary>Vacaciones pendientes de registrar: desde aquí ya son trámites atrasados.</summary>
    public const int PendingVacationDays = 7;

    public const int MedicalLeavesPerQuarter = 3;
    public const int ProbationMonths = 3;
    public const int ProbationNoticeDays = 15;
}

/// <summary>Helpers de redacción compartidos por las reglas de alerta (nómina y RH).</summary>
internal static class AlertText
{
    public static readonly System.Globalization.CultureInfo Spanish =
        System.Globalization.CultureInfo.GetCultureInfo("es-DO");

    /// <summary>
    /// Amounts are formatted with InvariantCulture, not es-DO: for example 1234.5 becomes
    /// "1,234.50".
    /// </summary>
    public static string Money(decimal value) =>
        value.ToString("N2", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Example: 12.34 becomes "+12.3 %", and -5 becomes "-5 %".
    /// </summary>
    public static string Percent(decimal value) =>
        value.ToString("+0.#;-0.#", System.Globalization.CultureInfo.InvariantCulture) + " %";

    public static string Count(int count, string singular, string plural) =>
        $"{count} {(count == 1 ? singular : plural)}";

    public static string Date(DateOnly date) => date.ToString("dd MMM yyyy", Spanish);

    /// <summary>Los primeros nombres, para una alerta que agrupa a varios empleados.</summary>
    public static string Names(IReadOnlyList<AlertItem> items)
    {
        var head = string.Join(", ", items.Take(2).Select(i => i.Subject));
        // Example: with five items this shows the first two names followed by "y 3 más".
        return items.Count > 2 ? $"{head} y {items.Count - 2} más" : head;
    }
}

/// <summary>
/// "La nómina del período X no ha sido pagada y su fecha de pago está próxima o vencida."
///
/// Los días que faltan para pagar se cuentan desde HOY, no desde el período seleccionado.
///
/// Va en ``Critical`` cuando algo se pasó de la fecha de pago.
/// </summary>
public sealed class OverduePayrollRule : IAlertRule
{
    public string Name => "Nómina abierta cerca de su fecha de pago";
    public DashboardModules RequiredModules => DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        var open = await PayrollDashboardQueries.GetOpenPayrollsAsync(context.Filter, context.Today, ct);
        // Includes already overdue payrolls (negative DaysToPay) as well as those due within the
        // warning window, counting from Today.
        var payrolls = open.Where(p => p.DaysToPay <= AlertThresholds.PayDateWarningDays).ToList();
        if (payrolls.Count == 0) return null;

        var items = payrolls
            .Select(p =>
            {
                var when = p.DaysToPay switch
                {
                    <= 0 when p.DaysToPay == 0 => $"Se paga hoy ({AlertText.Date(p.PayDate)}) y sigue abierta",
                    < 0 => $"Debió pagarse el {AlertText.Date(p.PayDate)} (hace {AlertText.Count(-p.DaysToPay, "día", "días")}) y sigue abierta",
                    _ => $"Se paga en {AlertText.Count(p.DaysToPay, "día", "días")} ({AlertText.Date(p.PayDate)}) y sigue abierta",
                };
                return new AlertItem(p.TypeName, when);
            })
            .ToList();

        var overdue = payrolls.Count(p => p.DaysToPay < 0);
        // A single overdue payroll makes the whole alert Critical and changes the title, even when
        // the others are only upcoming.
        var title = overdue > 0
            ? AlertText.Count(overdue, "nómina abierta", "nóminas abiertas") + " con la fecha de pago vencida"
            : $"{AlertText.Count(payrolls.Count, "nómina abierta", "nóminas abiertas")} por pagar en {AlertThresholds.PayDateWarningDays} días o menos";

        return new DashboardAlert(Name,
            overdue > 0 ? AlertSeverity.Critical : AlertSeverity.Warning,
            title, AlertText.Names(items), items);
    }
}

/// <summary>
/// Disparador: "el costo de la nómina muestra una variación mayor al <c>umbral_porcentaje</c>
/// configurado respecto de la nómina anterior."
///
/// <see cref="AlertThresholds.PayrollVariationPercent"/> es la constante nombrada en el MEMO.
///
/// Es relativa al PERÍODO SELECCIONADO, no a "el mes pasado": se compara la nómina que se está viendo
/// contra la que vino antes — en mensual el par es el mes anterior, en quincenal la quincena anterior —
/// y el filtro ya carga ese par (<see cref="DashboardFilter.GetPrevious"/>).
/// </summary>
public sealed class PayrollVariationRule : IAlertRule
{
    public string Name => "Variación de la nómina";
    public DashboardModules RequiredModules => DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        var filter = context.Filter;

        var current = PayrollTotals.From(
            await PayrollDashboardQueries.LoadLinesAsync(filter, ct));
        var previous = PayrollTotals.From(
            await PayrollDashboardQueries.LoadLinesAsync(filter.GetPrevious(), ct));

        // Contra la nada no hay variación que reportar: el período no tenía nómina, o el anterior no
        // trajo nada contra qué compararla.
        if (current.Payrolls == 0 || previous.Cost <= 0) return null;

        // Example: 110,000 against 100,000 gives +10 %, which is at the threshold and triggers,
        // because only strictly smaller values are skipped.
        var percent = (current.Cost - previous.Cost) / previous.Cost * 100m;
        if (Math.Abs(percent) < AlertThresholds.PayrollVariationPercent) return null;

        var detail = $"{AlertText.Money(current.Cost)} contra {AlertText.Money(previous.Cost)} ({filter.ComparisonLabel})";
        return new DashboardAlert(Name, AlertSeverity.Warning,
            $"El costo de nómina {(percent > 0 ? "subió" : "bajó")} {AlertText.Percent(Math.Abs(percent)).TrimStart('+')}",
            detail, [new AlertItem(filter.PeriodLabel, $"{AlertText.Percent(percent)}: {detail}")]);
    }
}

/// <summary>
/// Disparador: "un pago de un concepto presenta montos que se desvían considerablemente de su
/// promedio histórico (<c>variacion_atipico_pct</c>)."
///
/// La línea base de un pago de nómina no es el costo total que ya compara ``PayrollVariationRule``: es
/// el promedio histórico DEL MISMO PAGO — el mismo empleado y el mismo concepto, pago tras pago. El
/// promedio toma el historial mensual de los <see cref="AlertThresholds.AtypicalPaymentHistoryMonths"/>
/// meses anteriores al período, y un pago sin historial suficiente no se compara con nada.
/// </summary>
public sealed class AtypicalPaymentRule : IAlertRule
{
    public string Name => "Pago atípico";
    public DashboardModules RequiredModules => DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        var filter = context.Filter;
        var current = await PayrollDashboardQueries.LoadLinesAsync(filter, ct);
        if (current.Count == 0) return null;

        // The history covers the N whole months before the start of the period, ending the day
        // before PeriodStart. PayrollSequence is cleared so that every payroll in that span is
        // counted.
        var history = await PayrollDashboardQueries.LoadLinesAsync(filter with
        {
            PeriodStart = filter.PeriodStart.AddMonths(-AlertThresholds.AtypicalPaymentHistoryMonths),
            PeriodEnd = filter.PeriodStart.AddDays(-1),
            Kind = PeriodKind.Month,
            PayrollSequence = null,
        }, ct);

        // Promedio por empleado y concepto. Historial corto, ni eso: con menos de tres pagos no hay
        // promedio, hay una anécdota.
        var averages = history
            .GroupBy(l => (l.EmpCod, l.TypeId))
            .Where(g => g.Count() >= AlertThresholds.AtypicalPaymentMinHistory)
            .ToDictionary(g => g.Key, g => g.Average(l => l.Income));

        var items = new List<(decimal Percent, AlertItem Item)>();
        foreach (var line in current)
        {
            // Sin línea base no hay cómo juzgarlo: queda fuera de la muestra comparada.
            if (!averages.TryGetValue((line.EmpCod, line.TypeId), out var average) || average <= 0) continue;

            // Example: a payment of 13,000 against an average of 10,000 gives +30 %, which is
            // flagged. At 12,999 the deviation is 29.99 % and it is not.
            var percent = (line.Income - average) / average * 100m;
            if (Math.Abs(percent) < AlertThresholds.AtypicalPaymentPercent) continue;

            items.Add((Math.Abs(percent),
                new AlertItem(line.EmpNom,
                    $"{line.TypeName}: {AlertText.Money(line.Income)} contra un promedio de {AlertText.Money(average)} ({AlertText.Percent(percent)})")));
        }

        if (items.Count == 0) return null;

        // The largest deviations come first, so the title's leading names are the most extreme.
        var ordered = items.OrderByDescending(i => i.Percent).Select(i => i.Item).ToList();
        return new DashboardAlert(Name, AlertSeverity.Warning,
            AlertText.Count(ordered.Count, "pago atípico", "pagos atípicos") + " en el período",
            AlertText.Names(ordered), ordered);
    }
}
