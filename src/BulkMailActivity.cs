/*
 * Sends one email to every address in a list through an SMTP server on localhost, as an
 * asynchronous workflow activity that returns true once the send finishes. BeginExecute builds the
 * message and starts Send through the delegate's BeginInvoke. The delegate is stored in UserState
 * so that EndExecute can get it back and call EndInvoke. An exception thrown while sending comes
 * out of EndInvoke.
 */
using System;
using System.Linq;
using System.Activities;
using System.Net.Mail;

namespace ActivityLibrary2
{
    public sealed class BulkMailActivity : AsyncCodeActivity<bool>
    {
        public InArgument<string[]> MailList { get; set; }
        public InArgument<string> MailBody { get; set; }
        public InArgument<string> MailSubject { get; set; }
        
        SmtpClient smtp;

        public BulkMailActivity()
        {
              smtp = new SmtpClient("localhost");
        }

        protected override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
        {
            
            var message = new MailMessage()
            {
                Body = this.MailBody.Get(context),
                Subject = this.MailSubject.Get(context),
                From = new MailAddress("admin@workflow.example")
                
            };
            // The addresses are joined with commas so that To.Add parses them as a single list,
            // putting all recipients on one message.
            message.To.Add(string.Join(",",this.MailList.Get(context)));
            Func<MailMessage, bool> asyncWork = this.Send;
            context.UserState = asyncWork;

            return asyncWork.BeginInvoke(message,callback, state);
        }
        protected override bool EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
        {
            Func<MailMessage,bool> func = (Func<MailMessage,bool>)context.UserState;
          return  func.EndInvoke(result);
        }

        private bool Send(MailMessage message)
        {
            // The lock stops overlapping sends, because one SmtpClient is shared by every
            // execution of this activity instance.
            lock (smtp) smtp.Send(message);
            return true;
        }
    }
}
