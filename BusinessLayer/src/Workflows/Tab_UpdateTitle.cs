/*
 * Runs the tab edit-name permission check for the user and tab, then updates the tab's title to
 * Title. Data flows one way, from this workflow's properties into the two children through
 * bindings: UserGuid reaches only the check, TabId reaches both, and Title reaches only
 * Update_TabTitle. The check is added first, so it runs before the title changes.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;

namespace BusinessLayer.Workflows
{
    /// <summary>
    /// Workflow that renames a tab, for a user who holds Full access on it.
    /// </summary>
    public sealed class Tab_UpdateTitle : SequentialWorkflowActivity
    {
        private BusinessLayer.Activities.Check_UserTabPermission_TabEditName check_UserTabPermission_TabEditName1;
        private BusinessLayer.Activities.Update_TabTitle update_TabTitle1;

        public Tab_UpdateTitle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each ActivityBind refers to this workflow by the string "Tab_UpdateTitle", so it must
        /// match the Name assigned at the end. CanModifyActivities is true only while the tree is
        /// built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.check_UserTabPermission_TabEditName1 = new BusinessLayer.Activities.Check_UserTabPermission_TabEditName();
            this.update_TabTitle1 = new BusinessLayer.Activities.Update_TabTitle();
            // 
            // check_UserTabPermission_TabEditName1
            // 
            this.check_UserTabPermission_TabEditName1.Name = "check_UserTabPermission_TabEditName1";
            this.check_UserTabPermission_TabEditName1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabEditName)), new ActivityBind("Tab_UpdateTitle", "TabId"));
            this.check_UserTabPermission_TabEditName1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabEditName)), new ActivityBind("Tab_UpdateTitle", "UserGuid"));
            // 
            // update_TabTitle1
            // 
            this.update_TabTitle1.Name = "update_TabTitle1";
            this.update_TabTitle1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Update_TabTitle)), new ActivityBind("Tab_UpdateTitle", "TabId"));
            this.update_TabTitle1.SetBinding(DependencyProperty.FromName("Title", typeof(BusinessLayer.Activities.Update_TabTitle)), new ActivityBind("Tab_UpdateTitle", "Title"));
            // 
            // Tab_UpdateTitle
            // 
            this.Activities.Add(this.check_UserTabPermission_TabEditName1);
            this.Activities.Add(this.update_TabTitle1);
            this.Name = "Tab_UpdateTitle";
            this.CanModifyActivities = false;
        }

        #region Dependency Properties

        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Tab_UpdateTitle));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Tab_UpdateTitle.UserGuidProperty))); }
            set { base.SetValue(Tab_UpdateTitle.UserGuidProperty, value); }
        }

        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Tab_UpdateTitle));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(Tab_UpdateTitle.TabIdProperty))); }
            set { base.SetValue(Tab_UpdateTitle.TabIdProperty, value); }
        }

        /// <summary>
        /// Passed through unchanged to Update_TabTitle; nothing here checks it for null or length.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(System.String), typeof(Tab_UpdateTitle));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public string Title
        {
            get { return ((string)(base.GetValue(Tab_UpdateTitle.TitleProperty))); }
            set { base.SetValue(Tab_UpdateTitle.TitleProperty, value); }
        }

        #endregion
    }
}
