/*
 * Declares immutable records with value equality and positional constructors, holding payroll
 * period, loan, year-end payment and cost bridge figures.
 */
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data.SqlTypes;
using System.Reflection.Metadata.Ecma335;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

public sealed record OpenPayrollInfo(
    string? TypeName, 
    DateOnly Start, 
    DateOnly End, 
    DateOnly PayDate, 
    int Employees, 
    int DaysToPay);

/// <summary>
/// Date is nullable, so a loan can carry no date, while Amount and Balance are always present.
/// </summary>
public sealed record LoanInfo(
    string? EmpCod, 
    string? EmpNom,
    string? TypeName,
    DateOnly? Date,
    decimal Amount,
    decimal Balance,
    bool IsActiveEmployee);

/// <summary>
/// Year is held as text, and PayDate may be null.
/// </summary>
public sealed record YearEndPayment(string Name, string Year, decimal Total, int Employees, DateOnly? PayDate);

public sealed record CostBridgeStep(string Label, string Description, decimal Amount);
