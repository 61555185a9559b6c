namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>Licencia médica.</summary>
public sealed record MedicalLeaveInfo(
    string   EmpCod,
    string   EmpNom,
    string   TypeName,
    DateOnly Start,
    DateOnly End,
    decimal  Days
);
