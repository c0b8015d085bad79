/*
 * Runs a single Create_Tab activity as a sequential workflow and passes its TabId and UserGuid
 * through to it. InitializeComponent binds the child's properties to the workflow's own by name
 * and path, so the values set on the workflow are the ones Create_Tab sees when it executes.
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
    public sealed class Tab_Create : SequentialWorkflowActivity
    {
        private BusinessLayer.Activities.Create_Tab create_Tab1;

        public Tab_Create()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each ActivityBind finds its source by Name, which must equal the workflow Name
        /// "Tab_Create" set at the end, and by Path, which must match a registered property name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            ActivityBind activitybind1 = new ActivityBind();
            ActivityBind activitybind2 = new ActivityBind();
            this.create_Tab1 = new BusinessLayer.Activities.Create_Tab();
            // 
            // create_Tab1
            // 
            this.create_Tab1.Name = "create_Tab1";
            activitybind1.Name = "Tab_Create";
            activitybind1.Path = "TabId";
            activitybind2.Name = "Tab_Create";
            activitybind2.Path = "UserGuid";
            this.create_Tab1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Create_Tab)), activitybind2);
            this.create_Tab1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Create_Tab)), activitybind1);
            // 
            // Tab_Create
            // 
            this.Activities.Add(this.create_Tab1);
            this.Name = "Tab_Create";
            this.CanModifyActivities = false;
        }

        #region Dependency Properties

        /// <summary>
        /// This is registered under the name "TabId", and the binding Path and any value passed in
        /// by name must match it.
        /// </summary>
        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Tab_Create));
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(Tab_Create.TabIdProperty))); }
            set { base.SetValue(Tab_Create.TabIdProperty, value); }
        }
        
        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Tab_Create));
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Tab_Create.UserGuidProperty))); }
            set { base.SetValue(Tab_Create.UserGuidProperty, value); }
        }

        #endregion
    }
}
