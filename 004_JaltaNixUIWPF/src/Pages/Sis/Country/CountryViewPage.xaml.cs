/*
 * List page for countries. StandardListPage.Attach wires the ribbon, grid, message bar and view
 * model, and calls OpenForm for new or existing records. OpenForm opens a CountryFormPage tab
 * using the page address found during the permission check on load.
 */
namespace JaltaNix.UI.WPF.Pages.Sis.Country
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
	/// Routing and UX wiring. All data logic lives in <see cref="CountryViewPageViewModel"/>.
	/// </summary>
	public partial class CountryViewPage : Page
    {
        private CountryViewPageViewModel ViewModel => (CountryViewPageViewModel)DataContext;

        /// <summary>
        /// Default address, replaced on load and kept when the check yields nothing.
        /// </summary>
        private string pageUri = "Pages/Sis/Country/CountryViewPage.xaml";
        public CountryViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<SisPaise, sisPaiseViewModel>(
                this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

		private async void Page_Loaded(object sender, RoutedEventArgs e)
		{
			var result = await customRibbon.ValidPermision(this);

			// A null frame or missing Source leaves the literal default in place.
			pageUri = result?.Source?.OriginalString ?? "Pages/Sis/Country/CountryViewPage.xaml";
		}

		private void OpenForm(sisPaiseViewModel item, bool isNew)
		{
			// Example: an existing record with PaisNombre "Chile" gets "País Chile"; PaisNombre is
			// read only for existing records.
			string title = isNew ? "Nuevo país" : $"País {item.PaisNombre}";
			// Window size comes from the form's constants; pageUri lets the form repeat the list
			// page's permission check.
			RecordActions.OpenTab(this, title, new CountryFormPage(item, isNew, pageUri), CountryFormPage.WindowHeight, CountryFormPage.WindowWidth);
		}
	}
}
