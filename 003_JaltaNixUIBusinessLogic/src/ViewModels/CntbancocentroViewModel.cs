/*
 * Empty view model class with no members or state.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels
{
    public class CntbancocentroViewModel
    {
    }
}
