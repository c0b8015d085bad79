/*
 * Workflow activity that checks whether a user may edit a tab. Execute passes the bound UserGuid
 * and TabId to TabAccessLevelFunctions.UserHasPermission with TabAccessLevel.Full, and throws when
 * the user lacks that level. Both properties must be set, usually through bindings from the parent
 * workflow, before the runtime calls Execute.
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
    public class Check_UserTabPermission_TabEditName : Activity
    {
        #region TabId

        /// <summary>
        /// Registering against this class puts TabId in the activity's dependency property store,
        /// so a parent workflow can bind it with ActivityBind instead of setting it directly.
        /// </summary>
        private static DependencyProperty TabIdProperty 
            = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(BusinessLayer.Activities.Check_UserTabPermission_TabEditName));

        public int TabId
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Activities.Check_UserTabPermission_TabEditName.TabIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Check_UserTabPermission_TabEditName.TabIdProperty, value);
            }
        }

        #endregion
        #region UserGuid

        private static DependencyProperty UserGuidProperty 
            = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(BusinessLayer.Activities.Check_UserTabPermission_TabEditName));

        public Guid UserGuid
        {
            get
            {
                return ((Guid)(base.GetValue(BusinessLayer.Activities.Check_UserTabPermission_TabEditName.UserGuidProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Check_UserTabPermission_TabEditName.UserGuidProperty, value);
            }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Full is the level required here. A false result throws, which faults the activity,
            // so any activity after this one in a sequence runs only for users with that level.
            if (TabAccessLevelFunctions.UserHasPermission(this.UserGuid, this.TabId, TabAccessLevel.Full))
            {
                //OK...
            }
            else
            {
                throw new ApplicationException("You do not have sufficient privilages to perform this operation");
            }

            // Closed tells the runtime the activity finished synchronously, so the next activity
            // can start.
            return ActivityExecutionStatus.Closed;
        }
    }
}
