// Stand-in for the maker's WPFSharedFiles.Logging error log: keeps what was logged and writes it to the trace.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace WPFSharedFiles.Logging
{
    public interface IErrorLogger
    {
        void LogError(string message);
        void LogException(Exception exception);
    }

    public class ErrorLogger : IErrorLogger
    {
        public List<string> Errors { get; } = new List<string>();
        public List<Exception> Exceptions { get; } = new List<Exception>();

        public void LogError(string message)
        {
            Errors.Add(message);
            Trace.TraceError(message);
        }

        public void LogException(Exception exception)
        {
            Exceptions.Add(exception);
            Trace.TraceError(exception.ToString());
        }
    }
}
