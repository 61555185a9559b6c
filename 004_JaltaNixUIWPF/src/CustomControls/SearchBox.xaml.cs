/*
 * A search field whose text, placeholder, width and two parent-supplied commands are dependency
 * properties, so each page binds its own search and clear actions. The control runs no search
 * itself. It only maps Enter and Escape in the inner field to those commands, and the bound Text
 * carries what was typed back to the page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace CustomControls;

/// <summary>
/// Caja de búsqueda reutilizable del sistema. Cliente-side: no consulta nada, deja
/// que el padre decida qué hacer cuando se lance la búsqueda o se limpie el campo.
///
/// Dentro del campo, <c>Enter</c> lanza la búsqueda y <c>Escape</c> lanza la limpieza.
/// </summary>
public partial class SearchBox : UserControl
{
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public ICommand? SearchCommand
    {
        get => (ICommand?)GetValue(SearchCommandProperty);
        set => SetValue(SearchCommandProperty, value);
    }

    public ICommand? ClearCommand
    {
        get => (ICommand?)GetValue(ClearCommandProperty);
        set => SetValue(ClearCommandProperty, value);
    }

    public double BoxWidth
    {
        get => (double)GetValue(BoxWidthProperty);
        set => SetValue(BoxWidthProperty, value);
    }

    public bool FocusOnLoad
    {
        get => (bool)GetValue(FocusOnLoadProperty);
        set => SetValue(FocusOnLoadProperty, value);
    }

    /// <summary>
    /// BindsTwoWayByDefault lets a plain binding on Text write each edit back to the source without
    /// declaring Mode, so the search command can read the current text.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(nameof(Text), typeof(string), typeof(SearchBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty PlaceholderProperty =
        DependencyProperty.Register(nameof(Placeholder), typeof(string), typeof(SearchBox),
            new PropertyMetadata("Buscar..."));

    public static readonly DependencyProperty SearchCommandProperty =
        DependencyProperty.Register(nameof(SearchCommand), typeof(ICommand), typeof(SearchBox));

    public static readonly DependencyProperty ClearCommandProperty =
        DependencyProperty.Register(nameof(ClearCommand), typeof(ICommand), typeof(SearchBox));

    public static readonly DependencyProperty BoxWidthProperty =
        DependencyProperty.Register(nameof(BoxWidth), typeof(double), typeof(SearchBox),
            new PropertyMetadata(300.0));

    public static readonly DependencyProperty FocusOnLoadProperty =
        DependencyProperty.Register(nameof(FocusOnLoad), typeof(bool), typeof(SearchBox),
            new PropertyMetadata(false));


    public SearchBox()
    {
        InitializeComponent();
        // Focus is queued on the dispatcher at Input priority instead of being set inside the
        // Loaded handler, so it runs after the work already pending at that point.
        Loaded += (_, _) =>
        {
            if (FocusOnLoad) Dispatcher.BeginInvoke(() => PART_Text.Focus(), DispatcherPriority.Input);
        };
    }

    private void PART_Text_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // El foco es del TextBox interno: estos atajos ejecutan directamente los
        // comandos del padre.
        var command = e.Key switch
        {
            Key.Enter => SearchCommand,
            Key.Escape => ClearCommand,
            _ => null
        };
        // A missing command, or one whose CanExecute(null) is false, leaves the key unhandled so
        // it can still reach other handlers. Only a command that actually runs marks the event as
        // handled.
        if (command is null || !command.CanExecute(null)) return;
        command.Execute(null);
        e.Handled = true;
    }
}
