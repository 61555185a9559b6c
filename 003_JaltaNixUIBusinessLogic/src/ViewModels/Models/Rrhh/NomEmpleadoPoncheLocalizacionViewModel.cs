/*
 * Bindable model linking an employee to a punch location, with a Validate method that checks the
 * two key codes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomEmpleadoPoncheLocalizacionViewModel : ObservableObject
{
    /// <summary>
    /// The toolkit generates a PascalCase property from each annotated field, such as CiaCodigo,
    /// which raises change notifications.
    /// </summary>
    [ObservableProperty] private string ciaCodigo = null!;
    [ObservableProperty] private string empCod = null!;
    [ObservableProperty] private int locationId;
    [ObservableProperty] private char? descripcion;
    [ObservableProperty] private PoncheLocalizacionViewModel location = null!;
    [ObservableProperty] private NomEmpleadoViewModel nomEmpleado = null!;
    [ObservableProperty] private bool isCheck;

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        var validationResult = new List<ValidationResult>();

        // Because of the else-if, at most one message is returned, so a blank EmpCod hides a blank
        // CiaCodigo.
        if (string.IsNullOrWhiteSpace(EmpCod))
            validationResult.Add(
                new ValidationResult("El Codigo del nomEmpleado no puede estar en blanco"));
        else if (string.IsNullOrWhiteSpace(CiaCodigo))
            validationResult.Add(
                new ValidationResult("El codigo de la compañia no puede estar en blanco"));

        // An empty list means both codes are filled in.
        return validationResult;
    }
}
