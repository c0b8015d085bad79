/*
 * Drives the business-layer Facade through one session against a fresh database, reading rows back
 * after each call and printing them. It first sets the web host's state: an application path, then
 * a current HttpContext. It then deletes any old database files, builds the schema from
 * Schema.sql, and adds one user and two widgets. The calls must keep their order, because later
 * ones use the tab and instance IDs that earlier ones returned. It ends by showing that a second
 * user with no link to the tab is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using BusinessLayer;
using DataLayer;

/// <summary>
/// Calls the Facade as the web front end would, and prints what each call gave back or what the
/// database then holds.
/// </summary>
class Program
{
    static void Main()
    {
        // The web host's part: the application's virtual path, then a live request.
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        // The response writes to TextWriter.Null, so only the Console lines below appear.
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));

        // A fresh database from the data layer's schema, with one user and two widgets.
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        // Removes the database file together with its write-ahead log and shared-memory files, so
        // no rows survive from an earlier run; File.Delete does nothing when a file is absent.
        foreach (string suffix in new[] { "", "-wal", "-shm" })
            File.Delete(Path.Combine(folder, "Dashboard.db" + suffix));
        // The whole schema script runs as one command through a short-lived context.
        using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            db.ExecuteCommand(File.ReadAllText(Path.Combine(folder, "Schema.sql")));
        // AddUser also inserts the UserSetting row that the Tab_Delete step below reads for the
        // active tab.
        Guid alice = AddUser();
        Widget clock = new Widget { Name = "Clock", DefaultState = "<state><zone>UTC</zone></state>" };
        Widget news = new Widget { Name = "News", DefaultState = "<state><feed>world</feed></state>" };
        // clock.ID and news.ID are read below; by then each has been stored and its generated key
        // read back.
        DatabaseHelper.Insert(clock);
        DatabaseHelper.Insert(news);

        Facade facade = new Facade(alice, "alice");
        int home = facade.Tab_Create();
        int spare = facade.Tab_Create();
        Console.WriteLine("Tab_Create twice: tabs " + home + " and " + spare + ", titled " + Tab(home).Title);

        facade.Tab_UpdateTitle(home, "Home");
        Console.WriteLine("Tab_UpdateTitle: tab " + home + " is titled " + Tab(home).Title);

        // A null state; the tests expect such an instance to take the widget's name as its title
        // and the widget's DefaultState as its state.
        TabWidget clockWidget = facade.Tab_AddWidget(home, clock.ID, null);
        TabWidget newsWidget = facade.Tab_AddWidget(home, news.ID, null);
        Console.WriteLine("Tab_AddWidget twice: instances " + clockWidget.Id + " and " + newsWidget.Id + "; on the tab: " + Widgets(home));

        // The last argument is a comma-separated list of instance IDs in their new order; this one
        // moves clock into column 2.
        facade.Tab_ReorderWidget(home, 2, clockWidget.Id.ToString());
        Console.WriteLine("Tab_ReorderWidget: on the tab: " + Widgets(home));

        // Widths 50/50 with columns 3 and 4 at 0, plus the HTML to store on the tab.
        facade.Tab_ResizeColumns(home, 50, 50, 0, 0, "<div>two columns</div>");
        Tab tab = Tab(home);
        Console.WriteLine("Tab_ResizeColumns: widths " + tab.PanelWidth_1 + "/" + tab.PanelWidth_2 + "/" + tab.PanelWidth_3 + "/" + tab.PanelWidth_4 + ", " + tab.InnerHTML);

        facade.WidgetInstance_UpdateProperties(home, newsWidget.Id, new Dictionary<string, string> { { "feed", "science" }, { "items", "5" } });
        Console.WriteLine("WidgetInstance_UpdateProperties: state " + State(newsWidget.Id));

        // Changes only the items element, from 5 to 10, and leaves feed as science.
        facade.WidgetInstance_UpdateProperty(home, newsWidget.Id, "items", "10");
        Console.WriteLine("WidgetInstance_UpdateProperty: state " + State(newsWidget.Id));

        facade.Tab_DeleteWidget(home, clockWidget.Id);
        Console.WriteLine("Tab_DeleteWidget: on the tab: " + Widgets(home));

        Console.WriteLine("Tab_CheckReadPermission: " + facade.Tab_CheckReadPermission(home));

        // Deletes the spare tab and names home as the new active tab, which the next line reads
        // back from UserSettings.
        facade.Tab_Delete(spare, home);
        using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            Console.WriteLine("Tab_Delete: tabs left " + string.Join(", ", db.Tabs.Select(p => p.ID)) + "; active tab " + db.UserSettings.Single(p => p.UserId == alice).ActiveTab);

        try
        {
            // The new user has no UserTab link to home; the exception is caught and its type and
            // message printed, so the run still ends normally.
            new Facade(AddUser(), "mallory").Tab_UpdateTitle(home, "Mine");
        }
        catch (Exception e)
        {
            Console.WriteLine("Tab_UpdateTitle by a user with no link: " + e.GetType().Name + ": " + e.Message);
        }
    }

    static Guid AddUser()
    {
        Guid userId = Guid.NewGuid();
        // The aspnet_Users row goes in before the UserSetting row that shares its UserId.
        DatabaseHelper.Insert(new aspnet_User { UserId = userId });
        DatabaseHelper.Insert(new UserSetting { UserId = userId });
        return userId;
    }

    static Tab Tab(int tabId)
    {
        // Each helper opens its own context, so it reads what the database holds now, not objects
        // cached by another context.
        using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            return db.Tabs.Single(p => p.ID == tabId);
    }

    static string State(int widgetInstanceId)
    {
        using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            return db.TabWidgets.Single(p => p.Id == widgetInstanceId).State;
    }

    static string Widgets(int tabId)
    {
        using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            return string.Join(", ", db.TabWidgets.Where(p => p.TabId == tabId).OrderBy(p => p.ColumnNo).ThenBy(p => p.OrderNo)
                .AsEnumerable().Select(p => p.Title + " (" + p.Id + ") in column " + p.ColumnNo + " at " + p.OrderNo));
    }
}
