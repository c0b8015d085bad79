using System;
using System.Linq;

namespace DataLayer
{
    /// <summary>
    /// What a user may do on a tab; a link's AccessLevel holds these bits.
    /// </summary>
    [Flags]
    public enum TabAccessLevel
    {
        AddWidget = 1,
        TabWidgetDelete = 2,
        ModifyWidgetTitle = 4,
        ReorderWidgets = 8,
        TabLayoutChange = 16,
        ChangeTheme = 32,
        Share = 64,
        PowerUser = 128,
        TabFullControl = AddWidget | TabWidgetDelete | ModifyWidgetTitle | ReorderWidgets | TabLayoutChange | ChangeTheme | Share | PowerUser,
        Full = TabFullControl
    }

    public class TabAccessLevelFunctions
    {
        /// <summary>
        /// True when accessLevel holds every bit of level.
        /// </summary>
        public static bool UserHasPermission(int accessLevel, TabAccessLevel level)
        {
            return ((TabAccessLevel)accessLevel & level) == level;
        }

        /// <summary>
        /// True when a link of the user to the tab that is not Deleted holds the level.
        /// </summary>
        public static bool UserHasPermission(Guid userId, int tabId, TabAccessLevel level)
        {
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                return context.UserTabs
                    .Where(p => p.UserID == userId && p.TabId == tabId && !p.Deleted)
                    .Select(p => p.AccessLevel)
                    .AsEnumerable()
                    .Any(accessLevel => UserHasPermission(accessLevel, level));
            }
        }
    }
}
