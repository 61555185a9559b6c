/*
 * Edit form for a single country. StandardFormPage.Attach wires the ribbon, view model and message
 * bar under the label "País", then the constructor assigns the record and opens it as new or
 * existing. On load, permission is checked against the uri given by the list page.
 */
namespace JaltaNix.UI.WPF.Pages.Sis.Country
{
    using JaltaNix.Data.Models;
	using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
	using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
	using JaltaNix.UI.WPF.Utilities;
	using System.Windows;
	using System.Windows.Controls;

	public partial class CountryFormPage : Page
    {
        /// <summary>
        /// Route names the list page, not this form.
        /// </summary>
        public const string Route = "Pages/Sis/Country/CountryViewPage.xaml";
        public const int WindowHeight = 300; public const int WindowWidth = 600;

        private readonly string uri;
        private CountryFormPageViewModel ViewModel => (CountryFormPageViewModel)DataContext;

        public CountryFormPage(sisPaiseViewModel item, bool isNew, string uri)
        {
            InitializeComponent();
			// Stored for the permission check in Page_Loaded.
			this.uri = uri;

			StandardFormPage.Attach<SisPaise, sisPaiseViewModel>(
                this, customRibbon, ViewModel, msgbar, "País");

            ViewModel.Item = item;
            Open(isNew);
        }

        /// <summary>
        /// Async void, so the constructor returns before opening finishes.
        /// </summary>
        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
		{
			// Checked under the list page's address rather than this form's own.
			await customRibbon.ValidPermision(uri);
		}
	}
}
