// BUILD STAND-IN for the ModernWpfUI package (assembly ModernWpf), which NuGet does not serve here; on Windows 004
// uses the real package. Holds only what 004 uses: ThemeManager.Current.ApplicationTheme (Light/Dark), which 004's
// ThemeService sets beside loading its own theme dictionaries, and ModernWpf.Controls.Frame, a plain WPF Frame.
namespace ModernWpf
{
    public enum ApplicationTheme
    {
        Light,
        Dark,
    }

    public class ThemeManager
    {
        public static ThemeManager Current { get; } = new();

        /// <summary>The stand-in only keeps the value; null means the theme follows the system.</summary>
        public ApplicationTheme? ApplicationTheme { get; set; }
    }
}

namespace ModernWpf.Controls
{
    public class Frame : System.Windows.Controls.Frame
    {
    }
}
