/*
 * Removes a user's own link to a tab without deleting the tab. Execute marks each UserTab row for
 * TabId and UserGuid as Deleted and saves them in one SubmitChanges. Links held by other users,
 * and the tab row itself, are left as they are.
 */
using System;
using System.ComponentModel.Design;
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
    public class Delete_TabLink : Activity
    {
        public Delete_TabLink()
        {
        }

        #region Dependency Properties

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Delete_TabLink));
        
        public int TabId
        {
            get { return ((int)(base.GetValue(Delete_TabLink.TabIdProperty))); }
            set { base.SetValue(Delete_TabLink.TabIdProperty, value); }
        }
        
        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Delete_TabLink));
        
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Delete_TabLink.UserGuidProperty))); }
            set { base.SetValue(Delete_TabLink.UserGuidProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Delete the link between the user and the tab.
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                // grab the links of the current user to the tab
                var users = context.UserTabs.Where(p => p.TabId == TabId && p.UserID == UserGuid);
                // Rows stay in the table with Deleted set to true. If the user has no link, the
                // loop runs zero times and the submit writes nothing.
                foreach (var user in users)
                {
                    // delete row
                    user.Deleted = true;
                }

                // One submit covers every flagged row.
                context.SubmitChanges();
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
