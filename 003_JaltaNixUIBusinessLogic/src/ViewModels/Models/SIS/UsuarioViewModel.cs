/*
 * Holds a user record as bindable state for the UI: the CommunityToolkit.Mvvm source generator
 * turns each [ObservableProperty] field into a PascalCase property whose setter raises change
 * notifications only when the new value differs. Scalar fields carry login, account status, dates
 * and ids, while the rest hold related records from JaltaNix.Data.Models as plain collections and
 * references. Nothing here copies data in or out, so whoever creates an instance must fill the
 * fields.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels;

public partial class UsuarioViewModel : ObservableObject
{

    [ObservableProperty]
    public int id;

    /// <summary>
    /// The null! initializer only silences nullable warnings; the value stays null after
    /// construction until a caller assigns one.
    /// </summary>
    [ObservableProperty]
    public string login = null!;

    [ObservableProperty]
    public string password = null!;

    /// <summary>
    /// Being nullable, this flag has three states, so null is distinct from false.
    /// </summary>
    [ObservableProperty]
    public bool? inactivo;

    [ObservableProperty]
    public bool? cambiarClavePrimerLogin;

    [ObservableProperty]
    public string? correoElectronico;

    [ObservableProperty]
    public DateTime? fechaUltimoLogin;

    [ObservableProperty]
    public string? terminalLogin;

    [ObservableProperty]
    public DateTime? fechaRegistro;

    [ObservableProperty]
    public DateTime? fechaExpira;

    [ObservableProperty]
    public int? idCompaniaPredeterminada;

    [ObservableProperty]
    public int idPerfil;

    /// <summary>
    /// These collections are plain ICollection instances, so adding or removing items raises no
    /// notification on this object; only assigning a different collection does.
    /// </summary>
    [ObservableProperty]
    public ICollection<Almacene> almaceneIdUsuarioRegistroNavigations = null!;

    [ObservableProperty]
    public ICollection<Almacene> almaceneIdUsuarioUltimaModificacionNavigations = null!;

    [ObservableProperty]
    public ICollection<Auditorium> auditoria = null!;

    [ObservableProperty]
    public ICollection<CategoriasCliente> categoriasClienteIdUsuarioRegistroNavigations = null!;

    [ObservableProperty]
    public ICollection<CategoriasCliente> categoriasClienteIdUsuarioUltimaModificacionNavigations = null!;

    [ObservableProperty]
    public ICollection<CondicionCredito> condicionCreditoIdUsuarioRegistroNavigations = null!;

    [ObservableProperty]
    public ICollection<CondicionCredito> condicionCreditoIdUsuarioUltimaModificacionNavigations = null!;

    [ObservableProperty]
    public Compania? idCompaniaPredeterminadaNavigation;

    [ObservableProperty]
    public Perfil idPerfilNavigation = null!;

    [ObservableProperty]
    public ICollection<Impuesto> impuestoIdUsuarioModificacionNavigations = null!;

    [ObservableProperty]
    public ICollection<Impuesto> impuestoIdUsuarioNavigations = null!;

    [ObservableProperty]
    public ICollection<PermisosUsuario> permisosUsuarios = null!;

    [ObservableProperty]
    public ICollection<TiposCliente> tiposClienteIdUsuarioRegistroNavigations = null!;

    [ObservableProperty]
    public ICollection<TiposCliente> tiposClienteIdUsuarioUltimaModificacionNavigations = null!;

    [ObservableProperty]
    public ICollection<Unidade> unidadeIdUsuarioRegistroNavigationsl = null!;

    [ObservableProperty]
    public ICollection<Unidade> unidadeIdUsuarioUltimaModificacionNavigations = null!;




    /// <summary>
    /// The constructor sets nothing, so every field marked null! starts as null and the int ids
    /// start at zero.
    /// </summary>
    public UsuarioViewModel()
    {

    }
}
