// BUILD STAND-IN for the AlertBarWpf package, which NuGet does not serve here; on Windows 004 uses the real
// package. Holds only what 004 uses: the AlertBarWpf control with the properties its XAML sets and the
// Set*Alert/Clear methods its code calls. It shows plainly: a coloured bar with the message and a close button.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace AlertBarWpf;

public class AlertBarWpf : UserControl
{
    private readonly Border bar = new() { Padding = new Thickness(8, 4, 8, 4) };
    private readonly TextBlock text = new() { TextWrapping = TextWrapping.Wrap, VerticalAlignment = VerticalAlignment.Center };
    private readonly Button close = new() { Content = "✕", Padding = new Thickness(6, 0, 6, 0), Background = Brushes.Transparent, BorderThickness = new Thickness(0) };
    private readonly DispatcherTimer timer = new();

    public AlertBarWpf()
    {
        close.Click += (_, _) => Clear();
        timer.Tick += (_, _) => Clear();
        var dock = new DockPanel();
        DockPanel.SetDock(close, Dock.Right);
        dock.Children.Add(close);
        dock.Children.Add(text);
        bar.Child = dock;
        Content = bar;
        Visibility = Visibility.Collapsed;
    }

    /// <summary>Closes each message after <see cref="AutoCloseTime"/> seconds when no duration is given.</summary>
    public bool AutoClose { get; set; }

    /// <summary>Seconds.</summary>
    public int AutoCloseTime { get; set; }

    public CornerRadius CornerRadius { get => bar.CornerRadius; set => bar.CornerRadius = value; }

    public bool ShowClose { get; set; } = true;

    public bool ShowCloseButton { get => ShowClose; set => ShowClose = value; }

    public bool ShowIcon { get; set; }

    public bool ShowImage { get; set; }

    public void SetSuccessAlert(string message, int duration = 0) => Show(message, "✔", Color.FromRgb(0xDF, 0xF2, 0xDF), duration);

    public void SetWarningAlert(string message, int duration = 0) => Show(message, "⚠", Color.FromRgb(0xFC, 0xEB, 0xC8), duration);

    public void SetInformationAlert(string message, int duration = 0) => Show(message, "ℹ", Color.FromRgb(0xD9, 0xEA, 0xF7), duration);

    public void Clear()
    {
        timer.Stop();
        text.Text = string.Empty;
        Visibility = Visibility.Collapsed;
    }

    /// <param name="duration">Seconds the message stays; 0 keeps it (or uses AutoCloseTime when AutoClose is set).</param>
    private void Show(string message, string icon, Color background, int duration)
    {
        timer.Stop();
        text.Text = ShowIcon || ShowImage ? $"{icon}  {message}" : message;
        bar.Background = new SolidColorBrush(background);
        bar.BorderBrush = BorderBrush;
        bar.BorderThickness = BorderThickness;
        close.Visibility = ShowClose ? Visibility.Visible : Visibility.Collapsed;
        Visibility = Visibility.Visible;
        int seconds = duration > 0 ? duration : AutoClose ? AutoCloseTime : 0;
        if (seconds > 0)
        {
            timer.Interval = TimeSpan.FromSeconds(seconds);
            timer.Start();
        }
    }
}
