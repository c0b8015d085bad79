// Stand-in for Windows Workflow Foundation 3's activities: a sequential workflow, and the
// if/else that runs the first branch whose condition holds.
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities
{
    public class SequentialWorkflowActivity : CompositeActivity
    {
    }

    public sealed class ConditionalEventArgs : EventArgs
    {
        public bool Result { get; set; }
    }

    public sealed class CodeCondition
    {
        public event EventHandler<ConditionalEventArgs> Condition;

        internal bool Evaluate(Activity activity)
        {
            ConditionalEventArgs e = new ConditionalEventArgs();
            if (Condition != null)
                Condition(activity, e);
            return e.Result;
        }
    }

    public sealed class IfElseBranchActivity : CompositeActivity
    {
        public CodeCondition Condition { get; set; }
    }

    public sealed class IfElseActivity : CompositeActivity
    {
        /// <summary>
        /// Runs the first branch whose condition is true, or that has none.
        /// </summary>
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            foreach (IfElseBranchActivity branch in Activities)
                if (branch.Condition == null || branch.Condition.Evaluate(branch))
                    return branch.Execute(executionContext);
            return ActivityExecutionStatus.Closed;
        }
    }
}
