/*
 * Adds a widget to a tab as a new TabWidget row at the top of column 1, then moves every other
 * column-1 widget on that tab down one place. Execute reads WidgetId, TabId, State, Title and
 * Icon, and looks up the Widget for its default state and name. It inserts the row and hands it to
 * later workflow activities through WidgetInstance. State and Title fall back to the widget's
 * DefaultState and Name when null or empty, and Icon is copied as given.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using DataLayer;

using EntLib;

namespace BusinessLayer.Activities
{
    public class Add_WidgetToTab : Activity
    {
        public Add_WidgetToTab()
        {
        }

        #region Dependency Properties

        /// <summary>
        /// Dependency properties keep their values on the activity instance, so an enclosing
        /// workflow can bind its own properties to these with ActivityBind.
        /// </summary>
        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Add_WidgetToTab));
        
        public int TabId
        {
            get { return ((int)(base.GetValue(Add_WidgetToTab.TabIdProperty))); }
            set { base.SetValue(Add_WidgetToTab.TabIdProperty, value); }
        }
        
        private static DependencyProperty WidgetIdProperty = DependencyProperty.Register("WidgetId", typeof(System.Int32), typeof(Add_WidgetToTab));
        
        public int WidgetId
        {
            get { return ((int)(base.GetValue(Add_WidgetToTab.WidgetIdProperty))); }
            set { base.SetValue(Add_WidgetToTab.WidgetIdProperty, value); }
        }
        
        private static DependencyProperty WidgetInstanceProperty = DependencyProperty.Register("WidgetInstance", typeof(DataLayer.TabWidget), typeof(Add_WidgetToTab));
        
        public TabWidget WidgetInstance
        {
            get { return ((TabWidget)(base.GetValue(Add_WidgetToTab.WidgetInstanceProperty))); }
            set { base.SetValue(Add_WidgetToTab.WidgetInstanceProperty, value); }
        }
        
        private static DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(System.String), typeof(Add_WidgetToTab));
        
        public string State
        {
            get { return ((string)(base.GetValue(Add_WidgetToTab.StateProperty))); }
            set { base.SetValue(Add_WidgetToTab.StateProperty, value); }
        }
        
        private static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(System.String), typeof(Add_WidgetToTab));
        
        public string Title
        {
            get { return ((string)(base.GetValue(Add_WidgetToTab.TitleProperty))); }
            set { base.SetValue(Add_WidgetToTab.TitleProperty, value); }
        }
        
        private static DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(System.String), typeof(Add_WidgetToTab));
        
        public string Icon
        {
            get { return ((string)(base.GetValue(Add_WidgetToTab.IconProperty))); }
            set { base.SetValue(Add_WidgetToTab.IconProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                // Single throws if no widget, or more than one, has this ID, which faults the
                // activity before anything is inserted.
                Widget widget = context.Widgets.Single(p => p.ID == WidgetId);
                
                // create an instance of the widget to keep track of its position
                TabWidget tabWidget = new TabWidget();
                // Placement is fixed at column 1, position 1, and the loop below makes room by
                // pushing the existing widgets down.
                tabWidget.ColumnNo = 1;
                tabWidget.CreatedDate = DateTime.Now;
                tabWidget.Expanded = true;
                tabWidget.LastUpdate = DateTime.Now;
                tabWidget.OrderNo = 1;

                // Note: this overrides the defaultstate property
                if (State != null && State.Length > 0)
                    tabWidget.State = State;
                else
                    tabWidget.State = widget.DefaultState;

                tabWidget.TabId = TabId;
                
                // Set widget title
                if (Title != null && Title.Length > 0)
                    tabWidget.Title = Title;
                else
                    tabWidget.Title = widget.Name;
                
                tabWidget.WidgetId = WidgetId;
                tabWidget.Icon = Icon;
                tabWidget.Height = 0;
                
                // The row is inserted through DatabaseHelper rather than through this context. The
                // filter below compares against tabWidget.Id, so this insert has to assign the Id
                // for the new row to be left out of the shift.
                DatabaseHelper.Insert(tabWidget);
                
                // This is the output for later activities, set before the shift, so it holds the
                // row as it was inserted.
                WidgetInstance = tabWidget;
                
                // increase order counter in given column
                var widgets = context.TabWidgets.Where(p => p.ColumnNo == 1 && p.TabId == TabId && p.Id != tabWidget.Id);
                // Example: column-1 widgets at orders 1 and 2 become 2 and 3, which leaves order 1
                // to the new widget, and widgets in other columns or tabs are untouched.
                foreach (var w in widgets)
                {
                    w.OrderNo++;
                }

                // The timed log is created just before SubmitChanges and disposed just after, so
                // it spans the write of the order changes.
                var logger = new EntTimedLog("", "AddWidgetToTabX");
                
                // The OrderNo increments are the only changes this context tracks, so this submit
                // writes the shift.
                context.SubmitChanges();

                logger.Dispose();
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
