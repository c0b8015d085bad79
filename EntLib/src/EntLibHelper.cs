/*
 * Builds Enterprise Library log entries for web requests and writes each one through Logger.Write.
 * Most methods store request details in standard LogEntry fields such as AppDomainName,
 * ProcessName, MachineName, ManagedThreadName and ProcessId. UserIP reads the current HTTP
 * request, so every method that uses it needs a live HttpContext. Log_General forwards to
 * Log_TimedLog with a duration of -1.
 */
using System;

using System.Web;

using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Web.UI;


namespace EntLib
{
    public class EntLibHelper
    {
        public static string UserIP
        {
            get
            {
                string ipAddress = "";
                // The context lookup sits outside the try, so only the forwarded-header read is
                // guarded.
                HttpRequest request = HttpContext.Current.Request;
                try
                {
                    ipAddress = Convert.ToString(request.ServerVariables["HTTP_X_FORWARDED_FOR"]);
                    if (ipAddress.Length > 0) ipAddress += ",";
                }
                catch
                {
                    // When the header is absent, the string overload of Convert.ToString returns
                    // null and the Length check throws, landing here, so the result is just
                    // UserHostAddress.
                    ipAddress = "";
                }
                ipAddress += request.UserHostAddress;

                return ipAddress;
            }
        }

        /// <summary>
        /// Writes a fixed sample entry and, unlike the other methods, reads no HTTP context.
        /// </summary>
        public static void Log()
        {
            LogEntry entry = new LogEntry();
            entry.TimeStamp = System.DateTime.Now;
            entry.Categories.Add( "General");
            entry.ExtendedProperties.Add("Prop", "val");
            entry.Message = "Message";
            entry.Title = "title";
            Logger.Write(entry);
        }

        public static void Log_General(DateTime StartTime, String UserName, string Title, string Message)
        {
            // A duration of -1 marks an untimed entry and is written to ProcessId as "-1".
            Log_TimedLog(StartTime, UserName, Title, Message,-1);
        }

        public static void Log_TimedLog(DateTime StartTime, String UserName, string Title, string Message, double TotalSeconds)
        {
            LogEntry entry = new LogEntry();
            entry.Categories.Add("General");
            entry.TimeStamp = StartTime;
            // AppDomainName carries the user, ManagedThreadName the client address, ProcessId the
            // seconds as text, and ProcessName the server machine name.
            entry.AppDomainName = UserName;
            entry.Title = Title;
            entry.ExtendedProperties.Add("Message", Message);
            entry.ManagedThreadName = UserIP;
            entry.ProcessId = TotalSeconds.ToString();
            entry.ProcessName = HttpContext.Current.Server.MachineName;
            Logger.Write(entry);
        }

        public static void Log_Action(DateTime StartTime, string Message, String UserName)
        {

            LogEntry entry = new LogEntry();
            entry.TimeStamp = StartTime;
            entry.Categories.Add("General");
            // Unlike the timed entry, the client address goes in ExtendedProperties and the user
            // name in Title.
            entry.ExtendedProperties.Add("IP", UserIP);
            entry.Title = UserName;
            entry.Message = Message;
            Logger.Write(entry);

        }
        public static void Log_Login(string UserName, string Browser, bool Result)
        {
            LogEntry entry = new LogEntry();
            entry.Categories.Add("Login");
            entry.TimeStamp = System.DateTime.Now;
            entry.Title = "Login";
            // MachineName records the login outcome, while ProcessName holds the client address.
            entry.MachineName = Result ? "pass" : "FAIL";
            entry.AppDomainName = UserName;
            entry.ProcessName = UserIP;
            entry.Message = Browser;
            Logger.Write(entry);

        }
        public static void Log_Logout(string UserName, string Browser)
        {
            LogEntry entry = new LogEntry();
            entry.Categories.Add("Logout");
            entry.TimeStamp = System.DateTime.Now;
            entry.Title = "Logout";
            // A logout is always recorded as "pass".
            entry.MachineName = "pass";
            entry.AppDomainName = UserName;
            entry.ProcessName = UserIP;
            entry.Message = Browser;
            Logger.Write(entry);

        }
    }
}
