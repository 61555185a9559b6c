using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// Company 0001's configuration row as the payroll configurations page leaves it (with the payroll,
/// income and discount types it requires), added and saved when missing; tracked by the context given.
/// </summary>
internal static class CompanyConfiguration
{
    public static async Task<Configuracione> GetOrAddAsync(JaltanixContext context)
    {
        var config = await context.Configuraciones.FirstOrDefaultAsync(c => c.CiaCodigo == "0001");
        if (config is not null) return config;
        var income = new TiposIngreso { CiaCodigo = "0001", TipoNombre = "Horas", CuentaIncentivo = "", TipoStatus = 'A' };
        var discount = new TiposDescuento { CiaCodigo = "0001", TipoNombre = "Licencia", CuentaDescuento = "", TipoStatus = 'A' };
        var payroll = new TiposNomina { CiaCodigo = "0001", TipoCodigo = "Q", TipoDescripcion = "Quincenal", TipoEstado = 'A' };
        context.AddRange(income, discount, payroll);
        await context.SaveChangesAsync();
        context.Configuraciones.Add(config = new Configuracione { CiaCodigo = "0001", TipoNomina = payroll.Id, TipoIngresoDiasFeriados = income.IdTipo, TipoIngresoHorasDoble = income.IdTipo, TipoDescuentoLicenciaHosp = discount.IdTipo });
        await context.SaveChangesAsync();
        return config;
    }
}
