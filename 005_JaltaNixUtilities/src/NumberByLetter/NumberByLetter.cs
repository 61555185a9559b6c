/*
 * Converts numbers to uppercase Spanish words. TRADUCIR pads a decimal to twelve integer digits
 * and two decimals, splits the integer part into four three-digit groups, and renders each group
 * through OBT_CANT with shared word tables. It then adds the MIL, MILLÓN/MILLONES and MIL MILLONES
 * suffixes and appends PESOS with a CON nn/100 cents tail. NumeroALetras repeats that grouping for
 * an int, DiaALetras builds on it, and NombreMes names months.
 */
using System;
using System.Globalization;

namespace JaltaNix.Utilities.NumberByLetter;
public class NumberByLetter
{
    public static string TRADUCIR(decimal VALOR_TRADUCIR)
    {
        // Appended after the integer words in every TRADUCIR result.
        string TEXTO_CENTAROS = "PESOS";

        // Index i holds the word for digit i+1, which OBT_CANT reads with digit-1.
        string[] AUNIDADES = {
             "UN", "DOS", "TRES", "CUATRO", "CINCO", "SEIS", "SIETE", "OCHO", "NUEVE"
        };

        // Indexes 0–9 are ten to nineteen and 10–17 are twenty to ninety, so OBT_CANT maps tens
        // digit d to index d+8; for example, 4 maps to 12, CUARENTA.
        string[] ADECENAS = {
             "DIEZ", "ONCE", "DOCE", "TRECE", "CATORCE", "QUINCE", "DIECISÉIS", "DIECISIETE",
             "DIECIOCHO", "DIECINUEVE", "VEINTE", "TREINTA", "CUARENTA", "CINCUENTA", "SESENTA",
             "SETENTA", "OCHENTA", "NOVENTA"
         };

        string[] ACENTENAS = {
             "CIENTO", "DOSCIENTOS", "TRESCIENTOS", "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS",
             "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS"
         };

        //Formateo en con 000000000000.00 para que me cumpla la lógica de division
        string VALOR_CADENA = VALOR_TRADUCIR.ToString("000000000000.00", CultureInfo.GetCultureInfo("es-DO"));

        // The format rounds to two decimals, so any value that rounds to 0.00 or 1.00 ends here;
        // these two returns carry no CON nn/100 tail.
        if (VALOR_CADENA == "000000000000.00")
        {
            return "CERO " + TEXTO_CENTAROS;
        }
        else if (VALOR_CADENA == "000000000001.00")
        {
            return "UN " + TEXTO_CENTAROS;
        }

        // The padded layout keeps the integer digits at 0–11 and the cents at 13–14; for example,
        // 1234567.89 yields the groups 000, 001, 234 and 567 from left to right.
        string CIENTOS = OBT_CANT(VALOR_CADENA.Substring(9, 3), AUNIDADES, ADECENAS, ACENTENAS);
        string MILES = OBT_CANT(VALOR_CADENA.Substring(6, 3), AUNIDADES, ADECENAS, ACENTENAS);
        string MILLONES = OBT_CANT(VALOR_CADENA.Substring(3, 3), AUNIDADES, ADECENAS, ACENTENAS);
        string MILLARES_MILLONES = OBT_CANT(VALOR_CADENA.Substring(0, 3), AUNIDADES, ADECENAS, ACENTENAS);

        // A lone UN before MIL is dropped, so 1000 is MIL; UN before millions takes the singular
        // MILLÓN, and the top group always takes MIL MILLONES. Traced, 1234567.89 ends as UN
        // MILLÓN DOSCIENTOS TREINTA Y CUATRO MIL QUINIENTOS SESENTA Y SIETE PESOS CON 89/100.
        MILES = string.IsNullOrEmpty(MILES) ? "" : (MILES == "UN" ? "MIL " : MILES + " MIL ");
        MILLONES = string.IsNullOrEmpty(MILLONES) ? "" : MILLONES + (MILLONES == "UN" ? " MILLÓN " : " MILLONES ");
        MILLARES_MILLONES = string.IsNullOrEmpty(MILLARES_MILLONES) ? "" : MILLARES_MILLONES + " MIL MILLONES ";

        string TEXTO = (MILLARES_MILLONES + MILLONES + MILES + CIENTOS).Trim();

        //Se recorren las centenas y si alguna tiene la “MIL” pegada se le agrega un espacio
        string[] STR_HUNDREDS = {
             "DOSCIENTOS", "TRESCIENTOS", "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS", "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS"
         };

        foreach (string STR_HUNDRED in STR_HUNDREDS)
        {
            TEXTO = TEXTO.Replace(STR_HUNDRED + "MIL", STR_HUNDRED + " MIL");
        }

        // Cents are zero-padded to two digits, so 5 cents reads CON 05/100.
        int p1 = int.Parse(VALOR_CADENA.Substring(13, 2));
        string P1 = $"CON {p1:00}/100";

        return $"{TEXTO} {TEXTO_CENTAROS} {P1}".Trim();
    }

