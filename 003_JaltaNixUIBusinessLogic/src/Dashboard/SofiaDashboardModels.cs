/*
 * Enums for dashboard roles, period kinds and module visibility flags.
 */
using System;

namespace JaltaNix.UI.BusinessLogic.Dashboard;

public enum DashboardRole
{
    Gerencia,
    Nomina,
    RecursosHumanos,
    Asistencia
}

public enum PeriodKind { Month, HalfMonth, Payroll }

/// <summary>Modules the current user may see.</summary>
[Flags]
public enum DashboardModules
{
    /// <summary>
    /// Every other member is a distinct bit, so RecursosHumanos | Nomina equals 3.
    /// </summary>
    None = 0,
    RecursosHumanos  = 1 << 0,
    Nomina           = 1 << 1,
    Ponche           = 1 << 2,
    Configuracion    = 1 << 3
}
