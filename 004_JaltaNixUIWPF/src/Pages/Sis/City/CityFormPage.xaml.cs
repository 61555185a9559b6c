/*
 * Edit form for a single city. StandardFormPage.Attach wires the ribbon, view model and message
 * bar, then the constructor hands the record to the view model and opens it as new or existing.
 * The permission check on load uses the address passed by the list page, and provinces are fetched
 * only when their combo opens.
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

	public partial class CityFormPage : Page
    {
        /// <summary>
        /// Route names the list page, not this form.
        /// </summary>
        public const string Route = "Pages/Sis/City/CityViewPage.xaml";
        public const int WindowHeight = 340; public const int WindowWidth = 620;

        private readonly string uri;
        private CityFormPageViewModel ViewModel => (CityFormPageViewModel)DataContext;

        public CityFormPage(SisCiudadeViewModel item, bool isNew, string uri)
        {
            InitializeComponent();
			// Kept for the permission check in Page_Loaded.
			this.uri = uri;
			StandardFormPage.Attach<SisCiudade, SisCiudadeViewModel>(
                this, customRibbon, ViewModel, msgbar, "Ciudad");

            ViewModel.Item = item;
            Open(isNew);
        }

        /// <summary>
        /// Async void, so the constructor does not wait for the record to open.
        /// </summary>
        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
		{
			// The uri is the list page's address, so this form is checked under the list page's
			// permission.
			await customRibbon.ValidPermision(uri);
		}

        // Lazy-load provincias only when the combo is opened.
        private async void Parents_DropDownOpened(object sender, EventArgs e)
            => await ViewModel.LoadProvinciasAsync();
    }
}
