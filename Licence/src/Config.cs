/*
 * Shared product name; CheckRalveRo reads it to build registry paths.
 */
namespace Licence 
{
    public class Config
    {
        public static string productName;
    }
}
