/*
 * Holds one employee hours record for data binding: the CommunityToolkit source generator turns
 * each [ObservableProperty] field into a public property that raises change notifications, which
 * is why the class must stay partial.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT
{
    public partial class NomHorasFeriadaViewModel : ObservableObject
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
        /// Stored as given, since nothing in this class recomputes it when CantHoras or PrecioHoras
        /// change.
        /// </summary>
        [ObservableProperty] private decimal monto;

        [ObservableProperty] private int nominaId;

        [ObservableProperty] private int nominaSecuenciaId;

        [ObservableProperty] private decimal horasOriginales;

        [ObservableProperty] private string? notas;


        [ObservableProperty] public string autorizado;

        /// <summary>
        /// Each new instance starts with TipoHora at 5 unless a caller sets another value.
        /// </summary>
        [ObservableProperty] public int? tipoHora = 5;

        [ObservableProperty] public NomEmpleadoViewModel nomEmpleado;


    }
}
