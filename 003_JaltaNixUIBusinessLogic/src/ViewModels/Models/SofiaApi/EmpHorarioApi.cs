/*
 * Observable model with an id, a name and a detail list that starts empty rather than null.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SofiaApi
{
    public partial class EmpHorarioApi:ObservableObject
    {

        [ObservableProperty] private int id;

        [ObservableProperty] private string nomHorario;

            /// <summary>
            /// Only replacing the list raises a change event; adding items does not.
            /// </summary>
            [ObservableProperty] public List<EmpHorarioDetalleApi> empHorariosDetalles = new List<EmpHorarioDetalleApi>();
    }
}
