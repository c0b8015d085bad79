/*
 * Classifies the user's standing on a tab from that user's UserTab row. The enclosing workflow
 * binds TabId and UserGuid in and reads Result back out. Execute throws when the user has no row
 * for the tab. Otherwise it sets Result to 1, or to 2 when the row's access level includes
 * PowerUser, so a later step can branch on the number.
 */
using System;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Security.Permissions;
using System.Linq;
using DataLayer;

namespace BusinessLayer.Activities
{
    public class Check_UserTabPermission_TabDelete: Activity
    {
        public Check_UserTabPermission_TabDelete()
            : base()
        { }

        private static DependencyProperty TabIdProperty = DependencyProperty.Register("TabId", typeof(int), typeof(Check_UserTabPermission_TabDelete));

        public int TabId
        {
            get { return (int)GetValue(TabIdProperty); }
            set { SetValue(TabIdProperty, value); }
        }

        private static DependencyProperty UserGuidProperty = DependencyProperty.Register("UserGuid", typeof(Guid), typeof(Check_UserTabPermission_TabDelete));

        public Guid UserGuid
        {
            get {return (Guid)GetValue(UserGuidProperty);}
            set { SetValue(UserGuidProperty, value); }
        }

        /// <summary>
        /// Output value: 1 for a user who has a row, 2 for a PowerUser. It stays 0 only on the
        /// throw path, because a normal return always sets 1 or 2.
        /// </summary>
        private static DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(int), typeof(Check_UserTabPermission_TabDelete));

        public int Result
        {
            get {return (int)GetValue(ResultProperty);}
            set { SetValue(ResultProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Reset first so that a value left from an earlier run of the activity cannot leak
            // through when the lookup throws.
            Result = 0;
            // The using block disposes the data context on both paths, including the throw below.
            using (NexusDataContext db = DatabaseHelper.GetDashboardData())
            {
                // The query is deferred, so Count and First each send it to the database. If
                // several rows match, only the first one decides the result.
                IQueryable<UserTab> ut = db.UserTabs.Where(p => p.UserID == UserGuid && p.TabId == TabId);
                if (ut.Count() > 0)
                {
                    Result = 1; //Normal User
                    // This overload tests a stored access-level value directly rather than looking
                    // it up again by user and tab.
                    if (DataLayer.TabAccessLevelFunctions.UserHasPermission(ut.First().AccessLevel, DataLayer.TabAccessLevel.PowerUser))
                    {
                        Result = 2; //Power User
                    }
                }
                else
                {
                    throw new ApplicationException("You do not have sufficient privilages to perform this operation");
                }
            }

            
            return ActivityExecutionStatus.Closed;
        }


    }
}
