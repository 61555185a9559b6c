using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

/// <summary>
/// The logged-in user changes his own password: the current one must match, the new one is
/// confirmed, and it is stored as AuthenticationService.Login reads it (upper case, through
/// CryptoEngineUtil.Domit_Encrypt_Decrypt).
/// </summary>
public partial class PasswordFormPageViewModel : FormPageViewModel<SisUsuario, SisUsuarioViewModel>
{
    [ObservableProperty] private string actual = string.Empty;
    [ObservableProperty] private string nueva = string.Empty;
    [ObservableProperty] private string confirmacion = string.Empty;

    public event EventHandler? PasswordsCleared;

    /// <summary>
    /// Always opens the session's user, editable.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        await LoadRecordAsync(SharedData.UsuaItem);
        IsEnabled = true;
    }

    protected override Task<string?> CheckSaveAsync(SisUsuario entity)
    {
        var crypto = new CryptoEngineUtil();
        string? refusal = crypto.Domit_Encrypt_Decrypt(entity.UsuaClave ?? string.Empty) != Actual.ToUpper() ? "La contraseña actual no es correcta"
            : string.IsNullOrWhiteSpace(Nueva) ? "Debe escribir la nueva contraseña"
            : Nueva != Confirmacion ? "La confirmación no coincide con la nueva contraseña" : null;
        if (refusal == null)
        {
            entity.UsuaClave = crypto.Domit_Encrypt_Decrypt(Nueva.ToUpper());
            Actual = Nueva = Confirmacion = string.Empty;
            PasswordsCleared?.Invoke(this, EventArgs.Empty);
        }
        return Task.FromResult(refusal);
    }
}
