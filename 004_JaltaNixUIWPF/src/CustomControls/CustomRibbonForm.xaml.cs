/*
 * A ribbon control whose file-action buttons are shown or hidden from the current user's
 * permissions for a screen, read from the database, and enabled according to an editing state.
 * ValidPermision finds the screen by its route, then the user's permission row for it, and sets
 * button visibility. ButtonEnabled then switches which visible buttons can be pressed.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.CustomControls;

public partial class CustomRibbonForm : UserControl
{
    public CustomRibbonForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Walks up from current and returns the first node of type T, which may be current itself. At
    /// each step it uses the visual parent, or the logical parent if there is none, and returns
    /// null once no parent is left.
    /// </summary>
    private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
    {
        while (current != null)
        {
            if (current is T ancestor)
            {
                return ancestor;
            }

            DependencyObject? parent = VisualTreeHelper.GetParent(current);
            if (parent == null)
            {
                parent = LogicalTreeHelper.GetParent(current);
            }
            current = parent;
        }
        return default;
    }

    public async Task ValidPermision(string uri)
    {
        using JaltanixContext db = new();

        // A blank uri skips the query. Otherwise, for example, "clientes" matches a screen whose
        // trimmed Ruta is "/clientes".
        Pantalla? pantalla = string.IsNullOrWhiteSpace(uri)
            ? null
            : await db.Pantallas.FirstOrDefaultAsync(x => x.Ruta.Trim() == string.Format("/{0}", uri));

        PermisosUsuario? permiso = pantalla == null
            ? null
            : await db.PermisosUsuarios.FirstOrDefaultAsync(x => x.IdPantalla == pantalla.Id && x.IdUsuario == SharedData.UsuaItem);

        // Having no matching screen, or no permission row for SharedData.UsuaItem, hides the whole
        // group.
        if (permiso == null)
        {
            GrupoArchivo.Visibility = Visibility.Collapsed;
        }
        else
        {
            // A null Borrar or Editar counts as false, and Editar controls both New and Edit.
            btnDelete.Visibility = permiso.Borrar.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
            btnNew.Visibility = permiso.Editar.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
            btnEdit.Visibility = permiso.Editar.GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public void ButtonEnabled(bool enabled, bool isNew = false)
    {
        // isNew overrides enabled: only Save stays on, and Cancel is also off, unlike the editing
        // case.
        if (isNew)
        {
            btnNew.IsEnabled = false;
            btnCancel.IsEnabled = false;
            btnSave.IsEnabled = true;
            btnEdit.IsEnabled = false;
            btnDelete.IsEnabled = false;
        }
        else if (enabled)
        {
            btnNew.IsEnabled = false;
            btnCancel.IsEnabled = true;
            btnSave.IsEnabled = true;
            btnEdit.IsEnabled = false;
            btnDelete.IsEnabled = false;
        }
        else
        {
            // Idle state: New, Edit and Delete are on, while Save and Cancel are off.
            btnNew.IsEnabled = true;
            btnCancel.IsEnabled = false;
            btnSave.IsEnabled = false;
            btnEdit.IsEnabled = true;
            btnDelete.IsEnabled = true;
        }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
    }
}
