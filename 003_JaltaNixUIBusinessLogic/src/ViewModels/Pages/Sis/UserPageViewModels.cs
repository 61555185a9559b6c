/*
 * Backs the users' screens with two view models linked only through WeakReferenceMessenger. The
 * list one loads every user ordered by UsuaItem; New and Show record IsNew and send an
 * OpenWindowMessage carrying the user. The maintenance one reloads that user by key, then builds
 * the Modulos → Pantallas → PermisosUsuarios tree for the session company. Saving validates the
 * user, inserts or updates it, and replaces the user's permission rows in that company with the
 * tree's. LoadData or ChangeUserType must therefore run before RibbonSave, or the user's rows are
 * deleted with nothing added.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.SharedKernel.WeakReferenceMessages;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis
{
    /// <summary>
    /// The users' list: New and Show ask the page (OpenWindowMessage) to open UserMaintenanceWindow.
    /// </summary>
    public partial class UserListPageViewModel : ObservableObject
    {
        [ObservableProperty] private List<SisUsuarioViewModel> usuarios = [];

        /// <summary>
        /// Setting it re-evaluates SelectUsuarioCommand's CanExecute (VerBool) and, through
        /// OnSelectedUsuarioChanged, raises ButtonNotification.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(SelectUsuarioCommand))]
        private SisUsuarioViewModel? selectedUsuario;

        /// <summary>
        /// Set by Open before the message is sent, so whatever handles OpenWindowMessage can read
        /// whether the window opens a new user.
        /// </summary>
        public bool IsNew { get; private set; }

        public bool VerBool => SelectedUsuario != null;

        public event EventHandler? ButtonNotification;

        /// <summary>
        /// Starts the asynchronous load and returns before it ends; Usuarios stays empty until the
        /// query completes.
        /// </summary>
        public UserListPageViewModel() => RibbonRefreshCommand.Execute(null);

        partial void OnSelectedUsuarioChanged(SisUsuarioViewModel? value) => ButtonNotification?.Invoke(this, EventArgs.Empty);

        [RelayCommand]
        private void RibbonNew() => Open(new SisUsuarioViewModel(), true);

        [RelayCommand(CanExecute = nameof(VerBool))]
        private void SelectUsuario() => Open(SelectedUsuario!, false);

        [RelayCommand]
        private async Task RibbonRefresh()
        {
            using var context = new JaltanixContext();
            // The entities are read without tracking because the context is disposed right after
            // they are mapped into view models.
            Usuarios = new Mapper(AutoMapperConfig.CreateMap()).Map<List<SisUsuarioViewModel>>(
                await context.SisUsuarios.AsNoTracking().OrderBy(x => x.UsuaItem).ToListAsync());
        }

        private void Open(SisUsuarioViewModel usuario, bool isNew)
        {
            IsNew = isNew;
            WeakReferenceMessenger.Default.Send(new OpenWindowMessage<SisUsuarioViewModel>("OpenUserMaintenanceWindow", usuario));
        }
    }
}

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis.User
{
    /// <summary>
    /// A user and his permissions per screen in the session's company (Modulos → Pantallas →
    /// PermisosUsuarios). The password is stored as AuthenticationService.Login reads it.
    /// </summary>
    public partial class UserMaintenanceWindowViewModel : ObservableObject
    {
        private readonly IMapper mapper = new Mapper(AutoMapperConfig.CreateMap());

        [ObservableProperty] private SisUsuarioViewModel usuario = new();
        [ObservableProperty] private bool isEnabled;
        [ObservableProperty] private List<ModuloViewModel> modulos = [];
        [ObservableProperty] private ModuloViewModel? selectedModulos;
        [ObservableProperty] private bool seeBool;
        [ObservableProperty] private bool editBool;
        [ObservableProperty] private bool deleteBool;
        [ObservableProperty] private bool printBool;
        [ObservableProperty] private Result? result;

        /// <summary>
        /// Upper-cases before encrypting, so "abc" and "ABC" store the same value; a null password
        /// throws at ToUpper.
        /// </summary>
        public void EncryptPassword(string password) => Usuario.UsuaClave = new CryptoEngineUtil().Domit_Encrypt_Decrypt(password.ToUpper());

        /// <summary>
        /// Loads every module's screens with the user's permission on each; a screen without a row
        /// gets one with every flag off.
        /// </summary>
        [RelayCommand]
        private async Task ChangeUserType()
        {
            using var context = new JaltanixContext();
            decimal id = Usuario.UsuaItem;
            var modules = await context.Modulos.AsNoTracking().OrderBy(m => m.Id)
                .Include(m => m.Pantallas.OrderBy(p => p.Nombre))
                .ThenInclude(p => p.PermisosUsuarios.Where(u => u.IdUsuario == id && u.CiaCodigo == SharedData.CiaCodigo))
                .ToListAsync();
            // A screen with no row for this user, e.g. IdPantalla 7, gets a row with only
            // IdPantalla set and every flag false; the rest is stamped at save.
            foreach (var p in modules.SelectMany(m => m.Pantallas).Where(p => p.PermisosUsuarios.Count == 0))
                p.PermisosUsuarios.Add(new PermisosUsuario { IdPantalla = p.Id });
            Modulos = mapper.Map<List<ModuloViewModel>>(modules);
            SelectedModulos = Modulos.FirstOrDefault();
        }

        [RelayCommand]
        private async Task LoadData()
        {
            // If the key is not found, as for a new user, Usuario is kept as given and only the
            // tree is loaded.
            using (var context = new JaltanixContext())
                if (await context.SisUsuarios.FindAsync(Usuario.UsuaItem) is { } stored)
                    Usuario = mapper.Map<SisUsuarioViewModel>(stored);
            await ChangeUserType();
        }

        [RelayCommand]
        private async Task RibbonSave()
        {
            using var context = new JaltanixContext();
            var entity = mapper.Map<SisUsuario>(Usuario);
            // Decides insert versus update; it is read untracked so it can be passed to
            // UpdateAsync as the prior copy.
            var stored = await context.SisUsuarios.AsNoTracking().FirstOrDefaultAsync(x => x.UsuaItem == entity.UsuaItem);
            // The first failing check wins: login, name, password, then duplicate login, which
            // ignores case and the user's own row, so "ana" is refused when another user has
            // "ANA".
            string? refusal = string.IsNullOrWhiteSpace(entity.UsuaLogin) ? "El usuario es obligatorio"
                : string.IsNullOrWhiteSpace(entity.UsuaNombre) ? "El nombre es obligatorio"
                : string.IsNullOrEmpty(entity.UsuaClave) ? "La contraseña es obligatoria"
                : await context.SisUsuarios.AnyAsync(x => x.UsuaLogin!.ToUpper() == entity.UsuaLogin.ToUpper() && x.UsuaItem != entity.UsuaItem)
                ? "Ya existe un usuario con este login" : null;
            if (refusal != null)
            {
                Report(false, refusal);
                return;
            }

            // character(1) columns cannot hold '\0'.
            entity.UsuaStatus = entity.UsuaStatus == default ? ' ' : entity.UsuaStatus;
            entity.UsuaAutoriza = entity.UsuaAutoriza == default ? ' ' : entity.UsuaAutoriza;
            var users = new GenericService<SisUsuario>();
            bool saved;
            if (stored == null)
            {
                // A new user gets the next number and may enter the session's company.
                entity.UsuaItem = (await context.SisUsuarios.MaxAsync(x => (decimal?)x.UsuaItem) ?? 0) + 1;
                // && short-circuits: the company link is added only when the user row was added.
                saved = await users.AddAsync(entity)
                    && await new GenericService<SisMovCium>().AddAsync(new SisMovCium { UsuaItem = entity.UsuaItem, CiaCodigo = SharedData.CiaCodigo });
            }
            else saved = await users.UpdateAsync(entity, stored);

            // The user's rows in this company are replaced by the tree's.
            var permisos = new GenericService<PermisosUsuario>();
            // Only this user's rows in the session company are read and deleted; rows in other
            // companies stay.
            var old = await context.PermisosUsuarios.AsNoTracking().Where(x => x.IdUsuario == entity.UsuaItem && x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
            // Every row in the tree is written, including the all-off rows ChangeUserType added.
            var rows = Modulos.SelectMany(m => m.Pantallas ?? []).SelectMany(p => p.PermisosUsuarios ?? []).Select(p =>
            {
                var row = mapper.Map<PermisosUsuario>(p);
                (row.IdUsuario, row.CiaCodigo, row.IdUsuarioAsignacion, row.FechaAsignacion) = (entity.UsuaItem, SharedData.CiaCodigo, (int)SharedData.UsuaItem, DateTime.Now);
                return row;
            }).ToList();
            // Permissions are left alone if the user save failed, and the add runs only after a
            // successful delete.
            saved = saved && await permisos.DeleteRangeAsync(old) && await permisos.AddRangeAsync(rows);
            // Writes the assigned number back, so a second save finds the stored row and updates
            // instead of inserting again.
            if (saved) Usuario.UsuaItem = entity.UsuaItem;
            Report(saved, saved ? "Registro guardado con éxito" : "Error inesperado al guardar el usuario");
        }

        private void Report(bool success, string message)
        {
            Result = new Result { Success = success, Message = message };
            // Only failures raise a dialog; success is reported through Result alone.
            if (!success)
                WeakReferenceMessenger.Default.Send(new DialogWindowStringMessage { Window = "UserMaintenanceWindow", Message = message });
        }
    }
}
