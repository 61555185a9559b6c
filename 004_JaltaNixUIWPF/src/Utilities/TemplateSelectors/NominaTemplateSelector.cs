/*
 * Picks a display template for a payroll header by its Status text. The template is looked up by
 * resource key from the container, not taken from the three properties.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Utilities.TemplateSelectors;

internal class NominaTemplateSelector : DataTemplateSelector
{
	public DataTemplate CerradaTemplate { get; set; }
	public DataTemplate AbiertaTemplate { get; set; }

	public DataTemplate GeneradaTemplate { get; set; }

	public override DataTemplate SelectTemplate(object item, DependencyObject container)
	{
		var element = container as FrameworkElement;

		// Only an EncabezadoViewModel inside a FrameworkElement gets a template. Any status other
		// than the exact, case-sensitive "Cerrada", "Abierta" or "Generada" falls through to null.
		if (element != null && item != null && item is EncabezadoViewModel)
		{
			var encabezado = item as EncabezadoViewModel;

			if (encabezado.Status == "Cerrada")
				return element.FindResource("CerradaTemplate") as DataTemplate;
			if (encabezado.Status == "Abierta")
				return element.FindResource("AbiertaTemplate") as DataTemplate;
			if (encabezado.Status == "Generada")
				return element.FindResource("GeneradaTemplate") as DataTemplate;
		}

		return null;
	}
}
