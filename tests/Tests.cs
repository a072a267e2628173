/*
 * Runs the activities through WorkflowInvoker, checking the query's first column and the last
 * "To:" line of the SMTP log.
 */
using System;
using System.Activities;
using System.Data;
using System.IO;
using System.Linq;
using ActivityLibrary2;
using Xunit;

public class Tests
{
    /// <summary>
    /// Reads the log path from SMTP_LOG and returns its final "To:" line; Last throws if there is
    /// none.
    /// </summary>
    static string LastTo() => File.ReadLines(Environment.GetEnvironmentVariable("SMTP_LOG")).Last(line => line.StartsWith("To:"));

    /// <summary>
    /// A null server is expected to give the same three rows as "localhost".
    /// </summary>
    [Theory]
    [InlineData("localhost")]
    [InlineData(null)]
    public void AdapterActivityReadsTheQuery(string server)
    {
        var adapter = new AdapterActivity { Server = server, Database = "Mailing", SelectQuery = "SELECT Email FROM Recipients" };
        var table = (DataTable)WorkflowInvoker.Invoke(adapter)["Result"];
        Assert.Equal("ann@example.com, bob@example.com, cleo@example.com", string.Join(", ", table.Select().Select(row => row[0])));
    }

    [Fact]
    public void BulkMailActivityMailsAll()
    {
        var mail = new BulkMailActivity { MailList = new[] { "a@example.com", "b@example.com" }, MailBody = "" };
        Assert.True((bool)WorkflowInvoker.Invoke(mail)["Result"]);
        Assert.Equal("To: a@example.com, b@example.com", LastTo());
    }

    [Fact]
    public void TestSceneMailsRecipients()
    {
        WorkflowInvoker.Invoke(new TestScene());
        // All three queried addresses are expected on one comma-joined line.
        Assert.Equal("To: ann@example.com, bob@example.com, cleo@example.com", LastTo());
    }
}
