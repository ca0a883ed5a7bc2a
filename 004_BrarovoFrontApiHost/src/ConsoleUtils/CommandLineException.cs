using System;

namespace Brarovo.Front.Api.Host.ConsoleUtils
{
    /// <summary>
    /// The command line cannot be used; the message tells the user why.
    /// </summary>
    internal sealed class CommandLineException : Exception
    {
        public CommandLineException(string message) : base(message)
        {
        }

        public CommandLineException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
