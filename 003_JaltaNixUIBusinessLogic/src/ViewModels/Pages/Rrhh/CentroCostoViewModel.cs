/*
 * Holds two settable string properties, Numecen and Desccen, each starting as an empty string
 * rather than null.
 */
#nullable disable
using System.Text.Json.Serialization;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public class CentroCostoViewModel
{
    public string Numecen { get; set; } = string.Empty;
    public string Desccen { get; set; } = string.Empty;
}
