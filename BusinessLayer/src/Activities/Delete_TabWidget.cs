/*
 * Looks up a widget instance by both its Id and the tab it sits on, marks it for deletion, commits
 * at once and then closes synchronously.
 */
using System;
using System.Linq;
using System.Workflow.ComponentModel;
using DataLayer;

namespace BusinessLayer.Activities
{
    /// <summary>
    /// Removes one widget instance (a TabWidget, named by its Id) from a tab.
    /// </summary>
    public class Delete_TabWidget : Activity
    {
        public Delete_TabWidget()
        {
        }

        #region Dependency Properties

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Delete_TabWidget));

        public int TabId
        {
            get { return ((int)(base.GetValue(Delete_TabWidget.TabIdProperty))); }
            set { base.SetValue(Delete_TabWidget.TabIdProperty, value); }
        }

        private static DependencyProperty WidgetIdProperty = DependencyProperty.Register("WidgetId", typeof(System.Int32), typeof(Delete_TabWidget));

        public int WidgetId
        {
            get { return ((int)(base.GetValue(Delete_TabWidget.WidgetIdProperty))); }
            set { base.SetValue(Delete_TabWidget.WidgetIdProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Because the lookup also needs TabId, a WidgetId that belongs to another tab is not
            // matched, so a caller can only remove instances from the tab it names.
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                // Single throws when the tab holds no such instance, faulting the workflow.
                TabWidget tabWidget = context.TabWidgets.Single(p => p.Id == WidgetId && p.TabId == TabId);
                // DeleteOnSubmit only queues the removal. Nothing reaches the database until
                // SubmitChanges on the next line, which must run before the context is disposed.
                context.TabWidgets.DeleteOnSubmit(tabWidget);
                context.SubmitChanges();
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
