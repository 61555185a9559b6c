using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models;

/// <summary>
/// Base of the item view models whose forms call Validate: checks the DataAnnotations on every
/// property, raises ErrorsChanged for the bound fields and returns the errors, each naming its member.
/// </summary>
public abstract class ValidatableModel : ObservableValidator
{
    public virtual IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        ValidateAllProperties();
        return GetErrors().ToList();
    }
}
