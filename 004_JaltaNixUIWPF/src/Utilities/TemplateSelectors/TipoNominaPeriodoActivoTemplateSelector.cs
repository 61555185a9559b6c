/*
 * Chooses between two templates for a payroll type, depending on whether its Encabezados
 * collection yields a first entry. Both templates are fetched by resource key from the container.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

namespace JaltaNix.UI.WPF.Utilities.TemplateSelectors;

public class TipoNominaPeriodoActivoTemplateSelector : DataTemplateSelector
{
	public DataTemplate ConPeriodoTemplate { get; set; }

	public DataTemplate SinPeriodoTemplate { get; set; }

	public override DataTemplate SelectTemplate(object item, DependencyObject container)
	{
		var element = container as FrameworkElement;

		if (element != null && item != null && item is TiposNominaViewModel)
		{
			var tipo = item as TiposNominaViewModel;
            // FirstOrDefault returns null for an empty collection, so an empty Encabezados selects
            // SinPeriodoTemplate.
            var periodoActivo = tipo.Encabezados.FirstOrDefault();

            if (periodoActivo != null)
			{
				return element.FindResource("ConPeriodoTemplate") as DataTemplate;
			}

			return element.FindResource("SinPeriodoTemplate") as DataTemplate;
		}

		return null;
	}
}
