/*
 * Holds a payroll-closing window's state and closes the payroll by sending Encabezado to
 * PayrollService, showing the returned text in Message.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.DataServices.Services;


namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom
{
    public partial class PayrollCloseWindowViewModel : ObservableObject
    {
        [ObservableProperty]
        private int step;
        [ObservableProperty]
        private string message;
         [ObservableProperty]
        private EncabezadoViewModel encabezado;
        [ObservableProperty]
        private bool isProcessing;

     

        public async Task ClosePayroll()
            {
                    // The flag is raised before the try, so the finally clears it even if the
                    // service call throws; Message then keeps its previous value.
                    IsProcessing = true;
            try
            {
               

                    Message=await new PayrollService().ClosePayroll(Encabezado);
            }
            finally
            {
                IsProcessing = false;
            }


            }
    }
}
