/*
 * Mutable record of one settlement for an employee: wage bases, char flags each beside a decimal
 * amount, deduction amounts, totals, day counts, twelve numbered nullable salary slots and twelve
 * commission slots, and an optional employee reference. Nothing here computes any value; each
 * amount is whatever the caller stored.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomLiquidacion
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public decimal SueHor { get; set; }

    public decimal SueMes { get; set; }

    public DateOnly? FecLiq { get; set; }

    /// <summary>
    /// Char flags default to '\0' on a new instance, so an unset flag differs from any letter a
    /// caller compares against.
    /// </summary>
    public char PreavisoSn { get; set; }

    public decimal MontoPreaviso { get; set; }

    public char CesantiaSn { get; set; }

    public decimal MontoCesantia { get; set; }

    public char VacacionesSn { get; set; }

    public decimal MontoVaca { get; set; }

    public char RegaliaSn { get; set; }

    public decimal MontoRegalia { get; set; }

    public char BonoSn { get; set; }

    public decimal MontoBono { get; set; }

    public decimal OtrosA { get; set; }

    public decimal SuePen { get; set; }

    /// <summary>
    /// TotalA, TotalB and TotalC are stored, not derived: setting MontoPreaviso or any other amount
    /// leaves them unchanged, so whoever edits an input must recompute and set the totals too.
    /// </summary>
    public decimal TotalA { get; set; }

    public decimal AvanceSal { get; set; }

    public decimal SegSoc { get; set; }

    public decimal Isr { get; set; }

    public decimal Coop { get; set; }

    public decimal Infotep { get; set; }

    public decimal OtrosB { get; set; }

    public decimal TotalB { get; set; }

    public decimal TotalC { get; set; }

    public string? NotaOtrosa { get; set; }

    public string? Causa { get; set; }

    public decimal MontoAfpVacaciones { get; set; }

    public decimal MontoSfsVacaciones { get; set; }

    /// <summary>
    /// These day counts are decimal while RegaliaDias and Cesantiad92Dias are int, so only the
    /// decimal ones can hold part days such as 14.5.
    /// </summary>
    public decimal DiasPreaviso { get; set; }

    public decimal DiasCesan { get; set; }

    public decimal DiasVaca { get; set; }

    public DateOnly? FecTrab { get; set; }

    public string? Notas { get; set; }

    public string? Nota { get; set; }

    public int RegaliaDias { get; set; }

    public decimal Cesantiad92 { get; set; }

    public int Cesantiad92Dias { get; set; }

    /// <summary>
    /// Null here means no value was stored, which is not the same as 0, so summing the twelve slots
    /// needs a null-aware step such as treating null as 0 or skipping it.
    /// </summary>
    public decimal? Salario1 { get; set; }

    public decimal? Salario2 { get; set; }

    public decimal? Salario3 { get; set; }

    public decimal? Salario4 { get; set; }

    public decimal? Salario5 { get; set; }

    public decimal? Salario6 { get; set; }

    public decimal? Salario7 { get; set; }

    public decimal? Salario8 { get; set; }

    public decimal? Salario9 { get; set; }

    public decimal? Salario10 { get; set; }

    public decimal? Salario11 { get; set; }

    public decimal? Salario12 { get; set; }

    /// <summary>
    /// The commission slots follow the same twelve-slot, null-versus-zero rule as the salary slots.
    /// </summary>
    public decimal? Comision1 { get; set; }

    public decimal? Comision2 { get; set; }

    public decimal? Comision3 { get; set; }

    public decimal? Comision4 { get; set; }

    public decimal? Comision5 { get; set; }

    public decimal? Comision6 { get; set; }

    public decimal? Comision7 { get; set; }

    public decimal? Comision8 { get; set; }

    public decimal? Comision9 { get; set; }

    public decimal? Comision10 { get; set; }

    public decimal? Comision11 { get; set; }

    public decimal? Comision12 { get; set; }

    public decimal? SalarioNavidad { get; set; }

    public decimal? SalarioPromedioDiario { get; set; }

    public int SerialId { get; set; }

    public int IdRazon { get; set; }

    /// <summary>
    /// A char, not a bool; its unset value is '\0'.
    /// </summary>
    public char ValoresManuales { get; set; }

    public decimal DiasTrabajadosLiquidacion { get; set; }

    /// <summary>
    /// Both range dates are nullable, so either end may be absent independently of the other.
    /// </summary>
    public DateOnly? FechaInicioValores { get; set; }

    public DateOnly? FechaFinalValores { get; set; }

    public decimal Completivo { get; set; }

    public decimal TotalFactura { get; set; }

    public decimal TotalAvance { get; set; }

    /// <summary>
    /// Free-text string; nothing here splits or validates its contents.
    /// </summary>
    public string? DocumentosAfectados { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
