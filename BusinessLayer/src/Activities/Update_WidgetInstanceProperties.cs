/*
 * Replaces a widget instance's stored state with XML built from a dictionary of name and value
 * pairs. Execute loads the TabWidget row by WidgetInstanceId and builds a state element with one
 * child per key. It then saves that element as a compact string. The old state is overwritten
 * entirely, not merged, so a key missing from the dictionary disappears from the stored state.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Linq;
using DataLayer;
using System.Xml.Linq;

namespace BusinessLayer.Activities
{
    public class Update_WidgetInstanceProperties: Activity
    {
        public Update_WidgetInstanceProperties()
            : base()
        { }

        private static DependencyProperty WidgetInstanceIdProperty = DependencyProperty.Register("WidgetInstanceId", typeof(int), typeof(Update_WidgetInstanceProperties));

        public int WidgetInstanceId
        {
            get { return (int)GetValue(WidgetInstanceIdProperty); }
            set { SetValue(WidgetInstanceIdProperty, value); }
        }

        /// <summary>
        /// Each key becomes an XML element name, so it must be a valid XML name or the XElement
        /// constructor throws. A null dictionary makes the loop throw.
        /// </summary>
        private static DependencyProperty wPropertiesProperty = DependencyProperty.Register("wProperties", typeof(Dictionary<string, string>), typeof(Update_WidgetInstanceProperties));

        public Dictionary<string, string> wProperties
        {
            get { return (Dictionary<string, string>)GetValue(wPropertiesProperty); }
            set { SetValue(wPropertiesProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            {
                // Single throws when the instance ID matches no row, before any state is built.
                TabWidget tabWidget = db.TabWidgets.Single(p => p.Id == WidgetInstanceId);


                XElement state = new XElement("state");

                // For example, {"count":"5"} produces <state><count>5</count></state>. An empty
                // dictionary produces <state />, which clears every stored property.
                foreach (string key in wProperties.Keys)
                {
                    XElement property = new XElement(key);
                    // Setting Value escapes characters such as < and &, so a value is stored as
                    // text and never as nested markup.
                    property.Value = wProperties[key];
                    state.Add(property);
                }

                // DisableFormatting leaves out indentation and line breaks, which keeps the stored
                // string as short as possible.
                tabWidget.State = state.ToString(SaveOptions.DisableFormatting);
                
                db.SubmitChanges();
            }
            return ActivityExecutionStatus.Closed;
        }
    }
}
