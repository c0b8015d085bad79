/*
 * Runs the widget-delete permission check for the user and tab, then deletes the widget instance
 * from that tab. The check sees only UserGuid and TabId, while Delete_TabWidget matches the
 * instance by both WidgetId and TabId, so the instance removed always belongs to the tab that was
 * checked.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;

namespace BusinessLayer.Workflows
{
    /// <summary>
    /// Workflow that removes a widget instance from a tab, for a user who may delete widgets there.
    /// </summary>
    public sealed class Tab_DeleteWidget : SequentialWorkflowActivity
    {
        /// <summary>
        /// Added first to the sequence, so the check runs before the delete.
        /// </summary>
        private BusinessLayer.Activities.Check_UserTabPermission_WidgetDelete check_UserTabPermission_WidgetDelete1;
        private BusinessLayer.Activities.Delete_TabWidget delete_TabWidget1;

        public Tab_DeleteWidget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both children bind TabId to this workflow's TabId through the name "Tab_DeleteWidget",
        /// which must match the Name set at the end. Only the delete activity receives WidgetId.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.check_UserTabPermission_WidgetDelete1 = new BusinessLayer.Activities.Check_UserTabPermission_WidgetDelete();
            this.delete_TabWidget1 = new BusinessLayer.Activities.Delete_TabWidget();
            // 
            // check_UserTabPermission_WidgetDelete1
            // 
            this.check_UserTabPermission_WidgetDelete1.Name = "check_UserTabPermission_WidgetDelete1";
            this.check_UserTabPermission_WidgetDelete1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetDelete)), new ActivityBind("Tab_DeleteWidget", "TabId"));
            this.check_UserTabPermission_WidgetDelete1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetDelete)), new ActivityBind("Tab_DeleteWidget", "UserGuid"));
            // 
            // delete_TabWidget1
            // 
            this.delete_TabWidget1.Name = "delete_TabWidget1";
            this.delete_TabWidget1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Delete_TabWidget)), new ActivityBind("Tab_DeleteWidget", "TabId"));
            this.delete_TabWidget1.SetBinding(DependencyProperty.FromName("WidgetId", typeof(BusinessLayer.Activities.Delete_TabWidget)), new ActivityBind("Tab_DeleteWidget", "WidgetId"));
            // 
            // Tab_DeleteWidget
            // 
            this.Activities.Add(this.check_UserTabPermission_WidgetDelete1);
            this.Activities.Add(this.delete_TabWidget1);
            this.Name = "Tab_DeleteWidget";
            this.CanModifyActivities = false;
        }

        #region Dependency Properties

        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Tab_DeleteWidget));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Tab_DeleteWidget.UserGuidProperty))); }
            set { base.SetValue(Tab_DeleteWidget.UserGuidProperty, value); }
        }

        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Tab_DeleteWidget));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(Tab_DeleteWidget.TabIdProperty))); }
            set { base.SetValue(Tab_DeleteWidget.TabIdProperty, value); }
        }

        /// <summary>
        /// The Id of the TabWidget row to remove, which Delete_TabWidget compares with
        /// TabWidget.Id.
        /// </summary>
        public static DependencyProperty WidgetIdProperty = DependencyProperty.Register("WidgetId", typeof(System.Int32), typeof(Tab_DeleteWidget));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int WidgetId
        {
            get { return ((int)(base.GetValue(Tab_DeleteWidget.WidgetIdProperty))); }
            set { base.SetValue(Tab_DeleteWidget.WidgetIdProperty, value); }
        }

        #endregion
    }
}
