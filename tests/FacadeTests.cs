/*
 * Checks the Facade's tab and widget operations end to end against a real database. xUnit builds a
 * new instance for every test, so each test starts with a fresh database, a current request, one
 * owner with a Facade, and one Clock widget. Each test calls the Facade and then reads the rows
 * back through a new data context. That way the result comes from the database, not from objects
 * the Facade still tracks. Other users and their access levels are set up by inserting UserTab
 * links directly, without going through the Facade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer;
using DataLayer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test calls the Facade as the web front end does, then reads the database back.
    /// </summary>
    public class FacadeTests
    {
        private readonly Guid owner;
        private readonly Facade facade;
        private readonly int widgetId;

        public FacadeTests()
        {
            Host.SetRequest();
            Host.FreshDatabase();
            owner = Host.AddUser();
            facade = new Facade(owner, "owner");
            Widget widget = new Widget { Name = "Clock", DefaultState = "<state><zone>UTC</zone></state>" };
            DatabaseHelper.Insert(widget);
            // Read after Insert, once the generated key is back in widget.ID.
            widgetId = widget.ID;
        }

        private static NexusDataContext Read()
        {
            return DatabaseHelper.GetDashboardData();
        }

        private static void Link(Guid userId, int tabId, TabAccessLevel level)
        {
            // Written straight to the table with the individual role and the given level; Deleted
            // stays false and Order 0, their default values.
            DatabaseHelper.Insert(new UserTab { UserID = userId, TabId = tabId, RoleID = Constants.Role_Individual, AccessLevel = (int)level });
        }

        private static int ActiveTab(Guid userId)
        {
            using (NexusDataContext db = Read())
                return db.UserSettings.Single(p => p.UserId == userId).ActiveTab;
        }

        /// <summary>
        /// The column's widget instances in order, as "Id:OrderNo".
        /// </summary>
        private static string[] Column(int tabId, int columnNo)
        {
            // The "Id:OrderNo" form lets one array comparison check both order and numbering; for
            // example, instance 12 at position 2 reads "12:2".
            using (NexusDataContext db = Read())
                return db.TabWidgets.Where(p => p.TabId == tabId && p.ColumnNo == columnNo).OrderBy(p => p.OrderNo)
                    .AsEnumerable().Select(p => p.Id + ":" + p.OrderNo).ToArray();
        }

        [Fact]
        public void Tab_Create_makes_a_blank_page_after_the_users_other_tabs()
        {
            int first = facade.Tab_Create();
            // A second tab shows where a new tab goes: after the first, with Order 1.
            int second = facade.Tab_Create();

            using (NexusDataContext db = Read())
            {
                Tab tab = db.Tabs.Single(p => p.ID == second);
                // A new tab is expected to be titled "New Page", owned by the caller, with widths
                // 33/34/33/0 and an empty icon.
                Assert.Equal(new object[] { "New Page", owner, (byte)33, (byte)34, (byte)33, (byte)0, "" },
                    new object[] { tab.Title, tab.UserId, tab.PanelWidth_1, tab.PanelWidth_2, tab.PanelWidth_3, tab.PanelWidth_4, tab.Icon });
                UserTab[] links = db.UserTabs.Where(p => p.UserID == owner).OrderBy(p => p.Order).ToArray();
                Assert.Equal(new[] { first, second }, links.Select(p => p.TabId));
                Assert.Equal(new[] { 0, 1 }, links.Select(p => p.Order));
                // The creator's link to every tab they make is expected at full control.
                Assert.All(links, p => Assert.Equal((int)TabAccessLevel.TabFullControl, p.AccessLevel));
            }
        }

        [Fact]
        public void Tab_UpdateTitle_renames_the_tab()
        {
            int tabId = facade.Tab_Create();

            facade.Tab_UpdateTitle(tabId, "Home");

            using (NexusDataContext db = Read())
                Assert.Equal("Home", db.Tabs.Single(p => p.ID == tabId).Title);
        }

        [Fact]
        public void Tab_ResizeColumns_stores_the_widths_and_the_html()
        {
            int tabId = facade.Tab_Create();

            facade.Tab_ResizeColumns(tabId, 50, 25, 25, 0, "<div/>");

            using (NexusDataContext db = Read())
            {
                Tab tab = db.Tabs.Single(p => p.ID == tabId);
                Assert.Equal(new object[] { (byte)50, (byte)25, (byte)25, (byte)0, "<div/>" },
                    new object[] { tab.PanelWidth_1, tab.PanelWidth_2, tab.PanelWidth_3, tab.PanelWidth_4, tab.InnerHTML });
            }
        }

        [Fact]
        public void Tab_AddWidget_puts_the_new_widget_on_top_of_column_1()
        {
            int tabId = facade.Tab_Create();

            TabWidget first = facade.Tab_AddWidget(tabId, widgetId, null);
            // The longer overload passes a state, a title and an icon explicitly.
            TabWidget second = facade.Tab_AddWidget(tabId, widgetId, "<state><zone>CET</zone></state>", "Paris", "clock.png");

            // The newest instance is expected on top: after two adds, second has OrderNo 1 and
            // first has moved down to 2.
            Assert.Equal(new[] { second.Id + ":1", first.Id + ":2" }, Column(tabId, 1));
            using (NexusDataContext db = Read())
            {
                TabWidget added = db.TabWidgets.Single(p => p.Id == first.Id);
                // With a null state the instance is expected to take the widget's name and
                // DefaultState, and to start expanded.
                Assert.Equal(new object[] { "Clock", "<state><zone>UTC</zone></state>", true }, new object[] { added.Title, added.State, added.Expanded });
                added = db.TabWidgets.Single(p => p.Id == second.Id);
                Assert.Equal(new object[] { "Paris", "<state><zone>CET</zone></state>", "clock.png" }, new object[] { added.Title, added.State, added.Icon });
            }
        }

        [Fact]
        public void Tab_DeleteWidget_removes_only_that_instance()
        {
            int tabId = facade.Tab_Create();
            TabWidget kept = facade.Tab_AddWidget(tabId, widgetId, null);
            TabWidget deleted = facade.Tab_AddWidget(tabId, widgetId, null);

            facade.Tab_DeleteWidget(tabId, deleted.Id);

            // Removing the top instance leaves kept at OrderNo 2, so the remaining instances are
            // expected not to be renumbered.
            Assert.Equal(new[] { kept.Id + ":2" }, Column(tabId, 1));
        }

        [Fact]
        public void Tab_ReorderWidget_follows_the_example_in_Reorder_TabWidgets()
        {
            int tabId = facade.Tab_Create();
            int w4 = facade.Tab_AddWidget(tabId, widgetId, null).Id;
            int w9 = facade.Tab_AddWidget(tabId, widgetId, null).Id;
            // Added in the order w4, w9, w7, so column 1 reads w7, w9, w4 from the top, each new
            // one pushing the others down.
            int w7 = facade.Tab_AddWidget(tabId, widgetId, null).Id;
            // column 2 holds 7 and 9, 4 stays in column 1
            facade.Tab_ReorderWidget(tabId, 2, w7 + "," + w9);
            Assert.Equal(new[] { w7 + ":1", w9 + ":2" }, Column(tabId, 2));

            // The list names w9 then w4; w4 comes over from column 1, and w7, which is not in the
            // list, is expected after them at 3, leaving column 1 empty.
            facade.Tab_ReorderWidget(tabId, 2, w9 + "," + w4);

            Assert.Equal(new[] { w9 + ":1", w4 + ":2", w7 + ":3" }, Column(tabId, 2));
            Assert.Empty(Column(tabId, 1));
        }

        [Fact]
        public void WidgetInstance_UpdateProperty_sets_one_state_element_and_keeps_the_others()
        {
            int tabId = facade.Tab_Create();
            int instanceId = facade.Tab_AddWidget(tabId, widgetId, null).Id;

            // city is not yet in the state, so it is expected to be appended; zone is rewritten in
            // place. Starting from <zone>UTC</zone>, this gives <zone>CET</zone><city>Oslo</city>.
            facade.WidgetInstance_UpdateProperty(tabId, instanceId, "city", "Oslo");
            facade.WidgetInstance_UpdateProperty(tabId, instanceId, "zone", "CET");

            using (NexusDataContext db = Read())
                Assert.Equal("<state><zone>CET</zone><city>Oslo</city></state>", db.TabWidgets.Single(p => p.Id == instanceId).State);
        }

        [Fact]
        public void WidgetInstance_UpdateProperties_replaces_the_state()
        {
            int tabId = facade.Tab_Create();
            int instanceId = facade.Tab_AddWidget(tabId, widgetId, null).Id;

            // Unlike UpdateProperty, the old zone element is expected to be gone: the state is
            // rebuilt from the dictionary alone, in its order.
            facade.WidgetInstance_UpdateProperties(tabId, instanceId, new Dictionary<string, string> { { "city", "Oslo" }, { "units", "metric" } });

            using (NexusDataContext db = Read())
                Assert.Equal("<state><city>Oslo</city><units>metric</units></state>", db.TabWidgets.Single(p => p.Id == instanceId).State);
        }

        [Fact]
        public void Tab_CheckReadPermission_needs_a_link_that_is_not_deleted()
        {
            int tabId = facade.Tab_Create();
            Guid reader = Host.AddUser();
            Facade readerFacade = new Facade(reader, "reader");
            // A user with no link to the tab at all is expected to be refused.
            Assert.False(readerFacade.Tab_CheckReadPermission(tabId));

            Link(reader, tabId, TabAccessLevel.AddWidget);
            // A link at the AddWidget level is expected to be enough to read the tab.
            Assert.True(readerFacade.Tab_CheckReadPermission(tabId));

            // The reader holds only a plain link, so this is expected to mark that link deleted;
            // the reader then loses read access while the owner keeps it.
            readerFacade.Tab_Delete(tabId, 0);
            Assert.False(readerFacade.Tab_CheckReadPermission(tabId));
            Assert.True(facade.Tab_CheckReadPermission(tabId));
        }

        [Fact]
        public void Tab_Delete_by_the_owner_removes_the_tab_its_links_and_widgets_and_moves_the_active_tab()
        {
            int first = facade.Tab_Create();
            int deleted = facade.Tab_Create();
            facade.Tab_AddWidget(deleted, widgetId, null);
            // A second user's link shows that deleting the tab is expected to remove every user's
            // link to it, not only the owner's.
            Link(Host.AddUser(), deleted, TabAccessLevel.AddWidget);

            facade.Tab_Delete(deleted, 0);

            using (NexusDataContext db = Read())
            {
                Assert.Equal(0, db.Tabs.Count(p => p.ID == deleted));
                Assert.Equal(0, db.UserTabs.Count(p => p.TabId == deleted));
                Assert.Equal(0, db.TabWidgets.Count(p => p.TabId == deleted));
            }
            // No new active tab was named (0), so the owner's remaining tab is expected to become
            // active.
            Assert.Equal(first, ActiveTab(owner));
        }

        [Fact]
        public void Tab_Delete_of_the_last_tab_makes_a_new_blank_page_active()
        {
            int last = facade.Tab_Create();

            // Deleting the user's only tab is expected to create a new "New Page" tab, which
            // becomes active and is the only link left.
            facade.Tab_Delete(last, 0);

            using (NexusDataContext db = Read())
            {
                UserTab link = db.UserTabs.Single(p => p.UserID == owner);
                Assert.Equal(link.TabId, ActiveTab(owner));
                Assert.Equal("New Page", db.Tabs.Single(p => p.ID == link.TabId).Title);
            }
        }

        [Fact]
        public void Tab_Delete_makes_NewActiveTabId_the_active_tab()
        {
            // Without NewActiveTabId the first tab would become active.
            facade.Tab_Create();
            int second = facade.Tab_Create();
            int third = facade.Tab_Create();

            facade.Tab_Delete(second, third);

            // An explicit NewActiveTabId wins over the default choice.
            Assert.Equal(third, ActiveTab(owner));
        }

        [Fact]
        public void Tab_Delete_by_a_user_with_a_plain_link_only_marks_that_link_deleted()
        {
            int tabId = facade.Tab_Create();
            Guid guest = Host.AddUser();
            Link(guest, tabId, TabAccessLevel.AddWidget);

            // The guest's level is AddWidget, not full control, so the tab and the owner's link
            // are expected to survive.
            new Facade(guest, "guest").Tab_Delete(tabId, 0);

            using (NexusDataContext db = Read())
            {
                Assert.True(db.UserTabs.Single(p => p.UserID == guest).Deleted);
                Assert.False(db.UserTabs.Single(p => p.UserID == owner).Deleted);
                Assert.Equal(1, db.Tabs.Count(p => p.ID == tabId));
            }
        }

        [Fact]
        public void A_user_without_the_level_is_refused_and_nothing_changes()
        {
            int tabId = facade.Tab_Create();
            int instanceId = facade.Tab_AddWidget(tabId, widgetId, null).Id;
            facade.Tab_AddWidget(tabId, widgetId, null);
            Guid guest = Host.AddUser();
            // The guest may add widgets and nothing else; the stranger has no link.
            Link(guest, tabId, TabAccessLevel.AddWidget);
            Facade guestFacade = new Facade(guest, "guest");
            Facade strangerFacade = new Facade(Host.AddUser(), "stranger");
            string[] column = Column(tabId, 1);

            // Each call needs more than the guest's AddWidget level, or a link that the stranger
            // lacks.
            Action[] refused =
            {
                () => guestFacade.Tab_UpdateTitle(tabId, "Mine"),
                () => guestFacade.Tab_ResizeColumns(tabId, 100, 0, 0, 0, ""),
                () => guestFacade.Tab_ReorderWidget(tabId, 2, instanceId.ToString()),
                () => guestFacade.Tab_DeleteWidget(tabId, instanceId),
                () => guestFacade.WidgetInstance_UpdateProperty(tabId, instanceId, "zone", "CET"),
                () => guestFacade.WidgetInstance_UpdateProperties(tabId, instanceId, new Dictionary<string, string>()),
                () => strangerFacade.Tab_AddWidget(tabId, widgetId, null),
                () => strangerFacade.Tab_Delete(tabId, 0),
            };
            foreach (Action call in refused)
                Assert.Equal("WorkflowException", Assert.ThrowsAny<ApplicationException>(call).GetType().Name);

            // After every refusal, the column, the title, the first width, the state and the
            // guest's link are expected exactly as they were set up.
            Assert.Equal(column, Column(tabId, 1));
            using (NexusDataContext db = Read())
            {
                Tab tab = db.Tabs.Single(p => p.ID == tabId);
                Assert.Equal(new object[] { "New Page", (byte)33 }, new object[] { tab.Title, tab.PanelWidth_1 });
                Assert.Equal("<state><zone>UTC</zone></state>", db.TabWidgets.Single(p => p.Id == instanceId).State);
                Assert.False(db.UserTabs.Single(p => p.UserID == guest).Deleted);
            }
        }
    }
}
