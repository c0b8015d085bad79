/*
 * Workflow that resizes a tab's columns by running two child activities in sequence:
 * Check_UserTabPermission_TabChangeLayout first, then Update_TabColumnWidths. The caller supplies
 * TabId, UserGuid, C1 to C4 and innerHTML as workflow parameters. InitializeComponent binds each
 * child's properties to these by name, so the values flow down without copying code. If the first
 * child throws, the update never runs.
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
using BusinessLayer.Activities;

namespace BusinessLayer.Workflows
{
    public sealed class Tab_ResizeColumns : SequentialWorkflowActivity
    {
        public Tab_ResizeColumns()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The public static registration lets ActivityBind("Tab_ResizeColumns", "TabId") and the
        /// runtime's parameter setting find this property by name.
        /// </summary>
        public static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(int), typeof(Tab_ResizeColumns));

        /// <summary>
        /// These attributes show the property in the workflow designer's property grid under Misc
        /// and have its value serialised by the designer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public int TabId
        {
            get { return (int)GetValue(TabIdProperty); }
            set { SetValue(TabIdProperty, value); }
        }

        /// <summary>
        /// The name "innerHTML" must match the key the Facade passes and the property bound on
        /// Update_TabColumnWidths.
        /// </summary>
        public static DependencyProperty innerHTMLProperty = DependencyProperty.Register("innerHTML", typeof(string), typeof(Tab_ResizeColumns));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public string innerHTML
        {
            get { return (string)GetValue(innerHTMLProperty); }
            set { SetValue(innerHTMLProperty, value); }
        }

        /// <summary>
        /// UserGuid is bound only to the permission check. The update activity never sees it.
        /// </summary>
        public static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(Guid), typeof(Tab_ResizeColumns));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Guid UserGuid
        {
            get { return (Guid)GetValue(UserGuidProperty); }
            set { SetValue(UserGuidProperty, value); }
        }

        /// <summary>
        /// C1 has the same Byte type as Update_TabColumnWidths.C1, so the bound value passes
        /// through without any conversion.
        /// </summary>
        public static DependencyProperty C1Property = DependencyProperty.Register("C1", typeof(Byte), typeof(Tab_ResizeColumns));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Byte C1
        {
            get { return (Byte)GetValue(C1Property); }
            set { SetValue(C1Property, value); }
        }

        public static DependencyProperty C2Property = DependencyProperty.Register("C2", typeof(Byte), typeof(Tab_ResizeColumns));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Byte C2
        {
            get { return (Byte)GetValue(C2Property); }
            set { SetValue(C2Property, value); }
        }

        public static DependencyProperty C3Property = DependencyProperty.Register("C3", typeof(Byte), typeof(Tab_ResizeColumns));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Byte C3
        {
            get { return (Byte)GetValue(C3Property); }
            set { SetValue(C3Property, value); }
        }

        public static DependencyProperty C4Property = DependencyProperty.Register("C4", typeof(Byte), typeof(Tab_ResizeColumns));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Misc")]
        public Byte C4
        {
            get { return (Byte)GetValue(C4Property); }
            set { SetValue(C4Property, value); }
        }




        /// <summary>
        /// CanModifyActivities is true while the children are created and added, then set back to
        /// false to lock the tree. The order of the Activities.Add calls sets the order in which
        /// the children run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.update_TabColumnWidths1 = new BusinessLayer.Activities.Update_TabColumnWidths();
            this.check_UserTabPermission_TabChangeLayout1 = new BusinessLayer.Activities.Check_UserTabPermission_TabChangeLayout();
            // 
            // update_TabColumnWidths1
            // 
            this.update_TabColumnWidths1.Name = "update_TabColumnWidths1";
            this.update_TabColumnWidths1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Update_TabColumnWidths)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "TabId"));
            this.update_TabColumnWidths1.SetBinding(DependencyProperty.FromName("C1", typeof(BusinessLayer.Activities.Update_TabColumnWidths)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "C1"));
            this.update_TabColumnWidths1.SetBinding(DependencyProperty.FromName("C2", typeof(BusinessLayer.Activities.Update_TabColumnWidths)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "C2"));
            this.update_TabColumnWidths1.SetBinding(DependencyProperty.FromName("C3", typeof(BusinessLayer.Activities.Update_TabColumnWidths)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "C3"));
            this.update_TabColumnWidths1.SetBinding(DependencyProperty.FromName("C4", typeof(BusinessLayer.Activities.Update_TabColumnWidths)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "C4"));
            this.update_TabColumnWidths1.SetBinding(DependencyProperty.FromName("innerHTML", typeof(BusinessLayer.Activities.Update_TabColumnWidths)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "innerHTML"));
            // 
            // check_UserTabPermission_TabChangeLayout1
            // 
            this.check_UserTabPermission_TabChangeLayout1.Name = "check_UserTabPermission_TabChangeLayout1";
            this.check_UserTabPermission_TabChangeLayout1.SetBinding(DependencyProperty.FromName("TabId", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabChangeLayout)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "TabId"));
            this.check_UserTabPermission_TabChangeLayout1.SetBinding(DependencyProperty.FromName("UserGuid", typeof(BusinessLayer.Activities.Check_UserTabPermission_TabChangeLayout)), new System.Workflow.ComponentModel.ActivityBind("Tab_ResizeColumns", "UserGuid"));
            // 
            // Tab_ResizeColumns
            // 
            this.Activities.Add(this.check_UserTabPermission_TabChangeLayout1);
            this.Activities.Add(this.update_TabColumnWidths1);
            this.Name = "Tab_ResizeColumns";
            this.CanModifyActivities = false;

        }

        /// <summary>
        /// Runs first. Its TabId and UserGuid are bound to this workflow's properties.
        /// </summary>
        private BusinessLayer.Activities.Check_UserTabPermission_TabChangeLayout check_UserTabPermission_TabChangeLayout1;

        /// <summary>
        /// Runs second, and only if the check before it completed. It receives TabId, C1 to C4 and
        /// innerHTML, but not UserGuid.
        /// </summary>
        private BusinessLayer.Activities.Update_TabColumnWidths update_TabColumnWidths1;



    }
}
