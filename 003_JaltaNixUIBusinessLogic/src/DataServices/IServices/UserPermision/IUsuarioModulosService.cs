/*
 * One method that takes a decimal user item and a company code and returns an observable
 * collection of modules.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices.UserPermision;

public interface IUsuarioModulosService
{
    Task<ObservableCollection<ModuloViewModel>> GetModulosWithInclude(decimal UsuaItem, string CiaCodigo);
}
