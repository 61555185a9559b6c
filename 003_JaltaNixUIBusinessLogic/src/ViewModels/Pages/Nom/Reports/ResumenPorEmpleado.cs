/*
 * One summary line per employee: the name plus the same description, amount, type and operator
 * fields.
 */
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports
{
    public class ResumenPorEmpleado    
    {
        public string Nombre { get; set; }
        public string Description { get; set; }
        public decimal Monto { get; set; }
        public int Type { get; set; }
        public char Operator { get; set; }
    }
}
