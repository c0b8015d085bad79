/*
 * Saves a tab's four column widths and its inner HTML in one database write. The enclosing
 * workflow binds TabId, C1 to C4 and innerHTML before Execute runs. Execute loads the Tab row,
 * copies all five values onto it and submits. The activity does no permission check of its own, so
 * it depends on running after one in the same workflow.
 */
using System;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using DataLayer;
using System.Linq;

namespace BusinessLayer.Activities
{
    public class Update_TabColumnWidths: Activity
    {
        public Update_TabColumnWidths()
            : base()
        { }

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(int), typeof(Update_TabColumnWidths));

        public int TabId
        {
            get { return (int)GetValue(TabIdProperty); }
            set { SetValue(TabIdProperty, value); }
        }

        /// <summary>
        /// Each width is a byte, from 0 to 255. Nothing here checks that the four widths add up to
        /// any total or that any of them is nonzero.
        /// </summary>
        private static DependencyProperty C1Property = DependencyProperty.Register("C1", typeof(Byte), typeof(Update_TabColumnWidths));

        public Byte C1
        {
            get { return (Byte)GetValue(C1Property); }
            set { SetValue(C1Property, value); }
        }

        private static DependencyProperty C2Property = DependencyProperty.Register("C2", typeof(Byte), typeof(Update_TabColumnWidths));

        public Byte C2
        {
            get { return (Byte)GetValue(C2Property); }
            set { SetValue(C2Property, value); }
        }

        private static DependencyProperty C3Property = DependencyProperty.Register("C3", typeof(Byte), typeof(Update_TabColumnWidths));

        public Byte C3
        {
            get { return (Byte)GetValue(C3Property); }
            set { SetValue(C3Property, value); }
        }

        private static DependencyProperty C4Property = DependencyProperty.Register("C4", typeof(Byte), typeof(Update_TabColumnWidths));

        public Byte C4
        {
            get { return (Byte)GetValue(C4Property); }
            set { SetValue(C4Property, value); }
        }

        /// <summary>
        /// The lower-case name is part of the contract: the workflow's binding and the Facade's
        /// dictionary key both use "innerHTML".
        /// </summary>
        private static DependencyProperty innerHTMLProperty = DependencyProperty.Register("innerHTML", typeof(string), typeof(Update_TabColumnWidths));

        public string innerHTML
        {
            get { return (string)GetValue(innerHTMLProperty); }
            set { SetValue(innerHTMLProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Update the values
            using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            {
                // Single throws when no tab has this ID, or when more than one does. Either way
                // the workflow faults before any column is written.
                Tab tab = db.Tabs.Single(p => p.ID == TabId);

                tab.PanelWidth_1 = C1;
                tab.PanelWidth_2 = C2;
                tab.PanelWidth_3 = C3;
                tab.PanelWidth_4 = C4;
                tab.InnerHTML = innerHTML;
                // A single SubmitChanges call sends the four widths and the HTML together, so they
                // are written as one unit rather than one field at a time.
                db.SubmitChanges();
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
