/*
 * Converts temperatures between Celsius and Fahrenheit as decimals.
 */
namespace UST100.Utilities
{
    public static class GeneralFunctions
    {
        public static decimal CelciusToFahrenheit(decimal value)
        {
            return value * 1.8M + 32M;
        }
        /// <summary>
        /// The inverse formula: 212 gives 180 / 1.8 = 100.
        /// </summary>
        public static decimal FahrenheitToCelcius(decimal value)
        {
            return (value - 32M) / 1.8M;
        }
    }
}
