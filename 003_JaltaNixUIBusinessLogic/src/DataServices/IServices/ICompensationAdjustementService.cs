/*
 * Five DeleteHoursAsync overloads, one per hour record type, each returning a bool. The argument's
 * static type decides which overload the compiler binds.
 */
using System.Threading.Tasks;

using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

internal interface ICompensationAdjustementService
{
    Task<bool> DeleteHoursAsync(NomHorasDoble nomHorasDoble);

    Task<bool> DeleteHoursAsync(NomHorasExtra nomHorasExtras);

    Task<bool> DeleteHoursAsync(NomHorasNormale nomHorasNormale);

    Task<bool> DeleteHoursAsync(NomHorasFeriada nomHorasFeriadas);

    Task<bool> DeleteHoursAsync(NomHorasNocturna nomHorasNocturnas);
}
