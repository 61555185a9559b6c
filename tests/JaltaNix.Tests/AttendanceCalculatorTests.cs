/*
 * Checks the attendance calculation end to end. A schedule with three weekday details and an
 * employee on it are stored, then four punches a day are added for three days.
 * AttendanceCalculator.CalculateAsync is then read over the whole month for that employee. Each
 * day's worked time, lateness, balance and incidents are traced from the punch times against the
 * 8:00–17:00 schedule.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.Utilities;

namespace JaltaNix.Tests;

[Collection("database"), FreshDatabase]
public class AttendanceCalculatorTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts with user 1 and company 0001
    /// in SharedData.
    /// </summary>
    public AttendanceCalculatorTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    [Fact]
    public async Task Punches_against_the_schedule_give_on_time_late_and_overtime_days()
    {
        await using (var context = new JaltanixContext())
        {
            // 8:00–17:00 with an hour's rest: 8 hours expected each day.
            var horario = new EmpHorario { NomHorario = "Oficina", EmpMsalida = "", EmpVentrada = "", EmpVsalida = "", EmpDias = "",
                InicioLabor = "08:00", FinalLabor = "17:00", InicioDescanso = "12:00", FinalDescanso = "13:00" };
            foreach (var dia in new[] { "Lunes", "Martes", "Miércoles" })
                horario.EmpHorariosDetalles.Add(new EmpHorariosDetalle { EmpDias = dia, InicioLabor = "08:00", FinalLabor = "17:00", InicioDescanso = "12:00", FinalDescanso = "13:00" });
            context.EmpHorarios.Add(horario);
            await context.SaveChangesAsync();
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "CALC1", EmpNombres = "Luis", EmpApellidos = "Mota", EmpNom = "Luis Mota", EmpAct = 'A', IdHorario = horario.Id, EmpImagen = [] });
            // Monday on time, Tuesday 20 minutes late, Wednesday two hours past the end.
            foreach (var (dia, horas) in new[] { (2, "08:00 12:00 13:00 17:00"), (3, "08:20 12:00 13:00 17:00"), (4, "07:58 12:00 13:00 19:00") })
                foreach (var hora in horas.Split(' '))
                    context.NomPonchexes.Add(new NomPonchex { CiaCodigo = "0001", EmpCod = "CALC1", Fecha = new DateOnly(2026, 3, dia), Hora = hora });
            await context.SaveChangesAsync();
        }

        await using var db = new JaltanixContext();
        var days = await AttendanceCalculator.CalculateAsync(db, "0001", new DateOnly(2026, 3, 1), new DateOnly(2026, 3, 31), "CALC1");

        // The month holds more Mondays to Wednesdays, yet three rows are expected: one for each
        // punched day, in date order.
        Assert.Equal(3, days.Count);
        var (onTime, late, overtime) = (days[0], days[1], days[2]);
        Assert.Equal(("Lunes", "Oficina", TimeSpan.FromHours(8), TimeSpan.FromHours(8), 0), (onTime.DayName, onTime.ScheduleName, onTime.Expected, onTime.Worked, onTime.LateMinutes));
        Assert.Empty(onTime.Incidents);
        Assert.Equal(["08:00–12:00", "13:00–17:00"], onTime.Ranges);

        Assert.True(late.IsLate);
        // On Tuesday, 08:20–12:00 is 3h40 and 13:00–17:00 is 4h. That makes 7h40 worked against
        // 8h, so the balance is −20 minutes.
        Assert.Equal((20, TimeSpan.FromMinutes(-20)), (late.LateMinutes, late.Balance));
        Assert.Equal([AttendanceCalculator.LlegoTarde, AttendanceCalculator.FaltaTiempo], late.Incidents);

        // On Wednesday, 07:58–12:00 is 4h02 and 13:00–19:00 is 6h. That makes 10h02 worked, a
        // 122-minute surplus, and arriving two minutes early counts as 0 minutes late.
        Assert.Equal((TimeSpan.FromMinutes(122), 0), (overtime.Balance, overtime.LateMinutes));
        Assert.Equal([AttendanceCalculator.SobraTiempo], overtime.Incidents);
    }
}
