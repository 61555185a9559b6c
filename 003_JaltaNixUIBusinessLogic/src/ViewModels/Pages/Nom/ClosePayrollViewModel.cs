/*
 * Closes the payroll held in Encabezado after a yes/no dialog on the ClosePayrollWindow, then
 * shows the message returned by PayrollService in a second dialog.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.SharedKernel.WeakReferenceMessages;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
public partial class ClosePayrollViewModel : BaseViewModel
{
	[ObservableProperty]
	public EncabezadoViewModel encabezado;

	[RelayCommand]
	public async Task CerrarNomina()
	{

		var result = WeakReferenceMessenger.Default.Send(new DialogWindowYesNoMessage { Window = "ClosePayrollWindow" });
		// Nothing is closed and no message is shown unless the dialog reply is true.
		if (result)
		{
			string resultMessage = await PayrollService.ClosePayroll(Encabezado, null);
			WeakReferenceMessenger.Default.Send(new DialogWindowStringMessage { Message = resultMessage, Window = "ClosePayrollWindow" });
		}
	}
}
