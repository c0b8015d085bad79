/*
 * Runs the widget edit-title permission check for the user and tab, then sets one element of the
 * widget instance's XML state through Update_WidgetInstanceProperty. Five inputs flow in through
 * bindings: UserGuid and TabId reach only the check, while WidgetInstanceId, wProperty and wValue
 * reach only the update. The check is first in the sequence, so it runs before any state is
 * written, and the update keeps every other element of the state.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;

namespace BusinessLayer.Workflows
{
    /// <summary>
    /// Workflow that sets one property of a widget instance's state.
    /// </summary>
    public sealed class WidgetInstance_UpdateProperty : SequentialWorkflowActivity
    {
        /// <summary>
        /// Added to the sequence before the update, which is what makes the check run first.
        /// </summary>
        private BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle check_UserTabPermission_WidgetEditTitle1;
        private BusinessLayer.Activities.Update_WidgetInstanceProperty update_WidgetInstanceProperty1;

        public WidgetInstance_UpdateProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binding strings refer to this workflow as "WidgetInstance_UpdateProperty", the Name set
        /// at the end. The FromName strings must match the names registered on each child.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.check_UserTabPermission_WidgetEditTitle1 = new BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle();
            this.update_WidgetInstanceProperty1 = new BusinessLayer.Activities.Update_WidgetInstanceProperty();
            // 
            // check_UserTabPermission_WidgetEditTitle1
            // 
            this.check_UserTabPermission_WidgetEditTitle1.Name = "check_UserTabPermission_WidgetEditTitle1";
            this.check_UserTabPermission_WidgetEditTitle1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle)), new ActivityBind("WidgetInstance_UpdateProperty", "TabId"));
            this.check_UserTabPermission_WidgetEditTitle1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_WidgetEditTitle)), new ActivityBind("WidgetInstance_UpdateProperty", "UserGuid"));
            // 
            // update_WidgetInstanceProperty1
            // 
            this.update_WidgetInstanceProperty1.Name = "update_WidgetInstanceProperty1";
            this.update_WidgetInstanceProperty1.SetBinding(DependencyProperty.FromName("WidgetInstanceId", typeof(BusinessLayer.Activities.Update_WidgetInstanceProperty)), new ActivityBind("WidgetInstance_UpdateProperty", "WidgetInstanceId"));
            this.update_WidgetInstanceProperty1.SetBinding(DependencyProperty.FromName("wProperty", typeof(BusinessLayer.Activities.Update_WidgetInstanceProperty)), new ActivityBind("WidgetInstance_UpdateProperty", "wProperty"));
            this.update_WidgetInstanceProperty1.SetBinding(DependencyProperty.FromName("wValue", typeof(BusinessLayer.Activities.Update_WidgetInstanceProperty)), new ActivityBind("WidgetInstance_UpdateProperty", "wValue"));
            // 
            // WidgetInstance_UpdateProperty
            // 
            this.Activities.Add(this.check_UserTabPermission_WidgetEditTitle1);
            this.Activities.Add(this.update_WidgetInstanceProperty1);
            this.Name = "WidgetInstance_UpdateProperty";
            this.CanModifyActivities = false;
        }

        #region Dependency Properties

        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(WidgetInstance_UpdateProperty));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(WidgetInstance_UpdateProperty.UserGuidProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperty.UserGuidProperty, value); }
        }

        /// <summary>
        /// Used only for the permission check.
        /// </summary>
        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(WidgetInstance_UpdateProperty));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return ((int)(base.GetValue(WidgetInstance_UpdateProperty.TabIdProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperty.TabIdProperty, value); }
        }

        /// <summary>
        /// The update finds the instance by this id alone and does not compare it with TabId.
        /// </summary>
        public static DependencyProperty WidgetInstanceIdProperty = DependencyProperty.Register("WidgetInstanceId", typeof(System.Int32), typeof(WidgetInstance_UpdateProperty));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int WidgetInstanceId
        {
            get { return ((int)(base.GetValue(WidgetInstance_UpdateProperty.WidgetInstanceIdProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperty.WidgetInstanceIdProperty, value); }
        }

        /// <summary>
        /// Becomes the XML element name under state, so it must be a valid XML name.
        /// </summary>
        public static DependencyProperty wPropertyProperty = DependencyProperty.Register("wProperty", typeof(System.String), typeof(WidgetInstance_UpdateProperty));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public string wProperty
        {
            get { return ((string)(base.GetValue(WidgetInstance_UpdateProperty.wPropertyProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperty.wPropertyProperty, value); }
        }

        /// <summary>
        /// For example, wProperty "color" with wValue "red" leaves &lt;color&gt;red&lt;/color&gt;
        /// in the state. A null value removes that element instead.
        /// </summary>
        public static DependencyProperty wValueProperty = DependencyProperty.Register("wValue", typeof(System.String), typeof(WidgetInstance_UpdateProperty));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public string wValue
        {
            get { return ((string)(base.GetValue(WidgetInstance_UpdateProperty.wValueProperty))); }
            set { base.SetValue(WidgetInstance_UpdateProperty.wValueProperty, value); }
        }

        #endregion
    }
}
