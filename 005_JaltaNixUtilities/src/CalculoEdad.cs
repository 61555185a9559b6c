/*
 * Returns the whole years between a birth date and the local current date.
 */
namespace JaltaNix.Utilities
{
    public static class CalculoEdad
    {
        public static int CalculoDeEdad(DateOnly fechaNac)
        {
            var birthDate = new DateTime(fechaNac.Year,fechaNac.Month, fechaNac.Day);
            var today = DateTime.Now;
            int years = today.Year - birthDate.Year;
            // Drops one year when this year's birthday hasn't come yet; a February 29 birth date
            // counts on March 1 in common years.
            if (birthDate.Date > today.AddYears(-years).Date) years--;
            return years;
        }
    }
}
