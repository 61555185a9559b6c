using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class TiposNominaViewModel : ValidatableModel
{
    [ObservableProperty] public int id;
    [ObservableProperty] public int tipoSecuencia;
    [NotifyPropertyChangedFor(nameof(FrecuenciaTexto))] [ObservableProperty] public int tipoFrecuencia;
    [NotifyPropertyChangedFor(nameof(TipoPagosDias))] [ObservableProperty] public int tipoDiasFrecuencia;
    [ObservableProperty] public int tipoRedondea;
    [ObservableProperty] public int tipoRetensiones;
    [ObservableProperty] public int tipoAfp;
    [ObservableProperty] public int tipoTss;
    [ObservableProperty] public int tipoIsr;
    [ObservableProperty] public int tipoSegmed;
    [ObservableProperty] public char tipoEstado;
    [ObservableProperty] public short tipoAperturar;
    [ObservableProperty] public short tipoDoblesueldo;
    [ObservableProperty] public int? frecuenciaPagoVehiculo;
    [ObservableProperty] public int controlSegDependienteIsr;
    [ObservableProperty] public short setMontoVehiculoTss;
    [ObservableProperty] public int nominaComision;
    [ObservableProperty] public int fechaFinalDefinidaUsuario;
    [ObservableProperty] public int configuracionRetenerTss;
    [ObservableProperty] public int configurarRetenerIsr;
    [ObservableProperty] public string? notas;
    [ObservableProperty] public bool usarFechaPagoRetenciones;
    [ObservableProperty] public bool nominaBonificacion;
    [ObservableProperty] public bool status;
    [ObservableProperty] public string ciaCodigo = null!;
    [Required(ErrorMessage = "El identificador del tipo de nómina es obligatorio")] [ObservableProperty] public string tipoCodigo = null!;
    [Required(ErrorMessage = "La descripción del tipo de nómina es obligatoria")] [ObservableProperty] public string tipoDescripcion = null!;
    [ObservableProperty] public string cuentaSueldo = null!;
    [ObservableProperty] public string cuentaAfp = null!;
    [ObservableProperty] public string cuentaSfs = null!;
    [ObservableProperty] public string cuentaSeg = null!;
    [ObservableProperty] public string cuentaIsr = null!;
    [ObservableProperty] public string identificadorTss = null!;
    [ObservableProperty] public string indetificadorTssSalarioMinimo = null!;
    [ObservableProperty] public ICollection<EncabezadoViewModel> encabezados = new List<EncabezadoViewModel>();
    /// <summary>Cada cuántos días se pagan los salarios (el campo del formulario).</summary>
    public int TipoPagosDias { get => TipoDiasFrecuencia; set => TipoDiasFrecuencia = value; }
    public string FrecuenciaTexto => TipoFrecuencia switch { 1 => "Semanal", 2 => "Quincenal", 3 => "Mensual", 4 => "Abierta", _ => "" };
}
