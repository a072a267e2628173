// What TestScene.xaml held.
using System.Activities;
using System.Activities.Statements;
using System.Data;
using System.Linq;

namespace ActivityLibrary2
{
    partial class TestScene : Activity
    {
        /// <summary>
        /// Queries recipients into a shared variable, then mails every row's Email value in a
        /// sequence run after it.
        /// </summary>
        void InitializeComponent()
        {
            var recipients = new Variable<DataTable>();
            var adapter = new AdapterActivity { Server = "localhost", Database = "Mailing", SelectQuery = "SELECT Email FROM Recipients", Result = recipients };
            var mail = new BulkMailActivity { MailSubject = "TestScene", MailBody = "Hello" };
            mail.MailList = new InArgument<string[]>(context => recipients.Get(context).Rows.Cast<DataRow>().Select(row => (string)row["Email"]).ToArray());
            this.Implementation = () => new Sequence { Activities = { adapter, mail } };
        }
    }
}
