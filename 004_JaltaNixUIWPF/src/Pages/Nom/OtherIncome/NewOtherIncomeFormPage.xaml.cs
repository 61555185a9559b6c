using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Pages.Nom.IncomeAndType;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Key = System.Windows.Input.Key;

namespace JaltaNix.UI.WPF.Pages.Nom.OtherIncome
{
    /// <summary>
    /// Vista de creación de otros ingresos. Está montada en una pestaña individual (por
    /// Frame) y abre siempre un registro nuevo al cargarse. Se le puede preseleccionar un
    /// empleado y un tipo de nómina para que esos campos ya vengan llenos.
    /// </summary>
    public partial class NewOtherIncomeFormPage : Page
    {
        public const int WindowHeight = 900;
        public const int WindowWidth = 1100;

        // Ruta de la página; se usa cuando no se puede resolver desde el Frame.
        public const string Route = "Pages/Nom/OtherIncome/NewOtherIncomeFormPage.xaml";

        private NewOtherIncomeFormPageViewModel ViewModel => (NewOtherIncomeFormPageViewModel)DataContext;

        /// <summary>
        /// The parameterless constructor, used by XAML and navigation, opens an empty record with
        /// no employee and no payroll type.
        /// </summary>
        public NewOtherIncomeFormPage() : this(null, 0) { }

        // empCod: empleado inicial (puede ser null); tipoNomina: tipo inicial del encabezado (0 si no aplica).
        public NewOtherIncomeFormPage(string empCod, int tipoNomina = 0, int secuencia = 0)
        {
            InitializeComponent();
            StandardFormPage.Attach<Data.Models.OtrosIngreso, PayrollMovementRow>(
                this, customRibbon, ViewModel, msgbar, "Otros ingresos");
            // Not awaited, so loading continues after the constructor returns.
            Open(empCod, tipoNomina, secuencia);
        }

        private async void Open(string empCod, int tipoNomina, int secuencia)
        {
            await ViewModel.OpenAsync(true);
            // The preload runs only after OpenAsync has created the new record, so the preset
            // values are not cleared by it. It is skipped when there is neither an employee code
            // nor a positive payroll type.
            if (!string.IsNullOrWhiteSpace(empCod) || tipoNomina > 0)
                await ViewModel.PreloadAsync(empCod, tipoNomina, secuencia);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(FindFrame()?.CurrentSource?.OriginalString ?? Route);
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        }

        // Se resuelve el Frame que aloja esta página.
        private Frame FindFrame()
        {
            DependencyObject parent = this;
            while (parent is not null && parent is not Frame)
                parent = VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent);

            return parent as Frame;
        }

        private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e)
            => await ViewModel.SetEmployeeAsync(((TextBox)sender).Text);

        // Buscador de empleado: el código elegido se pasa al ViewModel.
        private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
        {
            string code = null;
            var window = new EmployeeConsultationWindow();
            if (window.ShowDialog() == true && window.SelectedEmployee?.EmpCod is { } selected)
                code = selected;

            if (code != null)
                await ViewModel.SetEmployeeAsync(code);
        }

        // Acceso directo al catalogo de ingresos: abre el formulario de un tipo nuevo en una
        // nueva pestaña.
        private void TipoLink_Click(object sender, RoutedEventArgs e)
            => RecordActions.OpenTab(this, "Nuevo tipo de ingreso",
                new IncomeTypeFormPage(new TiposIngresoViewModel(), true, "Pages/Nom/IncomeAndType/IncomeTypeViewPage.xaml"),
                470, 640);

        // Al abrirse la lista de tipos se cargan los tipos de ingreso.
        private async void Tipos_DropDownOpened(object sender, EventArgs e)
        {
            // Runs every time the list opens, so income types added in another tab show up without
            // reopening this page.
            await ViewModel.LoadTiposIngresoAsync();
        }

        // Tecla Supr: elimina la fila seleccionada de la grilla de detalle.
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete is only handled when the command can run. Otherwise the key goes on to the
            // grid, for example while a cell is being edited.
            if (e.Key != Key.Delete || !ViewModel.RemoveRowCommand.CanExecute(null)) return;

            // Marked handled before the removal so the grid does not also process Delete.
            e.Handled = true;
            ViewModel.RemoveRowCommand.Execute(null);
        }
    }
}
