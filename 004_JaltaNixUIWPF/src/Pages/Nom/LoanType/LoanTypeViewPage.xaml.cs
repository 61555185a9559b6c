/*
 * Code-behind for the loan-type list, which mirrors the discount list. StandardListPage.Attach
 * connects the grid, ribbon and message bar to the view model and calls OpenForm. OpenForm shows a
 * LoanTypeFormPage in a new tab sized by that form's WindowHeight and WindowWidth constants.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.LoanType;

public partial class LoanTypeViewPage : Page
{
    LoanTypeViewPageViewModel ViewModel => (LoanTypeViewPageViewModel)DataContext;

    private const string FallbackUri = "Pages/Nom/LoanType/LoanTypeViewPage.xaml";
    private string pageUri = FallbackUri;

    public LoanTypeViewPage()
    {
        InitializeComponent();

        StandardListPage.Attach<TiposPrestamo, TiposPrestamoViewModel>(
            this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // When the ribbon returns no frame or no source, the fallback path is kept.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(TiposPrestamoViewModel tipo, bool isNew)
    {
        Frame formFrame = new();
        formFrame.Navigate(new LoanTypeFormPage(tipo, isNew, pageUri), UriKind.Relative);

        // An existing record with TipoPrestamoId 7 gets the header "Tipo de avance 7".
        string title = isNew ? "Nuevo tipo de avance" : $"Tipo de avance {tipo.TipoPrestamoId}";
        TabItem newTab = new()
        {
            Header = title,
            Content = formFrame,
            Tag = new TabProperties
            {
                Height = LoanTypeFormPage.WindowHeight,
                Width = LoanTypeFormPage.WindowWidth,
                Path = title
            }
        };

        // Only MainWindow and SecondaryWindow host the tab, each through its own tab control. Any
        // other window, or a null one, leaves the tab unshown.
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
