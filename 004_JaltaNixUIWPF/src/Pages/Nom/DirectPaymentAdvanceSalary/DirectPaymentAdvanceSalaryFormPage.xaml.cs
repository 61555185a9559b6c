/*
 * Form page for a salary advance payment. StandardFormPage.Attach wires the ribbon, the view model
 * and the message bar for PrestamosPago records shown as AdvancePaymentRow, and the constructor
 * then opens a new record. On load, permissions are checked against the source URI of the hosting
 * Frame, which is found by walking up the element tree. If there is no frame, the check uses this
 * page's own XAML path. The delete button is then hidden. The employee is resolved from the code
 * text box when it loses focus, or from the employee consultation window.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.DirectPaymentAdvanceSalary
{
    public partial class DirectPaymentAdvanceSalaryFormPage : Page
    {
        /// <summary>
        /// Used when no hosting Frame is found or the Frame has no current source.
        /// </summary>
        private const string FallbackUri = "Pages/Nom/DirectPaymentAdvanceSalary/DirectPaymentAdvanceSalaryFormPage.xaml";

        // Acceso tipado al ViewModel del page.
        private DirectPaymentAdvanceSalaryFormPageViewModel ViewModel => (DirectPaymentAdvanceSalaryFormPageViewModel)DataContext;

        public DirectPaymentAdvanceSalaryFormPage()
        {
            InitializeComponent();
            StandardFormPage.Attach<PrestamosPago, AdvancePaymentRow>(this, customRibbon, ViewModel, msgbar, "Pago de avance a sueldo");
            Open();
        }

        /// <summary>
        /// The constructor does not wait for this call, so the page may show before the new record
        /// finishes opening.
        /// </summary>
        private async void Open() => await ViewModel.OpenAsync(isNew: true);

        // Validación de permiso al cargar la página; en este formulario no hay eliminar.
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(FindFrame()?.CurrentSource?.OriginalString ?? FallbackUri);
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        }

        private Frame? FindFrame()
        {
            // Each step tries the visual parent first and falls back to the logical parent. The
            // walk stops at the first Frame, or at null when the root is reached.
            DependencyObject? current = this;
            while (current != null && current is not Frame)
                current = System.Windows.Media.VisualTreeHelper.GetParent(current) ?? System.Windows.LogicalTreeHelper.GetParent(current);
            return current as Frame;
        }

        // Código de empleado: resuelve el empleado al perder el foco.
        private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e) =>
            await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);

        // Enlace [Código]: selector de empleados compartido.
        private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
        {
            Windows.RRHH.EmployeeConsultationWindow window = new();
            // The employee is set only when the dialog is confirmed and the selected employee has
            // a non-null code.
            if (window.ShowDialog() == true && window.SelectedEmployee?.EmpCod is string code)
                await ViewModel.SetEmployeeAsync(code);
        }
    }
}
