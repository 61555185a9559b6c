/*
 * Lists absence types in a filtered grid. It opens each type in a form tab sized by that form's
 * own constants. The page's real navigation path, read when the page loads, is passed on to every
 * form for its permission check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using CustomControls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.AbsenceAndType{
    public partial class AbsenceTypeViewPage : Page
    {
        // Sólo se usa si no se puede determinar la ruta real en execución.
        private const string FallbackUri = "Pages/Rrhh/AbsenceAndType/AbsenceTypeViewPage.xaml";

        private AbsenceTypeViewPageViewModel ViewModel => (AbsenceTypeViewPageViewModel)DataContext;
        /// <summary>
        /// This keeps the fallback until Page_Loaded completes, so a form opened earlier receives
        /// the fallback path.
        /// </summary>
        private string pageUri = FallbackUri;

        public AbsenceTypeViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<NomTipoAusencia, NomTipoAusenciaViewModel>(
                this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        // Se lee la ruta real en lugar de una constante.
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var frame = await customRibbon.ValidPermision(this);
            // If the returned frame or its Source is null, the fallback path is kept.
            pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        }
        private void OpenForm(NomTipoAusenciaViewModel tipo, bool isNew)
        {
            Frame frame = new();
            frame.Navigate(new AbsenceTypeFormPage(tipo, isNew, pageUri), UriKind.Relative);

            // For example, type 3 gets the header "Tipo de ausencia 3". The header also serves as
            // the tab Path.
            string header = isNew ? "Nuevo tipo de ausencia" : $"Tipo de ausencia {tipo.IdTipoAusencia}";
            TabItem nuevaPestaña = new()
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties
                {
                    Height = AbsenceTypeFormPage.WindowHeight,
                    Width = AbsenceTypeFormPage.WindowWidth,
                    Path = header
                }
            };

            // Main windows detach the tab and secondary windows add it. In any other window the
            // tab is never shown.
            if (Window.GetWindow(this) is MainWindow mainWindow)
                mainWindow.tabControl.DisengageTab(nuevaPestaña);
            else if (Window.GetWindow(this) is SecondaryWindow ventanaSecundaria)
                ventanaSecundaria.tabSecondControl.AddTab(nuevaPestaña);
        }
    }
}
