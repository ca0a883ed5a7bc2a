/*
 * Arms a one-shot timer that ends the process with exit code -1 after a given delay.
 */
using System;
using System.Threading;
using Brarovo.Framework.Attributes.JetBrains;

namespace Brarovo.Front.Api.Host
{
	/// <summary>
    /// Час простою після шатдауну процесу до того, як вбити його ф-цією Environment.Exit(-1)
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] 
	internal static class HangWatchdog
	{
		public static readonly TimeSpan OrphanShutdownTimeout = TimeSpan.FromSeconds(15);
		public static readonly TimeSpan ShutdownCompleteTimeout = TimeSpan.FromSeconds(1);

		private static Timer hangTimer;

		public static void ForceShutdownIn(TimeSpan timeout) 
		{
			// A period of -1 ms turns off repeating, so the callback runs once. Keeping the timer
			// in a static field holds a reference to it, so it is not collected before it fires.
			hangTimer = new Timer(OnHangDetected, null, timeout, TimeSpan.FromMilliseconds(-1));
		}

		private static void OnHangDetected(object state) 
		{
			Environment.Exit(-1);
		}
	}
}
