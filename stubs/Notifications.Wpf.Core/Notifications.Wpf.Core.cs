// BUILD STAND-IN for the Notifications.Wpf.Core package, which NuGet does not serve here; on Windows 004 uses the
// real package. Holds only what 004 uses: NotificationManager.ShowAsync with a NotificationContent of type
// Success. It shows plainly: a small topmost window at the bottom right of the work area that closes itself after
// the expiration time or on a click.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Notifications.Wpf.Core
{
    public enum NotificationType
    {
        Success,
    }

    public class NotificationContent
    {
        public string? Title { get; set; }

        public string? Message { get; set; }

        public NotificationType Type { get; set; }
    }

    public class NotificationManager
    {
        /// <param name="areaName">The stand-in has no notification areas; it always uses its own window.</param>
        public Task ShowAsync(object content, string? areaName = null, TimeSpan? expirationTime = null)
        {
            var notification = content as NotificationContent;
            var text = new StackPanel { Margin = new Thickness(12) };
            text.Children.Add(new TextBlock { Text = notification?.Title, FontWeight = FontWeights.Bold });
            text.Children.Add(new TextBlock { Text = notification?.Message ?? content?.ToString(), TextWrapping = TextWrapping.Wrap });
            var area = SystemParameters.WorkArea;
            var window = new Window
            {
                Content = text,
                Width = 320,
                SizeToContent = SizeToContent.Height,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true,
                Background = new SolidColorBrush(Color.FromRgb(0xDF, 0xF2, 0xDF)),
                WindowStartupLocation = WindowStartupLocation.Manual,
                Left = area.Right - 330,
                Top = area.Bottom - 120,
            };
            var timer = new DispatcherTimer { Interval = expirationTime ?? TimeSpan.FromSeconds(5) };
            timer.Tick += (_, _) => window.Close();
            window.Closed += (_, _) => timer.Stop();
            window.MouseLeftButtonUp += (_, _) => window.Close();
            window.Show();
            timer.Start();
            return Task.CompletedTask;
        }
    }
}

namespace Notifications.Wpf.Core.Utils
{
    /// <summary>Only so that 004's `using Notifications.Wpf.Core.Utils;` (which uses nothing from it) resolves.</summary>
    internal static class NamespaceMarker
    {
    }
}
