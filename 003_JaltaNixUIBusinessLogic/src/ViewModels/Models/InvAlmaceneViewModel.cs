/*
 * Observable record of fifteen values for data binding; the CommunityToolkit source generator
 * turns each annotated field into a PascalCase property that raises PropertyChanged when given a
 * different value.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models
{
    public partial class InvAlmaceneViewModel:ObservableObject
    {
        /// <summary>
        /// These fields are public, so assigning one directly skips the generated setter and raises
        /// no change notification.
        /// </summary>
        [ObservableProperty]
        public string ciaCodigo;

        [ObservableProperty]
        public string almaCodigo;

        [ObservableProperty]
        public string almaNombre;

        [ObservableProperty]
        public string almaDireccion = null;

        [ObservableProperty]
        public string almaTelefono = null;

        [ObservableProperty]
        public string almaEncargado = null;

        /// <summary>
        /// The generated property is named AAlmaApertura; null means no date is set.
        /// </summary>
        [ObservableProperty]
        public DateOnly? aAlmaApertura;

        [ObservableProperty]
        public char almaStatus;

        [ObservableProperty]
        public short almaVentas;

        [ObservableProperty]
        public short almaCompras;

        [ObservableProperty]
        public short almaTransferencia;

        [ObservableProperty]
        public bool almaNocontrolar;

        [ObservableProperty]
        public string numcen;

        /// <summary>
        /// Nullable, so the value can be true, false or unset.
        /// </summary>
        [ObservableProperty]
        public bool? almUsarubicaciones;
        
        [ObservableProperty]
        public int id;
    }
}
