/*
 * Wraps the read check in a one-step sequential workflow so callers can run it through the
 * workflow runtime. UserGuid and TabId flow from the workflow's properties into the child activity
 * through bindings, and the child's Result flows back out into the workflow's Result.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;

namespace BusinessLayer.Workflows
{
    /// <summary>
    /// Workflow that answers in Result whether the user may read the tab.
    /// </summary>
    public sealed class Tab_CheckReadPermission : SequentialWorkflowActivity
    {
        private BusinessLayer.Activities.Check_UserTabPermission_TabRead check_UserTabPermission_TabRead1;

        public Tab_CheckReadPermission()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the activity tree. CanModifyActivities must be true while children are added and
        /// bindings are set, and it is turned off at the end to freeze the tree. Each ActivityBind
        /// names this workflow by the string "Tab_CheckReadPermission", which must equal the Name
        /// set below.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.check_UserTabPermission_TabRead1 = new BusinessLayer.Activities.Check_UserTabPermission_TabRead();
            // 
            // check_UserTabPermission_TabRead1
            // 
            this.check_UserTabPermission_TabRead1.Name = "check_UserTabPermission_TabRead1";
            this.check_UserTabPermission_TabRead1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabRead)), new ActivityBind("Tab_CheckReadPermission", "TabId"));
            this.check_UserTabPermission_TabRead1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabRead)), new ActivityBind("Tab_CheckReadPermission", "UserGuid"));
            this.check_UserTabPermission_TabRead1.SetBinding(DependencyProperty.FromName("Result", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabRead)), new ActivityBind("Tab_CheckReadPermission", "Result"));
            // 
            // Tab_CheckReadPermission
            // 
            this.Activities.Add(this.check_UserTabPermission_TabRead1);
            this.Name = "Tab_CheckReadPermission";
            this.CanModifyActivities = false;
        }

        #region Dependency Properties

        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Tab_CheckReadPermission));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Tab_CheckReadPermission.UserGuidProperty))); }
            set { base.SetValue(Tab_CheckReadPermission.UserGuidProperty, value); }
        }

        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Tab_CheckReadPermission));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(Tab_CheckReadPermission.TabIdProperty))); }
            set { base.SetValue(Tab_CheckReadPermission.TabIdProperty, value); }
        }

        /// <summary>
        /// Written by the child through its binding, so read it only after the workflow completes.
        /// </summary>
        public static DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(System.Boolean), typeof(Tab_CheckReadPermission));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public bool Result
        {
            get { return ((bool)(base.GetValue(Tab_CheckReadPermission.ResultProperty))); }
            set { base.SetValue(Tab_CheckReadPermission.ResultProperty, value); }
        }

        #endregion
    }
}
