/*
 * Plain settable property bag for one employee entry: code, name, position text, display string,
 * day count and a today flag.
 */
namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public class BirthdayEmployeeInfo
{
    public string EmpCod { get; set; }
    public string EmpNom { get; set; }
    public string EmpCargo { get; set; }
    public string BirthdayDisplay { get; set; }
    public int DaysUntil { get; set; }
    public bool IsToday { get; set; }
}
