/*
 * Shows a settlement record's details and, when the button is clicked, opens an edit form for the
 * same record in a new tab and closes the current tab. The constructor hands the record to the
 * view model that the XAML sets as DataContext, and keeps the caller's frame so its source URI can
 * be passed on to the form page. Both tab operations first check whether the hosting window is a
 * MainWindow or a SecondaryWindow.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SettlementRecord
{
    public partial class SettlementRecordDetailPage : Page
    {
        /// <summary>
        /// Only this frame's Source.OriginalString is used, when building the form page.
        /// </summary>
        private Frame PageUri;
        public SettlementRecordDetailPage( NomLiquidacionViewModel record, Frame pageUri)
        {
            InitializeComponent();

            // The cast throws unless InitializeComponent has already set a
            // SettlementRecordDetailPageViewModel as DataContext.
            SettlementRecordDetailPageViewModel viewModel = (SettlementRecordDetailPageViewModel)DataContext;
            viewModel.Record = record;
            PageUri = pageUri;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SettlementRecordDetailPageViewModel viewModel = (SettlementRecordDetailPageViewModel)DataContext;
            // OpenForm finds the host window through this page, so it runs while the page is still
            // inside its tab.
            OpenForm(viewModel.Record);
            RemoveSelectedItemFromTabControl();
        }

        private void RemoveSelectedItemFromTabControl()
        {
            var MainWindow = Window.GetWindow(this) as MainWindow;
            if (MainWindow != null)
            {
                // Removes whichever tab is currently selected rather than searching for this
                // page's own tab item.
                MainWindow.tabControl.tabControl.Items.Remove(MainWindow.tabControl.tabControl.SelectedItem);
                return;
            }

            var SecondaryWindow = Window.GetWindow(this) as SecondaryWindow;
            if (SecondaryWindow != null)
            {
                SecondaryWindow.tabSecondControl.tabControl.Items.Remove(SecondaryWindow.tabSecondControl.tabControl.SelectedItem);
                // A secondary window left with no tabs is closed.
                if (SecondaryWindow.tabSecondControl.tabControl.Items.Count < 1)
                    SecondaryWindow.Close();
            }
        }

        private void OpenForm( NomLiquidacionViewModel nomLiquidacionViewModel)
        {
            TabItem tabItem = new TabItem();
            tabItem.Header = "Edit. Liquidación";
            Frame frame = new Frame();
            // PageUri.Source must be non-null here, or this line throws.
            frame.Navigate(new SettlementRecordFormPage(nomLiquidacionViewModel, false, PageUri.Source.OriginalString), UriKind.Relative);
            tabItem.Content = frame;
            tabItem.Tag = new TabProperties() { Height = 800, Width = 1200 };
            var MainWindow = Window.GetWindow(this) as MainWindow;
            // If neither window type hosts the page, the new tab is built but never shown.
            if (MainWindow != null) MainWindow.tabControl.DisengageTab(tabItem, false);
            else
            {
                var SecondaryWindow = Window.GetWindow(this) as SecondaryWindow;
                if (SecondaryWindow != null)
                    SecondaryWindow.tabSecondControl.DisengageTab(tabItem, false);
            }
        }
    }
}
