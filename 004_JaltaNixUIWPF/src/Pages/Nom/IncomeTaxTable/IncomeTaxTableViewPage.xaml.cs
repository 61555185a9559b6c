/*
 * Lists ISR tables and opens each one in an IncomeTaxTableFormPage tab sized by that form's
 * constants. The permission path comes from the frame after the ribbon check and is passed to
 * every form, so the list and its forms check the same path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.IncomeTaxTable;

public partial class IncomeTaxTableViewPage : Page
{
    IncomeTaxTableViewPageViewModel ViewModel => (IncomeTaxTableViewPageViewModel)DataContext;

    private const string FallbackUri = "Pages/Nom/IncomeTaxTable/IncomeTaxTableViewPage.xaml";
    /// <summary>
    /// Stays at FallbackUri until Page_Loaded finishes, and also when the check returns no frame or
    /// no source.
    /// </summary>
    private string pageUri = FallbackUri;

    public IncomeTaxTableViewPage()
    {
        InitializeComponent();

        StandardListPage.Attach<NomTablaisr, NomTablaisrViewModel>(
            this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomTablaisrViewModel tabla, bool isNew)
    {
        Frame formFrame = new();
        formFrame.Navigate(new IncomeTaxTableFormPage(tabla, isNew, pageUri), UriKind.Relative);

        // The header uses Codigo, so a table with code "T1" opens as "Tabla ISR T1".
        string title = isNew ? "Nueva tabla ISR" : $"Tabla ISR {tabla.Codigo}";
        TabItem newTab = new()
        {
            Header = title,
            Content = formFrame,
            Tag = new TabProperties
            {
                Height = IncomeTaxTableFormPage.WindowHeight,
                Width = IncomeTaxTableFormPage.WindowWidth,
                Path = title
            }
        };

        // Only MainWindow and SecondaryWindow hosts get a tab; any other window type falls through
        // the switch.
        switch (Window.GetWindow(this))
        {
            case MainWindow main:
                main.tabControl.DisengageTab(newTab);
                break;
            case SecondaryWindow sec:
                sec.tabSecondControl.AddTab(newTab);
                break;
        }
    }
}
