/*
 * Adds a single observable integer, fn_cerrar_nomina, to what BaseViewModel already provides.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom
{
    public partial class CierreNominaRetornoViewModel : BaseViewModel
    {
        [ObservableProperty]
        public int fn_cerrar_nomina;
    }
}
