/*
 * Checks that NumberByLetter.TRADUCIR writes an amount in upper-case Spanish words, with the cents
 * as a fraction over 100.
 */
using JaltaNix.Utilities.NumberByLetter;

namespace JaltaNix.Tests;

public class UtilitiesTests
{
    [Fact]
    public void Salary_in_words_for_the_work_contract()
    {
        Assert.Equal("DOS MIL QUINIENTOS UN PESOS CON 75/100", NumberByLetter.TRADUCIR(2501.75m));
    }
}
