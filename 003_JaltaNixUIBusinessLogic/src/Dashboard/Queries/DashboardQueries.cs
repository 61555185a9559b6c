/*
 * Immutable records carrying dashboard results: daily late counts, per-employee lateness totals
 * and an overtime figure.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

public sealed record LateDay(DateOnly Date, int Late, int Evaluated);

public sealed record LateEmployeeInfo(string EmpCod, string EmpNom, int LateDays, int LateMinutes, int EvaluatedDays);

/// <summary>
/// Previous may be null on its own, independent of the separate HasData flag.
/// </summary>
public sealed record OvertimeKpi(decimal Hours, decimal? Previous, int Employees, bool HasData, IReadOnlyList<decimal> Trend);
