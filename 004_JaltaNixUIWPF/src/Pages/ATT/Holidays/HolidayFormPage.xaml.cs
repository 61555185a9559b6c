/*
 * Code-behind for the holiday edit form, which is opened in a tab by the holiday list page.
 * StandardFormPage wires the ribbon, message bar and view model together. The page then hands the
 * holiday record to the view model and opens it as new or existing. The permission check on load
 * uses the URI that the list page passed in.
 */
using System.Windows;
using JaltaNix.Data.Models;
using JaltaNix.SharedKernel;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.ATT.Holidays
{
    public partial class HolidayFormPage
    {
        /// <summary>
        /// This is the list page's route, not the form's own path.
        /// </summary>
        public const string Route = "Pages/ATT/Holidays/HolidayViewPage.xaml";
        /// <summary>
        /// HolidayViewPage reads these sizes when it opens this form as a tab.
        /// </summary>
        public const int WindowHeight = 320;
        public const int WindowWidth = 600;

        /// <summary>
        /// This is the URI that the opening page passes in; Page_Loaded checks ribbon permissions
        /// against it.
        /// </summary>
        private readonly string uri;

        private HolidayFormPageViewModel ViewModel => (HolidayFormPageViewModel)DataContext;

        /// <summary>
        /// Initialize a new instance of the HolidayFormPage class.
        /// </summary>
        public HolidayFormPage(DiasFestivosViewModel diasFestivos, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;

            // Attach to controls
            StandardFormPage.Attach<DiasFestivo, DiasFestivosViewModel>(this,
                customRibbon, ViewModel, msgbar, "Día feriado");

            //Copy the properties
            ViewModel.DiasFestivos = diasFestivos;

            // Open the model
            Open(isNew);
        }

        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
    }
}
