/*
 * One parameterless GetDiscount that returns a plain Task with no result.
 */
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

internal interface IFacturacionService
{
    Task GetDiscount();
}
