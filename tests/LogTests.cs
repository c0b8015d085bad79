/*
 * Checks how EntLibHelper and EntTimedLog write log entries, by sending System.Diagnostics trace
 * output into a string and searching it. The constructor adds a listener and Dispose removes it
 * again, because Trace.Listeners is shared by the whole process. A fake worker request gives a
 * fixed peer address and, when asked, an X-Forwarded-For header, so the expected client address is
 * known in advance. The assertions fix which log field each argument lands in.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Web.Hosting;
using EntLib;
using Xunit;

namespace Tests
{
    public class LogTests : IDisposable
    {
        private readonly StringWriter written = new StringWriter();
        private readonly TextWriterTraceListener listener;

        public LogTests()
        {
            listener = new TextWriterTraceListener(written);
            Trace.Listeners.Add(listener);
            Host.SetRequest();
            // The default request carries no forwarding header; the UserIP test replaces it.
            HttpContext.Current = new HttpContext(new ForwardedRequest(null));
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
        }

        private string Logged
        {
            // Flushing first puts anything the listener has buffered into the string before it is
            // read.
            get { listener.Flush(); return written.ToString(); }
        }

        /// <summary>
        /// A request from a peer at 10.0.0.2, forwarded for the given address when there is one.
        /// </summary>
        private class ForwardedRequest : SimpleWorkerRequest
        {
            private readonly string forwardedFor;

            public ForwardedRequest(string forwardedFor)
                : base("/", "/", "", "", TextWriter.Null)
            {
                this.forwardedFor = forwardedFor;
            }

            public override string GetRemoteAddress()
            {
                return "10.0.0.2";
            }

            public override string[][] GetUnknownRequestHeaders()
            {
                // Unknown headers come back as name and value pairs; a null address gives no extra
                // header.
                return forwardedFor == null ? new string[0][] : new[] { new[] { "X-Forwarded-For", forwardedFor } };
            }
        }

        [Fact]
        public void UserIP_puts_the_forwarded_address_before_the_peer()
        {
            HttpContext.Current = new HttpContext(new ForwardedRequest("192.0.2.7"));
            // With a forwarding header, the forwarded address is expected first and the peer
            // second, separated by a comma with no space.
            Assert.Equal("192.0.2.7,10.0.0.2", EntLibHelper.UserIP);

            HttpContext.Current = new HttpContext(new ForwardedRequest(null));
            Assert.Equal("10.0.0.2", EntLibHelper.UserIP);
        }

        [Fact]
        public void Log_TimedLog_puts_each_value_where_its_comments_say()
        {
            // The expected fields put the user under AppDomainName, the client address under
            // ManagedThreadName, the duration 3 under ProcessId and the machine name under
            // ProcessName.
            EntLibHelper.Log_TimedLog(DateTime.Now, "alice", "Tab_Create", "7:Home", 3);

            Assert.Contains("Title: Tab_Create", Logged);
            Assert.Contains("AppDomainName: alice", Logged);
            Assert.Contains("ManagedThreadName: 10.0.0.2", Logged);
            Assert.Contains("ProcessId: 3", Logged);
            Assert.Contains("ProcessName: " + Environment.MachineName, Logged);
            Assert.Contains("Message: 7:Home", Logged);
        }

        [Fact]
        public void Log_General_writes_a_duration_of_minus_one()
        {
            EntLibHelper.Log_General(DateTime.Now, "alice", "Start", "");

            // Log_General takes no duration, so ProcessId is expected to read -1.
            Assert.Contains("ProcessId: -1", Logged);
        }

        [Fact]
        public void Log_Login_writes_pass_or_FAIL()
        {
            EntLibHelper.Log_Login("alice", "Firefox", true);
            EntLibHelper.Log_Login("mallory", "Firefox", false);

            // The field order is checked exactly, with pass for a successful login and FAIL for a
            // failed one under MachineName.
            Assert.Contains("Categories: Login; Title: Login; Message: Firefox; AppDomainName: alice; ProcessName: 10.0.0.2; MachineName: pass", Logged);
            Assert.Contains("AppDomainName: mallory; ProcessName: 10.0.0.2; MachineName: FAIL", Logged);
        }

        /// <summary>
        /// A timed log that started nine seconds ago.
        /// </summary>
        private class SlowTimedLog : EntTimedLog
        {
            public SlowTimedLog(bool ignoreDuration)
                : base("alice", "Tab_Delete", "7", ignoreDuration)
            {
                // Setting StartTime nine seconds back puts the log past the eight-second limit
                // without making the test wait.
                StartTime = DateTime.Now.AddSeconds(-9);
            }
        }

        private static int MailsAfter(Action action)
        {
            using (MailSink sink = new MailSink())
            {
                action();
                // The count is read inside the using block, before the sink is disposed.
                return sink.Received;
            }
        }

        [Fact]
        public void EntTimedLog_writes_the_timed_entry_when_disposed()
        {
            using (new EntTimedLog("alice", "Tab_UpdateTitle", "7:Home"))
            {
            }

            Assert.Contains("Title: Tab_UpdateTitle", Logged);
            Assert.Contains("AppDomainName: alice", Logged);
            Assert.Contains("Message: 7:Home", Logged);
        }

        [Fact]
        public void EntTimedLog_mails_past_eight_seconds_unless_told_to_ignore_the_duration()
        {
            // The same nine-second log runs twice: one mail is expected when ignoreDuration is
            // false, none when it is true, and the entry is written either way.
            Assert.Equal(1, MailsAfter(() => new SlowTimedLog(false).Dispose()));
            Assert.Equal(0, MailsAfter(() => new SlowTimedLog(true).Dispose()));
            Assert.Contains("AppDomainName: alice", Logged);
        }
    }
}
