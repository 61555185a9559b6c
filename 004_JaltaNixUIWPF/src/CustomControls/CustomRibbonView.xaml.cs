/*
 * Keeps divider rectangles in GroupsPanel only between visible groups, and shows or hides the
 * delete, new and export commands from stored per-user permissions. ValidPermision climbs from a
 * screen to its hosting Frame, matches the frame's current source against a Pantalla route, then
 * reads the PermisosUsuario row for that screen and SharedData.UsuaItem. The divider logic runs on
 * load and again whenever a StackPanel group changes visibility.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace JaltaNix.UI.WPF.CustomControls
{
    /// <summary>
    /// Lógica de interacción para CustomRibbonView.xaml
    /// </summary>
    public partial class CustomRibbonView : System.Windows.Controls.UserControl
    {
        public CustomRibbonView()
        {
            InitializeComponent();
            
            // Al iniciar
            this.Loaded += (s, e) => UpdateDividers();

            // Cuando algún grupo cambie de visibilidad
            foreach (var panel in GroupsPanel.Children.OfType<StackPanel>())
                panel.IsVisibleChanged += (s, e) => UpdateDividers();
        }

        private void UpdateDividers()
        {
            Rectangle? lastDivider = null;
            bool hasVisibleGroup = false;

            foreach (UIElement child in GroupsPanel.Children)
            {
                if (child is Rectangle rect)
                {
                    rect.Visibility = Visibility.Collapsed;

                    // A rectangle becomes the pending divider only after some visible group and
                    // only if none is pending, so leading, repeated and trailing rectangles stay
                    // collapsed.
                    if (hasVisibleGroup && lastDivider == null)
                        lastDivider = rect;
                }
                else if (child.Visibility == Visibility.Visible)
                {
                    if (lastDivider != null)
                        lastDivider.Visibility = Visibility.Visible;

                    lastDivider = null;
                    hasVisibleGroup = true;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Returns current itself when it already is T; when an element has no visual parent its
        /// logical parent is tried, and null comes back once both are exhausted.
        /// </summary>
        private static T? FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            while (current != null)
            {
                if (current is T match)
                    return match;

                DependencyObject? parent = VisualTreeHelper.GetParent(current);
                parent ??= LogicalTreeHelper.GetParent(current);
                current = parent;
            }
            return null;
        }

        public async Task<Frame?> ValidPermision(DependencyObject screen)
        {
            // With no Frame ancestor or no current source, both lookups are skipped and all three
            // commands end up collapsed.
            var frame = FindAncestor<Frame>(screen);
            var source = frame?.CurrentSource;

            Pantalla? pantalla;
            if (source != null)
            {
                using var context = new JaltanixContext();
                // Both sides are trimmed and the source gets a leading slash, so a source of
                // "Pages/X.xaml" matches a Ruta of "/Pages/X.xaml ".
                pantalla = await context.Pantallas
                    .FirstOrDefaultAsync(x => x.Ruta.Trim() == string.Format("/{0}", source.OriginalString.Trim()));
            }
            else
            {
                pantalla = null;
            }

            PermisosUsuario? permisos;
            if (pantalla != null)
            {
                using var context = new JaltanixContext();
                // Each query opens and disposes its own context; the first row for this screen and
                // user decides.
                permisos = await context.PermisosUsuarios
                    .FirstOrDefaultAsync(x => x.IdPantalla == pantalla.Id && x.IdUsuario == SharedData.UsuaItem);
            }
            else
            {
                permisos = null;
            }

            if (permisos == null)
            {
                this.btnDelete.Visibility = Visibility.Collapsed;
                this.btnNew.Visibility = Visibility.Collapsed;
                this.GrupoExportar.Visibility = Visibility.Collapsed;
            }
            else 
            {
                // A null permission flag counts as false, which hides the command.
                this.btnDelete.Visibility = permisos.Borrar.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
                this.btnNew.Visibility = permisos.Editar.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
                this.GrupoExportar.Visibility = permisos.Imprimir.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
            }

            
            return frame;
        }
    }
}
