/*
 * Declares an observable page view model that, as shown, has only an empty constructor and no
 * properties or commands.
 */
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using AutoMapper;
namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages;
public class FacturacionViewModel : ObservableObject
{
    public FacturacionViewModel()
    {

    }
}
