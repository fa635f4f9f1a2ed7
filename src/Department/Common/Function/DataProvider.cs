/*
 * Defines the provider kinds that the numeric ServerKIND setting selects between.
 */
namespace Common
{
    public class DataProvider
    {
        private enumDataProvider mDataProvider = enumDataProvider.OleDb;

        public enum enumDataProvider
        {
            DB2 = 0,
            OleDb = 1
        }
    }
}
