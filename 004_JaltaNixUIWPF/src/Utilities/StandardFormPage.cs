/*
 * Wires a maintenance form page to its view model. Ribbon buttons get the view model's commands,
 * and function keys reach those buttons through a PreviewKeyDown handler. View model events drive
 * the alert bar, the field error markers, closing the tab and a success toast after a delete.
 * CloseHostTab finds the TabControl of the owning main or secondary window and removes the tab
 * whose Frame hosts the page. Each call to Attach adds another full set of handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using AlertBarWpf;
using Notifications.Wpf.Core;

namespace JaltaNix.UI.WPF.Utilities
{
    public static class StandardFormPage
    {
        public static void Attach<TEntity, TModel>(
            Page page,
            CustomControls.CustomRibbonForm ribbon,
            FormPageViewModel<TEntity, TModel> viewModel,
            AlertBarWpf.AlertBarWpf msgbar,
            string title)
            where TEntity : class
            where TModel : class
        {
            // Keys are mapped to buttons rather than commands, so a shortcut follows the button's
            // own visibility and enabled state; unmapped keys such as F6 pass through untouched.
            var shortcuts = new Dictionary<Key, CustomControls.NavButton>
            {
                [Key.F2]  = ribbon.btnNew,
                [Key.F3]  = ribbon.btnDelete,
                [Key.F4]  = ribbon.btnEdit,
                [Key.F5]  = ribbon.btnCancel,
                [Key.F7]  = ribbon.btnSave,
                [Key.F11] = ribbon.BtnPrint,
            };
            // Los botones del ribbon ejecutan los comandos del ViewModel base.
            ribbon.btnNew.Command = viewModel.RibbonNewCommand;
            ribbon.btnDelete.Command = viewModel.RibbonDeleteCommand;
            ribbon.btnEdit.Command = viewModel.RibbonEditCommand;
            ribbon.btnCancel.Command = viewModel.RibbonCancelCommand;
            ribbon.btnSave.Command = viewModel.RibbonSaveCommand;
            ribbon.BtnPrint.Command = viewModel.RibbonPrintCommand;

            // PreviewKeyDown (túnel): el atajo se ejecuta sólo si su botón está visible y habilitado.
            page.PreviewKeyDown += (s, e) =>
            {
                if (!shortcuts.TryGetValue(e.Key, out var nav)) return;
                // A hidden button, a null command or a false CanExecute leaves the key unhandled,
                // so it keeps tunnelling to the focused control.
                if (!nav.IsVisible || !(nav.Command?.CanExecute(null) ?? false)) return;

                e.Handled = true;
                // Focus moves to the button first, so an editor whose binding updates on losing
                // focus pushes its value before the command reads the model.
                nav.Focus();
                nav.Command!.Execute(null);
            };

            viewModel.Notification += (s, e) =>
            {
                StandardListPage.ShowResult(msgbar, viewModel.Result);

                // Result must be set before Notification is raised; success clears every field
                // marker, while failure shows the view model's field errors.
                if (viewModel.Result!.Success)
                    FieldErrors.Clear(page);
                else
                    FieldErrors.Show(page, viewModel.FieldErrors);
            };
            viewModel.PropertyChanged += (s, e) =>
            {
                // Leaving edit mode removes stale error markers from the now read-only fields.
                if (e.PropertyName == nameof(FormPageViewModel<TEntity, TModel>.IsEnabled) && !viewModel.IsEnabled)
                    FieldErrors.Clear(page);
            };

            // Borrado OK: cerrar la pestaña y después mostrar la notificación.
            viewModel.Deleted += async (_, _) =>
            {
                // The tab is removed before awaiting the toast, so the page is already gone while
                // the five-second notification shows.
                CloseHostTab(page);

                await new NotificationManager().ShowAsync(new NotificationContent
                {
                    Title = title,
                    Message = "Se ha eliminado correctamente el registro",
                    Type = NotificationType.Success,
                }, null, TimeSpan.FromSeconds(5));
            };

            // The lambda is evaluated when a close is attempted, so the unsaved state at that
            // moment decides.
            CloseGuard.Register(page, () => viewModel.HasUnsavedChanges);
        }

        /// Cierra la pestaña anfitriona de la página del formulario y, si era la única
        /// pestaña de una ventana secundaria, esa ventana también.
        public static void CloseHostTab(Page page)
        {
            Window? owner = Window.GetWindow(page);
            TabControl? tabControl = owner switch
            {
                MainWindow main => main.tabControl.tabControl,
                SecondaryWindow second => second.tabSecondControl.tabControl,
                _ => null
            };
            if (tabControl == null) return;

            // Matches by reference on the Frame's content, since each tab hosts its page inside a
            // Frame.
            TabItem? hostTab = tabControl.Items.OfType<TabItem>()
                .FirstOrDefault(t => t.Content is Frame frame && frame.Content == page);
            if (hostTab == null) return;

            tabControl.Items.Remove(hostTab);

            // Only a secondary window closes when it is left empty; the main window stays open
            // with zero tabs.
            if (Window.GetWindow(tabControl) is SecondaryWindow secondaryOwner && tabControl.Items.Count == 0)
                secondaryOwner.Close();
        }
    }
}
