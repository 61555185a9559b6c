/*
 * Holds a payroll type's settings as bindable fields and adds form-facing properties over them.
 * The salary radio options read the TSS, AFP, ISR, medical and vehicle flags and write them
 * through ChangeSalarySelection, so checking one option rewrites all five flags together.
 * TipoPagosDias and TipoDescription forward to their backing properties, which notify them on
 * change, and FrecuenciaTexto turns TipoFrecuencia into a label. TipoGeneraAlquiler copies
 * TipoFrecuencia into FrecuenciaPagoVehiculo when it is switched on and clears it to null when it
 * is switched off.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class TiposNominaViewModel : ValidatableModel
{
    [ObservableProperty] public int id;
    [ObservableProperty] public int tipoSecuencia;
    /// <summary>
    /// Also notifies FrecuenciaTexto; FrecuenciaPagoVehiculo keeps the frequency it copied and does
    /// not follow later changes to this field.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(FrecuenciaTexto))] [ObservableProperty] public int tipoFrecuencia;
    /// <summary>
    /// Also notifies TipoPagosDias, the form's alias of this field.
    /// </summary>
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
    /// <summary>
    /// Also notifies TipoDescription, which forwards to this field; Required rejects null or blank
    /// text.
    /// </summary>
    [Required(ErrorMessage = "La descripción del tipo de nómina es obligatoria")] [NotifyPropertyChangedFor(nameof(TipoDescription))] [ObservableProperty] public string tipoDescripcion = null!;
    [ObservableProperty] public string cuentaSueldo = null!;
    [ObservableProperty] public string cuentaAfp = null!;
    [ObservableProperty] public string cuentaSfs = null!;
    [ObservableProperty] public string cuentaSeg = null!;
    [ObservableProperty] public string cuentaIsr = null!;
    [ObservableProperty] public string identificadorTss = null!;
    [ObservableProperty] public string indetificadorTssSalarioMinimo = null!;
    /// <summary>
    /// Starts as an empty List, so a new type has no headers instead of null.
    /// </summary>
    [ObservableProperty] public ICollection<EncabezadoViewModel> encabezados = new List<EncabezadoViewModel>();
    /// <summary>Cada cuántos días se pagan los salarios (el campo del formulario).</summary>
    public int TipoPagosDias { get => TipoDiasFrecuencia; set => TipoDiasFrecuencia = value; }
    /// <summary>
    /// The form's "Incluye algún tipo de salario fijo" options (radio buttons: the one checked picks
    /// itself): none withholds nothing; AFP y/o SFS, Seguro (also the medical insurance) and
    /// Vehículo (its amount in the TSS base) withhold TSS and ISR.
    /// </summary>
    public bool TipoIncluyeSalario { get => TipoTss == 0; set { if (value) ChangeSalarySelection(0); } }
    /// <summary>
    /// True only for option 1, meaning TipoTss is on with neither insurance nor vehicle, because
    /// options 2 and 3 also set TipoTss to 1; as with every option, assigning false does nothing,
    /// since checking another radio does the rewriting.
    /// </summary>
    public bool TipoAFPSFS { get => TipoTss == 1 && !TipoIncluyeSeguro && !TipoIncluyeVehiculo; set { if (value) ChangeSalarySelection(1); } }
    /// <summary>
    /// Option 2 reads only TipoSegmed, which ChangeSalarySelection sets together with TipoAfp,
    /// TipoTss and TipoIsr.
    /// </summary>
    public bool TipoIncluyeSeguro { get => TipoSegmed == 1; set { if (value) ChangeSalarySelection(2); } }
    /// <summary>
    /// Option 3 reads only SetMontoVehiculoTss, which is set together with the same three flags as
    /// option 2.
    /// </summary>
    public bool TipoIncluyeVehiculo { get => SetMontoVehiculoTss == 1; set { if (value) ChangeSalarySelection(3); } }

    /// <summary>
    /// Option 0 clears every flag, and 1, 2 and 3 set TipoAfp, TipoTss and TipoIsr to 1. Example:
    /// option 2 gives TipoAfp, TipoTss, TipoIsr and TipoSegmed 1 and SetMontoVehiculoTss 0, so
    /// TipoIncluyeSeguro reads true and TipoAFPSFS reads false. Any value above 3 acts like option
    /// 1, and any negative value acts like option 0.
    /// </summary>
    public void ChangeSalarySelection(int option)
    {
        // The chained assignment writes TipoIsr, then TipoTss, then TipoAfp, each through its
        // generated setter, so each one raises its own change event when its value differs.
        TipoAfp = TipoTss = TipoIsr = option > 0 ? 1 : 0;
        TipoSegmed = option == 2 ? 1 : 0;
        // The cast is needed because the conditional yields an int and the field is a short.
        SetMontoVehiculoTss = (short)(option == 3 ? 1 : 0);
    }

    /// <summary>Genera alquiler de vehículo: the payroll pays the employees' vehicle amount at its own frequency.</summary>
    public bool TipoGeneraAlquiler { get => FrecuenciaPagoVehiculo != null; set => FrecuenciaPagoVehiculo = value ? TipoFrecuencia : null; }
    /// <summary>
    /// Forwards to TipoDescripcion, whose attribute raises the change event for this name.
    /// </summary>
    public string TipoDescription { get => TipoDescripcion; set => TipoDescripcion = value; }
    /// <summary>
    /// Codes 1 to 4 get a label; any other value, including the 0 of a new instance, shows an empty
    /// string.
    /// </summary>
    public string FrecuenciaTexto => TipoFrecuencia switch { 1 => "Semanal", 2 => "Quincenal", 3 => "Mensual", 4 => "Abierta", _ => "" };
}
