/*
 * Identifies each kind of dashboard widget by a fixed integer, with None as 0 meaning no widget.
 */
namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

/// <summary>
/// Every member has an explicit value from 0 to 37; changing a number changes which widget any
/// stored or compared integer maps to.
/// </summary>
public enum WidgetType
{
    None = 0,
    EmpleadosGrupo = 1,
    EmpleadosGenero = 2,
    EmpleadosNivel = 3,
    EmpleadosTotal = 4,
    RazonesLiquidacion = 5,
    EmpleadoTardanza = 6,
    EmpleadoSalario = 7,
    EmpleadoIncidencias = 8,
    EmpleadoTemprano = 9,
    EmpleadoTiempoExtras = 10,
    EmpleadosCumpleanos = 11,
    AniversariosLaborales = 12,
    NuevosIngresos = 13,
    CostoNomina = 14,
    TendenciaNomina = 15,
    ComposicionCosto = 16,
    CostoDepartamento = 17,
    CostoCentro = 18,
    NominaAbierta = 19,
    Prestamos = 20,
    DistribucionSalarial = 21,
    RegaliaBonificacion = 22,
    Rotacion = 23,
    Antiguedad = 24,
    PiramideEdades = 25,
    Vacaciones = 26,
    Licencias = 27,
    CambiosSueldo = 28,
    Alertas = 29,
    PuenteCosto = 30,
    SalidasRazon = 31,
    Puntualidad = 32,
    TardanzasDia = 33,
    TardanzasEmpleado = 34,
    PonchesIncompletos = 35,
    HorasExtra = 36,
    HorasExtraDepartamento = 37
}
