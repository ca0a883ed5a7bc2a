/*
 * Turns the host's command-line arguments into a HostSetup. Parser callbacks fill the properties,
 * then Validate requires an assembly path, fills in the plugin name and version when they are
 * absent, and rejects names with invalid file-name characters. A CommandLineException from parsing
 * or validation is printed to the console and reported as a null result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Brarovo.Front.Api.Host.ConsoleUtils;

namespace Brarovo.Front.Api.Host
{
	/// <summary>
	/// Параметри запуску хоста плагіна, отримані з командного рядка.
	/// </summary>
	internal sealed class HostSetup
    {
        /*
        -a File with assembly of the plugin
        -c Full type name of the plugin class
        -p Plugin name (defaults to the name of the assembly directory)
        -l Log file path
        -m License module id
        -n Console window will be hidden
        -v Plugin version. If no version is specified, version from assembly will be used.
        -i Use cross-platform ipc
        */
        
        public string AssemblyPath { get; private set; }
        public string ClassName { get; private set; }
        public string PluginName { get; private set; }
		public string PluginVersion { get; private set; }
		public string LogFilePath { get; private set; }
		public int LicenseModuleId { get; private set; }
	    public bool HideWindow { get; private set; }
	    public bool UseIpc { get; private set; }

	    /// <summary>
	    /// Returns null when the parser rejects the arguments or a CommandLineException is thrown.
	    /// A missing assembly path raises InvalidOperationException, which is not caught here and
	    /// reaches the caller.
	    /// </summary>
	    public static HostSetup TryParse(string[] args)
	    {
	        if (args == null)
	            throw new ArgumentNullException(nameof(args));

	        var result = new HostSetup();

	        try
	        {
	            // The log path passes through ResolveEnvironmentVariables as it is parsed, so
	            // %NAME% tokens are expanded before the path is stored.
	            var parser = new CommandLineParser
	            {
	                { "a|assembly=", "full path to the assembly {file}", a => result.AssemblyPath = a },
	                { "c|class=", "plugin class full {name}", c => result.ClassName = c },
	                { "p|plugin:", "friendly name of the {plugin}", p => result.PluginName = p },
	                { "l|log=", "full path to the {log} file", log => result.LogFilePath = ResolveEnvironmentVariables(log) },
	                { "m|module=", "license module {id}", (int id) => result.LicenseModuleId = id },
	                { "n|nowindow", "hide console window", _ => result.HideWindow = true },
	                { "v|version:", "version of the {version}", v => result.PluginVersion = v },
	                { "i|ipc", "use crossplatform ipc", _ => result.UseIpc = true }
	            };
	            if (!parser.Parse(args))
	                return null;

	            result.Validate();
	        }
	        catch (CommandLineException e)
	        {
	            Console.WriteLine(e.Message);
	            Console.WriteLine(@"Try '--help' for more information.");
	            return null;
	        }
	        return result;
	    }

	    private void Validate()
	    {
	        if (string.IsNullOrEmpty(AssemblyPath))
	            throw new InvalidOperationException();

            // The default plugin name is the assembly's directory name, e.g.
            // "C:\Plugins\Foo\Foo.dll" gives "Foo". Path errors from FileInfo are rewrapped as
            // CommandLineException, so TryParse reports them instead of throwing.
            if (PluginName == null)
	        {
	            try
	            {
	                var dir = new FileInfo(AssemblyPath).Directory;
	                if (dir == null)
	                    throw new CommandLineException($"Assembly path {AssemblyPath} doesn't contain directory information.");

	                PluginName = dir.Name;
	            }
	            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is DirectoryNotFoundException)
	            {
	                throw new CommandLineException(e.Message, e);
	            }
	        }

	        if (PluginVersion == null)
			{
				// Without -v, the version comes from the file's version resource, or is an empty
				// string when the file does not exist.
				var pluginVersion = File.Exists(AssemblyPath) ? FileVersionInfo.GetVersionInfo(AssemblyPath).FileVersion : "";
				PluginVersion = pluginVersion;
			}

			// This check also applies to a name given explicitly with -p; Intersect lists each
			// offending character once.
			var invalidChars = PluginName.Intersect(Path.GetInvalidFileNameChars()).ToList();
	        if (invalidChars.Any())
	        {
	            throw new CommandLineException($"Plugin name contains the following invalid chars: {string.Join(", ", invalidChars)}");
	        }
	    }
		
		private static string ResolveEnvironmentVariables(string path)
		{
			if (path == null)
				throw new ArgumentNullException(nameof(path));
			if (!path.Contains("%"))
				return path;

			// A token is a percent sign, one or more non-percent characters and a closing percent
			// sign, so "%%" is left alone. For example, "%TEMP%\host.log" becomes the TEMP value
			// followed by "\host.log".
			const string pattern = @"%([^%]+)%";
			return new Regex(pattern).Replace(path, m => Environment.GetEnvironmentVariable(m.Groups[1].Value));
		}
	}
}
