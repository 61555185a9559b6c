/*
 * Code-behind for the holiday list page. StandardListPage binds the ribbon, filter grid, message
 * bar and view model, and calls OpenForm to open a record. OpenForm opens a HolidayFormPage tab
 * and passes pageUri along. That way the form checks permissions against this list page's address.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.ATT.Holidays
{
    public partial class HolidayViewPage
    {
        private HolidayViewPageViewModel ViewModel => (HolidayViewPageViewModel)DataContext;
        /// <summary>
        /// This starts as the default route and is replaced in Page_Loaded by the hosting frame's
        /// source, once that is known.
        /// </summary>
        private string pageUri = "Pages/ATT/Holidays/HolidayViewPage.xaml";

        public HolidayViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<DiasFestivo, DiasFestivosViewModel>(this,
                customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Frame? frame = await customRibbon.ValidPermision(this);
            // If the permission check returns no frame or no source, the default route is kept.
            this.pageUri = frame?.Source?.OriginalString ?? "Pages/ATT/Holidays/HolidayViewPage.xaml";
        }

        private void OpenForm(DiasFestivosViewModel dia, bool isNew)
        {
            // A new record gets "Nuevo día feriado"; an existing one with Descripcion "Navidad"
            // gets "Día feriado Navidad".
            string title = isNew ? "Nuevo día feriado" : $"Día feriado {dia.Descripcion}";
            RecordActions.OpenTab(this, title, new HolidayFormPage(dia, isNew, pageUri), HolidayFormPage.WindowHeight, HolidayFormPage.WindowWidth);
        }
    }
}
