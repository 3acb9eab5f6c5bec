/*
 * Holds the database file name and the string values standing for true and false.
 */
namespace GarmeRia.DataTransfer.Models
{
    public static class Constants
    {
        public const string DATABASE = "DataTransfer.db";
        public const string TRUE = "1";
        public const string FALSE = "0";
    }
}
