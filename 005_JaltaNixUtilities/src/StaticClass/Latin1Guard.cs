/*
 * Checks that every readable public instance string property of an object can be encoded as
 * ISO-8859-1, and throws at the first one that cannot; null or empty values are skipped. The
 * encoder uses an exception fallback, so GetBytes throws instead of substituting characters. The
 * catch turns that into an InvalidOperationException that names the type and property, lists up to
 * six distinct characters above U+00FF with their code points, and shows the full value.
 */
using System.Reflection;
using System.Text;

namespace JaltaNix.Utilities.StaticClass
{

    public class Latin1Guard
    {
        private static readonly Encoding Latin1 =
            Encoding.GetEncoding(
                "ISO-8859-1",
                EncoderFallback.ExceptionFallback,
                DecoderFallback.ExceptionFallback);

        public Latin1Guard() { }

        public static void ThrowIfStringsNotLatin1(object entity)
        {
            var type = entity.GetType();

            foreach (var prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.PropertyType != typeof(string) || !prop.CanRead) continue;

                var val = (string?)prop.GetValue(entity);
                if (string.IsNullOrEmpty(val)) continue;

                try
                {
                    Latin1.GetBytes(val);
                }
                catch (EncoderFallbackException)
                {
                    var offenders = val
                        .Where(ch => ch > 0xFF)
                        .Select(ch => $"'{ch}' (U+{((int)ch):X4})")
                        .Distinct()
                        .Take(6);

                    var msg = string.Join(", ", offenders);
                    throw new InvalidOperationException(
                        $"[LATIN1] {type.Name}.{prop.Name} contiene caracteres no representables en LATIN1: {msg}. " +
                        $"Valor completo: «{val}»");
                }
            }
        }
    }
}
