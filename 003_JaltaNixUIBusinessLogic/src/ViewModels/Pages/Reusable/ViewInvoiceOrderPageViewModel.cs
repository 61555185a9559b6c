/*
 * Holds one inventory movement header for an invoice or order view, starting from an empty
 * instance.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Reusable
{
	public partial class ViewInvoiceOrderPageViewModel : BaseViewModel
	{
		[ObservableProperty] private InvMovHeadViewModel invMovHeadView = new InvMovHeadViewModel();
	}
}
