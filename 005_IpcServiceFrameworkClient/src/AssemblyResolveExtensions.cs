/*
 * Loads assemblies on demand when the runtime cannot resolve them. The static constructor attaches
 * the handler on first use of the class, so it only starts working once SetAssembliesFolderPath or
 * another member is touched. The handler serves names with a fixed prefix from '<name>.dll' in the
 * configured folder and caches each loaded assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace IpcServiceFramework.Client
{
	public static class AssemblyResolveExtensions
	{
		private static string AssembliesFolderPath;
		private static readonly Dictionary<string, AssemblyStats> AssembliesLoadedAtRuntime = new Dictionary<string, AssemblyStats>();

		static AssemblyResolveExtensions()
		{
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		}

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// Returning null leaves other names to other resolvers or to the normal load failure.
			if (!args.Name.StartsWith("Brarovo.Front.Api"))
				return null;
			string name = new AssemblyName(args.Name).Name;

			// The lock keeps concurrent resolves of one name from loading its file twice, and
			// later requests reuse the cached entry.
			lock (AssembliesLoadedAtRuntime)
			{
				if (AssembliesLoadedAtRuntime.TryGetValue(name, out var assemblyStats))
					return assemblyStats.Assembly;

				if (AssembliesFolderPath == null)
					return null;

				string path = Path.Combine(AssembliesFolderPath, name + ".dll");
				if (!File.Exists(path))
					return null;

				AssembliesLoadedAtRuntime.Add(name, new AssemblyStats(path));
				return AssembliesLoadedAtRuntime[name].Assembly;
			}
		}

		public static void SetAssembliesFolderPath(this IServiceProvider provider, string assembliesFolderPath)
		{
			// Only the first path is kept. Later calls just log a warning, and GetRequiredService
			// throws if no ILogger is registered.
			if (AssembliesFolderPath == null)
			{
				AssembliesFolderPath = assembliesFolderPath;
				return;
			}
			provider.GetRequiredService<ILogger>().LogWarning("AssembliesFolderPath can be set only once");
		}

		private class AssemblyStats
		{
			public AssemblyStats(string path)
			{
				Path = path;
				Assembly = Assembly.LoadFrom(path);
			}

			public string Path { get; }

			public Assembly Assembly { get; }
		}

	}
}
