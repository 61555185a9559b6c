/*
 * Keeps one static, ordered list of widget definitions and lets callers look up a definition by
 * its WidgetType. Each entry pairs a type with its gallery name and description, one of three
 * shared size lists, a single required module, and a lambda that builds a new view model. A
 * definition's IsAllowedFor compares that module with the registered ones, and its Create calls
 * the lambda, so every widget added gets its own instance. The size lists must be initialized
 * before All, because C# runs static initializers in textual order.
 */
using System.Collections.Generic;
using System.Linq;
using JaltaNix.UI.BusinessLogic.Dashboard;
using WidgetsViewModel = JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

/// <summary>
/// Every widget the dashboard knows, in the order the add gallery lists them.
/// </summary>
public static class WidgetRegistry
{
    /// <summary>
    /// Short aliases for single module flags. IsAllowedFor passes when the bitwise AND of
    /// RequiredModules and the registered set is not None, so a widget given one of these is
    /// allowed exactly when that module is registered. For example, a Payroll widget is allowed
    /// when Nomina is registered, even if RecursosHumanos is not.
    /// </summary>
    private const DashboardModules People = DashboardModules.RecursosHumanos;
    /// <summary>
    /// Used by the salary and cost widgets, and by the payroll lists such as open payrolls, loans
    /// and salary changes.
    /// </summary>
    private const DashboardModules Payroll = DashboardModules.Nomina;
    /// <summary>
    /// Used only by the punctuality, lateness, punch and overtime widgets.
    /// </summary>
    private const DashboardModules Attendance = DashboardModules.Ponche;

    /// <summary>
    /// Returns true and the matching definition when the type is in All. Otherwise it returns false
    /// and definition is null, so callers must check the result before using it.
    /// </summary>
    public static bool TryGet(WidgetType type, out WidgetDefinition definition)
    {
        // Linear search over All, which is fine for a list of this size. If a type were listed
        // twice, the first entry would win.
        definition = All.FirstOrDefault(d => d.Type == type);
        // FirstOrDefault yields null for a missing reference type, so this null check is the
        // success test.
        return definition is not null;
    }

    /// <summary>
    /// Order matters because it is display order. WidgetSizeOption.LabelFor labels positions 0, 1
    /// and 2 of a three-item list as S, M and L. Here OneByOne is S, OneByTwo is M and TwoByTwo is
    /// L. These arrays are shared by every definition that uses them, so a change to one affects
    /// all widgets in that group.
    /// </summary>
    private static readonly WidgetSize[] KpiSizes = { WidgetSize.OneByOne, WidgetSize.OneByTwo, WidgetSize.TwoByTwo };
    /// <summary>
    /// Chart widgets start at TwoByTwo, which is their S option, and grow to ThreeByThree, their L
    /// option.
    /// </summary>
    private static readonly WidgetSize[] ChartSizes = { WidgetSize.TwoByTwo, WidgetSize.TwoByThree, WidgetSize.ThreeByThree };
    /// <summary>
    /// Differs from ChartSizes only in the middle entry: ThreeByTwo instead of TwoByThree. So a
    /// list widget's M option keeps the same dimensions as the chart M option but in swapped order.
    /// </summary>
    private static readonly WidgetSize[] ListSizes = { WidgetSize.TwoByTwo, WidgetSize.ThreeByTwo, WidgetSize.ThreeByThree };

