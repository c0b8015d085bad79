// Stand-in for Enterprise Library Logging, which no registry serves here: only the members that
// EntLib calls. Logger.Write sends each entry as one line through System.Diagnostics.Trace,
// so the host's configuration decides where it goes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            Categories = new List<string>();
            ExtendedProperties = new Dictionary<string, object>();
        }

        public DateTime TimeStamp { get; set; }
        public ICollection<string> Categories { get; set; }
        public IDictionary<string, object> ExtendedProperties { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
        public string AppDomainName { get; set; }
        public string ManagedThreadName { get; set; }
        public string ProcessId { get; set; }
        public string ProcessName { get; set; }
        public string MachineName { get; set; }
    }

    public static class Logger
    {
        /// <summary>
        /// Writes every field of the entry that is set, as "Name: value" pairs on one line.
        /// </summary>
        public static void Write(LogEntry log)
        {
            StringBuilder line = new StringBuilder();
            Append(line, "TimeStamp", log.TimeStamp == default(DateTime) ? null : log.TimeStamp.ToString("o"));
            Append(line, "Categories", string.Join(",", log.Categories));
            Append(line, "Title", log.Title);
            Append(line, "Message", log.Message);
            Append(line, "AppDomainName", log.AppDomainName);
            Append(line, "ManagedThreadName", log.ManagedThreadName);
            Append(line, "ProcessId", log.ProcessId);
            Append(line, "ProcessName", log.ProcessName);
            Append(line, "MachineName", log.MachineName);
            foreach (KeyValuePair<string, object> property in log.ExtendedProperties)
                Append(line, property.Key, Convert.ToString(property.Value));
            Trace.WriteLine(line.ToString());
        }

        private static void Append(StringBuilder line, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            if (line.Length > 0)
                line.Append("; ");
            line.Append(name).Append(": ").Append(value);
        }
    }
}
