/*
 * Chooses between two templates for a payroll type, depending on whether its Encabezados
 * collection yields a first entry. Both templates are fetched by resource key from the container.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

namespace JaltaNix.UI.WPF.Utilities.TemplateSelectors;

public class TipoNominaSecuenciaActivaTemplateSelector : DataTemplateSelector
{
	public DataTemplate ConSecuenciaTemplate { get; set; }

	public DataTemplate SinSecuenciaTemplate { get; set; }

	public override DataTemplate SelectTemplate(object item, DependencyObject container)
	{
		var element = container as FrameworkElement;

		if (element != null && item != null && item is TiposNominaViewModel)
		{
			var tipo = item as TiposNominaViewModel;
			// This is the same first-entry test as the period selector, so an empty Encabezados
			// selects SinSecuenciaTemplate.
			var secuenciaActiva = tipo.Encabezados.FirstOrDefault();

            if (secuenciaActiva != null)
			{
				return element.FindResource("ConSecuenciaTemplate") as DataTemplate;
			}

			return element.FindResource("SinSecuenciaTemplate") as DataTemplate;
		}

		return null;
	}
}
