/*
 * Workflow activity that rewrites the order and column of widgets on one tab. OrderStr lists
 * widget ids, separated by commas, in their new order. Execute matches those ids against the tab's
 * widgets and appends any other widgets already in the target column after them. Every matched
 * widget then gets a 1-based OrderNo and the target ColumnNo, and all changes are saved in one
 * submit.
 */
using System;
using System.ComponentModel.Design;
using System.Collections;
using System.Linq;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using DataLayer;

namespace BusinessLayer.Activities
{
    public class Reorder_TabWidgets : Activity
    {
        #region TabId

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(BusinessLayer.Activities.Reorder_TabWidgets));

        public int TabId
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Activities.Reorder_TabWidgets.TabIdProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Reorder_TabWidgets.TabIdProperty, value);
            }
        }

        #endregion
        #region ColumnNo

        private static DependencyProperty ColumnNoProperty = DependencyProperty.Register("ColumnNo", typeof(System.Int32), typeof(BusinessLayer.Activities.Reorder_TabWidgets));

        public int ColumnNo
        {
            get
            {
                return ((int)(base.GetValue(BusinessLayer.Activities.Reorder_TabWidgets.ColumnNoProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Reorder_TabWidgets.ColumnNoProperty, value);
            }
        }

        #endregion
        #region OrderStr

        private static DependencyProperty OrderStrProperty = DependencyProperty.Register("OrderStr", typeof(System.String), typeof(BusinessLayer.Activities.Reorder_TabWidgets));

        public string OrderStr
        {
            get
            {
                return ((string)(base.GetValue(BusinessLayer.Activities.Reorder_TabWidgets.OrderStrProperty)));
            }
            set
            {
                base.SetValue(BusinessLayer.Activities.Reorder_TabWidgets.OrderStrProperty, value);
            }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ArrayList ids = new ArrayList();
            // OrderStr must not be null, because Split is called on it directly. Empty pieces,
            // such as those from "3,,5" or a trailing comma, are skipped.
            foreach (string idStr in OrderStr.Split(",".ToCharArray()))
            {
                if (idStr.Length > 0)
                    try
                    {
                        // A piece that is not a whole number is silently dropped. The remaining
                        // ids keep their relative order.
                        ids.Add(Convert.ToInt32(idStr));
                    }
                    catch
                    {
                    }
            }

            ArrayList widgets = new ArrayList();
            using (NexusDataContext context = DatabaseHelper.GetDashboardData())
            {
                // Widgets are walked in their current OrderNo order across all columns. Widgets
                // appended below therefore keep their old relative order.
                IOrderedQueryable<TabWidget> query = context.TabWidgets.Where(p => p.TabId == this.TabId).OrderBy(p => p.OrderNo);
                foreach (TabWidget tabWidget in query)
                {
                    // The sign of each entry marks whether it was matched, so this relies on
                    // widget ids being positive. If OrderStr repeats an id, only its first copy is
                    // matched.
                    int i = ids.IndexOf(tabWidget.Id);
                    if (i > -1)
                    {
                        // A negated entry is a matched one. Its position in the list is the
                        // widget's new place.
                        ids[i] = -(int)ids[i];
                        widgets.Add(tabWidget);
                    }
                    else if (tabWidget.ColumnNo == this.ColumnNo)
                    {
                        // A widget that is already in the target column but not listed goes to the
                        // end, also marked as matched.
                        ids.Add(-tabWidget.Id);
                        widgets.Add(tabWidget);
                    }
                }

                // Entries that are still non-negative name no widget on this tab, so they are
                // removed; i-- re-examines the item that shifts into that slot. Trace: OrderStr
                // "7,3,9", column 2 holding widgets 3 and 5, with widget 7 elsewhere, gives
                // [-7,-3,9,-5] and then [7,3,5].
                for (int i = 0; i < ids.Count; i++)
                {
                    if ((int)ids[i] > -1)
                        ids.RemoveAt(i--);
                    else
                        ids[i] = -(int)ids[i];
                }

                foreach (TabWidget tabWidget in widgets)
                {
                    // Continuing the trace, widget 7 gets OrderNo 1, widget 3 gets 2 and widget 5
                    // gets 3, all in ColumnNo 2.
                    tabWidget.OrderNo = ids.IndexOf(tabWidget.Id) + 1;
                    tabWidget.ColumnNo = this.ColumnNo;
                }

                // One SubmitChanges writes every changed row, so a failure leaves none of them
                // saved.
                context.SubmitChanges();
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
