/*
 * Workflow step that lets a workflow go on only when the user holds the AddWidget access level on
 * the tab. The enclosing workflow binds TabId and UserGuid before Execute runs. Execute asks
 * TabAccessLevelFunctions about that user and tab, then either closes or throws, so it must come
 * before any step that changes the tab.
 */
using System;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Security.Permissions;
using DataLayer;

namespace BusinessLayer.Activities
{
    public class Check_UserTabPermission_TabAddWidget: Activity
    {
        public Check_UserTabPermission_TabAddWidget()
            : base()
        { }

        /// <summary>
        /// Registering the property with this class lets an ActivityBind in a workflow find TabId
        /// by name and feed it a value.
        /// </summary>
        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(int), typeof(Check_UserTabPermission_TabAddWidget));

        public int TabId
        {
            get { return (int)GetValue(TabIdProperty); }
            set { SetValue(TabIdProperty, value); }
        }

        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(Guid), typeof(Check_UserTabPermission_TabAddWidget));

        public Guid UserGuid
        {
            get {return (Guid)GetValue(UserGuidProperty);}
            set { SetValue(UserGuidProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {

            // Throwing rather than setting a flag ends the workflow's sequence here, so a later
            // step never runs for a user without AddWidget.
            if (!TabAccessLevelFunctions.UserHasPermission(UserGuid, TabId, TabAccessLevel.AddWidget))
            { 
                throw new ApplicationException("You do not have sufficient privilages to perform this operation");
            }
            return ActivityExecutionStatus.Closed;
        }
    }
}
