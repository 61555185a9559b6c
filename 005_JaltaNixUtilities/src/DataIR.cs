/*
 * One flat row type shared by several payroll tax reports: settable string, decimal and DateOnly
 * columns, plus read-only named columns that forward to the lettered amounts A02..A10, B and C.
 * The named columns have no setters, so a row's IR-4 values are written through the lettered
 * properties and can be read back under either name. Any column a report leaves unset keeps its
 * type default: null for strings, 0 for decimals and DateOnly.MinValue for dates.
 */
namespace JaltaNix.Utilities
{
    public class DataIR
    {
        public string Detalle { get; set; }
        public string Cantidad { get; set; }
        public string Nombre { get; set; }
        public string Cedula { get; set; }
        /// <summary>
        /// The IR-4 page's columns (grid, its CSV and Excel export), read in the page's order from the
        /// first amount columns ListingIR4ReportViewModel fills (A02..A10, B, C).
        /// </summary>
        public decimal Sueldos => A02;
        /// <summary>
        /// Each alias has only a getter, so it always reflects the lettered property it reads; to
        /// change it, assign A03..A10, B or C.
        /// </summary>
        public decimal OtrosRe => A03;
        public decimal OtrosPagos => A04;
        public decimal TotalPag => A05;
        public decimal RetencionSeguridadSocial => A06;
        /// <summary>
        /// IngresoExento reads C while the aliases around it read A06 and A07, so letter order and
        /// declaration order differ here.
        /// </summary>
        public decimal IngresoExento => C;
        /// <summary>
        /// Detalle1 is a plain settable string placed among the aliases and tied to no amount.
        /// </summary>
        public string Detalle1 { get; set; }
        public decimal Sueldosubret => A07;
        public decimal Isr => A08;
        public decimal Saldoaf => A09;
        public decimal Nsaldoaf => A10;
        /// <summary>
        /// Diferencia reads B, the only alias on that letter.
        /// </summary>
        public decimal Diferencia => B;
        public string TIPO_REGISTRO { get; set; }
        public string CLAVE { get; set; }
        public string TIPO_DOCUMENTO { get; set; }
        public string NUMERO_DOCUMENTO { get; set; }
        public string NOMBRES { get; set; }
        public string PRIMER_APELLIDO { get; set; }
        public string SEGUNDO_APELLIDO { get; set; }
        public string SEXO { get; set; }
        /// <summary>
        /// An unset DateOnly holds DateOnly.MinValue, not null, so a missing birth date cannot be
        /// told apart from that date.
        /// </summary>
        public DateOnly FECHA_NACIMIENTO { get; set; }
        public decimal SALARIO_SS { get; set; }
        public decimal APORTE_VOLUNTARIO { get; set; }
        public decimal SALARIO_ISR { get; set; }
        public decimal OTRAS_REMUNERACIONES_ISR { get; set; }
        public string RNC_CEDULA { get; set; }
        public decimal REMUNERACIONES_OTROS_EMPLEADORES { get; set; }
        public decimal INGRESOS_EXENTO_ISR { get; set; }
        public decimal SALDO_FAVOR { get; set; }
        public decimal SALARIO_INFOTEP { get; set; }
        public string TIPO_INGRESO { get; set; }
        public string CODIGO_EMPLEADO { get; set; }
        public string ESTADO_EMPLEADO { get; set; }

        public string version50 { get; set; }
        public string version48 { get; set; }

        /// <summary>
        /// The _soporte amounts are stored apart from SALARIO_ISR, the lettered columns and the
        /// aliases; setting one updates none of the others.
        /// </summary>
        public string tipo_ingreso_detalle { get; set; }
        public decimal salario_soporte { get; set; }
        public decimal comision_soporte { get; set; }
        public decimal salario_cotizable { get; set; }
        public decimal horas_extras_soporte { get; set; }
        public decimal bonificacio_soporte { get; set; }
        public decimal Otras_remuneraciones_soporte { get; set; }
        public decimal Remuneacion_otros_agente_soporte { get; set; }
        public decimal Regalia_soporte { get; set; }
        public decimal Preavisa_soporte { get; set; }
        public decimal Cesantia_soporte { get; set; }
        public decimal VAcaciones_soporte { get; set; }
        public decimal Incentivo_soporte { get; set; }
        public decimal Isr_soporte { get; set; }
        public decimal Infotep_soporte { get; set; }
        public string TIPO_NOVEDAD { get; set; }
        /// <summary>
        /// These two dates are independent values that default to DateOnly.MinValue; nothing here
        /// ties them to TIPO_NOVEDAD or keeps the start before the end.
        /// </summary>
        public DateOnly FECHA_INICIO_NOVEDAD { get; set; }
        public DateOnly FECHA_FIN_NOVEDAD { get; set; }

        /// <summary>
        /// The IR-4 listing's amount columns and the resident's document.
        /// </summary>
        public decimal A02 { get; set; }
        public decimal A03 { get; set; }
        public decimal A04 { get; set; }
        public decimal A05 { get; set; }
        public decimal A06 { get; set; }
        public decimal A07 { get; set; }
        public decimal A08 { get; set; }
        public decimal A09 { get; set; }
        public decimal A10 { get; set; }
        public decimal B { get; set; }
        public decimal C { get; set; }
        /// <summary>
        /// DMA and D through X are settable amounts that no alias in this class reads.
        /// </summary>
        public decimal DMA { get; set; }
        public decimal D { get; set; }
        public decimal E { get; set; }
        public decimal F { get; set; }
        public decimal G { get; set; }
        public decimal H { get; set; }
        public decimal I { get; set; }
        public decimal J { get; set; }
        public decimal K { get; set; }
        public decimal L { get; set; }
        public decimal M { get; set; }
        public decimal N { get; set; }
        public decimal O { get; set; }
        public decimal P { get; set; }
        public decimal Q { get; set; }
        public decimal R { get; set; }
        public decimal S { get; set; }
        public decimal T { get; set; }
        public decimal U { get; set; }
        public decimal V { get; set; }
        public decimal X { get; set; }
        public string DocIdentificacionResidente { get; set; }
    }
}
