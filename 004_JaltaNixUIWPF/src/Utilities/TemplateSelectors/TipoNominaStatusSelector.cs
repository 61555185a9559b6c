/*
 * Chooses a data template for a TiposNominaViewModel from the Status of its first Encabezados
 * entry, looking templates up by resource key from the container.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

namespace JaltaNix.UI.WPF.Utilities.TemplateSelectors
{
    internal class TipoNominaStatusSelector : DataTemplateSelector
    {
        public DataTemplate GeneradaTemplate { get; set; }
        public DataTemplate AbiertaTemplate { get; set; }
        public DataTemplate CerradaTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            if (element != null && item != null && item is TiposNominaViewModel)
            {
                // Only the first entry counts; later entries never affect the choice.
                EncabezadoViewModel viewModel = (item as TiposNominaViewModel).Encabezados.FirstOrDefault();

                if (viewModel != null)
                {
                    // Comparisons are exact and case-sensitive. "Cerrada", "Abierta" and
                    // "Generada" map to their own templates, while "cerrada", any other status, or
                    // an empty list falls through to SinSecuenciaTemplate.
                    if (viewModel.Status == "Cerrada")
                    {
                        return element.FindResource("CerradaTemplate") as DataTemplate;
                    }
                    else if (viewModel.Status == "Abierta")
                    {
                        return element.FindResource("AbiertaTemplate") as DataTemplate;
                    }
                    else if (viewModel.Status == "Generada")
                    {
                        return element.FindResource("GeneradaTemplate") as DataTemplate;
                    }
                }
                return element.FindResource("SinSecuenciaTemplate") as DataTemplate;
            }
            // Returns null for any other item type, or when the container is not a
            // FrameworkElement.
            return null;
        }
    }
}
