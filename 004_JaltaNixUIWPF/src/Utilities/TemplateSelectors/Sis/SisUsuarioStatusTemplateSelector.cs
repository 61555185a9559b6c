/*
 * Chooses a data template for a SisUsuarioViewModel from its UsuaCuentaDeshabilitada flag, looking
 * the template up by resource key from the container.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using System.Windows;
using System.Windows.Controls;


namespace JaltaNix.UI.WPF.Utilities.TemplateSelectors.Sis
{
    internal class SisUsuarioStatusTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ActivoTemplate { get; set; }
        public DataTemplate InactivoTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            // Returns null when the item is not a SisUsuarioViewModel or the container is not a
            // FrameworkElement. A flag of 1 selects InactivoTemplate, and any other value, such as
            // 0, selects ActivoTemplate. FindResource throws if the key is not in scope.
            if (element != null && item != null && item is SisUsuarioViewModel)
            {
                SisUsuarioViewModel viewModel = item as SisUsuarioViewModel;
                if (viewModel != null)
                {
                    if (viewModel.UsuaCuentaDeshabilitada == 1)
                    {
                        return element.FindResource("InactivoTemplate") as DataTemplate;
                    }

                    return element.FindResource("ActivoTemplate") as DataTemplate;
                }

                return element.FindResource("InactivoTemplate") as DataTemplate;
            }

            return null;
        }

    }
}
