/*
 * List page for sectors, built on SisSector records. StandardListPage.Attach wires the ribbon,
 * grid, message bar and view model, and calls OpenForm for new or existing records. OpenForm opens
 * a DistrictFormPage tab, passing the page address found during the permission check on load.
 */
namespace JaltaNix.UI.WPF.Pages.Sis.District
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
    /// Routing and UX wiring. All data logic lives in <see cref="DistrictViewPageViewModel"/>.
    /// </summary>
    public partial class DistrictViewPage : Page
    {
        private DistrictViewPageViewModel ViewModel => (DistrictViewPageViewModel)DataContext;

        /// <summary>
        /// Default address, used until Page_Loaded replaces it and kept if the check returns no
        /// frame or source.
        /// </summary>
        private string pageUri = "Pages/Sis/District/DistrictViewPage.xaml";
        public DistrictViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<SisSector, SisSectorViewModel>(
                this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The returned frame's Source, when present, replaces the default address.
            var result = await customRibbon.ValidPermision(this);

            // Example: if ValidPermision returns null, pageUri stays
            // "Pages/Sis/District/DistrictViewPage.xaml".
            pageUri = result?.Source?.OriginalString ?? "Pages/Sis/District/DistrictViewPage.xaml";
        }

        private void OpenForm(SisSectorViewModel item, bool isNew)
        {
            // Example: an existing record with SecNombre "Centro" gets "Sector Centro"; for a new
            // record SecNombre is not read.
            string title = isNew ? "Nuevo sector" : $"Sector {item.SecNombre}";

            // Window size comes from the form page's constants, and pageUri is handed on with the
            // record and the isNew flag.
            RecordActions.OpenTab(this, title, new DistrictFormPage(item, isNew, pageUri), DistrictFormPage.WindowHeight, DistrictFormPage.WindowWidth);
        }
    }
}
