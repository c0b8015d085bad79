// Stand-in for Windows Workflow Foundation 3's runtime: it creates a workflow with its named
// parameters and, through the manual scheduler, runs it on the calling thread, then reports the
// outcome through WorkflowCompleted or WorkflowTerminated.
using System.Collections.Generic;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;

namespace System.Workflow.Runtime
{
    public class WorkflowCompletedEventArgs : EventArgs
    {
        internal WorkflowCompletedEventArgs(Dictionary<string, object> outputParameters)
        {
            OutputParameters = outputParameters;
        }

        public Dictionary<string, object> OutputParameters { get; private set; }
    }

    public class WorkflowTerminatedEventArgs : EventArgs
    {
        internal WorkflowTerminatedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public sealed class WorkflowInstance
    {
        private readonly WorkflowRuntime runtime;
        internal readonly Activity Workflow;

        internal WorkflowInstance(WorkflowRuntime runtime, Activity workflow)
        {
            this.runtime = runtime;
            Workflow = workflow;
            InstanceId = Guid.NewGuid();
        }

        public Guid InstanceId { get; private set; }

        /// <summary>
        /// Hands the instance to the runtime, whose scheduler runs it.
        /// </summary>
        public void Start()
        {
            runtime.Started[InstanceId] = this;
        }
    }

    public class WorkflowRuntime : IDisposable
    {
        internal readonly Dictionary<Guid, WorkflowInstance> Started = new Dictionary<Guid, WorkflowInstance>();

        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;
        public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;

        public void AddService(object service)
        {
            ManualWorkflowSchedulerService scheduler = service as ManualWorkflowSchedulerService;
            if (scheduler != null)
                scheduler.Runtime = this;
        }

        /// <summary>
        /// A new workflow of the type, with each named public property set to its value.
        /// </summary>
        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            Activity workflow = (Activity)Activator.CreateInstance(workflowType);
            foreach (KeyValuePair<string, object> argument in namedArgumentValues)
            {
                PropertyInfo property = workflowType.GetProperty(argument.Key);
                if (property == null)
                    throw new ArgumentException(workflowType.Name + " has no property " + argument.Key, "namedArgumentValues");
                property.SetValue(workflow, argument.Value, null);
            }
            return new WorkflowInstance(this, workflow);
        }

        /// <summary>
        /// Runs a started instance to its end; the outputs are the values of the workflow type's
        /// own public properties.
        /// </summary>
        internal bool Run(Guid instanceId)
        {
            WorkflowInstance instance;
            if (!Started.TryGetValue(instanceId, out instance))
                return false;
            Started.Remove(instanceId);
            try
            {
                instance.Workflow.Execute(new ActivityExecutionContext());
            }
            catch (Exception e)
            {
                if (WorkflowTerminated != null)
                    WorkflowTerminated(this, new WorkflowTerminatedEventArgs(e));
                return true;
            }
            Dictionary<string, object> outputs = new Dictionary<string, object>();
            foreach (PropertyInfo property in instance.Workflow.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                outputs[property.Name] = property.GetValue(instance.Workflow, null);
            if (WorkflowCompleted != null)
                WorkflowCompleted(this, new WorkflowCompletedEventArgs(outputs));
            return true;
        }

        public void Dispose()
        {
            Started.Clear();
        }
    }
}

namespace System.Workflow.Runtime.Hosting
{
    /// <summary>
    /// Runs workflows only when asked, on the thread that asks.
    /// </summary>
    public class ManualWorkflowSchedulerService
    {
        internal WorkflowRuntime Runtime;

        public bool RunWorkflow(Guid workflowInstanceId)
        {
            return Runtime.Run(workflowInstanceId);
        }
    }
}
