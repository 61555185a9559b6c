namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

/// <summary>
/// Payroll-type operations; BaseViewModel exposes one to every view model.
/// </summary>
public interface IPayrollTypeService
{
}
