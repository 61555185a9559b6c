/*
 * Twelve operators covering equality, text matching, ranges, set membership and a boolean check.
 */
namespace JaltaNix.UI.BusinessLogic.Filtering;

public enum FilterOperator
{
    Equals,
    NotEquals,
    Contains,
    StartsWith,
    GreaterOrEqual,
    LessOrEqual,
    Between,
    Before,
    After,
    In,
    NotIn,
    IsTrue
}
