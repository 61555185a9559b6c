/*
 * Holds profile fields as bindable state: each [ObservableProperty] field gets a generated
 * property with its first letter capitalized, so nombre becomes Nombre, and that setter raises
 * PropertyChanged when the value changes.
 */
using JaltaNix.Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS
{
    public partial class PerfilViewModel : ObservableObject
    {
        /// <summary>
        /// These fields are public, so code that writes id directly skips the generated Id setter
        /// and raises no change notification.
        /// </summary>
        [ObservableProperty]
        public int id;
        [ObservableProperty]
        public string nombre;
        [ObservableProperty]
        public string apellido;
        [ObservableProperty]
        public string segundoNombre;
        [ObservableProperty]
        public string segundoApellido;
        [ObservableProperty]
        public bool? personaFisica;
        /// <summary>
        /// DateOnly? keeps only a calendar date, unlike the DateTime? fields below that also carry
        /// a time.
        /// </summary>
        [ObservableProperty]
        public DateOnly? fechaNacimiento;
        [ObservableProperty]
        public string trato;
        [ObservableProperty]
        public string telefono1;
        [ObservableProperty]
        public string telefono2;
        [ObservableProperty]
        public string email;
        [ObservableProperty]
        public DateTime? fechaRegistro;
        [ObservableProperty]
        public DateTime? fechaModificacion;
        [ObservableProperty]
        public int? idUsuarioRegistro;
        [ObservableProperty]
        public int? idUsuarioUltimaModificacion;
        /// <summary>
        /// Only assigning a new collection through Clientes notifies; adding or removing items
        /// inside it raises nothing from this class.
        /// </summary>
        [ObservableProperty]
        public ICollection<Cliente> clientes;
        [ObservableProperty]
        public ICollection<Usuario> usuarios;
        [ObservableProperty]
        public ICollection<Vendedore> vendedores;
    }
}
