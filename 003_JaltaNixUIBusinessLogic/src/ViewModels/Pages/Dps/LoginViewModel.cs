using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Dps;

/// <summary>
/// LoginWindow's view model: checks the user through AuthenticationService.Login and, on success,
/// puts the user in SharedData (UsuaItem, id, Nombre).
/// </summary>
public partial class LoginViewModel : ObservableObject
{
    [ObservableProperty] private string userName = string.Empty;

    /// <summary>Set by LoginWindow from the PasswordBox, which cannot be bound.</summary>
    public string Password { get; set; } = string.Empty;

    [ObservableProperty] private bool isAccessDenied;

    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(LoginCommand))] private bool showProgressBar;

    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(LoginCommand))] private bool hasConnections;

    public event EventHandler? SuccessfulLogin;
    public event EventHandler? FailLogin;

    private bool CanLogin() => HasConnections && !ShowProgressBar;

    [RelayCommand(CanExecute = nameof(CanLogin))]
    public async Task Login()
    {
        ShowProgressBar = true;
        var user = await new AuthenticationService().Login(UserName, Password);
        ShowProgressBar = false;
        IsAccessDenied = user is null;
        if (user is null)
        {
            FailLogin?.Invoke(this, EventArgs.Empty);
            return;
        }
        SharedData.UsuaItem = SharedData.id = user.UsuaItem;
        SharedData.Nombre = user.UsuaNombre ?? string.Empty;
        SuccessfulLogin?.Invoke(this, EventArgs.Empty);
    }
}
