using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Bank form (BankMaintenanceFormPage): banks are keyed by company and code; a new bank takes the
/// session's company and a code no bank of it has.
/// </summary>
public partial class BankMaintenanceFormPageViewModel : FormPageViewModel<CxcBanco, CxcBancoViewModel>
{
    public CxcBancoViewModel? Banco { get => Item; set => Item = value; }

    protected override Task<string?> CheckSaveAsync(CxcBanco entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        return string.IsNullOrWhiteSpace(entity.BancCodigo) ? Task.FromResult<string?>("El código del banco es obligatorio")
            : !IsNew ? Task.FromResult<string?>(null)
            : Refusals.IfAnyAsync<CxcBanco>(b => b.CiaCodigo == entity.CiaCodigo && b.BancCodigo == entity.BancCodigo, "Ya existe un banco con este código");
    }

    protected override Task<string?> CheckDeleteAsync(CxcBanco entity) => BankMaintenanceViewPageViewModel.RefuseInUseAsync(entity);

    /// <summary>
    /// The code link's search: the company's banks.
    /// </summary>
    public async Task<List<CxcBancoViewModel>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        return Mapper.Map<List<CxcBancoViewModel>>(await context.CxcBancos.AsNoTracking().Where(b => b.CiaCodigo == SharedData.CiaCodigo).ToListAsync());
    }

    public Task LoadRecordAsync(string? code) => LoadRecordAsync(SharedData.CiaCodigo, code!);
}
