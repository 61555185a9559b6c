/*
 * Carries one employee hours record as bindable state: the CommunityToolkit generator emits a
 * notifying public property for each [ObservableProperty] field, and the class stays partial so
 * those generated members can attach.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT
{
    public partial class NomHorasNocturnaViewModel : ObservableObject
    {
        [ObservableProperty] public int id;

        [ObservableProperty] private string ciaCodigo;

        [ObservableProperty] private string empCod;

        [ObservableProperty] private string tipNom;

        [ObservableProperty] private string nomNum;

        [ObservableProperty] private decimal cantHoras;

        [ObservableProperty] private decimal precioHoras;

        [ObservableProperty] private DateOnly fecha;

        /// <summary>
        /// Set independently, because no code in this class ties it to CantHoras or PrecioHoras.
        /// </summary>
        [ObservableProperty] private decimal monto;

        [ObservableProperty] private int nominaId;

        [ObservableProperty] private int nominaSecuenciaId;

        [ObservableProperty] private decimal horasOriginales;

        [ObservableProperty] private string? notas;

        [ObservableProperty] public string autorizado;

        /// <summary>
        /// Starts at 3 for each new instance, while the NomHorasFeriadaViewModel counterpart starts
        /// at 5.
        /// </summary>
        [ObservableProperty] public int? tipoHora = 3;

        [ObservableProperty] public NomEmpleadoViewModel nomEmpleado;
    }
}