    public static string OBT_CANT(string VALOR_TRADUCIR, string[] AUNIDADES, string[] ADECENAS, string[] ACENTENAS)
    {
        // A blank, non-numeric or zero group returns an empty string, which callers treat as an
        // absent group and skip.
        if (!string.IsNullOrWhiteSpace(VALOR_TRADUCIR) && int.TryParse(VALOR_TRADUCIR, out int n))
        {
            if (n == 0) return "";

            // u is the hundreds digit, d the tens and s the units.
            int u = n / 100;
            int d = (n % 100) / 10;
            int s = n % 10;
            string datos = "";
            int dec;

            if (u > 0)
            {
                // Exactly one hundred is CIEN; 101–199 fall through and start with CIENTO, so 101
                // gives CIENTO UN.
                if (n % 100 == 0 && u == 1)
                {
                    return "CIEN";
                }

                //Se accede a la posición u - 1 en el array de centenas
                datos += ACENTENAS[u - 1] + " ";
            }

            dec = n % 100;

            if (dec >= 10 && dec <= 19)
            {
                datos += ADECENAS[dec - 10];
            }
            else if (dec < 10)
            {
                if (s > 0)
                    datos += AUNIDADES[s - 1];
            }
            else
            {
                // Twenty-one to twenty-nine fuse into one word, so 23 gives VEINTITRES; a plain 20
                // takes the else branch and reads VEINTE.
                if (d == 2 && s > 0)
                {
                    datos += "VEINTI" + AUNIDADES[s - 1];
                }
                else
                {
                    datos += ADECENAS[d + 8];
                    if (s > 0)
                        datos += " Y " + AUNIDADES[s - 1];
                }
            }

            return datos.Trim();
        }

        return "";
    }

    /// <summary>
    /// Uses the same grouping as TRADUCIR for an int and returns only the words, with no currency
    /// or cents; a negative value gets MENOS before the words for its magnitude.
    /// </summary>
    public static string NumeroALetras(int valor)
    {
        if (valor == 0) return "CERO";
        if (valor < 0) return $"MENOS {NumeroALetras(-valor)}";

        string[] unidades = { "UN", "DOS", "TRES", "CUATRO", "CINCO", "SEIS", "SIETE", "OCHO", "NUEVE" };
        string[] decenas = {
             "DIEZ", "ONCE", "DOCE", "TRECE", "CATORCE", "QUINCE", "DIECISÉIS", "DIECISIETE",
             "DIECIOCHO", "DIECINUEVE", "VEINTE", "TREINTA", "CUARENTA", "CINCUENTA", "SESENTA",
             "SETENTA", "OCHENTA", "NOVENTA"
         };
        string[] centenas = {
             "CIENTO", "DOSCIENTOS", "TRESCIENTOS", "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS",
             "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS"
         };

        string valorCadena = valor.ToString("000000000000");

        if (valorCadena == "000000000001") return "UN";

        string CIENTOS = OBT_CANT(valorCadena.Substring(9, 3), unidades, decenas, centenas);
        string MILES = OBT_CANT(valorCadena.Substring(6, 3), unidades, decenas, centenas);
        string MILLONES = OBT_CANT(valorCadena.Substring(3, 3), unidades, decenas, centenas);
        string MILLARES_MILLONES = OBT_CANT(valorCadena.Substring(0, 3), unidades, decenas, centenas);

        MILES = string.IsNullOrEmpty(MILES) ? "" : (MILES == "UN" ? "MIL " : MILES + " MIL ");
        MILLONES = string.IsNullOrEmpty(MILLONES) ? "" : MILLONES + (MILLONES == "UN" ? " MILLÓN " : " MILLONES ");
        MILLARES_MILLONES = string.IsNullOrEmpty(MILLARES_MILLONES) ? "" : MILLARES_MILLONES + " MIL MILLONES ";

        string TEXTO = (MILLARES_MILLONES + MILLONES + MILES + CIENTOS).Trim();

        string[] strHundreds = { "DOSCIENTOS", "TRESCIENTOS", "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS", "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS" };

        foreach (string strHundred in strHundreds)
            TEXTO = TEXTO.Replace(strHundred + "MIL", strHundred + " MIL");

        return TEXTO;
    }

    public static string DiaALetras(int dia)
    {
        string texto = NumeroALetras(dia);
        // Appends O to a trailing UN, so 1, 21 and 31 read UNO, VEINTIUNO and TREINTA Y UNO.
        return texto.EndsWith("UN") ? texto + "O" : texto;
    }

    public static string NombreMes(int mes)
    {
        // Any value outside 1–12 yields an empty string.
        return mes switch
        {
            1 => "ENERO",
            2 => "FEBRERO",
            3 => "MARZO",
            4 => "ABRIL",
            5 => "MAYO",
            6 => "JUNIO",
            7 => "JULIO",
            8 => "AGOSTO",
            9 => "SEPTIEMBRE",
            10 => "OCTUBRE",
            11 => "NOVIEMBRE",
            12 => "DICIEMBRE",
            _ => string.Empty
        };
    }

}
