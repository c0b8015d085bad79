/*
 * Checks that tab permissions come from the access-level bits stored on a user-tab link. The
 * database-backed overload considers only that user's links that are not flagged deleted, and the
 * integer overload grants a request only when every requested bit is set. Each database test seeds
 * its own fresh database through Host before linking any tabs.
 */
using System;
using DataLayer;
using Xunit;

namespace Tests
{
    public class TabAccessLevelTests
    {
        /// <summary>
        /// Relies on the insert filling in tab.ID, since the link row is keyed to it and the caller
        /// gets that ID back.
        /// </summary>
        private static int AddTabLinkedTo(Guid userId, TabAccessLevel level, bool deleted)
        {
            Tab tab = new Tab { UserId = userId, Title = "Tab", CreatedDate = DateTime.Now, LastUpdate = DateTime.Now };
            DatabaseHelper.Insert(tab);
            DatabaseHelper.Insert(new UserTab { UserID = userId, TabId = tab.ID, RoleID = Constants.Role_Individual, AccessLevel = (int)level, Deleted = deleted });
            return tab.ID;
        }

        [Fact]
        public void A_user_holds_a_level_only_through_a_link_that_is_not_deleted()
        {
            Host.FreshDatabase();
            Guid user = Host.AddUser();
            int tabId = AddTabLinkedTo(user, TabAccessLevel.AddWidget | TabAccessLevel.ReorderWidgets, false);
            int deletedTabId = AddTabLinkedTo(user, TabAccessLevel.Full, true);

            Assert.True(TabAccessLevelFunctions.UserHasPermission(user, tabId, TabAccessLevel.ReorderWidgets));
            Assert.False(TabAccessLevelFunctions.UserHasPermission(user, tabId, TabAccessLevel.TabLayoutChange));
            Assert.False(TabAccessLevelFunctions.UserHasPermission(user, deletedTabId, TabAccessLevel.AddWidget));
            // A second user has no link to the tab, so it is refused even a bit that the first
            // user holds.
            Assert.False(TabAccessLevelFunctions.UserHasPermission(Host.AddUser(), tabId, TabAccessLevel.AddWidget));
        }

        [Fact]
        public void A_level_of_several_bits_needs_every_one_of_them()
        {
            int accessLevel = (int)(TabAccessLevel.AddWidget | TabAccessLevel.Share);

            Assert.True(TabAccessLevelFunctions.UserHasPermission(accessLevel, TabAccessLevel.AddWidget | TabAccessLevel.Share));
            // Full is refused because it asks for bits beyond AddWidget and Share, and a partial
            // match is not enough.
            Assert.False(TabAccessLevelFunctions.UserHasPermission(accessLevel, TabAccessLevel.Full));
        }
    }
}
