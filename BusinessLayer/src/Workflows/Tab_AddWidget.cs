using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using DataLayer;

namespace BusinessLayer.Workflows
{
    /// <summary>
    /// Sequential workflow that adds a widget to a tab after checking the caller's permission. The
    /// caller sets the public properties: TabId, UserGuid, WidgetId, WidgetInstance, State, Title
    /// and Icon. InitializeComponent binds them onto two child activities.
    /// Check_UserTabPermission_TabAddWidget runs first with TabId and UserGuid. Add_WidgetToTab
    /// then receives TabId, WidgetId, WidgetInstance, State, Title and Icon. Because the children
    /// run in the order they were added, a failed permission check ends the workflow before the add
    /// step.
    /// </summary>
    public sealed class Tab_AddWidget : SequentialWorkflowActivity
    {
        /// <summary>
        /// Permission-check child. Its TabId and UserGuid are bound to this workflow's properties
        /// of the same names.
        /// </summary>
        private BusinessLayer.Activities.Check_UserTabPermission_TabAddWidget check_UserTabPermission_TabAddWidget1;
        /// <summary>
        /// Child that performs the add. Six of this workflow's properties are bound to it by name.
        /// </summary>
        private BusinessLayer.Activities.Add_WidgetToTab add_WidgetToTab1;

        public Tab_AddWidget()
        {
            // Must run in the constructor so the child activities and their bindings exist before
            // the runtime validates or runs the workflow.
            InitializeComponent();
        }

        #region TabId

        /// <summary>
        /// Public registration of each workflow property lets ActivityBind resolve it by the path
        /// strings used in InitializeComponent.
        /// </summary>
        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(BusinessLayer.Workflows.Tab_AddWidget));

        /// <summary>
        /// These attributes let the workflow designer show and serialize the property.
        /// </summary>
        [Category("Misc")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int TabId
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Workflows.Tab_AddWidget.TabIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Workflows.Tab_AddWidget.TabIdProperty, value);
            }
        }

        #endregion
        #region UserGuid

        public static DependencyProperty UserGuidProperty 
            = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(BusinessLayer.Workflows.Tab_AddWidget));

        [Category("Misc")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid UserGuid
        {
            get
            {
                return ((Guid)(base.GetValue(BusinessLayer.Workflows.Tab_AddWidget.UserGuidProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Workflows.Tab_AddWidget.UserGuidProperty, value);
            }
        }

        #endregion
        #region WidgetId

        public static DependencyProperty WidgetIdProperty = DependencyProperty.Register("WidgetId", typeof(System.Int32), typeof(BusinessLayer.Workflows.Tab_AddWidget));

        [Category("Misc")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int WidgetId
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Workflows.Tab_AddWidget.WidgetIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Workflows.Tab_AddWidget.WidgetIdProperty, value);
            }
        }

        #endregion
        #region WidgetInstance

        /// <summary>
        /// WidgetInstance is bound to the add activity's property of the same name. That lets a
        /// TabWidget set by the add step be read back from the workflow.
        /// </summary>
        public static DependencyProperty WidgetInstanceProperty 
            = DependencyProperty.Register("WidgetInstance", typeof(DataLayer.TabWidget), typeof(BusinessLayer.Workflows.Tab_AddWidget));

        [Category("Misc")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public TabWidget WidgetInstance
        {
            get
            {
                return ((TabWidget)(base.GetValue(BusinessLayer.Workflows.Tab_AddWidget.WidgetInstanceProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Workflows.Tab_AddWidget.WidgetInstanceProperty, value);
            }
        }

        #endregion
        #region State

        public static DependencyProperty StateProperty 
            = DependencyProperty.Register("State", typeof(System.String), typeof(BusinessLayer.Workflows.Tab_AddWidget));

        [Category("Misc")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string State
        {
            get
            {
                return ((string)(base.GetValue(BusinessLayer.Workflows.Tab_AddWidget.StateProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Workflows.Tab_AddWidget.StateProperty, value);
            }
        }

        #endregion
        #region Title

        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(System.String), typeof(BusinessLayer.Workflows.Tab_AddWidget));

        [Category("Misc")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Title
        {
            get
            {
                return ((string)(base.GetValue(BusinessLayer.Workflows.Tab_AddWidget.TitleProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Workflows.Tab_AddWidget.TitleProperty, value);
            }
        }

        #endregion
        #region Icon

        public static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(System.String), typeof(BusinessLayer.Workflows.Tab_AddWidget));

        [Category("Misc")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Icon
        {
            get
            {
                return ((string)(base.GetValue(BusinessLayer.Workflows.Tab_AddWidget.IconProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Workflows.Tab_AddWidget.IconProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Each ActivityBind names this workflow, Tab_AddWidget, and a property path, so a renamed
        /// property must be renamed in these strings too. CanModifyActivities is switched on only
        /// while the children are added, and their Add order is their run order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind5 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind6 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind7 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind8 = new System.Workflow.ComponentModel.ActivityBind();
            this.add_WidgetToTab1 = new BusinessLayer.Activities.Add_WidgetToTab();
            this.check_UserTabPermission_TabAddWidget1 = new global::BusinessLayer.Activities.Check_UserTabPermission_TabAddWidget();
            // 
            // add_WidgetToTab1
            // 
            activitybind1.Name = "Tab_AddWidget";
            activitybind1.Path = "Icon";
            this.add_WidgetToTab1.Name = "add_WidgetToTab1";
            activitybind2.Name = "Tab_AddWidget";
            activitybind2.Path = "State";
            activitybind3.Name = "Tab_AddWidget";
            activitybind3.Path = "TabId";
            activitybind4.Name = "Tab_AddWidget";
            activitybind4.Path = "Title";
            activitybind5.Name = "Tab_AddWidget";
            activitybind5.Path = "WidgetId";
            activitybind6.Name = "Tab_AddWidget";
            activitybind6.Path = "WidgetInstance";
            this.add_WidgetToTab1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Add_WidgetToTab)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            this.add_WidgetToTab1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("WidgetId", typeof(BusinessLayer.Activities.Add_WidgetToTab)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind5)));
            this.add_WidgetToTab1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("WidgetInstance", typeof(BusinessLayer.Activities.Add_WidgetToTab)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind6)));
            this.add_WidgetToTab1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("State", typeof(BusinessLayer.Activities.Add_WidgetToTab)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            this.add_WidgetToTab1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("Title", typeof(BusinessLayer.Activities.Add_WidgetToTab)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));
            this.add_WidgetToTab1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("Icon", typeof(BusinessLayer.Activities.Add_WidgetToTab)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            // 
            // check_UserTabPermission_TabAddWidget1
            // 
            this.check_UserTabPermission_TabAddWidget1.Name = "check_UserTabPermission_TabAddWidget1";
            activitybind7.Name = "Tab_AddWidget";
            activitybind7.Path = "TabId";
            activitybind8.Name = "Tab_AddWidget";
            activitybind8.Path = "UserGuid";
            this.check_UserTabPermission_TabAddWidget1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabAddWidget)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind7)));
            this.check_UserTabPermission_TabAddWidget1.SetBinding(System.Workflow.ComponentModel.DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabAddWidget)), ((System.Workflow.ComponentModel.ActivityBind)(activitybind8)));
            // 
            // Tab_AddWidget
            // 
            this.Activities.Add(this.check_UserTabPermission_TabAddWidget1);
            this.Activities.Add(this.add_WidgetToTab1);
            this.Name = "Tab_AddWidget";
            this.CanModifyActivities = false;

        }
    }
}
