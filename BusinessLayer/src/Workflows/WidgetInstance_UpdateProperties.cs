/*
 * Runs the widget edit-title permission check for the user and tab, then hands the instance id and
 * the whole property dictionary to Update_WidgetInstanceProperties. The check runs first because
 * it is added to the sequence first. Data flows only into the children through bindings, and
 * nothing is bound back out, so the workflow produces no result values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;

namespace BusinessLayer.Workflows
{
    /// <summary>
    /// Workflow that replaces a widget instance's state with the given properties.
    /// </summary>
    public sealed class WidgetInstance_UpdateProperties : SequentialWorkflowActivity
    {
        /// <summary>
        /// The same check class that WidgetInstance_UpdateProperty uses guards this multi-property
        /// update.
        /// </summary>
        private BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle check_UserTabPermission_WidgetEditTitle1;
        private BusinessLayer.Activities.Update_WidgetInstanceProperties update_WidgetInstanceProperties1;

        public WidgetInstance_UpdateProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binding strings name this workflow as "WidgetInstance_UpdateProperties" and must match
        /// its Name. The property names passed to FromName must match the names registered on the
        /// child activities.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.check_UserTabPermission_WidgetEditTitle1 = new BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle();
            this.update_WidgetInstanceProperties1 = new BusinessLayer.Activities.Update_WidgetInstanceProperties();
            // 
            // check_UserTabPermission_WidgetEditTitle1
            // 
            this.check_UserTabPermission_WidgetEditTitle1.Name = "check_UserTabPermission_WidgetEditTitle1";
            this.check_UserTabPermission_WidgetEditTitle1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle)), new ActivityBind("WidgetInstance_UpdateProperties", "TabId"));
            this.check_UserTabPermission_WidgetEditTitle1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle)), new ActivityBind("WidgetInstance_UpdateProperties", "UserGuid"));
            // 
            // update_WidgetInstanceProperties1
            // 
            this.update_WidgetInstanceProperties1.Name = "update_WidgetInstanceProperties1";
            this.update_WidgetInstanceProperties1.SetBinding(DependencyProperty.FromName("WidgetInstanceId", typeof(BusinessLayer.Activities.Update_WidgetInstanceProperties)), new ActivityBind("WidgetInstance_UpdateProperties", "WidgetInstanceId"));
            this.update_WidgetInstanceProperties1.SetBinding(DependencyProperty.FromName("wProperties", typeof(BusinessLayer.Activities.Update_WidgetInstanceProperties)), new ActivityBind("WidgetInstance_UpdateProperties", "wProperties"));
            // 
            // WidgetInstance_UpdateProperties
            // 
            this.Activities.Add(this.check_UserTabPermission_WidgetEditTitle1);
            this.Activities.Add(this.update_WidgetInstanceProperties1);
            this.Name = "WidgetInstance_UpdateProperties";
            this.CanModifyActivities = false;
        }

        #region Dependency Properties

        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(WidgetInstance_UpdateProperties));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(WidgetInstance_UpdateProperties.UserGuidProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperties.UserGuidProperty, value); }
        }

        /// <summary>
        /// Bound only to the check; the update activity receives WidgetInstanceId but not TabId.
        /// </summary>
        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(WidgetInstance_UpdateProperties));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(WidgetInstance_UpdateProperties.TabIdProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperties.TabIdProperty, value); }
        }

        /// <summary>
        /// Reaches only the update activity.
        /// </summary>
        public static DependencyProperty WidgetInstanceIdProperty = DependencyProperty.Register("WidgetInstanceId", typeof(System.Int32), typeof(WidgetInstance_UpdateProperties));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int WidgetInstanceId
        {
            get { return ((int)(base.GetValue(WidgetInstance_UpdateProperties.WidgetInstanceIdProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperties.WidgetInstanceIdProperty, value); }
        }

        /// <summary>
        /// Passed as a whole through the wProperties binding to Update_WidgetInstanceProperties. No
        /// entry is inspected here, and a null dictionary is passed on unchecked.
        /// </summary>
        public static DependencyProperty wPropertiesProperty = DependencyProperty.Register("wProperties", typeof(Dictionary<string, string>), typeof(WidgetInstance_UpdateProperties));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Dictionary<string, string> wProperties
        {
            get { return ((Dictionary<string, string>)(base.GetValue(WidgetInstance_UpdateProperties.wPropertiesProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperties.wPropertiesProperty, value); }
        }

        #endregion
    }
}
