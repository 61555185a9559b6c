using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Time clocks list (ClockViewPage).
/// </summary>
public class ClockViewPageViewModel : ListPageViewModel<Reloj, RelojViewModel>;
