/*
 * Code-behind for the module edit form. It works like the other SIS forms: attach the shared form
 * behaviour, set the item, then open it as new or existing. It adds two image buttons. One reads a
 * chosen file's bytes into the view model, and the other clears the image.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;
using Microsoft.Win32;

namespace JaltaNix.UI.WPF.Pages.Sis.Modules
{
    public partial class ModulesFormPage : Page
    {
        public const string Route = "Pages/Sis/Modules/ModulesViewPage.xaml";
        public const int WindowHeight = 360;
        public const int WindowWidth = 760;

        private ModulesFormPageViewModel ViewModel => (ModulesFormPageViewModel)DataContext;
        private readonly string uri;

        public ModulesFormPage(ModuloViewModel item, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;
            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Módulo");
            ViewModel.Item = item;
            // Fire-and-forget: the constructor does not wait for OpenAsync, and Item must already
            // be set when it starts.
            Open(isNew);
        }

        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }

        private void LoadImage_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Imágenes (*.png;*.jpg;*.jpeg;*.bmp;*.ico)|*.png;*.jpg;*.jpeg;*.bmp;*.ico|Todos los archivos (*.*)|*.*",
                Multiselect = false,
            };
            // ShowDialog returns bool?, so comparing with true treats both cancel (false) and no
            // result (null) as doing nothing.
            if (dialog.ShowDialog() != true)
                return;

            try
            {
                // The whole file is read into memory before SetImage; any exception other than the
                // two caught below propagates out of the click handler.
                ViewModel.SetImage(File.ReadAllBytes(dialog.FileName));
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                // Clearing first leaves only this warning on the message bar rather than stacking
                // it on earlier messages.
                msgbar.Clear();
                msgbar.SetWarningAlert("No se pudo leer la imagen: " + ex.Message, 5);
            }
        }

        /// <summary>
        /// Passing null is how the image is removed.
        /// </summary>
        private void DeleteImage_Click(object sender, RoutedEventArgs e) => ViewModel.SetImage(null);
    }
}
