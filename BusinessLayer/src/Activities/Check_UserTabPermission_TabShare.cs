/*
 * Workflow activity that checks whether a user may share a tab. It asks
 * TabAccessLevelFunctions.UserHasPermission whether the bound UserGuid has TabAccessLevel.Share on
 * the bound TabId. When the answer is no, it throws, and the surrounding workflow stops before its
 * later steps. The rest of the class matches the edit-name check; only the required access level
 * differs.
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
    public class Check_UserTabPermission_TabShare : Activity
    {
        #region TabId

        /// <summary>
        /// Backing store for TabId, registered against this class so workflow bindings can supply
        /// the value.
        /// </summary>
        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(BusinessLayer.Activities.Check_UserTabPermission_TabShare));

        public int TabId
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Activities.Check_UserTabPermission_TabShare.TabIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Check_UserTabPermission_TabShare.TabIdProperty, value);
            }
        }

        #endregion
        #region UserGuid

        private static DependencyProperty UserGuidProperty 
            = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(BusinessLayer.Activities.Check_UserTabPermission_TabShare));

        public Guid UserGuid
        {
            get
            {
                return ((Guid)(base.GetValue(BusinessLayer.Activities.Check_UserTabPermission_TabShare.UserGuidProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Check_UserTabPermission_TabShare.UserGuidProperty, value);
            }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Share is the level asked for here.
            if (TabAccessLevelFunctions.UserHasPermission(this.UserGuid, this.TabId, TabAccessLevel.Share))
            {
                //OK...
            }
            else
            {
                // Throwing ends the workflow at this point, so no sharing step placed after this
                // activity runs.
                throw new ApplicationException("You do not have sufficient privilages to perform this operation");
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
