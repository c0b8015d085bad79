using System;
using System.Collections.Generic;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using BusinessLayer.Exceptions;

namespace BusinessLayer
{
    public class WorkflowHelper
    {
        /// <summary>
        /// Runs the workflow to its end on the calling thread, with the parameters as its
        /// properties; on completion every output value is written back into parameters. An
        /// exception thrown by an activity comes out wrapped in a WorkflowException.
        /// </summary>
        public static void ExecuteWorkflow(Type workflowType, Dictionary<string, object> parameters)
        {
            using (WorkflowRuntime runtime = new WorkflowRuntime())
            {
                ManualWorkflowSchedulerService scheduler = new ManualWorkflowSchedulerService();
                runtime.AddService(scheduler);

                Exception fault = null;
                runtime.WorkflowCompleted += delegate(object sender, WorkflowCompletedEventArgs e)
                {
                    foreach (KeyValuePair<string, object> output in e.OutputParameters)
                        parameters[output.Key] = output.Value;
                };
                runtime.WorkflowTerminated += delegate(object sender, WorkflowTerminatedEventArgs e)
                {
                    fault = e.Exception;
                };

                WorkflowInstance instance = runtime.CreateWorkflow(workflowType, parameters);
                instance.Start();
                scheduler.RunWorkflow(instance.InstanceId);

                if (fault != null)
                    throw new WorkflowException(fault);
            }
        }
    }
}
