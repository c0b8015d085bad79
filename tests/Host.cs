using System;
using System.IO;
using System.Web;
using DataLayer;
using Xunit;

// The tests share one database file and the current request.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Does the web host's part: a fresh database made from the schema, its users, and a live
    /// request.
    /// </summary>
    static class Host
    {
        public static void FreshDatabase()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string suffix in new[] { "", "-wal", "-shm" })
                File.Delete(Path.Combine(folder, "Dashboard.db" + suffix));
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
                context.ExecuteCommand(File.ReadAllText(Path.Combine(folder, "Schema.sql")));
        }

        public static Guid AddUser()
        {
            Guid userId = Guid.NewGuid();
            DatabaseHelper.Insert(new aspnet_User { UserId = userId });
            DatabaseHelper.Insert(new UserSetting { UserId = userId });
            return userId;
        }

        /// <summary>
        /// First the host tells System.Web where the application is, as Mono's ASP.NET hosting
        /// does: once a request is live, Mono reads the configuration from the application's
        /// Web.config (the tests' App.config under that name).
        /// </summary>
        public static void SetRequest()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
        }
    }
}
