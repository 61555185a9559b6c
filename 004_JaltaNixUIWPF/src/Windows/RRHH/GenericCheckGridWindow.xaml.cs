using System.Windows;
using JaltaNix.Utilities.ListModule;

namespace JaltaNix.UI.WPF.Windows.RRHH;

/// <summary>
/// Multiple choice over dataCheckGrid rows: the check flags are set in the list itself; Aceptar
/// returns true, and Cancelar or closing puts the flags back as they were.
/// </summary>
public partial class GenericCheckGridWindow : Window
{
    private readonly List<dataCheckGrid> items;
    private readonly bool[] before;

    public GenericCheckGridWindow(List<dataCheckGrid> list, string headers, bool ExcludeBottons = false)
    {
        InitializeComponent();
        Title = headers;
        items = list;
        before = list.Select(i => i.check).ToArray();
        PhotoColumn.Visibility = list.Any(i => i.foto != null) ? Visibility.Visible : Visibility.Collapsed;
        CheckButtons.Visibility = ExcludeBottons ? Visibility.Collapsed : Visibility.Visible;
        CheckGrid.ItemsSource = list;
        Closed += (_, _) => { if (DialogResult != true) for (int i = 0; i < items.Count; i++) items[i].check = before[i]; };
    }

    private void CheckAll_Click(object sender, RoutedEventArgs e)
    {
        bool value = (string)((FrameworkElement)sender).Tag == "True";
        items.ForEach(i => i.check = value);
        CheckGrid.Items.Refresh();
    }

    private void Accept_Click(object sender, RoutedEventArgs e) => DialogResult = true;
}
