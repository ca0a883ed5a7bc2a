using System;
using NUnit.Framework;

namespace Brarovo.Front.Api.Tests.Framework
{
    /// <summary>
    /// Base of the API test fixtures: after each test it runs the cleanup the suite set up, so that what a test left
    /// open does not disturb the next one.
    /// </summary>
    public abstract class TestFixtureBase
    {
        public static Action CleanupAction { get; set; }

        [TearDown]
        public void Cleanup()
        {
            CleanupAction?.Invoke();
        }
    }
}
