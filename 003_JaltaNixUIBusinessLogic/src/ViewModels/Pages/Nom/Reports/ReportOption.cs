/*
 * Names the two payroll report layouts, detailed and summarised, with numeric ids 1 and 2.
 */
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports
{
    public class ReportOption
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public static List<ReportOption> ListOptionReport
        {
            // Each read builds a new list, so a caller may change it without affecting others.
            get => new List<ReportOption>()
            {
                new ReportOption() { Name = "Nomina Detallada", Id = 1  },
                new ReportOption() { Name = "Nomina Resumida", Id = 2 }
            };
        }
    }
}
