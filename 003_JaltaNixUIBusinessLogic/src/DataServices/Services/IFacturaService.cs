/*
 * Parameterless Add and Update, each returning a plain Task.
 */
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services;

internal interface IFacturaService
{
    Task Add();

    Task Update();
}
