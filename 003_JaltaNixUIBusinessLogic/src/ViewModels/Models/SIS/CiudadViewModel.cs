/*
 * Holds one city's fields and related records for data binding; the toolkit's source generator
 * turns each marked field into a property that raises change notifications when assigned.
 */
using JaltaNix.Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS
{
    public partial class CiudadViewModel: ObservableObject
    {
        [ObservableProperty]
        public int id;

        [ObservableProperty]
        public string codigo;

        [ObservableProperty]
        public string nombre;

        [ObservableProperty]
        public int idProvincia;

        [ObservableProperty]
        public ICollection<Cliente> clientes;

        [ObservableProperty]
        public ICollection<Compania> compania;

        /// <summary>
        /// Holds the related province object itself, beside the numeric idProvincia key; setting
        /// one does not update the other.
        /// </summary>
        [ObservableProperty]
        public Provincium idProvinciaNavigation;

        [ObservableProperty]
        public ICollection<Sucursale> sucursales;
    }
}
