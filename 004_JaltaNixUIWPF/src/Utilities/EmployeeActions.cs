/*
 * Builds the menu of per-employee actions for an employee search result, and opens an employee's
 * record as a tab. `For` builds every action through one local factory. When an action runs
 * against a grid item, the caller-supplied extractor pulls the employee code from that item. The
 * entry's opener then turns the code into a tab title, a page and a size, and
 * `RecordActions.OpenTab` shows the result in the host page. Each grid gets its own list by
 * calling `For` with its own extractor. `OpenEmployee` ignores blank codes and trims the rest
 * before opening the employee form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Pages.Nom.Commission;
using JaltaNix.UI.WPF.Pages.Nom.OtherDiscount;
using JaltaNix.UI.WPF.Pages.Nom.OtherIncome;
using JaltaNix.UI.WPF.Pages.Nom.SalaryAdvance;
using JaltaNix.UI.WPF.Pages.Rrhh.Absence;
using JaltaNix.UI.WPF.Pages.Rrhh.AdmonitionAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.Bonus;
using JaltaNix.UI.WPF.Pages.Rrhh.Employee;
using JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.SanctionsAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.Vacations;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.WPF.Pages.ATT.CompensationAdjustment;
using MahApps.Metro.IconPacks;
using static JaltaNix.Utilities.SharedData;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Menú "añadir aquí mismo" de los resultados de búsqueda de empleado: los
/// movimientos de nómina que hacen referencia a un empleado, cada uno abierto
/// como pestaña del shell con la clave del empleado preasignada en un item nuevo
/// — sin pasar por el buscador. Así, desde un resultado de búsqueda se pueden
/// registrar todos los movimientos por un mismo empleado, uno a la vez, sin
/// perder la búsqueda.
/// </summary>
public static class EmployeeActions
{
    /// <summary>
    /// Menú para un resultado de búsqueda: el código de empleado del item se
    /// extrae con <paramref name="employeeCodeOf"/> (cada grid sabe cómo acceder
    /// a su propiedad).
    /// </summary>
    public static IReadOnlyList<RecordAction> For(Func<object, string> employeeCodeOf)
    {
        // Local factory that pairs a label, icon and route with an opener. The resulting
        // `RecordAction` callback receives the host page and the clicked item, and nothing is
        // built until that callback runs, so the item's code and `CiaCodigo` are read at click
        // time, not when the menu is created.
        RecordAction Entry(string label, PackIconMaterialKind icon, string route,
            Func<string, (string Title, Page Page, int Height, int Width)> open) =>
            new RecordAction(label, icon, route, (host, item) =>
            {
                // Each opener constructs its page with `new` on every call, so clicking the same
                // entry twice opens two separate forms instead of reusing one.
                var (title, page, height, width) = open(employeeCodeOf(item));
                // The tuple is unpacked in the order the opener returns it (title, page, height,
                // width) and passed on positionally, so every entry must list height before width.
                RecordActions.OpenTab(host, title, page, height, width);
            });

        // Entries appear in this array's order. Eight forms get a new view model holding the
        // employee code and the shared `CiaCodigo`, plus the flag `true` and a route. Other income
        // and other discount take the code followed by two zeros, and overtime takes the code
        // alone. These three are sized by their own `WindowHeight`/`WindowWidth` constants, while
        // the rest use fixed sizes.
        return new[]
        {
            Entry("Otro Ingreso", (PackIconMaterialKind)1543,
                "Pages/Nom/OtherIncome/NewOtherIncomeFormPage.xaml", emp =>
                    ("Otros ingresos", new NewOtherIncomeFormPage(emp, 0, 0), NewOtherIncomeFormPage.WindowHeight, NewOtherIncomeFormPage.WindowWidth)),

            Entry("Otro Descuento", (PackIconMaterialKind)1540,
                "Pages/Nom/OtherDiscount/NewOtherDiscountFormPage.xaml", emp =>
                    ("Otros descuentos", new NewOtherDiscountFormPage(emp, 0, 0), NewOtherDiscountFormPage.WindowHeight, NewOtherDiscountFormPage.WindowWidth)),

            Entry("Comisión", (PackIconMaterialKind)5192,
                "Pages/Nom/Commission/CommissionViewPage.xaml", emp =>
                    ("Nueva Comisión", new CommissionFormPage(new ComisioneViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Nom/Commission/CommissionViewPage.xaml"), 400, 500)),

            Entry("Ausencia", (PackIconMaterialKind)1307,
                "Pages/Rrhh/Absence/AbsenceViewPage.xaml", emp =>
                    ("Nueva Ausencia", new AbsenceFormPage(new NomEmpAusenciaViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Rrhh/Absence/AbsenceViewPage.xaml"), 560, 930)),

            Entry("Horas Extra", (PackIconMaterialKind)1853,
                "Pages/ATT/CompensationAdjustment/CompensationAdjustmentViewPage.xaml", emp =>
                    ("Nuevas Horas Extra", new CompensationAdjustmentFormPage(emp), CompensationAdjustmentFormPage.WindowHeight, CompensationAdjustmentFormPage.WindowWidth)),

            Entry("Bonificación", (PackIconMaterialKind)3507,
                "Pages/Rrhh/Bonus/BonusFormPage.xaml", emp =>
                    ("Bonificaciones", new BonusFormPage(), 850, 900)),

            Entry("Préstamo", (PackIconMaterialKind)745,
                "Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml", emp =>
                    ("Nuevo avance a sueldo", new SalaryAdvanceFormPage(new NomPrestamoViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml"), 720, 1100)),

            Entry("Vacación", (PackIconMaterialKind)155,
                "Pages/Rrhh/Vacations/VacationRequestViewPage.xaml", emp =>
                    ("Nueva solicitud de vacaciones", new VacationRequestFormPage(new NomSolicitudVacacioneViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Rrhh/Vacations/VacationRequestViewPage.xaml"), 470, 940)),

            Entry("Licencia Médica", (PackIconMaterialKind)4470,
                "Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml", emp =>
                    ("Nueva licencia médica", new MedicalLicenseFormPage(new NomLicenciasMedicaViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml"), 780, 960)),

            Entry("Permiso", (PackIconMaterialKind)1264,
                "Pages/Rrhh/PermissionAndType/PermissionViewPage.xaml", emp =>
                    ("Nuevo permiso", new PermissionFormPage(new NomEmppermisoViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Rrhh/PermissionAndType/PermissionViewPage.xaml"), 620, 960)),

            Entry("Amonestación", (PackIconMaterialKind)204,
                "Pages/Rrhh/AdmonitionAndType/AdmonitionViewPage.xaml", emp =>
                    ("Nueva amonestación", new AdmonitionFormPage(new NomEmpAmonestacioneViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Rrhh/AdmonitionAndType/AdmonitionViewPage.xaml"), 540, 980)),

            Entry("Sanción", (PackIconMaterialKind)3475,
                "Pages/Rrhh/SanctionsAndType/SanctionsViewPage.xaml", emp =>
                    ("Nueva sanción", new SanctionsFormPage(new NomEmpSancioneViewModel
                    {
                        EmpCod = emp,
                        CiaCodigo = CiaCodigo
                    }, true, "Pages/Rrhh/SanctionsAndType/SanctionsViewPage.xaml"), 520, 940)),
        };
    }

    /// <summary>Abre la ficha del empleado como pestaña.</summary>
    public static void OpenEmployee(System.Windows.Controls.Page host, string employeeCode)
    {
        // A null, empty or whitespace-only code opens nothing, so callers can pass a grid value
        // without checking it first.
        if (string.IsNullOrWhiteSpace(employeeCode)) return;

        // Trimming keeps the tab title and the view model's `EmpCod` identical; for example " 0042
        // " becomes "0042" and the tab reads "Empleado 0042".
        var clave = employeeCode.Trim();
        // The employee form is opened with `false`, unlike the new-item forms built in `For`, and
        // at a fixed 800 by 820 size.
        RecordActions.OpenTab(host, $"Empleado {clave}",
            new EmployeeFormPage(new NomEmpleadoViewModel { EmpCod = clave }, false,
                "Pages/Rrhh/Employee/EmployeeViewPage.xaml"), 800, 820);
    }
}
