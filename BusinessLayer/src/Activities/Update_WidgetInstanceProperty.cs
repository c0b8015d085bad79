/*
 * Loads one widget instance by Id, parses its State text as XML, sets a single child element and
 * writes the XML back as one unformatted string. The other elements of the state are kept, because
 * only the named element is replaced.
 */
using System;
using System.Linq;
using System.Workflow.ComponentModel;
using System.Xml.Linq;
using DataLayer;

namespace BusinessLayer.Activities
{
    /// <summary>
    /// Sets one property in a widget instance's state and keeps the others.
    /// </summary>
    public class Update_WidgetInstanceProperty : Activity
    {
        public Update_WidgetInstanceProperty()
        {
        }

        #region Dependency Properties

        private static DependencyProperty WidgetInstanceIdProperty = DependencyProperty.Register("WidgetInstanceId", typeof(System.Int32), typeof(Update_WidgetInstanceProperty));

        public int WidgetInstanceId
        {
            get { return ((int)(base.GetValue(Update_WidgetInstanceProperty.WidgetInstanceIdProperty))); }
            set { base.SetValue(Update_WidgetInstanceProperty.WidgetInstanceIdProperty, value); }
        }

        /// <summary>
        /// Used as the XML element name inside state, so it must be a valid XML name.
        /// </summary>
        private static DependencyProperty wPropertyProperty = DependencyProperty.Register("wProperty", typeof(System.String), typeof(Update_WidgetInstanceProperty));

        public string wProperty
        {
            get { return ((string)(base.GetValue(Update_WidgetInstanceProperty.wPropertyProperty))); }
            set { base.SetValue(Update_WidgetInstanceProperty.wPropertyProperty, value); }
        }

        private static DependencyProperty wValueProperty = DependencyProperty.Register("wValue", typeof(System.String), typeof(Update_WidgetInstanceProperty));

        public string wValue
        {
            get { return ((string)(base.GetValue(Update_WidgetInstanceProperty.wValueProperty))); }
            set { base.SetValue(Update_WidgetInstanceProperty.wValueProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            {
                // Matched by Id alone. Single throws when no instance, or more than one, has that
                // Id.
                TabWidget tabWidget = db.TabWidgets.Single(p => p.Id == WidgetInstanceId);

                // An instance with no state yet starts from an empty <state>.
                XElement state = string.IsNullOrEmpty(tabWidget.State) ? new XElement("state") : XElement.Parse(tabWidget.State);
                // Adds the element when it is absent and replaces its text when it is present. For
                // example, <state><a>1</a></state> with wProperty b and wValue 2 becomes
                // <state><a>1</a><b>2</b></state>. A null wValue removes the element.
                state.SetElementValue(wProperty, wValue);

                // DisableFormatting keeps the stored text on one line.
                tabWidget.State = state.ToString(SaveOptions.DisableFormatting);

                db.SubmitChanges();
            }
            return ActivityExecutionStatus.Closed;
        }
    }
}
