/*
 * Workflow activity that records which tab is active for a user. When TabId is positive, it loads
 * the user's single UserSettings row and stores TabId as ActiveTab. Otherwise it completes without
 * touching the database.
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
    public class Update_UserSettings : Activity
    {
        #region UserId

        private static DependencyProperty UserIdProperty = DependencyProperty.Register("UserId", typeof(System.Guid), typeof(BusinessLayer.Activities.Update_UserSettings));

        public Guid UserId
        {
            get
            {
                return ((Guid)(base.GetValue(BusinessLayer.Activities.Update_UserSettings.UserIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Update_UserSettings.UserIdProperty, value);
            }
        }

        #endregion
        #region TabId

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(BusinessLayer.Activities.Update_UserSettings));

        public int TabId
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Activities.Update_UserSettings.TabIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Update_UserSettings.TabIdProperty, value);
            }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Zero or a negative TabId is treated as no tab to activate. The activity still
            // returns Closed, so the workflow goes on normally.
            if (this.TabId > 0)
            {
                using (NexusDataContext context = DatabaseHelper.GetDashboardData())
                {
                    // Single requires exactly one settings row for the user. A missing or
                    // duplicated row throws, and ActiveTab stays unchanged.
                    UserSetting setting = context.UserSettings.Single(p => p.UserId == UserId);
                    // The tab id is written as given. It is not checked here to be one of this
                    // user's tabs.
                    setting.ActiveTab = this.TabId;
                    context.SubmitChanges();
                }
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
