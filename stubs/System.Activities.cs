// A stand-in for the .NET Framework workflow runtime: what ActivityLibrary2 calls, run in order.
using System.Collections.Generic;

namespace System.Activities
{
    /// <summary>
    /// Runs activities synchronously: a Sequence runs its children in order, and a code activity
    /// keeps Execute's value in Result and returns it keyed "Result".
    /// </summary>
    public class CodeActivityContext { }

    public class AsyncCodeActivityContext : CodeActivityContext
    {
        public object UserState { get; set; }
    }

    public abstract class Activity
    {
        protected Func<Activity> Implementation { get; set; }

        internal virtual IDictionary<string, object> Run() => this.Implementation().Run();
    }

    public abstract class CodeActivity<TResult> : Activity
    {
        public Variable<TResult> Result { get; set; } = new Variable<TResult>();

        protected abstract TResult Execute(CodeActivityContext context);

        internal override IDictionary<string, object> Run()
        {
            this.Result.Value = this.Execute(new AsyncCodeActivityContext());
            return new Dictionary<string, object> { { "Result", this.Result.Value } };
        }
    }

    public abstract class AsyncCodeActivity<TResult> : CodeActivity<TResult>
    {
        protected abstract IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state);
        protected abstract TResult EndExecute(AsyncCodeActivityContext context, IAsyncResult result);

        /// <summary>
        /// Unlike WF, which waits for the callback, this calls EndExecute as soon as BeginExecute
        /// returns, with a null callback.
        /// </summary>
        protected override TResult Execute(CodeActivityContext context) =>
            this.EndExecute((AsyncCodeActivityContext)context, this.BeginExecute((AsyncCodeActivityContext)context, null, null));
    }

    public class Variable<T>
    {
        internal T Value;

        public T Get(CodeActivityContext context) => this.Value;
    }

    // A struct: never set, it reads as default(T), as in WF.
    public struct InArgument<T>
    {
        readonly Func<CodeActivityContext, T> expression;

        public InArgument(Func<CodeActivityContext, T> expression) => this.expression = expression;

        public T Get(CodeActivityContext context) => this.expression == null ? default(T) : this.expression(context);

        public static implicit operator InArgument<T>(T constant) => new InArgument<T>(context => constant);
    }

    public static class WorkflowInvoker
    {
        public static IDictionary<string, object> Invoke(Activity workflow) => workflow.Run();
    }
}

namespace System.Activities.Statements
{
    public class Sequence : Activity
    {
        public List<Activity> Activities { get; } = new List<Activity>();

        internal override IDictionary<string, object> Run()
        {
            this.Activities.ForEach(activity => activity.Run());
            return new Dictionary<string, object>();
        }
    }
}

namespace System.Activities.XamlIntegration
{
    class Namespace { }
}
