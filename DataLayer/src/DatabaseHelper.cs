using System.Configuration;
using System.Data.Common;

namespace DataLayer
{
    public class DatabaseHelper
    {
        /// <summary>
        /// A new context on the "DashboardConnectionString" database, through the provider that
        /// the setting names.
        /// </summary>
        public static NexusDataContext GetDashboardData()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["DashboardConnectionString"];
            DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            connection.ConnectionString = setting.ConnectionString;
            return new NexusDataContext(connection);
        }

        /// <summary>
        /// Inserts the entity through its own context; a generated key is set when this returns.
        /// </summary>
        public static void Insert<T>(T entity) where T : class
        {
            using (NexusDataContext context = GetDashboardData())
            {
                context.GetTable<T>().InsertOnSubmit(entity);
                context.SubmitChanges();
            }
        }
    }
}
