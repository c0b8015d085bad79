/*
 * Runs a minimal SMTP responder on a background thread that serves one client at a time, answers
 * each command with a reply code and counts every message body in Received. The constructor starts
 * listening before the thread starts, so a client that connects right after construction is queued
 * rather than refused. Dispose stops the listener and frees the port.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A mail server on loopback at the port that the tests' config names: it takes each mail
    /// that SmtpClient sends and counts it.
    /// </summary>
    class MailSink : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 2525);
        public int Received;

        public MailSink()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 localhost");
                        // Reads commands until QUIT or the end of the stream, and answers each one
                        // except QUIT with 250, including DATA once its body has been read.
                        for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                        {
                            if (line.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go on");
                                // Discards body lines up to the line that is exactly a dot, which
                                // SMTP uses to end a message.
                                while (reader.ReadLine() != ".")
                                {
                                }
                                // Interlocked is used because the test thread reads Received while
                                // this serving thread increments it.
                                Interlocked.Increment(ref Received);
                            }
                            writer.WriteLine("250 OK");
                        }
                        writer.WriteLine("221 bye");
                    }
            }
            catch (SocketException)
            {
                // the listener was stopped
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
