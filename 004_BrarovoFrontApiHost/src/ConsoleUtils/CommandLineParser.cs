using System;
using Mono.Options;

namespace Brarovo.Front.Api.Host.ConsoleUtils
{
    /// <summary>
    /// Option set with "-h|--help"; errors in the command line come out as <see cref="CommandLineException"/>.
    /// </summary>
    internal sealed class CommandLineParser : OptionSet
    {
        private bool showHelp;

        public CommandLineParser()
        {
            Add("h|help", "show this message and exit", _ => showHelp = true);
        }

        /// <summary>Applies the options; returns false when help was asked for and printed.</summary>
        public bool Parse(string[] args)
        {
            showHelp = false;
            System.Collections.Generic.List<string> unknown;
            try
            {
                unknown = base.Parse(args);
            }
            catch (OptionException e)
            {
                throw new CommandLineException(e.Message, e);
            }
            if (showHelp)
            {
                Console.WriteLine("Usage: Brarovo.Front.Api.Host.exe -a FILE -c NAME [OPTIONS]");
                Console.WriteLine("Options:");
                WriteOptionDescriptions(Console.Out);
                return false;
            }
            if (unknown.Count > 0)
                throw new CommandLineException($"Unknown argument: {string.Join(" ", unknown)}");
            return true;
        }
    }
}
