/*
 * Reorders widgets within one column of a tab after checking that the user may do so. The workflow
 * runs Check_UserTabPermission_WidgetReorder and then Reorder_TabWidgets, and both read TabId from
 * the workflow. UserGuid goes only to the check, while ColumnNo and OrderStr go only to the
 * reorder. The activities run in the order they are added, so a check that faults stops the
 * workflow before any reorder.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;

namespace BusinessLayer.Workflows
{
    public sealed class Tab_ReorderWidget : SequentialWorkflowActivity
    {
        /// <summary>
        /// Added first in InitializeComponent, so this check runs before reorder_TabWidgets1
        /// executes.
        /// </summary>
        private BusinessLayer.Activities.Check_UserTabPermission_WidgetReorder check_UserTabPermission_WidgetReorder1;
        private BusinessLayer.Activities.Reorder_TabWidgets reorder_TabWidgets1;

        public Tab_ReorderWidget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The bindings use the workflow Name "Tab_ReorderWidget" and property paths, and both
        /// child activities bind TabId to the same workflow property so they act on one tab.
        /// Renaming the Name or a property without updating the paths breaks them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            ActivityBind activitybind1 = new ActivityBind();
            ActivityBind activitybind2 = new ActivityBind();
            ActivityBind activitybind3 = new ActivityBind();
            ActivityBind activitybind4 = new ActivityBind();
            ActivityBind activitybind5 = new ActivityBind();
            this.reorder_TabWidgets1 = new BusinessLayer.Activities.Reorder_TabWidgets();
            this.check_UserTabPermission_WidgetReorder1 = new BusinessLayer.Activities.Check_UserTabPermission_WidgetReorder();
            // 
            // reorder_TabWidgets1
            // 
            activitybind1.Name = "Tab_ReorderWidget";
            activitybind1.Path = "ColumnNo";
            this.reorder_TabWidgets1.Name = "reorder_TabWidgets1";
            activitybind2.Name = "Tab_ReorderWidget";
            activitybind2.Path = "OrderStr";
            activitybind3.Name = "Tab_ReorderWidget";
            activitybind3.Path = "TabId";
            this.reorder_TabWidgets1.SetBinding(DependencyProperty.FromName("ColumnNo", typeof(BusinessLayer.Activities.Reorder_TabWidgets)), activitybind1);
            this.reorder_TabWidgets1.SetBinding(DependencyProperty.FromName("OrderStr", typeof(BusinessLayer.Activities.Reorder_TabWidgets)), activitybind2);
            this.reorder_TabWidgets1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Reorder_TabWidgets)), activitybind3);
            // 
            // check_UserTabPermission_WidgetReorder1
            // 
            this.check_UserTabPermission_WidgetReorder1.Name = "check_UserTabPermission_WidgetReorder1";
            activitybind4.Name = "Tab_ReorderWidget";
            activitybind4.Path = "TabId";
            activitybind5.Name = "Tab_ReorderWidget";
            activitybind5.Path = "UserGuid";
            this.check_UserTabPermission_WidgetReorder1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetReorder)), activitybind4);
            this.check_UserTabPermission_WidgetReorder1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetReorder)), activitybind5);
            // 
            // Tab_ReorderWidget
            // 
            this.Activities.Add(this.check_UserTabPermission_WidgetReorder1);
            this.Activities.Add(this.reorder_TabWidgets1);
            this.Name = "Tab_ReorderWidget";
            this.CanModifyActivities = false;
        }

        #region Dependency Properties

        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Tab_ReorderWidget));
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(Tab_ReorderWidget.TabIdProperty))); }
            set { base.SetValue(Tab_ReorderWidget.TabIdProperty, value); }
        }
        
        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Tab_ReorderWidget));
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Tab_ReorderWidget.UserGuidProperty))); }
            set { base.SetValue(Tab_ReorderWidget.UserGuidProperty, value); }
        }
        
        /// <summary>
        /// ColumnNo reaches only the reorder activity, and the permission check sees just TabId and
        /// UserGuid.
        /// </summary>
        public static DependencyProperty ColumnNoProperty = DependencyProperty.Register("ColumnNo", typeof(System.Int32), typeof(Tab_ReorderWidget));
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int ColumnNo
        {
            get { return ((int)(base.GetValue(Tab_ReorderWidget.ColumnNoProperty))); }
            set { base.SetValue(Tab_ReorderWidget.ColumnNoProperty, value); }
        }
        
        /// <summary>
        /// OrderStr is handed unchanged to Reorder_TabWidgets, and this workflow neither parses nor
        /// checks it.
        /// </summary>
        public static DependencyProperty OrderStrProperty = DependencyProperty.Register("OrderStr", typeof(System.String), typeof(Tab_ReorderWidget));
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public string OrderStr
        {
            get { return ((string)(base.GetValue(Tab_ReorderWidget.OrderStrProperty))); }
            set { base.SetValue(Tab_ReorderWidget.OrderStrProperty, value); }
        }

        #endregion
    }
}
