/*
 * Edits a payroll type of the session's company. The page binds Tipo and IsCreating, so change
 * notifications for Item and IsNew are repeated under those names. Before a save, the company is
 * stamped, null account and TSS identifier columns become empty strings, and a TipoCodigo already
 * used by another type of the company is refused. Deletes go through the list page's in-use check.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// A payroll type of the session's company (the page binds it as Tipo): one identifier per company,
/// no delete while in use.
/// </summary>
public partial class PayrollTypeFormPageViewModel : FormPageViewModel<TiposNomina, TiposNominaViewModel>
{
    public record Frecuencia(int FrecuenciaValor, string FrecuenciaCodigo, string FrecuenciaTexto);

    /// <summary>
    /// Values 1 to 4 with codes S, Q, M and A, offered in this order.
    /// </summary>
    public List<Frecuencia> FrequencyCollection { get; } = [new(1, "S", "Semanal"), new(2, "Q", "Quincenal"), new(3, "M", "Mensual"), new(4, "A", "Abierta")];

    public TiposNominaViewModel? Tipo { get => Item; set => Item = value; }

    public bool IsCreating => IsNew;

    public string PageTitle => "Tipo de nómina";

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        // Without repeating these notifications, bindings to Tipo and IsCreating would not refresh
        // when the base changes Item or IsNew.
        if (e.PropertyName == nameof(Item)) OnPropertyChanged(nameof(Tipo));
        if (e.PropertyName == nameof(IsNew)) OnPropertyChanged(nameof(IsCreating));
    }

    /// <summary>The option of "Incluye algún tipo de salario fijo" (0-3) the user picked, into the type's columns.</summary>
    [RelayCommand]
    private void ChangeSalarySelection(string option) => Tipo?.ChangeSalarySelection(int.Parse(option));

    protected override async Task<string?> CheckSaveAsync(TiposNomina entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        // Only null columns are replaced with empty strings, and values already set are kept.
        entity.CuentaSueldo ??= ""; entity.CuentaAfp ??= ""; entity.CuentaSfs ??= ""; entity.CuentaSeg ??= ""; entity.CuentaIsr ??= "";
        entity.IdentificadorTss ??= ""; entity.IndetificadorTssSalarioMinimo ??= "";
        using var context = new JaltanixContext();
        // Excluding the type's own Id allows re-saving it under its unchanged identifier.
        return await context.TiposNominas.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.TipoCodigo == entity.TipoCodigo && x.Id != entity.Id)
            ? "Ya existe un tipo de nómina con ese identificador" : null;
    }

    /// <summary>
    /// The in-use check is shared with the list page, so both pages refuse the same deletes.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(TiposNomina entity) => PayrollTypeViewPageViewModel.RefuseInUseAsync(entity.Id);

    public async Task<List<TiposNominaViewModel>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        return Mapper.Map<List<TiposNominaViewModel>>(await context.TiposNominas.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }
}
