using System.Globalization;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters;

/// <summary>
/// Traduce el código de cuenta a su descripción con un <b>lookup en memoria</b>
/// (<c>IReadOnlyDictionary</c> que recibe por parámetro) en lugar de consultar
/// la BD por celda. Evita la avalancha de <c>SELECT</c>: un
/// <c>DataGrid</c> virtualizado crea una fila por plantilla visible, y cada
/// fila reevalúa este convertidor al desplazarse. Con el catálogo ya
/// cargado, el convertidor es <b>síncrono y 0 consultas</b>.
///
/// Parámetros:
/// - <c>values[0]</c> — código del encabezado (<c>CueCue</c>) o
///   auxiliar (<c>AuxCodigo</c>), con espacios de relleno según el motor.
/// - <c>values[1]</c> — diccionario <c>Código → Descripción</c>.
/// </summary>
public class AccountNameConverter : IMultiValueConverter
{
    /// <summary>Valor devuelto cuando el código es nulo o el diccionario aún no está listo.</summary>
    private const string EmptyResult = "";

    /// <summary>
    /// Texto mostrado cuando el código está informado pero no existe
    /// (o está inactivo / fuera de la compañía). Hace observable el
    /// fallo de integridad: una cuenta inexistente es un error de los
    /// datos importados y la mesa de ayuda debe diagnosticarlo.
    /// </summary>
    private const string NotFoundResult = "No existe o está inactiva";

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Trimming strips the engine's padding so codes match the dictionary keys. A value that is
        // not a string counts as empty.
        string? code = (values.Length > 0 ? values[0] as string : null)?.Trim();
        if (string.IsNullOrEmpty(code))
            return EmptyResult;

        // Hasta que el catálogo termine de cargar, el diccionario aún no existe
        // o está vacío: se muestra vacío.
        if (values.Length < 2 || values[1] is not IReadOnlyDictionary<string, string> map || map.Count == 0)
            return EmptyResult;

        // A code missing from a loaded dictionary shows NotFoundResult rather than empty text, so
        // the gap is visible.
        return map.TryGetValue(code, out string? description) ? description : NotFoundResult;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
