/*
 * One payroll summary line: a description, an amount, a type code and an operator character.
 */
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports
{
    public class ResumenNomina
    {
        public string Description { get; set; }
        public decimal Amount { get; set; }
        public int Type { get; set; }
        public char Operator { get; set; }
    }
}
