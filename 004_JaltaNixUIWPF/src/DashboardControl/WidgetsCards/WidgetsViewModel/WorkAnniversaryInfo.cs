/*
 * Plain data holder for one employee's work anniversary on a dashboard card: code, name, EmpCargo,
 * completed years and a display-ready hire date.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Abstract;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    public class WorkAnniversaryInfo
    {
        public string EmpCod { get; set; }
        public string EmpNom { get; set; }
        public string EmpCargo { get; set; }
        /// <summary>
        /// Set by the caller; the class computes no value from a date.
        /// </summary>
        public int YearsCompleted { get; set; }
        public string HireDateDisplay { get; set; }
    }
}
