/*
 * Fixed links to individual pages: each static property builds one record from a page URI, a tab
 * header and a menu path, and Open hands those three values to PageNavigation.NavigateToPage, so
 * callers pick a link instead of repeating the strings.
 */
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

/// <summary>
/// A menu page a dashboard is designed around, opened through <see cref="PageNavigation"/> —
/// the same tab mechanism as the menu.
/// </summary>
public sealed record ModuleLink(string Uri, string Header, string Path)
{
    /// <summary>
    /// Path is passed by name, so it binds to that parameter even if other optional parameters sit
    /// between Header and Path in NavigateToPage.
    /// </summary>
    public void Open() => PageNavigation.NavigateToPage(Uri, Header, Path: Path);

    /// <summary>
    /// Each static property is set once, when the type is first used, and every later read returns
    /// that same instance; being a record, two links with equal strings also compare equal.
    /// </summary>
    public static ModuleLink Employees          { get; } = new("/Pages/Rrhh/Employee/EmployeeViewPage.xaml", "Empleados", "Recursos Humanos / Entradas");
    public static ModuleLink Charges            { get; } = new("/Pages/Rrhh/Charges/ChargeViewPage.xaml", "Cargos", "Recursos Humanos / Entradas");
    public static ModuleLink Departments        { get; } = new("/Pages/Rrhh/Department/DepartmentsViewPage.xaml", "Departamentos", "Recursos Humanos / Entradas");
    public static ModuleLink Settlements        { get; } = new("/Pages/Rrhh/SettlementRecord/SettlementRecordViewPage.xaml", "Registro de Liquidación", "Recursos Humanos / Transacciones / Liquidación");

    public static ModuleLink Payrolls           { get; } = new("/Pages/Nom/Payroll/PayrollViewPage.xaml", "Lista de Nómina", "Nómina");
    public static ModuleLink SalaryAdvances     { get; } = new("/Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml", "Avance a Sueldo", "Nómina");

    public static ModuleLink VacationAuthorization { get; } = new("/Pages/Rrhh/Vacations/AuthorizeVacationRequestViewPage.xaml", "Autorización de Vacaciones", "Recursos Humanos");
    public static ModuleLink MedicalLeaves      { get; } = new("/Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml", "Licencias Médicas", "Recursos Humanos");

    public static ModuleLink AttendanceReport   { get; } = new("/Pages/ATT/Reports/AttendaceControlReportGeneralPage.xaml", "Reporte de Control de Asistencia", "Asistencia / Reportes");
    public static ModuleLink HoursWorked        { get; } = new("/Pages/ATT/Reports/HoursWorkedReportPage.xaml", "Calculo de Horas", "Asistencia / Reportes");
}
