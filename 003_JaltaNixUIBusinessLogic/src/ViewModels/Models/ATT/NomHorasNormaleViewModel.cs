/*
 * Holds one record of hours, rates, amounts and links as a bindable object; the CommunityToolkit
 * source generator turns each [ObservableProperty] field into a property that raises change
 * notifications when set.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT
{
    public partial class NomHorasNormaleViewModel : ObservableObject
    {
        [ObservableProperty]
        public int id;

        [ObservableProperty]
        private string ciaCodigo;

        [ObservableProperty]
        private string empCod;

        [ObservableProperty]
        private string tipNom;

        [ObservableProperty]
        private string nomNum;

        [ObservableProperty]
        private decimal cantHoras;

        [ObservableProperty]
        private decimal precioHoras;

        [ObservableProperty]
        private DateOnly fecha;

        /// <summary>
        /// Stored on its own; nothing here derives it from the hour count and price above.
        /// </summary>
        [ObservableProperty]
        private decimal monto;

        [ObservableProperty]
        private int nominaId;
        [ObservableProperty]
        private int nominaSecuenciaId;

        [ObservableProperty]
        private decimal horasOriginales;

        [ObservableProperty]
        private string notas;

        [ObservableProperty]
        public string autorizado;


        /// <summary>
        /// New instances start at 1, and null is allowed.
        /// </summary>
        [ObservableProperty]
        public int? tipoHora = 1;

        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        [ObservableProperty]
        public NomEmpleadoViewModel nomEmpleado;
    }
}
