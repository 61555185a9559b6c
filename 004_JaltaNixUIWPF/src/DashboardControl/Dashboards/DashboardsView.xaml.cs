/*
 * Exports the dashboard's widgets canvas to PDF when the export button is clicked, with a company
 * title and a subtitle built from the view model's filter description, a timestamp and the user
 * name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.WPF.DashboardControl.Detail;

namespace JaltaNix.UI.WPF.DashboardControl.Dashboards;

/// <summary>
/// Vista host de <see cref="DashboardsViewModel"/>.
/// </summary>
public partial class DashboardsView : UserControl
{
    public DashboardsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Exporta el tablero actual a PDF.
    /// </summary>
    private void ExportPdfButton_Click(object sender, RoutedEventArgs e)
    {
        // Null when the DataContext is not a DashboardsViewModel.
        var filterText = (DataContext as DashboardsViewModel)?.FilterDescription;

        // Blank parts are dropped before joining, so with no filter the subtitle is only the
        // "Generado" line, with no leading separator.
        string subtitle = string.Join(" · ", new[]
        {
            filterText,
            $"Generado el {DateTime.Now:dd/MM/yyyy HH:mm} por {JaltaNix.Utilities.SharedData.Nombre?.Trim()}",
        }.Where(s => !string.IsNullOrWhiteSpace(s)));

        // If the company name is null, the title ends in "Dashboard · ".
        DashboardPdfExporter.Export(
            Window.GetWindow(this),
            Host.WidgetsCanvas,
            "Dashboard · " + JaltaNix.Utilities.SharedData.NombreCompany?.Trim(),
            subtitle);
    }
}
