using System;
using System.Linq;
using System.Workflow.ComponentModel;
using DataLayer;

namespace BusinessLayer.Activities
{
    /// <summary>
    /// Creates a blank page for the user, linked with full control and placed after the user's
    /// other tabs, and hands back its ID.
    /// </summary>
    public class Create_Tab : Activity
    {
        public Create_Tab()
        {
        }

        #region Dependency Properties

        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Create_Tab));

        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Create_Tab.UserGuidProperty))); }
            set { base.SetValue(Create_Tab.UserGuidProperty, value); }
        }

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Create_Tab));

        public int TabId
        {
            get { return ((int)(base.GetValue(Create_Tab.TabIdProperty))); }
            set { base.SetValue(Create_Tab.TabIdProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                // The new tab goes after the user's other tabs, or first when there is none.
                int order = (context.UserTabs.Where(p => p.UserID == UserGuid).Max(p => (int?)p.Order) ?? -1) + 1;

                // The same blank page that Delete_Tab makes.
                Tab tab = new Tab();
                tab.UserId = UserGuid;
                tab.Title = "New Page";
                tab.CreatedDate = DateTime.Now;
                tab.LastUpdate = DateTime.Now;
                tab.PanelWidth_1 = 33;
                tab.PanelWidth_2 = 34;
                tab.PanelWidth_3 = 33;
                tab.PanelWidth_4 = 0;
                tab.Icon = "";
                context.Tabs.InsertOnSubmit(tab);
                // Submitted first so that tab.ID holds its new key for the link.
                context.SubmitChanges();

                // Make link between tab and user
                context.UserTabs.InsertOnSubmit(new UserTab
                {
                    AccessLevel = (int)TabAccessLevel.TabFullControl,
                    TabId = tab.ID,
                    UserID = UserGuid,
                    RoleID = Constants.Role_Individual,
                    Deleted = false,
                    Order = order
                });
                context.SubmitChanges();

                TabId = tab.ID;
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
