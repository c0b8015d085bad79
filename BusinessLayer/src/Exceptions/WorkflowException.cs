/*
 * Wraps another exception, reusing its message and keeping it as the inner exception.
 */
using System;

namespace BusinessLayer.Exceptions
{
    class WorkflowException: ApplicationException
    {
        public WorkflowException(Exception actualException):base(actualException.Message, actualException)
        { }
    }
}
