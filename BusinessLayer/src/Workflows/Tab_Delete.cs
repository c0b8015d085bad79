/*
 * Runs three steps in order: the delete-permission check, an if/else that picks which delete to
 * perform, and a settings update with NewActiveTabId. The branch choice depends on the check's
 * Result, so the check must run first, and the settings update runs after either branch. All
 * children share this workflow's UserGuid and TabId through bindings.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;

namespace BusinessLayer.Workflows
{
    /// <summary>
    /// Workflow that deletes a tab: a power user's delete removes the tab for everyone, anyone else's
    /// only removes their own link to it. Then NewActiveTabId, when above 0, becomes the active tab.
    /// </summary>
    public sealed class Tab_Delete : SequentialWorkflowActivity
    {
        private BusinessLayer.Activities.Check_UserTabPermission_TabDelete check_UserTabPermission_TabDelete1;
        private BusinessLayer.Activities.Delete_Tab delete_Tab1;
        private BusinessLayer.Activities.Delete_TabLink delete_TabLink1;
        private BusinessLayer.Activities.Update_UserSettings update_UserSettings1;
        /// <summary>
        /// Branches are tried in order. isPowerUserBranch has a code condition and elseBranch has
        /// none, so elseBranch runs whenever the condition is false.
        /// </summary>
        private IfElseActivity ifElseActivity1;
        private IfElseBranchActivity isPowerUserBranch;
        private IfElseBranchActivity elseBranch;

        public Tab_Delete()
        {
            InitializeComponent();
        }

        /// <summary>
        /// update_UserSettings1 receives UserGuid as its UserId, and NewActiveTabId rather than
        /// TabId as its TabId.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.check_UserTabPermission_TabDelete1 = new BusinessLayer.Activities.Check_UserTabPermission_TabDelete();
            this.delete_Tab1 = new BusinessLayer.Activities.Delete_Tab();
            this.delete_TabLink1 = new BusinessLayer.Activities.Delete_TabLink();
            this.update_UserSettings1 = new BusinessLayer.Activities.Update_UserSettings();
            this.ifElseActivity1 = new IfElseActivity();
            this.isPowerUserBranch = new IfElseBranchActivity();
            this.elseBranch = new IfElseBranchActivity();
            // 
            // ifElseActivity1
            // 
            CodeCondition isPowerUser = new CodeCondition();
            isPowerUser.Condition += new EventHandler<ConditionalEventArgs>(this.IsPowerUser);
            this.isPowerUserBranch.Condition = isPowerUser;
            this.isPowerUserBranch.Activities.Add(this.delete_Tab1);
            this.elseBranch.Activities.Add(this.delete_TabLink1);
            this.ifElseActivity1.Activities.Add(this.isPowerUserBranch);
            this.ifElseActivity1.Activities.Add(this.elseBranch);
            this.ifElseActivity1.Name = "ifElseActivity1";
            // 
            // check_UserTabPermission_TabDelete1
            // 
            this.check_UserTabPermission_TabDelete1.Name = "check_UserTabPermission_TabDelete1";
            this.check_UserTabPermission_TabDelete1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabDelete)), new ActivityBind("Tab_Delete", "TabId"));
            this.check_UserTabPermission_TabDelete1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabDelete)), new ActivityBind("Tab_Delete", "UserGuid"));
            // 
            // delete_Tab1
            // 
            this.delete_Tab1.Name = "delete_Tab1";
            this.delete_Tab1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Delete_Tab)), new ActivityBind("Tab_Delete", "TabId"));
            this.delete_Tab1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Delete_Tab)), new ActivityBind("Tab_Delete", "UserGuid"));
            // 
            // delete_TabLink1
            // 
            this.delete_TabLink1.Name = "delete_TabLink1";
            this.delete_TabLink1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Delete_TabLink)), new ActivityBind("Tab_Delete", "TabId"));
            this.delete_TabLink1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Delete_TabLink)), new ActivityBind("Tab_Delete", "UserGuid"));
            // 
            // update_UserSettings1
            // 
            this.update_UserSettings1.Name = "update_UserSettings1";
            this.update_UserSettings1.SetBinding(DependencyProperty.FromName("UserId", typeof(BusinessLayer.Activities.Update_UserSettings)), new ActivityBind("Tab_Delete", "UserGuid"));
            this.update_UserSettings1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Update_UserSettings)), new ActivityBind("Tab_Delete", "NewActiveTabId"));
            // 
            // Tab_Delete
            // 
            this.Activities.Add(this.check_UserTabPermission_TabDelete1);
            this.Activities.Add(this.ifElseActivity1);
            this.Activities.Add(this.update_UserSettings1);
            this.Name = "Tab_Delete";
            this.CanModifyActivities = false;
        }

        /// <summary>
        /// The check's Result is 2 for a power user.
        /// </summary>
        private void IsPowerUser(object sender, ConditionalEventArgs e)
        {
            // Read after the check has run, since the check comes before the if/else in the
            // sequence. Any other value, such as 1, gives false and sends control to elseBranch,
            // which runs Delete_TabLink.
            e.Result = this.check_UserTabPermission_TabDelete1.Result == 2;
        }

        #region Dependency Properties

        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Tab_Delete));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Tab_Delete.UserGuidProperty))); }
            set { base.SetValue(Tab_Delete.UserGuidProperty, value); }
        }

        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Tab_Delete));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(Tab_Delete.TabIdProperty))); }
            set { base.SetValue(Tab_Delete.TabIdProperty, value); }
        }

        /// <summary>
        /// Bound only to the settings update; the deleted TabId itself is never passed there.
        /// </summary>
        public static DependencyProperty NewActiveTabIdProperty = DependencyProperty.Register("NewActiveTabId", typeof(System.Int32), typeof(Tab_Delete));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int NewActiveTabId
        {
            get { return ((int)(base.GetValue(Tab_Delete.NewActiveTabIdProperty))); }
            set { base.SetValue(Tab_Delete.NewActiveTabIdProperty, value); }
        }

        #endregion
    }
}
