/*
 * Edits or creates one absence type inside a form page. The list page reads the size constants to
 * size the tab it opens. The path received from the list page is later used for the ribbon
 * permission check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using CustomControls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.AbsenceAndType
{
    public partial class AbsenceTypeFormPage : Page
    {
        public const int WindowHeight = 400;
        public const int WindowWidth = 600;

        private readonly string uri;

        private AbsenceTypeFormPageViewModel ViewModel => (AbsenceTypeFormPageViewModel)DataContext;

        public AbsenceTypeFormPage(NomTipoAusenciaViewModel tipo, bool isNew, string uri)
        {
            InitializeComponent();
            // The path is kept so Page_Loaded can validate permissions against the calling list
            // page.
            this.uri = uri;
            StandardFormPage.Attach<NomTipoAusencia, NomTipoAusenciaViewModel>(this, customRibbon, ViewModel, msgbar, "Tipo de ausencia");
            // The item is assigned before Open, so OpenAsync works on this record.
            ViewModel.Item = tipo;
            Open(isNew);
        }

        /// <summary>
        /// Being async void, Open lets the constructor return before loading finishes, and the
        /// constructor cannot catch its exceptions.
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
