/*
 * Holds one user record's values as bindable state with no logic of its own. Each field marked
 * with ObservableProperty makes the MVVM Toolkit source generator emit a PascalCase property, such
 * as General from general. That property's setter compares the new value with the current one and,
 * only when they differ, raises PropertyChanging and PropertyChanged through the ObservableObject
 * base. Values enter and leave only through these fields and their generated properties.
 */
using System;
using System.Collections.Generic;
using JaltaNix.Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS
{
    public partial class SisUsuarioViewModel : ObservableObject
    {
        /// <summary>
        /// The class must stay partial so the generator can add this property and its
        /// OnGeneralChanging and OnGeneralChanged partial hooks. Assigning the public field
        /// directly raises no change event, so bound views only refresh when code writes through
        /// the generated property.
        /// </summary>
        [ObservableProperty]
        public string general;

        /// <summary>
        /// Decimal fields default to 0, so an unset record and one holding 0 look the same to
        /// bindings.
        /// </summary>
        [ObservableProperty]
        public decimal usuaItem;

        [ObservableProperty]
        public string usuaFecha;

        [ObservableProperty]
        public decimal usuaTipo;

        [ObservableProperty]
        public string usuaCajero;

        /// <summary>
        /// The char defaults to the null character until a value is assigned, and the generated
        /// setter compares by value, so assigning the same char again raises no notification.
        /// </summary>
        [ObservableProperty]
        public char usuaStatus;

        [ObservableProperty]
        public string vendCodigo;

        [ObservableProperty]
        public decimal usuaAutpor;

        [ObservableProperty]
        public char usuaAutoriza;

        [ObservableProperty]
        public string usuCaja;

        /// <summary>
        /// Nullable ints stay null until set, and switching null to 0 counts as a change and raises
        /// notification.
        /// </summary>
        [ObservableProperty]
        public int? almaCodigo;

        [ObservableProperty]
        public int? usuaUso;

        [ObservableProperty]
        public int? usuaVenta;

        [ObservableProperty]
        public decimal? descuento;

        [ObservableProperty]
        public string usuaLogin;

        [ObservableProperty]
        public string usuaClave;

        [ObservableProperty]
        public string usuaNombre;

        [ObservableProperty]
        public string usuaPerfil;

        [ObservableProperty]
        public string usuaDepartamento;

        [ObservableProperty]
        public int? usuaPrecio1;

        [ObservableProperty]
        public int? usuaPrecio2;

        [ObservableProperty]
        public int? usuaPrecio3;

        [ObservableProperty]
        public int? usuaPrecio4;

        [ObservableProperty]
        public char? usuaPrecioPredet;

        [ObservableProperty]
        public short usuaModifvalgendep;

        [ObservableProperty]
        public short chkCambiaItbis;

        [ObservableProperty]
        public short usuaCambiarItbis;

        [ObservableProperty]
        public bool usuaAplichkfutu;

        [ObservableProperty]
        public bool setDescProducto;

        [ObservableProperty]
        public bool usuaModtransCnt;

        [ObservableProperty]
        public bool usuaCambiarCompania;

        /// <summary>
        /// These flags are typed short rather than bool, so they hold any 16-bit value and need
        /// conversion wherever a true/false binding is expected.
        /// </summary>
        [ObservableProperty]
        public short usuaPasswordExpira;

        [ObservableProperty]
        public int usuaDiasExpiracionPwd;

        [ObservableProperty]
        public short usuaCuentaDeshabilitada;

        [ObservableProperty]
        public bool usuaCambiarClave;

        [ObservableProperty]
        public string usuaTerminalCambioClave;

        [ObservableProperty]
        public short usuaArchivosAdjuntos;

        [ObservableProperty]
        public bool usuaPrecioDebajoCosto;

        [ObservableProperty]
        public bool usuaBorraritemFacturacion;

        [ObservableProperty]
        public bool cambiarTipoPedido;

        [ObservableProperty]
        public bool usuaCambiarFechaRecibos;

        [ObservableProperty]
        public bool usuaModificarMargenProducto;

        [ObservableProperty]
        public bool usuaCambiaLimiteCredito;

        [ObservableProperty]
        public bool noF2Factnormal;

        [ObservableProperty]
        public bool activarTransContablesNulas;

        [ObservableProperty]
        public string ultimaVersionUsada;

        /// <summary>
        /// The value is null until assigned, and a change is detected only when the whole DateTime
        /// value differs.
        /// </summary>
        [ObservableProperty]
        public DateTime? ultimoAcceso;

        [ObservableProperty]
        public bool usuaCambiarFechaEgresos;

        [ObservableProperty]
        public bool usuaComisionFija;

        [ObservableProperty]
        public short usuaCambiaprecioPrefactura;

        [ObservableProperty]
        public bool setMostrarTransaccionesPendientes;

        [ObservableProperty]
        public bool setMostrarFactrecurrenteCxp;

        [ObservableProperty]
        public bool? setMostrarTransNocnt;

        [ObservableProperty]
        public int idUbicacion;

        [ObservableProperty]
        public bool usuaNoverCostoSolproduccion;

        [ObservableProperty]
        public bool? usuaControlesMaestroProducto;

        [ObservableProperty]
        public string bluetoothAddress;

        [ObservableProperty]
        public bool bloquearEnvioDomicilio;

        [ObservableProperty]
        public bool digitarViajesTicket;

        [ObservableProperty]
        public bool? cambiarDiascreditoFt;

        [ObservableProperty]
        public bool usuarioMovil;

        [ObservableProperty]
        public bool? usuarioWms;

        [ObservableProperty]
        public bool? accesoErp;

        [ObservableProperty]
        public bool? accesoPlantillaFacturacion;

        [ObservableProperty]
        public bool? usuaAutmargenpedidoCxc;

        [ObservableProperty]
        public bool? usuaAutorizacopagoemp;

        [ObservableProperty]
        public bool permitirAutorizarCuadraturno;

        [ObservableProperty]
        public short printerModel;

        [ObservableProperty]
        public bool usuaSetupMaestroProducto;

        /// <summary>
        /// The generated CntbancocentrosProperty setter raises notification only when the
        /// collection reference is replaced. Adding or removing items inside the same collection
        /// does not pass through it.
        /// </summary>
        [ObservableProperty]
        public ICollection<Cntbancocentro> cntbancocentros;
    }
}
