/*
 * Observable code and name pair; the toolkit generates Codigo and Nombre properties that raise
 * change events.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models
{
    public partial class TipoEventoViewModel:ObservableObject
    {
        [ObservableProperty]
        public int codigo;

        [ObservableProperty]
        public string nombre = null;
    }
}
