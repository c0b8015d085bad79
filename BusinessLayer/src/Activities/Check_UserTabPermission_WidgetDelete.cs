/*
 * Stops widget deletion for users who lack the right. Execute checks through
 * TabAccessLevelFunctions that UserGuid has TabWidgetDelete access on TabId and throws an
 * ApplicationException otherwise. The exception faults the activity, so a workflow sequence does
 * not continue past it. Both inputs come through dependency properties that an enclosing workflow
 * can bind.
 */
using System;
using System.ComponentModel.Design;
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
    public class Check_UserTabPermission_WidgetDelete : Activity
    {
        public Check_UserTabPermission_WidgetDelete()
        {
        }

        #region Dependency Properties

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Check_UserTabPermission_WidgetDelete));
        
        public int TabId
        {
            get { return ((int)(base.GetValue(Check_UserTabPermission_WidgetDelete.TabIdProperty))); }
            set { base.SetValue(Check_UserTabPermission_WidgetDelete.TabIdProperty, value); }
        }
        
        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Check_UserTabPermission_WidgetDelete));
        
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Check_UserTabPermission_WidgetDelete.UserGuidProperty))); }
            set { base.SetValue(Check_UserTabPermission_WidgetDelete.UserGuidProperty, value); }
        }

        #endregion

        /// <summary>
        /// There are only two outcomes, Closed on success or the exception, and nothing is written
        /// here beyond the permission lookup.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Check widget delete permission
            if (TabAccessLevelFunctions.UserHasPermission(UserGuid, TabId, TabAccessLevel.TabWidgetDelete))
            {
                // OK
            }
            else
            {
                // User does not have permission
                throw new ApplicationException("You do not have sufficient privilages to perform this operation");
            }

            // Closed tells the runtime this activity has finished, which lets the following
            // activity in the sequence run.
            return ActivityExecutionStatus.Closed;
        }
    }
}
