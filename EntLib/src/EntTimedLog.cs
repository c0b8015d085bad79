/*
 * Times a block of work from construction to Dispose and then writes one timed entry through
 * EntLibHelper.Log_TimedLog. The constructors differ only in which of user, title, parameters and
 * IgnoreDuration they set, and unset fields default to empty strings and false. When more than
 * eight seconds have passed and IgnoreDuration is false, Dispose also sends an email through
 * SmtpClient, which is given no host here. Because logging reads the HTTP context, Dispose must
 * run while a request is current.
 */
using System;
using System.Net.Mail;

namespace EntLib
{
    public class EntTimedLog : IDisposable
    {
        /// <summary>
        /// Taken from local DateTime.Now at construction and also used as the log entry's
        /// timestamp.
        /// </summary>
        protected DateTime StartTime;
        protected String UserName;
        protected string _Parameters;
        protected string _Title;
        protected bool IgnoreDuration;
    

        public EntTimedLog()
        {
            this.UserName = "";
            this.StartTime = System.DateTime.Now;
            this._Parameters = "";
            this._Title = "";
            this.IgnoreDuration = false;
        }

        public EntTimedLog(string userName, string Title)
        {
            this._Title = Title;
            this.UserName = userName;
            this.StartTime = System.DateTime.Now;
            this._Parameters = "";
            this.IgnoreDuration = false;
        }

        public EntTimedLog(string userName, string Title, bool IgnoreDuration)
        {
            this._Title = Title;
            this.UserName = userName;
            this.StartTime = System.DateTime.Now;
            this._Parameters = "";
            this.IgnoreDuration = IgnoreDuration;
        }

        public EntTimedLog(string userName, string Title, string Parameters)
        {
            this._Title = Title;
            this.UserName = userName;
            this.StartTime = System.DateTime.Now;
            this._Parameters = Parameters;
            this.IgnoreDuration = false;
        }

        public EntTimedLog(string userName, string Title, string Parameters,bool IgnoreDuration)
        {
            this._Title = Title;
            this.UserName = userName;
            this.StartTime = System.DateTime.Now;
            this._Parameters = Parameters;
            this.IgnoreDuration = IgnoreDuration;
        }
        /// <summary>
        /// Forwards to the public Dispose, so a using block and a direct call behave the same. Each
        /// call logs again with a fresh duration.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();                                    
        }


        public void Dispose()
        {
            // For example, a start at 10:00:00 and a dispose at 10:00:09.5 gives 9.5. That value
            // is logged and, being over 8, triggers the email unless IgnoreDuration is set.
            double totSecs = TimeSpan.FromTicks(System.DateTime.Now.Ticks - this.StartTime.Ticks).TotalSeconds;
            EntLibHelper.Log_TimedLog(this.StartTime, this.UserName, this._Title, this._Parameters, totSecs);
            // let devs know if processes are taking too long
            if (totSecs > 8 && !this.IgnoreDuration)
            {
                SmtpClient smtpClient = new SmtpClient();
                // The body lists the user name, title, duration in seconds and parameters on
                // separate lines. Any exception from Send propagates out of Dispose after the
                // entry has been logged.
                smtpClient.Send("devteam@mail.example", "devteam@mail.example", "[Nexus]Long Running Operation", "UserName: " + this.UserName + System.Environment.NewLine + "Title: " + this._Title + System.Environment.NewLine + "Duration: " + totSecs + System.Environment.NewLine + "Parameters: " + this._Parameters);
            }
        }

    }
}
