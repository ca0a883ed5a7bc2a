/*
 * Checks how the host classifies a plugin type. A class implementing IFrontPlugin gets the first
 * registered API generation, "V10Preview1", and any other type gets null. PluginLicenseModuleId is
 * read only from an attribute declared on the class itself. Module id lookups follow the
 * generation set by the last InitializeApiVersionAndGetName call, so a test that reads an id
 * initializes first.
 */
using Brarovo.Front.Api.Attributes;
using NUnit.Framework;

namespace Brarovo.Front.Api.Host.Tests
{
    [TestFixture]
    public sealed class VersionSpecificOperationsTests
    {
        [PluginLicenseModuleId(7)]
        private sealed class LicensedPlugin : IFrontPlugin
        {
            public void Dispose() { }
        }

        private sealed class UnlicensedPlugin : IFrontPlugin
        {
            public void Dispose() { }
        }

        [PluginLicenseModuleId(9)]
        private class LicensedPluginBase : IFrontPlugin
        {
            public void Dispose() { }
        }

        /// <summary>
        /// This class has no attribute of its own, so the id 9 on its base class must not be picked
        /// up.
        /// </summary>
        private sealed class InheritsModuleId : LicensedPluginBase { }

        [Test]
        public void PluginOfTheApiIsTakenAsTheFirstRegisteredGeneration()
        {
            Assert.That(VersionSpecificOperations.InitializeApiVersionAndGetName(typeof(LicensedPlugin)), Is.EqualTo("V10Preview1"));
        }

        [Test]
        public void ClassWithoutThePluginInterfaceHasNoGenerationAndNoModuleId()
        {
            Assert.That(VersionSpecificOperations.InitializeApiVersionAndGetName(typeof(string)), Is.Null);
            // Once a non-plugin type has been initialized, even the attributed LicensedPlugin
            // yields no id.
            Assert.That(VersionSpecificOperations.TryGetModuleId(typeof(LicensedPlugin)), Is.Null);
        }

        [Test]
        public void ModuleIdIsReadFromTheClassItselfOnly()
        {
            // This sets the generation that the TryGetModuleId calls below depend on.
            VersionSpecificOperations.InitializeApiVersionAndGetName(typeof(LicensedPlugin));

            Assert.That(VersionSpecificOperations.TryGetModuleId(typeof(LicensedPlugin)), Is.EqualTo(7));
            Assert.That(VersionSpecificOperations.TryGetModuleId(typeof(UnlicensedPlugin)), Is.Null);
            Assert.That(VersionSpecificOperations.TryGetModuleId(typeof(InheritsModuleId)), Is.Null);
        }
    }
}
