/*
 * Plain data holder for one recent hire shown on a dashboard card: code, name, EmpCargo, a
 * display-ready hire date and days since hire.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Abstract;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    public class NewHireInfo
    {
        public string EmpCod { get; set; }
        public string EmpNom { get; set; }
        public string EmpCargo { get; set; }
        public string HireDateDisplay { get; set; }
        /// <summary>
        /// Set by the caller; nothing here derives it from a date.
        /// </summary>
        public int DaysSinceHire { get; set; }
    }
}
