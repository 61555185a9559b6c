/*
 * Drives a WPF form for entering an employee's other discounts, with all state held in the
 * OtherDiscountFormPageViewModel taken from DataContext. The constructor subscribes to the view
 * model's Notification event, starts a background Refresh and wires the ribbon, then Btn_Click
 * routes each button or link by sender to new, save, employee lookup or opening a register page in
 * a detached tab. Notification reads the view model's IsInfo, IsDelete and Result flags to pick an
 * alert and to switch the form between editing and the New state. Lookup helpers load rows from a
 * new JaltanixContext, filter them by SharedData.CiaCodigo, show them in a search window and
 * re-read the chosen entity by its key. Keyboard shortcuts map F2 to New, F7 to save and Delete to
 * removing a grid row.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Pages.Nom.PayrollType;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities;
using JaltaNix.Utilities.Enums;
using AlertBarWpf;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Nom.OtherDiscount
{
    /// <summary>
    /// Interaction logic for OtherDiscountFormPage.xaml
    /// </summary>
    public partial class OtherDiscountFormPage : Page
    {
        /// <summary>
        /// Passing null means no employee code is preloaded.
        /// </summary>
        public OtherDiscountFormPage() : this(null)
        {
        }

        public OtherDiscountFormPage(string empCodPrecargado)
        {
            InitializeComponent();

            // The cast assumes InitializeComponent has already set DataContext to this view model
            // type; any other DataContext throws here.
            var viewModel = (OtherDiscountFormPageViewModel)DataContext;
            viewModel.Notification += Notification;

            if (!string.IsNullOrWhiteSpace(empCodPrecargado))
            {
                // The handler starts as null so the lambda can refer to itself and unsubscribe. It
                // waits for the view model to report a non-null OtrosDescuentos, sets EmpCod once,
                // then removes itself so later reloads do not reapply the code. It is subscribed
                // before PerformRefresh so the change raised by that refresh is seen.
                PropertyChangedEventHandler? handler = null;
                handler = (sender, e) =>
                {
                    if (e.PropertyName == nameof(OtherDiscountFormPageViewModel.OtrosDescuentos) &&
                        viewModel.OtrosDescuentos != null)
                    {
                        viewModel.EmpCod = empCodPrecargado;
                        viewModel.PropertyChanged -= handler;
                    }
                };
                viewModel.PropertyChanged += handler;
            }

            // The constructor does not wait for this refresh, so the rest of the wiring runs while
            // data may still be loading.
            PerformRefresh();

            customRibbon.btnNew.Click += Btn_Click;
            // New starts disabled. Notification enables it only after a successful save.
            customRibbon.btnNew.IsEnabled = false;
            customRibbon.btnSave.Click += Btn_Click;
            AddButton.Command = viewModel.AddDiscountCommand;
            RemoveButton.Command = viewModel.RemoveDiscountCommand;

            customRibbon.btnCancel.Visibility = Visibility.Collapsed;
            customRibbon.btnEdit.Visibility = Visibility.Collapsed;
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        }

        public void FilterEmployee(string codigo = null, int idTipoNom = 0, int secuencia = 0)
        {
        }

        /// <summary>
        /// Refresh runs on a thread-pool thread through Task.Run. Because the method is async void,
        /// callers cannot await it or see when it finishes.
        /// </summary>
        private async void PerformRefresh()
        {
            await Task.Run(((OtherDiscountFormPageViewModel)DataContext).Refresh);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// One handler serves the ribbon buttons and the hyperlinks. The branch is chosen by
        /// comparing sender by reference.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var viewModel = (OtherDiscountFormPageViewModel)DataContext;

            if (sender == customRibbon.btnNew)
            {
                // New replaces the record with an empty one, unlocks editing, clears the code,
                // swaps New and Save, and reloads.
                viewModel.OtrosDescuentos = new OtrosDescuentoViewModel();
                viewModel.IsEnabled = true;
                viewModel.EmpCod = string.Empty;

                customRibbon.btnNew.IsEnabled = false;
                customRibbon.btnSave.IsEnabled = true;
                PerformRefresh();
            }
            else if (sender == customRibbon.btnSave)
            {
                // If the employee has a medical license, saving needs a Yes in the warning dialog.
                // Otherwise it saves at once.
                if (await viewModel.HasMedicalLicense())
                {
                    var message = new CustomMessageBox(
                        MessageType.Warning,
                        DialogType.YesNo,
                        $"Esta aplicando un descuento a un empleado que contiene una licencia médica con una retención del 100% \n\n ¿Quieres continuar?"
                        );
                    if (message.ShowDialog().Value) await viewModel.Save();
                }
                else
                    await viewModel.Save();
            }
            else if (sender == empleadoLink)
            {
                SearchEmployee(null);
            }
            else if (sender == TipoDescuentoLink)
            {
                // The new view model object only selects which register page opens and what is
                // reloaded afterwards. Its contents are not used.
                await OpenRegisterPageAsync(new OtrosDescuentoViewModel(), "Edit. Otros Descuentos", 700, 900, true);
            }
            else if (sender == nomLink)
            {
                await OpenRegisterPageAsync(new TiposNominaViewModel(), "Edit. Tipos Nomina", 700, 900, true);
            }
        }

        /// <summary>
        /// The sender argument is not read. If the dialog is cancelled or no employee is selected,
        /// nothing changes. Otherwise the selected view model is mapped to a NomEmpleado entity
        /// with AutoMapper and the code is copied, so OtrosDescuentos must be non-null.
        /// </summary>
        private void SearchEmployee(object sender)
        {
            var searchWindow = new EmployeeConsultationWindow();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            if (searchWindow.ShowDialog() ?? false)
            {
                var viewData = (OtherDiscountFormPageViewModel)DataContext;
                NomEmpleadoViewModel employee = searchWindow.SelectedEmployee;

                if (employee != null)
                {
                    viewData.OtrosDescuentos.NomEmpleado = mapper.Map<NomEmpleadoViewModel, NomEmpleado>(employee);
                    viewData.EmpCod = employee.EmpCod;
                }
            }
        }

        /// <summary>
        /// The ?? operators keep the current employee and code when the search returns null,
        /// whether it was cancelled or the code was not found.
        /// </summary>
        private void SearchEmp()
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;
            NomEmpleado? employee = SearchEmployee();
            viewData.OtrosDescuentos.NomEmpleado = employee ?? viewData.OtrosDescuentos.NomEmpleado;
            viewData.EmpCod = employee?.EmpCod ?? viewData.EmpCod;
        }

        /// <summary>
        /// Loads every employee into memory, then keeps those of the current company with EmpAct
        /// 'A', sorted by EmpCod. Each row becomes an anonymous object with trimmed names whose
        /// property names match the column keys. The grid holds these projections, not entities, so
        /// the chosen code is read back and the entity is fetched again by GetEmployee.
        /// </summary>
        private NomEmpleado? SearchEmployee()
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;

            var context = new JaltanixContext();
            var employees = new ObservableCollection<NomEmpleado>(context.NomEmpleados);

            var columns = new List<GenericColumn>
            {
                new("EmpCod", "Codigo", true),
                new("EmpNombres", "Nombre", true),
                new("EmpApellido", "Apellido", true),
                new("EmpDir", "Direccion", true),
            };

            var sets = CollectionViewSource.GetDefaultView(
                    CollectionViewSource.GetDefaultView(employees).OfType<NomEmpleado>()
                    .ToList()
                    .OrderBy(x => x.EmpCod)
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpAct == 'A')
                    .Select(employee => new
                    {
                        employee.EmpCod,
                        EmpNombres = employee.EmpNombres?.Trim(),
                        EmpApellido = employee.EmpApellidos?.Trim(),
                        EmpDir = employee.EmpDir?.Trim(),
                    })
            );

            var searchDialog = new GenericSearchWindow("Consulta de empleado", sets, columns, 800, 450);

            searchDialog.ShowDialog();

            if (searchDialog.DialogResult.HasValue && searchDialog.DialogResult.Value)
            {
                var selected = (string)searchDialog.selectedItem?.Codigo;

                return GetEmployee(selected);
            }

            return null;
        }

        /// <summary>
        /// Uses a separate context and matches EmpCod exactly, without the company filter the
        /// search applied. Returns null when nothing matches.
        /// </summary>
        private NomEmpleado? GetEmployee(string code)
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;

            var context = new JaltanixContext();
            var employees = new ObservableCollection<NomEmpleado>(context.NomEmpleados);
            var selected = employees.FirstOrDefault(x => x.EmpCod == code);

            if (selected is null) return null;

            return selected;
        }

        /// <summary>
        /// Same pattern as SearchEmp. Tipo and TipoId stay as they were when no type is returned.
        /// </summary>
        private void SearchDiscountType()
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;
            TiposDescuento? discountType = SearchDialogDiscountType();
            viewData.OtrosDescuentos.Tipo = discountType ?? viewData.OtrosDescuentos.Tipo;
            viewData.OtrosDescuentos.TipoId = discountType?.IdTipo ?? viewData.OtrosDescuentos.TipoId;
        }

        /// <summary>
        /// Discount types are filtered only by company and sorted by IdTipo. An empty result shows
        /// a warning and returns null without opening the dialog.
        /// </summary>
        private TiposDescuento? SearchDialogDiscountType()
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;

            var context = new JaltanixContext();
            var discountTypes = new ObservableCollection<TiposDescuento>(context.TiposDescuentos);

            var sets = CollectionViewSource.GetDefaultView(
                CollectionViewSource.GetDefaultView(discountTypes).OfType<TiposDescuento>()
                    .ToList()
                    .OrderBy(x => x.IdTipo)
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                    .Select(discountType => new
                    {
                        discountType.IdTipo,
                        TipoNombre = discountType.TipoNombre?.Trim(),
                    })
            );

            if (!sets.Cast<object>().Any())
            {
                MessageBox.Show("No hay ningún tipo de descuento disponible para agregar", "Info", MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            var searchDialog = new GenericSearchWindow("Consulta de tipos de descuentos", sets);

            searchDialog.ShowDialog();

            if (searchDialog.DialogResult.HasValue && searchDialog.DialogResult.Value)
            {
                int selected = searchDialog.selectedItem?.Id;

                return GetDiscountType(selected);
            }

            return null;
        }

        /// <summary>
        /// Loads all discount types and matches on IdTipo. Returns null when there is no match.
        /// </summary>
        private TiposDescuento? GetDiscountType(int Id)
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;

            var context = new JaltanixContext();
            var discountTypes = new ObservableCollection<TiposDescuento>(context.TiposDescuentos);
            var selected = discountTypes.FirstOrDefault(x => x.IdTipo == Id);

            if (selected is null) return null;

            return selected;
        }

        /// <summary>
        /// Text that does not parse is left as typed. Otherwise it is parsed with the current
        /// culture and rewritten with two decimals and group separators in es-DO format. For
        /// example, "1234.5" becomes "1,234.50" when the current culture parses it as 1234.5.
        /// </summary>
        private void Monto_descuentoTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox && decimal.TryParse(textBox.Text, out decimal value))
                textBox.Text = value.ToString("N2", CultureInfo.GetCultureInfo("es-DO"));
        }

        private void Tipo_descuento_codigoTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void Notification(object sender, EventArgs e)
        {
            var viewModel = (OtherDiscountFormPageViewModel)DataContext;

            // Delete-mark message. The flag is reset so the next notification falls through to the
            // result branches.
            if (viewModel.IsInfo)
            {
                msgbar.Clear();
                msgbar.SetInformationAlert("Descuento marcado con éxito y se eliminará al guardar.", 5);
                viewModel.IsInfo = false;
            }
            else if (!viewModel.IsDelete)
            {
                msgbar.Clear();
                if (viewModel.Result.Success)
                {
                    msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                    // A successful save locks the form and returns the ribbon to the New state,
                    // which is the reverse of the btnNew branch.
                    viewModel.IsEnabled = false;
                    customRibbon.btnNew.IsEnabled = true;
                    customRibbon.btnSave.IsEnabled = false;
                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
            else
            {
                // A successful delete shows no alert. Only failures are reported.
                if (viewModel.Result.Success)
                {

                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
        }

        /// <summary>
        /// The Delete key calls RemoveDiscount directly, not through RemoveDiscountCommand, so no
        /// CanExecute check runs here.
        /// </summary>
        private void otros_descuentosDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;

            if (e.Key == Key.Delete)
                viewData.RemoveDiscount();
        }

        /// <summary>
        /// The type of viewModel picks the page URI. Any other type leaves the frame empty. Height
        /// and width reach the host through the tab's TabProperties tag.
        /// </summary>
        private async Task OpenRegisterPageAsync(object viewModel, string header, int height = 0, int width = 0, bool isNew = false)
        {
            var viewData = (OtherDiscountFormPageViewModel)DataContext;

            var nuevoTab = new TabItem { Header = header };

            var frame = new Frame();

            switch (viewModel)
            {
                case OtrosDescuentoViewModel otrosDescuentoViewModel:
                    frame.Navigate(new Uri("/Pages/Nom/DiscountAndType/DiscountTypeViewPage.xaml", UriKind.RelativeOrAbsolute));
                    break;
                case TiposNominaViewModel tiposNominaViewModel:
                    frame.Navigate(new Uri("/Pages/Nom/PayrollType/PayrollTypeViewPage.xaml", UriKind.RelativeOrAbsolute));
                    break;
            }

            nuevoTab.Content = frame;
            nuevoTab.Tag = new TabProperties
            {
                Height = height,
                Width = width
            };

            bool result = false;

            // Under MainWindow the tab is detached synchronously and counted as success. Under
            // SecondaryWindow the awaited result decides. Under any other window nothing opens and
            // nothing is reloaded.
            if (Window.GetWindow(this) is MainWindow mainWindow)
            {
                mainWindow.tabControl.DisengageTab(nuevoTab, false);
                result = true;
            }
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
                result = await secondaryWindow.tabSecondControl.DisengageTabAsync(nuevoTab, false);

            if (result)
            {
                // After the register page is shown, only the affected data is reloaded off the UI
                // thread: discount types, or a full Refresh for payroll types.
                switch (viewModel)
                {
                    case OtrosDescuentoViewModel otrosDescuentoViewModel:
                        await Task.Run(viewData.LoadTipoDescuento);
                        break;
                    case TiposNominaViewModel tiposNominaViewModel:
                        await Task.Run(viewData.Refresh);
                        break;
                }
            }
        }

        /// <summary>
        /// F2 acts only while the form is locked, and F7 only while it is editable. F7 runs the
        /// view model's SaveCommand rather than Btn_Click's save branch, so the medical-license
        /// confirmation in Btn_Click is not run from this path.
        /// </summary>
        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = (OtherDiscountFormPageViewModel)DataContext;

            if (
                e.Key == Key.F2 &&
                !viewModel.IsEnabled
                )
            {
                e.Handled = true;
                // The KeyEventArgs are passed on as RoutedEventArgs, and Btn_Click marks them
                // handled again.
                Btn_Click(customRibbon.btnNew, e);
            }
            else if (
                e.Key == Key.F7
                && viewModel.IsEnabled
                )
            {
                if (viewModel.SaveCommand.CanExecute(null))
                {
                    e.Handled = true;
                    viewModel.SaveCommand.Execute(null);
                }
            }
        }
    }
}
