/*
 * Chooses a data template for a TransaccionesPrestamoViewModel from its Tipo code, looking it up
 * by resource key from the container.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

namespace JaltaNix.UI.WPF.Utilities.TemplateSelectors
{
    internal class TipoTransaccionAvanceEmpleado : DataTemplateSelector
    {
        public DataTemplate Prestamo { get; set; }
        public DataTemplate Pago { get; set; }

        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            if (element != null && item != null && item is TransaccionesPrestamoViewModel)
            {
                TransaccionesPrestamoViewModel viewModel = (TransaccionesPrestamoViewModel)item;

                // Tipo is matched exactly. "P" gives PrestamoTemplate and "PP" gives
                // PrestamoPagoTemplate. Any other code, including null, reaches the final return
                // of null.
                if (viewModel.Tipo == "P")
                {
                    return element.FindResource("PrestamoTemplate") as DataTemplate;
                }

                if (viewModel.Tipo == "PP")
                {
                    return element.FindResource("PrestamoPagoTemplate") as DataTemplate;
                }
            }
            return null;
        }
    }
}
