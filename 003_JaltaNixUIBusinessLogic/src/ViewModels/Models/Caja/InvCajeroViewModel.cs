/*
 * Holds one cashier record for data binding, with scalar settings, status values and permission
 * flags, plus related cuadre and loan-payment entries and a company view model. CommunityToolkit's
 * ObservableProperty attribute generates a public property for each private field, and that
 * property raises change notifications when it is set.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Caja
{
    public partial class InvCajeroViewModel : ObservableObject
    {

        /// <summary>
        /// Both collections start as empty lists rather than null. Adding to a List does not raise
        /// notifications, so only assigning a new collection updates bindings.
        /// </summary>
        [ObservableProperty]
        private ICollection<InvCuadreViewModel> invCuadres = new List<InvCuadreViewModel>();
        [ObservableProperty]
        private ICollection<PrestamosPagoViewModel> prestamosPagos = new List<PrestamosPagoViewModel>();

        /// <summary>
        /// This non-nullable string has no initializer, so it stays null until it is assigned.
        /// </summary>
        [ObservableProperty]
        private string ciaCodigo;

        [ObservableProperty]
        private string? cajeCodigo;

        [ObservableProperty]
        private string cajeNombre;

        [ObservableProperty]
        private string? cajeHora1;

        [ObservableProperty]
        private string? cajeHora2;

        [ObservableProperty]
        private decimal cajeFondos = 0;

        /// <summary>
        /// Until it is assigned, this char holds '\0'.
        /// </summary>
        [ObservableProperty]
        private char cajeStatus;

        [ObservableProperty]
        private DateOnly? cajeFecha;

        [ObservableProperty]
        private decimal secVentas = 0;

        [ObservableProperty]
        private decimal secCuadre = 0;

        [ObservableProperty]
        private decimal? cajeMaxpordesc = 0;

        [ObservableProperty]
        private short cajeSolclaveqprodpv = 0;

        [ObservableProperty]
        private short cajeSolclavedev;

        [ObservableProperty]
        private bool cajePonerfactespera;

        [ObservableProperty]
        private bool cajeQuitarfactespera;

        [ObservableProperty]
        private bool cajeBorrarfactespera;

        [ObservableProperty]
        private bool cajeF1Puntoventa;

        [ObservableProperty]
        private bool cajeCambiarCantidad;

        [ObservableProperty]
        private bool cajeAbrirCajon;

        [ObservableProperty]
        private bool cajeReimpfactura;

        [ObservableProperty]
        private bool cajeEgresoCaja;

        [ObservableProperty]
        private bool cajeCambiarPrecio;

        [ObservableProperty]
        private char? cajeroStatus;

        /// <summary>
        /// This starts null and is not set from ciaCodigo by this class.
        /// </summary>
        [ObservableProperty]
        private SisCompaniaViewModel ciaCodigoNavigation;
    }
}
