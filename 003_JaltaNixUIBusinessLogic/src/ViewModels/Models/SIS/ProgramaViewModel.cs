using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS
{
    public partial class ProgramaViewModel : ObservableObject
    {
    }
}
