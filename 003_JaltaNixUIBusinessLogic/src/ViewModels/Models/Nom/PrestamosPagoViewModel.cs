/*
 * Holds one record's values as bindable properties, together with related view models for its
 * linked records, so a UI can observe changes. The class is partial because a source generator
 * adds the public properties.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Caja;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom
{
    public partial class PrestamosPagoViewModel : ObservableObject
    {
        /// <summary>
        /// The [ObservableProperty] attribute makes the CommunityToolkit generator emit a public
        /// property for each field, raising change notifications whenever the value changes.
        /// </summary>
        [ObservableProperty]
        private string ciaCodigo;

        [ObservableProperty]
        private string preDoc;

        [ObservableProperty]
        private string pagoCodigo;

        [ObservableProperty]
        private string empCod;

        /// <summary>
        /// caja and cajero start as empty strings, unlike the other string fields, which start
        /// null.
        /// </summary>
        [ObservableProperty]
        private string caja = string.Empty;

        [ObservableProperty]
        private string cajero = string.Empty;

        [ObservableProperty]
        private DateOnly pagoFecha;

        [ObservableProperty]
        private string pagoNota;

        [ObservableProperty]
        private decimal pagoMonto;

        [ObservableProperty]
        private decimal pagoBalance;

        [ObservableProperty]
        private int pagoId;

        [ObservableProperty]
        private string numeroReciboOc;

        [ObservableProperty]
        private string numcen;

        /// <summary>
        /// Being nullable, origen can tell "no value" apart from zero.
        /// </summary>
        [ObservableProperty]
        private int? origen;

        /// <summary>
        /// These related view models start null until something assigns them.
        /// </summary>
        [ObservableProperty]
        private SisCompaniaViewModel ciaCodigoNavigation;

        [ObservableProperty]
        private CntrecenViewModel cntrecen;

        [ObservableProperty]
        private InvCajaViewModel invCaja;

        [ObservableProperty]
        private InvCajeroViewModel invCajero;

        [ObservableProperty]
        private NomEmpleadoViewModel nomEmpleado;

        [ObservableProperty]
        private NomPrestamoViewModel nomPrestamo;
    }
}
