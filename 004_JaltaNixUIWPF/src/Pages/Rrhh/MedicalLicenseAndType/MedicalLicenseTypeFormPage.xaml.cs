/*
 * Code-behind for a form page that edits a medical license type record. The constructor builds the
 * XAML, keeps the caller's URI, wires ribbon, view model and message bar through
 * StandardFormPage.Attach, assigns the record, then starts opening it as new or existing. Once
 * loaded, the ribbon checks permissions against that URI.
 */
using System.Windows;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType
{
    public partial class MedicalLicenseTypeFormPage
    {
        public const int WindowHeight = 480;
        public const int WindowWidth = 600;

        private readonly string uri;

        private MedicalLicenseTypeFormPageViewModel ViewModel => (MedicalLicenseTypeFormPageViewModel)DataContext;

        public MedicalLicenseTypeFormPage(NomTiposLicenciasMedicaViewModel tipo, bool isNew, string uri)
        {
            InitializeComponent();

            this.uri = uri;

            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Tipo de licencia");

            // The item is set before Open so OpenAsync works on this record.
            ViewModel.Item = tipo;

            Open(isNew);
        }

        /// <summary>
        /// Async void because a constructor cannot await; the constructor returns before opening
        /// finishes.
        /// </summary>
        private async void Open(bool isNew)
        {
            await ViewModel.OpenAsync(isNew);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }
    }
}
