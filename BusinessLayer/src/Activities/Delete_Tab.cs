/*
 * Deletes a tab for every user linked to it and, for the user given by UserGuid, first moves the
 * active tab elsewhere. Execute walks each UserTab row of TabId. For that user's row it points
 * UserSetting.ActiveTab at the user's lowest-ordered other tab, or it creates and links a fresh
 * "New Page" tab when none remains. Each link's Tab is queued for deletion, and the changes go out
 * in one SubmitChanges.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using DataLayer;

namespace BusinessLayer.Activities
{
    public class Delete_Tab : Activity
    {
        public Delete_Tab()
        {
        }

        #region Dependency Properties

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Delete_Tab));
        
        public int TabId
        {
            get { return ((int)(base.GetValue(Delete_Tab.TabIdProperty))); }
            set { base.SetValue(Delete_Tab.TabIdProperty, value); }
        }
        
        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Delete_Tab));
        
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Delete_Tab.UserGuidProperty))); }
            set { base.SetValue(Delete_Tab.UserGuidProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Delete tab
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                // grab linked users
                var users = context.UserTabs.Where(p => p.TabId == TabId);
                // Only the row whose UserID equals UserGuid changes the active tab, and rows for
                // other users only queue the tab deletion.
                foreach (var usertab in users)
                {
                    // is tab owner
                    if (usertab.UserID == UserGuid)
                    {
                        // Check if other pages exists for the owner user
                        // and change users current page if only
                        // one page exists change to new noname page
                        var privateTabs = context.UserTabs
                            .Where(p => p.TabId != this.TabId && p.UserID == UserGuid)
                            .OrderBy(p => p.Order)
                            .Select(p => p.TabId);
                        
                        // Example: if the user also has tab 7 at Order 2 and tab 4 at Order 0,
                        // firstTabId is 4. Count and First each run the query against the
                        // database.
                        if (privateTabs.Count() > 0)
                        {
                            // First tab is not current tab
                            int firstTabId = privateTabs.First();
                            usertab.aspnet_User.UserSetting.ActiveTab = firstTabId;
                        }
                        else
                        {
                            // Create a new empty page
                            Tab tab = new Tab();
                            tab.UserId = UserGuid;
                            tab.Title = "New Page";
                            tab.CreatedDate = DateTime.Now;
                            tab.LastUpdate = DateTime.Now;
                            // The widths are 33, 34 and 33 for three panels and 0 for the fourth,
                            // which adds up to 100.
                            tab.PanelWidth_1 = 33;
                            tab.PanelWidth_2 = 34;
                            tab.PanelWidth_3 = 33;
                            tab.PanelWidth_4 = 0;
                            tab.Icon = "";
                            // tab.ID is read after this insert for the UserTab link and for
                            // ActiveTab, so the insert has to assign it.
                            DatabaseHelper.Insert(tab);
                            // Make link between tab and user
                            DatabaseHelper.Insert(new UserTab
                            {
                                AccessLevel = (int)TabAccessLevel.TabFullControl,
                                TabId = tab.ID,
                                UserID = this.UserGuid,
                                RoleID = Constants.Role_Individual,
                                Deleted = false,
                                Order = 0
                            });

                            // ActiveTab is changed on the user entity reached through this
                            // context, so the SubmitChanges at the end saves it.
                            usertab.aspnet_User.UserSetting.ActiveTab = tab.ID;
                        }
                    }
                    
                    // Finally delete tab and all links to it (cascade)
                    context.Tabs.DeleteOnSubmit(usertab.Tab);
                }

                // The queued deletions and the ActiveTab change are written together here.
                context.SubmitChanges();
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
