/*
 * Thirteen boolean properties, all false until set, with no logic of their own; what each one
 * switches depends only on the code that reads it.
 */
namespace JaltaNix.Utilities
{
    public class EmployeeConfig
    {
        public bool CodigoPorCheck {  get; set; } 
        public bool NombreCheck {  get; set; } 
        public bool ApellidoCheck {  get; set; } 
        public bool CedulaCheck {  get; set; } 
        public bool SueldoCheck {  get; set; } 
        public bool DireccionCheck {  get; set; } 
        public bool TipoNominaCheck {  get; set; } 
        public bool DateInicioCheck {  get; set; } 
        public bool EstadoCivil {  get; set; } 
        public bool BancoCheck {  get; set; } 
        public bool BalanceCheck {  get; set; } 
        public bool RequierePoncheCheck {  get; set; } 
        public bool CentroCheck {  get; set; } 
    }
}
