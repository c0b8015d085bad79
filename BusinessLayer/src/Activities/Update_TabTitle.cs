/*
 * Workflow activity that renames a tab. It loads the tab whose ID equals the bound TabId, sets its
 * Title to the bound value and saves the change. It performs no permission check of its own.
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
    public class Update_TabTitle : Activity
    {
        #region TabId

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(BusinessLayer.Activities.Update_TabTitle));

        public int TabId
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Activities.Update_TabTitle.TabIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Update_TabTitle.TabIdProperty, value);
            }
        }

        #endregion
        #region Title

        private static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(System.String), typeof(BusinessLayer.Activities.Update_TabTitle));

        public string Title
        {
            get
            {
                return ((string)(base.GetValue(BusinessLayer.Activities.Update_TabTitle.TitleProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Update_TabTitle.TitleProperty, value);
            }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                // Single throws if no tab, or more than one tab, has this ID. In that case nothing
                // is changed and the workflow faults.
                Tab tab = context.Tabs.Single(p => p.ID == this.TabId);
                // The title is stored as given. A null or empty value is not checked here.
                tab.Title = this.Title;
                // Only the Title column was changed, so the submit writes just that update.
                context.SubmitChanges();
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
