/*
 * Unit tests that check the data-contract types: input normalisation and rejection on a nutrition
 * organization's bonus name, validity and fallback rules in several validators and wrappers,
 * counting and error collection in bulk results, and how a lock record copies itself. Each test
 * builds its objects directly and asserts on properties, return values or thrown exceptions. The
 * lock test alone shares state with other code, through the ambient correlation id, and it depends
 * on the order in which that id is set, read and cleared.
 */
using System;
using jalneLio.Common.Logging;
using jalneLio.Service.Contracts.Data.ApplicationMarket.Ui;
using jalneLio.Service.Contracts.Data.Guests;
using jalneLio.Service.Contracts.Data.Locks;
using jalneLio.Service.Contracts.Data.SMS;
using jalneLio.Service.Contracts.Data.Settings;
using jalneLio.Service.Contracts.Exceptions;
using NUnit.Framework;
using Nutrition = jalneLio.Service.Contracts.Data.CorporateNutritionOrganization.CorporateNutritionOrganization;

namespace jalneLio.Service.Contracts.Data.Tests
{
    public class ValidationTests
    {
        [Test]
        public void CustomBonusName_IsTrimmedAndRejectsControlCharacters()
        {
            var organization = new Nutrition { CustomBonusName = "  Points " };
            Assert.That(organization.CustomBonusName, Is.EqualTo("Points"));
            organization.CustomBonusName = null;
            Assert.That(organization.CustomBonusName, Is.Null);

            // A tab is code point U+0009, so the assertion expects the error message to name the
            // offending character as "U+9".
            var error = Assert.Throws<ArgumentException>(() => organization.CustomBonusName = "Po\tints");
            StringAssert.Contains("U+9", error.Message);
        }

        [Test]
        public void Validators_CheckRequiredParts()
        {
            Assert.That(new LegalEntity { Name = "Shop", Inn = "7700" }.IsValid(), Is.True);
            Assert.That(new LegalEntity { Name = "Shop", Inn = "" }.IsValid(), Is.False);

            // A sender name of only whitespace is expected to fall back to the sender address
            // "a@b".
            Assert.That(new SmtpConfig(false, true, true, "127.0.0.1", 25, "u", "p", "a@b", " ", false, null).SenderName, Is.EqualTo("a@b"));
            Assert.That(new SmtpConfig(false, true, true, "127.0.0.1", 25, "u", "p", "a@b", "Shop", false, null).SenderName, Is.EqualTo("Shop"));

            Assert.That(new SmsServiceConfigurationWrapper(false).Configuration, Is.Null);
            // An enabled wrapper with no provider settings is expected to throw only when
            // Configuration is read.
            Assert.Throws<SmsProviderConfigurationInvalidException>(() => _ = new SmsServiceConfigurationWrapper(true).Configuration);

            Assert.Throws<ArgumentNullException>(() => new AppMarketEntities(new AppMarketProduct(), null, new CrmProduct()));
        }

        [Test]
        public void BulkResult_CountsAndCollectsErrors()
        {
            var failed = BulkOperationResult.Fail(5);
            Assert.That((failed.Total, failed.Failed, failed.Succeeded), Is.EqualTo((5, 5, 0)));
            failed.AddError("a", "first");
            failed.AddError("a", "second");
            // A second error under the same key is expected to replace the first, keeping
            // "second".
            Assert.That(failed.Errors["a"], Is.EqualTo("second"));
            Assert.That(BulkOperationResult.Success(3).ToString(), Is.EqualTo("Total: 3, Succeeded: 3, Failed: 0, Skipped: 0"));
        }

        [Test]
        public async System.Threading.Tasks.Task LockCopy_TakesTimeThreadAndCorrelationAgain()
        {
            var correlationId = Guid.NewGuid();
            // Set before Init so the original lock records this id.
            ThroughCorrelationId.CorrelationId = correlationId;
            var original = new LockInfo();
            original.Init(Guid.NewGuid(), 3, "import", false, true, TimeSpan.FromSeconds(2));
            // Backdating the start by 3 s makes DurationMs at least 3000, and the 60000 upper
            // bound allows for a slow test run.
            original.StartTime = DateTime.UtcNow.AddSeconds(-3);
            Assert.That(original.DurationMs, Is.InRange(3000, 60000));
            Assert.That(original.CorrelationId, Is.EqualTo(correlationId));

            var copy = await System.Threading.Tasks.Task.Run(() =>
            {
                // Cleared on another thread just before copying, so the copy is expected to take
                // the current ambient id (Guid.Empty) rather than the original's.
                ThroughCorrelationId.CorrelationId = Guid.Empty;
                return original.CreateCopy();
            });
            // TimeoutMs is expected to be 2000 because Init was given a TimeSpan of 2 seconds.
            Assert.That((copy.Id, copy.CompanyId, copy.Purpose, copy.IsLongLock, copy.TimeoutMs), Is.EqualTo((original.Id, (short)3, "import", true, 2000)));
            Assert.That(copy.CorrelationId, Is.EqualTo(Guid.Empty));
            // The copy sets its start time again, so it is later than the original's backdated
            // one.
            Assert.That(copy.StartTime, Is.GreaterThan(original.StartTime));
        }
    }
}
