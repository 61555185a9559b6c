using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Punch location form (LocationAttendanceControllFormPage): name and address are required (the
/// model's attributes); the picture is optional.
/// </summary>
public class LocationAttendanceControllFormpageViewModel : FormPageViewModel<PoncheLocalizacion, PoncheLocalizacionViewModel>
{
    public PoncheLocalizacionViewModel? PoncheLocalizacionView { get => Item; set => Item = value; }

    public void SetImage(byte[]? image) => Item!.LocImage = image;
}
