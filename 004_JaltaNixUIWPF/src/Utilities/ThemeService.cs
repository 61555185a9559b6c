using System;
using System.Linq;
using ModernWpf;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace JaltaNix.UI.WPF.Utilities
{
    internal static class ThemeService
    {
        private const string LightThemePath = "Themes/LightTheme.xaml";
        private const string DarkThemePath = "Themes/DarkTheme.xaml";

        // Atributo de DWM para la barra de título oscura: se prueba el valor oficial y,
        // si falla, el de las builds antiguas de Windows 10.
        [DllImport("dwmapi.dll", PreserveSig = true)]
        private static extern int DwmSetWindowAttribute(nint hwnd, int attribute, ref int value, int valueSize);

        private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE_OLD = 19;

        public static void InitializeFromSettings()
        {
            string saved = ConfigurationManager.AppSettings["Theme"];
            // A missing or unknown setting falls back to Light.
            var theme = Enum.TryParse(saved, out ApplicationTheme parsed) ? parsed : ApplicationTheme.Light;
            ApplyTheme(theme);
        }

        public static void SetTheme(ApplicationTheme theme)
        {
            ApplyTheme(theme);

            // Se guarda el tema en el fichero .config de la aplicación.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The indexer returns null when the Theme key is missing from the .config file, so the
            // key must already exist there.
            config.AppSettings.Settings["Theme"].Value = theme.ToString();
            ConfigurationManager.RefreshSection("appSettings");
            config.Save(ConfigurationSaveMode.Modified);
            // The section is refreshed after saving so later AppSettings reads see the new value.
            ConfigurationManager.RefreshSection("appSettings");
        }

        private static void ApplyTheme(ApplicationTheme theme)
        {
            // El tema elegido (Light/Dark) se fija explícitamente y deja de seguir al sistema operativo.
            ThemeManager.Current.ApplicationTheme = theme;

            string path = theme == ApplicationTheme.Dark ? DarkThemePath : LightThemePath;
            var merged = Application.Current.Resources.MergedDictionaries;
            // The previous theme dictionary is matched by the end of its source path, so it is
            // found whether loaded through a relative or a pack URI.
            var existing = merged.FirstOrDefault(d =>
                d.Source != null && (d.Source.OriginalString.EndsWith(LightThemePath, StringComparison.OrdinalIgnoreCase)
                                  || d.Source.OriginalString.EndsWith(DarkThemePath, StringComparison.OrdinalIgnoreCase)));

            // El diccionario nuevo ocupa el lugar del tema anterior dentro de los diccionarios fusionados.
            var newDict = new ResourceDictionary { Source = new Uri(path, UriKind.Relative) };

            // Replacing in place keeps the theme at the same position, so later dictionaries keep
            // overriding it as before; without an earlier theme it is appended last.
            if (existing != null)
            {
                int index = merged.IndexOf(existing);
                merged.RemoveAt(index);
                merged.Insert(index, newDict);
            }
            else
            {
                merged.Add(newDict);
            }

            // Every open window gets its title bar updated, since DWM does not follow the resource
            // change.
            foreach (Window window in Application.Current.Windows)
                ApplyTitleBarTheme(window);
        }

        public static void ApplyTitleBarTheme(Window window)
        {
            nint handle = new WindowInteropHelper(window).Handle;
            // A window that has no handle yet is skipped; its title bar must be set once its
            // handle exists.
            if (handle == nint.Zero) return;

            var actual = ThemeManager.Current.ApplicationTheme ?? ApplicationTheme.Light;
            int value = actual == ApplicationTheme.Dark ? 1 : 0;
            // A non-zero HRESULT from the attribute 20 call triggers a retry with 19.
            if (DwmSetWindowAttribute(handle, DWMWA_USE_IMMERSIVE_DARK_MODE, ref value, sizeof(int)) != 0)
                // Fallo en el atributo oficial: se prueba el antiguo.
                DwmSetWindowAttribute(handle, DWMWA_USE_IMMERSIVE_DARK_MODE_OLD, ref value, sizeof(int));
        }
    }
}
