/*
 * Filters two lists of objects by text. It tries the named properties in order and returns the
 * items from both lists whose property text contains the filter, ignoring case. It stops at the
 * first property that matches anything.
 */
using System.Reflection;

namespace JaltaNix.Utilities
{
    public class FilterSearchUtil
    {
        public static List<object>? FilterSearch(string filtro, object listData, object listDataSecound, Type viewModelType, params string[] campos)
        {
            // Because && binds tighter than ||, the input comes back unchanged only when campos is
            // null or when both campos and filtro are empty; this cast needs listData to really be
            // a List<object>.
            if (campos == null || campos.Length == 0 && string.IsNullOrEmpty(filtro))
            {
                return (List<object>)listData;
            }

            var lData = ((IEnumerable<object>)listData)?.ToList();
            var lDataSecound = ((IEnumerable<object>)listDataSecound)?.ToList();

            // A null in either list gives null, not an empty list.
            if (lData == null || lDataSecound == null) return null;
            foreach (var campo in campos)
            {
                if (!string.IsNullOrEmpty(filtro) && !string.IsNullOrEmpty(campo))
                {
                    PropertyInfo? propiedad = viewModelType.GetProperty(campo, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);


                    if (propiedad != null)
                    {
                        // Union drops items that are equal by default equality; GetValue needs
                        // every item to be a viewModelType instance, and a null property value
                        // never matches.
                        var lista = lData.Union(lDataSecound).Where(x => propiedad.GetValue(x)?.ToString()?.Contains(filtro, StringComparison.OrdinalIgnoreCase) == true).ToList();
                        lData = lista;


                        // A field that matches nothing leaves lData empty, so later fields search
                        // listDataSecound alone.
                        if (lista.Count > 0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        Console.WriteLine($"La propiedad '{campo}' no existe en el tipo de lista.");
                    }
                }
            }
            // With an empty filtro or no usable field, this is just a copy of listData.
            return lData;
        }
    }
}
