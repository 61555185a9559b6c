using CustomControls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.IncomeAndType
{
    /// <summary>
    /// Página de formulario de Tipo de Ingreso.
    /// </summary>
    public partial class IncomeTypeFormPage : Page
    {
        /// <summary>
        /// Size the tab that hosts this form when a list page opens it.
        /// </summary>
        public const int WindowHeight = 470;
        public const int WindowWidth = 640;

        private readonly string uri;

        /// <summary>
        /// ViewModel del formulario.
        /// </summary>
        private IncomeTypeFormPageViewModel ViewModel =>
            (IncomeTypeFormPageViewModel)DataContext;

        /// <summary>
        /// Inicializa el formulario.
        /// </summary>
        /// <param name="tipo">Tipo de ingreso a editar.</param>
        /// <param name="isNew">Indica si el formulario es para crear un registro nuevo.</param>
        /// <param name="uri">Ruta de navegación actual.</param>
        public IncomeTypeFormPage(TiposIngresoViewModel tipo, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;

            // Attach must run before the item is assigned so the ribbon and message bar are wired
            // when loading starts.
            StandardFormPage.Attach<TiposIngreso, TiposIngresoViewModel>(
                this,
                customRibbon,
                ViewModel,
                msgbar,
                "Tipo de ingreso");

            // The item from the caller is set first; OpenAsync then treats it as new or existing
            // according to isNew.
            ViewModel.Item = tipo;
            Open(isNew);
        }

        /// <summary>
        /// Carga el registro o prepara el formulario.
        /// </summary>
        /// <param name="isNew">Indica si se está creando un registro nuevo.</param>
        private async void Open(bool isNew)
        {
            await ViewModel.OpenAsync(isNew);
        }

        /// <summary>
        /// Valida permisos del usuario al cargar la página.
        /// </summary>
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Permissions are checked against the path supplied by the caller, not this form's own
            // path.
            await customRibbon.ValidPermision(uri);
        }

        /// <summary>
        /// Abre la ventana de búsqueda de tipos de ingreso.
        /// </summary>
        private async void CodeLink_Click(object sender, RoutedEventArgs e)
        {
            // The first argument of each column names the property bound in the results grid.
            var columns = new List<GenericColumn>(3)
            {
                new("IdTipo", "Código", true),
                new("TipoNombre", "Descripción", true),
                new("estado", "Estado", true)
            };

            var window = new GenericSearchWindow(
                "Consulta de tipos de ingreso",
                System.Windows.Data.CollectionViewSource.GetDefaultView(
                    await ViewModel.GetLookupAsync()),
                columns,
                800,
                450);

            // Cancelling or picking a row of another type leaves the current record unchanged.
            if (window.ShowDialog() == true &&
                window.selectedItem is TiposIngresoViewModel selected)
            {
                await ViewModel.LoadRecordAsync(selected.IdTipo);
            }
        }

        private async void AccountLink_Click(object sender, RoutedEventArgs e)
        {
            // A cancelled search yields no code and leaves the account untouched.
            if (await AccountSearch.PickAsync() is string code)
                ViewModel.SetAccount(code);
        }
    }
}