    /// <summary>
    /// The entries' order is the order the add gallery shows. Each entry uses one of the arrays
    /// declared above, so this initializer must stay below them. If it were moved above them, every
    /// Sizes value would be captured as null, and Create would pass null to SetAvailableSizes. The
    /// collection expression builds the list once, when WidgetRegistry is first used. Each factory
    /// lambda, however, creates a new view model every time a definition's Create is called.
    /// </summary>
    public static IReadOnlyList<WidgetDefinition> All { get; } =
    [
        // ----- Organismo (Personal) -----
        new WidgetDefinition(WidgetType.EmpleadosTotal, "Total de empleados",
            "Cantidad de empleados activos",
            KpiSizes,
            People, () => new WidgetsViewModel.EmployeesCountViewModel()),

        new WidgetDefinition(WidgetType.EmpleadosGrupo, "Empleados agrupados",
            "Empleados activos por cargo o departamento",
            ChartSizes,
            People, () => new WidgetsViewModel.EmployeesByGroupViewModel()),

        new WidgetDefinition(WidgetType.EmpleadosGenero, "Géneros",
            "Empleados activos por género",
            ChartSizes,
            People, () => new WidgetsViewModel.EmployeesByGenderViewModel()),

        new WidgetDefinition(WidgetType.EmpleadosNivel, "Nivel académico",
            "Empleados activos por nivel académico",
            ChartSizes,
            People, () => new WidgetsViewModel.EmployeesBySchoolLevelViewModel()),

        new WidgetDefinition(WidgetType.EmpleadoSalario, "Datos de sueldo",
            "Sueldo promedio, con variación, tendencia, máximo y mínimo",
            KpiSizes,
            Payroll, () => new WidgetsViewModel.EmployeeHigherSalaryViewModel()),

        new WidgetDefinition(WidgetType.RazonesLiquidacion, "Liquidaciones",
            "Salidas de la empresa según la razón",
            ChartSizes,
            People, () => new WidgetsViewModel.LiquidationsReasonsViewModel()),

        new WidgetDefinition(WidgetType.EmpleadosCumpleanos, "Cumpleaños del mes",
            "Empleados que cumplen años este mes",
            ListSizes,
            People, () => new WidgetsViewModel.BirthdayThisMonthViewModel()),

        new WidgetDefinition(WidgetType.AniversariosLaborales, "Aniversarios laborales",
            "Empleados que cumplen años de servicio este mes",
            ListSizes,
            People, () => new WidgetsViewModel.WorkAnniversaryViewModel()),

        new WidgetDefinition(WidgetType.NuevosIngresos, "Nuevos ingresos",
            "Empleados contratados este mes",
            ListSizes,
            People, () => new WidgetsViewModel.NewHiresViewModel()),

        // ----- Nómina -----
        new WidgetDefinition(WidgetType.CostoNomina, "Costo de nómina",
            "Costo total para la empresa, con variación y tendencia",
            KpiSizes,
            Payroll, () => new WidgetsViewModel.PayrollCostViewModel()),

        new WidgetDefinition(WidgetType.TendenciaNomina, "Tendencia del costo",
            "Ingresos y aportes patronales de los últimos 12 meses",
            ChartSizes,
            Payroll, () => new WidgetsViewModel.PayrollTrendViewModel()),

        new WidgetDefinition(WidgetType.ComposicionCosto, "Composición del costo",
            "Sueldos, otros ingresos, comisiones y aportes del período",
            ChartSizes,
            Payroll, () => new WidgetsViewModel.CostCompositionViewModel()),

        new WidgetDefinition(WidgetType.CostoDepartamento, "Costo por departamento",
            "Costo del período por departamento",
            ChartSizes,
            Payroll, () => new WidgetsViewModel.CostByDepartmentViewModel()),

        new WidgetDefinition(WidgetType.CostoCentro, "Costo por centro de costo",
            "Costo del período por centro de costo",
            ChartSizes,
            Payroll, () => new WidgetsViewModel.CostByCostCenterViewModel()),

        new WidgetDefinition(WidgetType.NominaAbierta, "Nóminas abiertas",
            "Nóminas sin cerrar y su fecha de pago",
            ListSizes,
            Payroll, () => new WidgetsViewModel.OpenPayrollViewModel()),

        new WidgetDefinition(WidgetType.Prestamos, "Préstamos pendientes",
            "Préstamos y avances con balance",
            ListSizes,
            Payroll, () => new WidgetsViewModel.LoansViewModel()),

        new WidgetDefinition(WidgetType.DistribucionSalarial, "Distribución salarial",
            "Empleados activos por rango de sueldo",
            ChartSizes,
            Payroll, () => new WidgetsViewModel.SalaryDistributionViewModel()),

        new WidgetDefinition(WidgetType.RegaliaBonificacion, "Regalía y bonificación",
            "Última regalía y última bonificación pagadas",
            ListSizes,
            Payroll, () => new WidgetsViewModel.YearEndPaymentsViewModel()),

        new WidgetDefinition(WidgetType.CambiosSueldo, "Cambios de sueldo",
            "Aumentos y ajustes de sueldo del período",
            ListSizes,
            Payroll, () => new WidgetsViewModel.SalaryChangesViewModel()),

        new WidgetDefinition(WidgetType.PuenteCosto, "Puente de variación",
            "Por qué cambió el costo contra el período anterior: entradas, salidas, sueldos, comisiones y aportes",
            ChartSizes,
            Payroll, () => new WidgetsViewModel.PayrollBridgeViewModel()),

        // ----- Personal -----
        new WidgetDefinition(WidgetType.Rotacion, "Rotación",
            "Altas y bajas de los últimos 12 meses",
            ChartSizes,
            People, () => new WidgetsViewModel.RotationViewModel()),

        new WidgetDefinition(WidgetType.SalidasRazon, "Salidas por razón",
            "Salidas de los últimos 12 meses por razón de liquidación y cuántas fueron tempranas",
            ChartSizes,
            People, () => new WidgetsViewModel.ExitReasonsViewModel()),

        new WidgetDefinition(WidgetType.Antiguedad, "Antigüedad",
            "Empleados activos por años de servicio",
            ChartSizes,
            People, () => new WidgetsViewModel.TenureViewModel()),

        new WidgetDefinition(WidgetType.PiramideEdades, "Pirámide de edades",
            "Empleados activos por edad y género",
            ChartSizes,
            People, () => new WidgetsViewModel.AgePyramidViewModel()),

        new WidgetDefinition(WidgetType.Vacaciones, "Vacaciones",
            "Solicitudes por aprobar y aprobadas",
            ListSizes,
            People, () => new WidgetsViewModel.VacationsViewModel()),

        new WidgetDefinition(WidgetType.Licencias, "Licencias médicas",
            "Licencias que se cruzan con el período",
            ListSizes,
            People, () => new WidgetsViewModel.MedicalLeavesViewModel()),

        // ----- Asistencia -----
        new WidgetDefinition(WidgetType.Puntualidad, "Puntualidad",
            "Días a tiempo sobre días con ponches completos, con variación y tendencia",
            KpiSizes,
            Attendance, () => new WidgetsViewModel.PunctualityViewModel()),

        new WidgetDefinition(WidgetType.TardanzasDia, "Tardanzas por día",
            "Llegadas tarde en cada día del período",
            ChartSizes,
            Attendance, () => new WidgetsViewModel.LateByDayViewModel()),

        new WidgetDefinition(WidgetType.TardanzasEmpleado, "Tardanzas por empleado",
            "Empleados que llegaron tarde y cuánto tiempo acumulan",
            ListSizes,
            Attendance, () => new WidgetsViewModel.LateEmployeesViewModel()),

        new WidgetDefinition(WidgetType.PonchesIncompletos, "Ponches incompletos",
            "Días a los que les falta la entrada o la salida",
            ListSizes,
            Attendance, () => new WidgetsViewModel.IncompletePunchesViewModel()),

        new WidgetDefinition(WidgetType.HorasExtra, "Horas extra",
            "Horas extra del período según \"Cálculo de Horas\"",
            KpiSizes,
            Attendance, () => new WidgetsViewModel.OvertimeViewModel()),

        new WidgetDefinition(WidgetType.HorasExtraDepartamento, "Horas extra por departamento",
            "Horas extra del período por departamento",
            ChartSizes,
            Attendance, () => new WidgetsViewModel.OvertimeByDepartmentViewModel()),

        new WidgetDefinition(WidgetType.Alertas, "Requiere atención",
            "Alertas de nómina y de personal que conviene revisar",
            ListSizes,
            People, () => new WidgetsViewModel.AlertsViewModel())
    ];
}
