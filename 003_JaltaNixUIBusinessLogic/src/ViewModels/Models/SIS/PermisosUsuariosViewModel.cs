using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS
{
    public partial class PermisosUsuariosViewModel : ObservableObject
    {
        /// <summary>
        /// Columna: ID_USUARIO
        /// </summary>
        [ObservableProperty]
        private decimal idUsuario;

        /// <summary>
        /// Columna: ID_USUARIO
        /// </summary>
        [ObservableProperty]
        private SisUsuarioViewModel sisUsuario;

        /// <summary>
        /// Columna: CIA_CODIGO
        /// </summary>
        [ObservableProperty]
        private string ciaCodigo;

        /// <summary>
        /// Columna: CIA_CODIGO
        /// </summary>
        [ObservableProperty]
        private SisCompaniaViewModel sisCompania;

        /// <summary>
        /// Columna: ID_PANTALLA
        /// </summary>
        [ObservableProperty]
        private int idPantalla;

        /// <summary>
        /// Columna: ID_PANTALLA
        /// </summary>
        [ObservableProperty]
        private PantallaViewModel pantalla;

        /// <summary>
        /// Columna: VISUALIZAR
        /// </summary>
        [ObservableProperty]
        private bool? visualizar;

        /// <summary>
        /// Columna: EDITAR
        /// </summary>
        [ObservableProperty]
        private bool? editar;

        /// <summary>
        /// Columna: BORRAR
        /// </summary>
        [ObservableProperty]
        private bool? borrar;

        /// <summary>
        /// Columna: IMPRIMIR
        /// </summary>
        [ObservableProperty]
        private bool? imprimir;

        /// <summary>
        /// Columna: ID_USUARIO_ASIGNACION
        /// </summary>
        [ObservableProperty]
        private int? idUsuarioAsignacion;

        /// <summary>
        /// Columna: FECHA_ASIGNACION
        /// </summary>
        [ObservableProperty]
        private DateTime? fechaAsignacion;
    }
}
