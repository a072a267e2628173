/*
 * Runs the TestScene workflow synchronously to completion with WorkflowInvoker and gets its output
 * arguments by name.
 */
using System.Collections.Generic;
using System.Activities;
using System.Activities.Statements;
using ActivityLibrary2;

namespace ActivityLibrary2
{
    public class Program
    {
        static void Main(string[] args)
        {
            IDictionary<string, object> outputs = WorkflowInvoker.Invoke(new TestScene());
        }
    }
}
