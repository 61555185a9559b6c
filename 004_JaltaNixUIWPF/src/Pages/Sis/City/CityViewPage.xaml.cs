/*
 * List page for cities. StandardListPage.Attach wires the ribbon, grid, message bar and view
 * model, and receives OpenForm as the callback for new or existing records. OpenForm opens a
 * CityFormPage tab, passing the page address learned during the permission check on load.
 */
namespace JaltaNix.UI.WPF.Pages.Sis.City
{
    using JaltaNix.Data.Models;
	using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
	using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
	using JaltaNix.UI.WPF.Utilities;
    using AutoMapper;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

	/// <summary>
	/// Routing and UX wiring. All data logic lives in <see cref="CityViewPageViewModel"/>.
	/// </summary>
	public partial class CityViewPage : Page
    {
        private CityViewPageViewModel ViewModel => (CityViewPageViewModel)DataContext;

        /// <summary>
        /// Default address, kept if the check on load returns no frame or no source.
        /// </summary>
        private string pageUri = "Pages/Sis/City/CityViewPage.xaml";
        public CityViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<SisCiudade, SisCiudadeViewModel>(
                this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

		private async void Page_Loaded(object sender, RoutedEventArgs e)
		{
			var result = await customRibbon.ValidPermision(this);

			// If ValidPermision returns null, pageUri keeps the literal default.
			pageUri = result?.Source?.OriginalString ?? "Pages/Sis/City/CityViewPage.xaml";
		}

		private void OpenForm(SisCiudadeViewModel item, bool isNew)
		{
			// Example: an existing record with CiuNombre "Quito" gets "Ciudad Quito"; the name is
			// read only when isNew is false.
			string title = isNew ? "Nueva ciudad" : $"Ciudad {item.CiuNombre}";
			// Tab size comes from the form's constants, and pageUri is passed on for the form's
			// own permission check.
			RecordActions.OpenTab(this, title, new CityFormPage(item, isNew, pageUri), CityFormPage.WindowHeight, CityFormPage.WindowWidth);
		}
	}
}
