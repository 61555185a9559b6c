/*
 * Code-behind for the event type list page, which drives loading and refreshing through the view
 * model that the XAML sets as DataContext. The constructor starts the first load, and the ribbon
 * refresh button reloads on demand. Function keys are mapped to ribbon actions, and F5 reloads
 * through the view model's load command.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.ATT.EventTypes
{
    public partial class EventTypeViewPage
    {
        /// <summary>
        /// Initialize a new instance of the EventTypeViewPage class.
        /// </summary>
        public EventTypeViewPage()
        {
            InitializeComponent();

            // The cast needs the XAML to have set DataContext to an EventTypesViewPageViewModel
            // during InitializeComponent; any other DataContext throws here.
            var viewModel = (EventTypesViewPageViewModel)DataContext;
            customRibbon.btnRefresh.Click += Btn_Click;
            // The load is started without being awaited, so the constructor returns while the data
            // is still loading.
            PerformLoad(viewModel);
        }

        /// <summary>
        /// Ejecuta la acción de cargar los datos del ViewModel de forma asíncrona.
        /// </summary>
        private async void PerformLoad(EventTypesViewPageViewModel viewModel)
        {
            await viewModel.LoadData();
        }

        #region Methods-Events
        private void Page_Loaded(object sender, RoutedEventArgs e) { }

        /// <summary>
        /// Evento click para el botón Refrescar del ribbon.
        /// </summary>
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            // The view model is read from DataContext on each click instead of being kept in a
            // field.
            EventTypesViewPageViewModel viewModel = (EventTypesViewPageViewModel)DataContext;
           
            // Only the refresh button triggers a reload; a call with any other sender leaves the
            // view model untouched.
            if (sender == customRibbon.btnRefresh) viewModel.LoadData();
        }
        #endregion

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            // The mapped keys are marked handled before they are dispatched, so they stop bubbling
            // to parent elements even when no action runs.
            e.Handled = e.Key is Key.F1 or Key.F2 or Key.F3 or Key.F5 or Key.F11;
            EventTypesViewPageViewModel viewModel = (EventTypesViewPageViewModel)DataContext;
            if (e.OriginalSource is UIElement element)
            {              
              if(e.Key == Key.F1) Btn_Click(customRibbon.btnShow, e);
              if(e.Key == Key.F2) Btn_Click(customRibbon.btnNew, e);
              if(e.Key == Key.F3) Btn_Click(customRibbon.btnDelete, e);
              // F5 reloads only when the command reports it can run, so a key press while it is
              // disabled does nothing.
              if(e.Key == Key.F5) if (viewModel.LoadDataCommand.CanExecute(null)) viewModel.LoadDataCommand.Execute(null);
              if(e.Key == Key.F11) Btn_Click(customRibbon.BtnPrint, e);
            }
        }
    }
}
