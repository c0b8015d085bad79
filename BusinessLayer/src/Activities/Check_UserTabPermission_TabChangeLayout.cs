/*
 * Guards tab layout changes. Execute asks TabAccessLevelFunctions whether UserGuid holds
 * TabLayoutChange access on TabId and throws an ApplicationException if not, which faults the
 * activity and stops the workflow it runs in. TabId and UserGuid are meant to be bound from the
 * enclosing workflow before this activity executes.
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
    public class Check_UserTabPermission_TabChangeLayout : Activity
    {
        public Check_UserTabPermission_TabChangeLayout()
        {
        }

        #region Dependency Properties

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Check_UserTabPermission_TabChangeLayout));
        
        public int TabId
        {
            get { return ((int)(base.GetValue(Check_UserTabPermission_TabChangeLayout.TabIdProperty))); }
            set { base.SetValue(Check_UserTabPermission_TabChangeLayout.TabIdProperty, value); }
        }
        
        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Check_UserTabPermission_TabChangeLayout));
        
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Check_UserTabPermission_TabChangeLayout.UserGuidProperty))); }
            set { base.SetValue(Check_UserTabPermission_TabChangeLayout.UserGuidProperty, value); }
        }

        #endregion

        /// <summary>
        /// Nothing is written here, and the result is either a pass (return Closed) or a fail (the
        /// exception), so the change itself must be made by a later activity.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Check tab layout change permission
            if (TabAccessLevelFunctions.UserHasPermission(UserGuid, TabId, TabAccessLevel.TabLayoutChange))
            {
                // OK
            }
            else
            {
                // User does not have permission
                throw new ApplicationException("You do not have sufficient privilages to perform this operation");
            }

            // Reaching Closed means the check passed, so the next activity in a sequence goes on
            // to make the layout change.
            return ActivityExecutionStatus.Closed;
        }
    }
}
