/*
 * Checks that SetAssembliesFolderPath, called on an ILogger, makes assembly loading look in a
 * given folder. Two empty assemblies are emitted into a new temp folder. Only the one with the
 * front API name prefix is expected to resolve from there, and a second load returns the same
 * Assembly. The other one still fails to load. A second call with another folder is expected to be
 * ignored, logging one message through the logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.Extensions.Logging;
using NUnit.Framework;

namespace IpcServiceFramework.Client.Tests
{
	public class AssemblyResolveTests
	{
		/// <summary>
		/// Keeps each formatted message, so the test can compare exactly what was logged.
		/// </summary>
		private class ListLogger : ILogger, IServiceProvider
		{
			public readonly List<string> Messages = new List<string>();
			public IDisposable BeginScope<TState>(TState state) => null;
			public bool IsEnabled(LogLevel logLevel) => true;
			public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
				Messages.Add(formatter(state, exception));
			public object GetService(Type serviceType) => serviceType == typeof(ILogger) ? this : null;
		}

		/// <summary>Writes an empty assembly named <paramref name="name"/> into <paramref name="folder"/>.</summary>
		private static void WriteAssembly(string folder, string name)
		{
			// Save access with a target folder lets Save write the .dll to disk, where the
			// resolver is expected to find it.
			var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, folder);
			builder.DefineDynamicModule(name, name + ".dll");
			builder.Save(name + ".dll");
		}

		[Test]
		public void FrontApiAssemblies_AreLoadedFromTheFolderSetFirst()
		{
			var folder = Path.Combine(Path.GetTempPath(), "ipc-resolve-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			WriteAssembly(folder, "Brarovo.Front.Api.ResolveProbe");
			WriteAssembly(folder, "Other.ResolveProbe");
			var logger = new ListLogger();

			logger.SetAssembliesFolderPath(folder);
			logger.SetAssembliesFolderPath(Path.GetTempPath());

			var resolved = Assembly.Load("Brarovo.Front.Api.ResolveProbe");
			Assert.AreEqual(Path.Combine(folder, "Brarovo.Front.Api.ResolveProbe.dll"), resolved.Location);
			Assert.AreSame(resolved, Assembly.Load("Brarovo.Front.Api.ResolveProbe"));
			Assert.Throws<FileNotFoundException>(() => Assembly.Load("Other.ResolveProbe"));
			CollectionAssert.AreEqual(new[] { "AssembliesFolderPath can be set only once" }, logger.Messages);
			Directory.Delete(folder, true);
		}
	}
}
