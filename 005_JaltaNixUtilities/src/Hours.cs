/*
 * Computes worked durations. CalcularTiempoTranscurrido works on time strings directly. The other
 * calculators read punch lists as in/out pairs (indexes 0-1, 2-3, …) and expand each pair, and any
 * schedule, into lists of one-minute TimeSpan marks through GenerarListaDeHoras. A
 * CalcularTiempoTotal overload then counts the matching marks as minutes. Marks compare by exact
 * equality, so times carrying seconds never line up with whole-minute marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace JaltaNix.Utilities
{
    public static class Hours
    {

        /// <summary>
        /// Returns end minus start, moving the end forward a day when it is earlier: 22:00 to 06:00
        /// gives 8h. A break is subtracted the same way, so 08:00–17:00 less 12:00–13:00 gives 8h.
        /// A break is used only when both of its ends are given, unparsable break text zeroes the
        /// whole result, and nothing checks that the break falls inside the shift.
        /// </summary>
        public static TimeSpan CalcularTiempoTranscurrido(string horaInicio, string horaFin, string inicioDescanso = "", string finDescanso = "")
        {
            if (string.IsNullOrWhiteSpace(horaInicio) || string.IsNullOrWhiteSpace(horaFin))
                return TimeSpan.Zero;

            // TimeSpan.TryParse reads h:mm or h:mm:ss; a bare number such as "8" parses as days.
            if (!TimeSpan.TryParse(horaInicio, out var horaInicioTime) || !TimeSpan.TryParse(horaFin, out var horaFinTime))
                return TimeSpan.Zero;

            if (horaInicioTime > horaFinTime)
                horaFinTime = horaFinTime.Add(TimeSpan.FromHours(24));

            TimeSpan tiempoTranscurrido = horaFinTime - horaInicioTime;

            if (!string.IsNullOrWhiteSpace(inicioDescanso) && !string.IsNullOrWhiteSpace(finDescanso))
            {
                if (!TimeSpan.TryParse(inicioDescanso, out var inicioDescansoTime) || !TimeSpan.TryParse(finDescanso, out var finDescansoTime))
                    return TimeSpan.Zero;

                if (inicioDescansoTime > finDescansoTime)
                    finDescansoTime = finDescansoTime.Add(TimeSpan.FromHours(24));

                TimeSpan tiempoDescanso = finDescansoTime - inicioDescansoTime;
                tiempoTranscurrido -= tiempoDescanso;
            }
            return tiempoTranscurrido;
        }

        /// <summary>
        /// Counts the minutes that are both scheduled (schedule less break) and worked. With
        /// schedule 08:00–17:00, break 12:00–13:00 and punches 07:50, 12:00, 13:00, 17:30, the
        /// result is 240 + 240 minutes = 8h; arriving early or leaving late adds nothing.
        /// </summary>
        public static TimeSpan CalcularHorasNormales(List<TimeSpan> horas, TimeSpan horaInicioEsperado, TimeSpan horaFinEsperado, TimeSpan? descansoInicio = null, TimeSpan? descansoFin = null)
        {
            if (horas == null || horas.Count == 0 || horaInicioEsperado == horaFinEsperado)
                return TimeSpan.Zero;

            if (horaInicioEsperado > horaFinEsperado)
                horaFinEsperado.Add(TimeSpan.FromHours(24));

            // When the start is later than the end, GenerarListaDeHoras wraps through midnight,
            // covering start to midnight and then midnight to end.
            List<TimeSpan> horasEsperadas = GenerarListaDeHoras(horaInicioEsperado, horaFinEsperado);
            List<TimeSpan> horasEsperadasDescanso = new List<TimeSpan>();
            List<TimeSpan> horasTrabajadasTotales = new List<TimeSpan>();


            for (int i = 0; i < horas.Count; i++)
            {
                // Each odd index closes a pair with the punch before it; a trailing unpaired punch
                // is ignored.
                if (i % 2 == 1)
                {
                    horasTrabajadasTotales.AddRange(GenerarListaDeHoras(horas[i - 1], horas[i]));
                }
            }

            if (descansoInicio.HasValue && descansoFin.HasValue)
            {
                if (descansoInicio.Value > descansoFin.Value)
                {
                    descansoFin = descansoFin.Value.Add(TimeSpan.FromHours(24));
                }

                horasEsperadasDescanso = GenerarListaDeHoras(descansoInicio.Value, descansoFin.Value);

                // Removes every scheduled minute that also lies in the break; each Contains call
                // scans the whole break list.
                horasEsperadas.RemoveAll(horasEsperadasDescanso.Contains);
            }

            return CalcularTiempoTotal(horasEsperadas, horasTrabajadasTotales);
        }

        /// <summary>
        /// Gives the total length of all punch pairs regardless of schedule, so 18:00–20:30 gives
        /// 2:30; overlapping pairs are counted twice.
        /// </summary>
        public static TimeSpan CalcularHorasDobles(List<TimeSpan> horas)
        {
            if (horas == null || horas.Count == 0)
                return TimeSpan.Zero;

            List<TimeSpan> horasTrabajadasTotales = new List<TimeSpan>();

            for (int i = 0; i < horas.Count; i++)
            {
                if (i % 2 == 1)
                {
                    horasTrabajadasTotales.AddRange(GenerarListaDeHoras(horas[i - 1], horas[i]));
                }
            }

            return CalcularTiempoTotal(horasTrabajadasTotales);
        }

        /// <summary>
        /// Counts worked marks up to and including horaLimite, stopping at the first mark past it.
        /// Punches 06:00, 09:00 with limit 08:00 count 06:00 through 08:00, which is 121 minutes. A
        /// later pair that falls before the limit is never reached.
        /// </summary>
        public static TimeSpan CalcularHorasDoblesAntesDeInicioLaboral(List<TimeSpan> horas, TimeSpan horaLimite)
        {
            if (horas == null || horas.Count == 0)
                return TimeSpan.Zero;

            List<TimeSpan> horasTrabajadasTotales = new List<TimeSpan>();

            for (int i = 0; i < horas.Count; i++)
            {
                if (i % 2 == 1)
                {
                    horasTrabajadasTotales.AddRange(GenerarListaDeHoras(horas[i - 1], horas[i]));
                }
            }

            // Argument order picks the overload: with the limit first, counting runs up to the
            // limit and stops; with the list first, counting takes marks at or after the limit.
            return CalcularTiempoTotal(horaLimite, horasTrabajadasTotales);
        }

        /// <summary>
        /// Counts every worked mark at or after horaLimite, so 16:00–19:00 with limit 17:00 gives
        /// 120 minutes; after-midnight marks of a wrapped pair fall below the limit and are
        /// skipped.
        /// </summary>
        public static TimeSpan CalcularHorasDoblesDespuesDeFinLaboral(List<TimeSpan> horas, TimeSpan horaLimite)
        {
            if (horas == null || horas.Count == 0)
                return TimeSpan.Zero;

            List<TimeSpan> horasTrabajadasTotales = new List<TimeSpan>();

            for (int i = 0; i < horas.Count; i++)
            {
                if (i % 2 == 1)
                {
                    horasTrabajadasTotales.AddRange(GenerarListaDeHoras(horas[i - 1], horas[i]));
                }
            }

            return CalcularTiempoTotal(horasTrabajadasTotales, horaLimite);
        }

        /// <summary>
        /// Tries the two-digit hour pattern, then the one-digit pattern, in invariant culture, so
        /// "2:05 PM" gives "14:05". Empty input and unmatched input both return an empty string.
        /// </summary>
        public static string ConvertirHora12hA24h(string hora12h)
        {
            if (string.IsNullOrWhiteSpace(hora12h))
                return string.Empty;

            string[] formatos = { "hh:mm tt", "h:mm tt" };
            DateTime fecha;

            foreach (var formato in formatos)
            {
                if (DateTime.TryParseExact(hora12h.Trim(), formato, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out fecha))
                {
                    return fecha.ToString("HH:mm");
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Collapses whitespace runs (\s includes non-breaking spaces) into one space, then
        /// rewrites the marker variants as am/pm. "a. m." must be replaced before "a. m", or a
        /// stray period would remain: "10:30 a.  m." becomes "10:30 am". The result is not trimmed.
        /// </summary>
        public static string LimpiarHora(string hora)
        {
            if (string.IsNullOrWhiteSpace(hora))
                return string.Empty;
            string horaLimpiada = Regex.Replace(hora, @"\s+", " ");
            horaLimpiada = horaLimpiada.Replace("a m", "am")
                                             .Replace("p m", "pm")
                                             .Replace("a. m.", "am")
                                             .Replace("p. m.", "pm")
                                             .Replace("a. m", "am")
                                             .Replace("p. m", "pm");

            return horaLimpiada;
        }

        #region Metodos Auxiliares

        /// <summary>
        /// Lists one-minute marks from the start (inclusive) to the end (exclusive), wrapping
        /// through midnight when the start is later: 22:00 to 02:00 gives 240 marks, and equal
        /// times give none. Each mark keeps the start's seconds.
        /// </summary>
        private static List<TimeSpan> GenerarListaDeHoras(TimeSpan horaInicio, TimeSpan horaFin)
        {
            var horas = new List<TimeSpan>();
            if (horaInicio > horaFin)
            {
                for (TimeSpan i = horaInicio; i < TimeSpan.FromHours(24); i = i.Add(TimeSpan.FromMinutes(1)))
                {
                    horas.Add(i);
                }
                for (TimeSpan i = TimeSpan.Zero; i < horaFin; i = i.Add(TimeSpan.FromMinutes(1)))
                {
                    horas.Add(i);
                }
            }
            else
            {
                for (TimeSpan i = horaInicio; i < horaFin; i = i.Add(TimeSpan.FromMinutes(1)))
                {
                    horas.Add(i);
                }
            }

            return horas;
        }

        /// <summary>
        /// Collects marks from the first one strictly after horaLimite up to horaFin, with no
        /// midnight wrap; 16:00–19:00 with limit 17:00 starts at 17:01 and gives 119 marks.
        /// </summary>
        private static List<TimeSpan> GenerarListaDeHorasDespuesDeFinLaboral(TimeSpan horaInicio, TimeSpan horaFin, TimeSpan horaLimite)
        {
            var horas = new List<TimeSpan>();
            bool findelaboral = false;

            for (TimeSpan i = horaInicio; i < horaFin; i = i.Add(TimeSpan.FromMinutes(1)))
            {
                if (findelaboral)
                {
                    horas.Add(i);
                }
                else if (i > horaLimite)
                {
                    findelaboral = true;
                    horas.Add(i);
                }
            }

            return horas;
        }

        /// <summary>
        /// Counts scheduled marks found among the worked marks, one minute each; duplicate worked
        /// marks don't add to the total.
        /// </summary>
        private static TimeSpan CalcularTiempoTotal(List<TimeSpan> horasEsperadas, List<TimeSpan> horasTrabajadas)
        {
            TimeSpan tiempoTotal = TimeSpan.Zero;

            foreach (var hora in horasEsperadas)
            {
                if (horasTrabajadas.Contains(hora) || horasTrabajadas.Contains(hora))
                {
                    tiempoTotal = tiempoTotal.Add(TimeSpan.FromMinutes(1));
                }
            }

            return tiempoTotal;
        }

        private static TimeSpan CalcularTiempoTotal(TimeSpan horaLimite, List<TimeSpan> horasTrabajadas)
        {
            TimeSpan tiempoTotal = TimeSpan.Zero;
            foreach (var hora in horasTrabajadas)
            {
                if (hora <= horaLimite)
                {
                    tiempoTotal = tiempoTotal.Add(TimeSpan.FromMinutes(1));
                }
                else break;
            }
            return tiempoTotal;
        }

        private static TimeSpan CalcularTiempoTotal(List<TimeSpan> horasTrabajadas, TimeSpan horaLimite)
        {
            TimeSpan tiempoTotal = TimeSpan.Zero;

            foreach (var hora in horasTrabajadas)
            {
                if (hora >= horaLimite)
                {
                    tiempoTotal = tiempoTotal.Add(TimeSpan.FromMinutes(1));
                }
            }
            return tiempoTotal;
        }

        /// <summary>
        /// Each mark counts as one minute, so the result equals horasTrabajadas.Count minutes.
        /// </summary>
        private static TimeSpan CalcularTiempoTotal(List<TimeSpan> horasTrabajadas)
        {
            TimeSpan tiempoTotal = TimeSpan.Zero;

            foreach (var hora in horasTrabajadas)
            {
                tiempoTotal = tiempoTotal.Add(TimeSpan.FromMinutes(1));
            }

            return tiempoTotal;
        }
        #endregion
    }
}
