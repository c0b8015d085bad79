/*
 * Opens a dashboard data context, counts the user's live links to the tab, stores the yes-or-no
 * answer in Result and closes at once. TabId and UserGuid are read from dependency properties,
 * which a containing workflow fills through bindings and from which it reads Result back
 * afterwards.
 */
using System;
using System.Linq;
using System.Workflow.ComponentModel;
using DataLayer;

namespace BusinessLayer.Activities
{
    /// <summary>
    /// Answers in Result whether the user may read the tab: true when the user has a link to it
    /// that is not Deleted. Unlike the other checks it does not throw.
    /// </summary>
    public class Check_UserTabPermission_TabRead : Activity
    {
        public Check_UserTabPermission_TabRead()
        {
        }

        #region Dependency Properties

        /// <summary>
        /// Registered under the name "TabId", which workflow bindings look up by string through
        /// DependencyProperty.FromName, so renaming it breaks those bindings.
        /// </summary>
        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(System.Int32), typeof(Check_UserTabPermission_TabRead));

        public int TabId
        {
            get { return ((int)(base.GetValue(Check_UserTabPermission_TabRead.TabIdProperty))); }
            set { base.SetValue(Check_UserTabPermission_TabRead.TabIdProperty, value); }
        }

        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(System.Guid), typeof(Check_UserTabPermission_TabRead));

        public Guid UserGuid
        {
            get { return ((Guid)(base.GetValue(Check_UserTabPermission_TabRead.UserGuidProperty))); }
            set { base.SetValue(Check_UserTabPermission_TabRead.UserGuidProperty, value); }
        }

        private static DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(System.Boolean), typeof(Check_UserTabPermission_TabRead));

        public bool Result
        {
            get { return ((bool)(base.GetValue(Check_UserTabPermission_TabRead.ResultProperty))); }
            set { base.SetValue(Check_UserTabPermission_TabRead.ResultProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            {
                // Both ids must match and the link must not be Deleted. For example, one deleted
                // and one live link give a count of 1, so true; no live link gives a count of 0,
                // so false.
                Result = db.UserTabs.Where(p => p.UserID == UserGuid && p.TabId == TabId && !p.Deleted).Count() > 0;
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
