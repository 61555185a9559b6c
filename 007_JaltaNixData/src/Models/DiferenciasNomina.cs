/*
 * Mirrors the payroll detail row field for field up to MontoVehiculo, but without the later
 * amounts, the bank account or any references to related objects, so it stands on its own. Only
 * MontoVehiculo is nullable; the required strings use null!, which silences nullable warnings but
 * leaves them null until assigned.
 */
namespace JaltaNix.Data.Models;

public partial class DiferenciasNomina
{
    public int TipoNominaId { get; set; }

    public int TipoNominaSecuencia { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public string EmpNom { get; set; } = null!;

    public string DepCodigo { get; set; } = null!;

    public decimal EmpSue { get; set; }

    public decimal DescAfp { get; set; }

    public decimal DescSfs { get; set; }

    public decimal DescIsr { get; set; }

    public decimal DescSegMedico { get; set; }

    public decimal OtrosIngresos { get; set; }

    public decimal OtrosDescuentos { get; set; }

    public decimal MontoParaIsr { get; set; }

    public decimal DescPrestamos { get; set; }

    public decimal Comision { get; set; }

    public decimal MontoVacaciones { get; set; }

    public short Vacaciones { get; set; }

    public string Numcen { get; set; } = null!;

    public string DocumentoNd { get; set; } = null!;

    public decimal? MontoVehiculo { get; set; }
}
