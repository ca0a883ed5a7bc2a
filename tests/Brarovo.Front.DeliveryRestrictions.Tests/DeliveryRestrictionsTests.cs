/*
 * Covers the delivery restriction rules. FitToDate checks weekday and time window, CheckMinSum
 * checks the order minimum, and Restrict matches department and terminal. CheckIfDeliveryAllowed
 * picks the zone item that fits the date. The external assignation client falls back when its
 * server fails. Static facade calls reach the same logic. The fixtures are built fresh in SetUp:
 * two zone items and shared defaults of 09:00–23:00 with a minimum of 1000. Assertions compare
 * full message texts, so culture and the static service client are fixed before each test.
 */
using System;
using System.Globalization;
using System.Threading;
using Brarovo.Common.Services.DeliveryServices.Restrictions;
using Brarovo.Data;
using Brarovo.Data.V3;
using Brarovo.Framework.Operations.Request;
using Brarovo.Front.DeliveryRestrictions.Restrictions;
using Brarovo.Front.DeliveryRestrictions.Restrictions.Parameters;
using NUnit.Framework;
using RestrictionSettings = Brarovo.Common.Services.DeliveryServices.Restrictions.DeliveryRestrictions;

namespace Brarovo.Front.DeliveryRestrictions.Tests
{
    [TestFixture]
    public class DeliveryRestrictionsTests
    {
        private static readonly Guid Department = Guid.NewGuid();
        private static readonly Guid Terminal = Guid.NewGuid();
        /// <summary>
        /// This is a Monday, so AddDays(5) gives the Saturday used throughout.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2024, 6, 3);

        // Zone A: Mon–Fri, 10:00–22:00, minimum 500, any terminal of the department.
        private DeliveryRestrictionItem itemA;
        // Zone N: every day, overnight 22:00–02:00, no minimum, one terminal.
        private DeliveryRestrictionItem itemN;
        private RestrictionSettings restrictions;

        [SetUp]
        public void SetUp()
        {
            // Messages format times as "9:30 AM" and sums as "999.99", so en-US is forced for both
            // cultures.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            itemA = new DeliveryRestrictionItem { Zone = "A", WeekMap = 31, From = new DayTime(600), To = new DayTime(1320), MinSum = 500, DepartmentId = Department };
            itemN = new DeliveryRestrictionItem { Zone = "N", WeekMap = 127, From = new DayTime(1320), To = new DayTime(120), DepartmentId = Department, DeliveryTerminalId = Terminal };
            restrictions = new RestrictionSettings { Restrictions = { itemA, itemN }, DefaultFrom = new DayTime(540), DefaultTo = new DayTime(1380), DefaultMinSum = 1000 };
            // This static client is shared by all tests, so it is cleared here and no fake server
            // set by one test leaks into the next.
            ServiceClientFactory.DeliveryExternalAssignationService = null;
        }

        [Test]
        public void FitToDate_ChecksWeekdaysAndTimeWindows()
        {
            // Monday 12:00 with 60 minutes to cook starts cooking at 11:00, inside 10:00–22:00.
            Assert.That(restrictions.FitToDate(itemA, Monday.AddHours(12), 60).Allowed, Is.True);

            var saturday = restrictions.FitToDate(itemA, Monday.AddDays(5).AddHours(12), 60);
            Assert.That(saturday.Allowed, Is.False);
            Assert.That(saturday.Message, Is.EqualTo("Delivery on Saturday is not allowed (allowed: Mon, Tue, Wed, Thu, Fri)"));
            // A refused result still carries the requested duration.
            Assert.That(saturday.DeliveryDurationInMinutes, Is.EqualTo(60));

            // Cooking starts on Sunday 23:00 for a Monday 00:30 delivery.
            Assert.That(restrictions.FitToDate(itemA, Monday.AddMinutes(30), 90).Message, Does.StartWith("Cooking would start on Sunday (01:30 before delivery)"));
            // A delivery at 10:30 is inside the window, but cooking 60 minutes earlier starts at
            // 9:30, so the message names the cooking start and not the delivery time.
            Assert.That(restrictions.FitToDate(itemA, Monday.AddMinutes(630), 60).Message, Is.EqualTo("Cooking start 9:30 AM (01:00 before delivery) is outside 10:00-22:00"));
            // 22:00:59 is cut to 22:00, which equals the window end and is accepted with zero
            // cooking time.
            Assert.That(restrictions.FitToDate(itemA, Monday.AddMinutes(1320).AddSeconds(59), 0).Allowed, Is.True, "seconds are dropped");
            // At 22:01 the delivery itself is outside the window, so the message names the
            // delivery time.
            Assert.That(restrictions.FitToDate(itemA, Monday.AddMinutes(1321), 0).Message, Is.EqualTo("Delivery time 10:01 PM is outside 10:00-22:00"));

            // Saturday 01:00 with 60 minutes starts cooking at 00:00, which is inside the
            // 22:00–02:00 window that crosses midnight.
            Assert.That(restrictions.FitToDate(itemN, Monday.AddDays(5).AddHours(1), 60).Allowed, Is.True, "overnight window");
            Assert.That(restrictions.FitToDate(itemN, Monday.AddDays(5).AddHours(3), 60).Message, Is.EqualTo("Delivery time 3:00 AM is outside 22:00-02:00"));
            // With no item there is nothing to check, so any date is allowed.
            Assert.That(restrictions.FitToDate(null, Monday.AddDays(5).AddHours(3), 60).Allowed, Is.True);
            // With no delivery date the validator allows delivery without checking the item.
            Assert.That(new DeliveryRestrictionsValidator().FitToDate(restrictions, itemA, null, 60).Allowed, Is.True);
        }

        [Test]
        public void FitToDate_SharedSettingsSkipWeekdaysAndUseDefaultWindow()
        {
            // With both flags set, the weekday check is skipped and the default 09:00–23:00 window
            // replaces the item's own window.
            restrictions.UseSameRestrictionsOnAllWeek = restrictions.UseSameWorkTimeInterval = true;
            var saturday = Monday.AddDays(5);

            // Saturday is not in itemA's days, yet the only refusal is the default window at 8:30.
            Assert.That(restrictions.FitToDate(itemA, saturday.AddMinutes(510), 0).Message, Is.EqualTo("Delivery time 8:30 AM is outside 09:00-23:00"));
            Assert.That(restrictions.FitToDate(itemA, saturday.AddHours(12), 0).Allowed, Is.True);
        }

        [Test]
        public void CheckIfDeliveryAllowed_TakesTheZoneItemThatFitsTheDate()
        {
            // Zone A on the weekend: 10:00–22:00, minimum 800.
            restrictions.Restrictions.Add(new DeliveryRestrictionItem { Zone = "A", WeekMap = 96, From = new DayTime(600), To = new DayTime(1320), MinSum = 800, DepartmentId = Department });
            var request = new DeliveryCheckRestrictionsRequest
            {
                Restrictions = restrictions, Zones = new[] { "A" }, DepartmentId = Department,
                DeliveryDate = Monday.AddHours(13), OrderSum = 600, IsCourierDelivery = true, DeliveryDurationInMinutes = 60
            };
            // On Monday 13:00 only the Mon–Fri item of zone A fits the date, and its minimum of
            // 500 lets the sum of 600 pass.
            Assert.That(CommonDeliveryRestrictionService.CheckIfDeliveryAllowed(request).Allowed, Is.True);

            request.DeliveryDate = Monday.AddDays(5).AddHours(13);
            // On Saturday the weekend item of zone A is chosen, so its minimum of 800 applies
            // instead of 500.
            Assert.That(CommonDeliveryRestrictionService.CheckIfDeliveryAllowed(request).Message, Is.EqualTo("Sum 600 is less than zone minimum 800"));
            request.OrderSum = 800;
            // A sum equal to the minimum is enough.
            Assert.That(CommonDeliveryRestrictionService.CheckIfDeliveryAllowed(request).Allowed, Is.True);

            request.DeliveryDate = Monday.AddDays(5).AddHours(23);
            // At Saturday 23:00 no zone A item fits; the weekend item's window ends at 22:00. The
            // reported reason is then the weekday refusal of the Mon–Fri item.
            Assert.That(CommonDeliveryRestrictionService.CheckIfDeliveryAllowed(request).Message, Is.EqualTo("Delivery on Saturday is not allowed (allowed: Mon, Tue, Wed, Thu, Fri)"));
            // This flag bypasses every check, so the same date is allowed.
            request.DisableCheckRestrictions = true;
            Assert.That(CommonDeliveryRestrictionService.CheckIfDeliveryAllowed(request).Allowed, Is.True);
        }

        [Test]
        public void CheckMinSum_AppliesToCourierDeliveryOnly()
        {
            Assert.That(restrictions.CheckMinSum(itemA, 400, true, 45).Message, Is.EqualTo("Sum 400 is less than zone minimum 500"));
            Assert.That(restrictions.CheckMinSum(itemA, 500, true, 45).Allowed, Is.True);
            // A sum below the minimum passes when the delivery is not by courier.
            Assert.That(restrictions.CheckMinSum(itemA, 400, false, 45).Allowed, Is.True);
            Assert.That(restrictions.CheckMinSum(null, 1, true, 45).Allowed, Is.True);
            // An item with no MinSum set imposes no minimum.
            Assert.That(restrictions.CheckMinSum(new DeliveryRestrictionItem { Zone = "A" }, 1, true, 45).Allowed, Is.True);

            // With a shared minimum, DefaultMinSum 1000 replaces the zone's 500, and the message
            // drops the word "zone".
            restrictions.UseSameMinSum = true;
            Assert.That(restrictions.CheckMinSum(itemA, 999.99m, true, 45).Message, Is.EqualTo("Sum 999.99 is less than minimum 1000"));
            Assert.That(restrictions.CheckMinSum(itemA, 1000, true, 45).Allowed, Is.True);
            restrictions.DefaultMinSum = null;
            // With no shared default at all, any sum passes.
            Assert.That(restrictions.CheckMinSum(itemA, 1, true, 45).Allowed, Is.True);
        }

        [Test]
        public void Restrict_FiltersByDepartmentAndTerminal_AndZonesAreLookedUp()
        {
            // itemA has no terminal, so it matches its department with any terminal or with none.
            Assert.That(itemA.Restrict(Department, null), Is.True);
            Assert.That(itemA.Restrict(Department, Terminal), Is.True);
            Assert.That(itemA.Restrict(Guid.NewGuid(), null), Is.False);
            // itemN is bound to one terminal: a different terminal is refused, but no terminal at
            // all still matches.
            Assert.That(itemN.Restrict(Department, Guid.NewGuid()), Is.False);
            Assert.That(itemN.Restrict(Department, null), Is.True);
            // Restrict is called on a null item reference and throws ArgumentNullException instead
            // of returning a result.
            Assert.Throws<ArgumentNullException>(() => ((IDeliveryRestrictionItem)null).Restrict(Department, null));

            var request = new DeliveryCheckRestrictionsRequest { DepartmentId = Department, DeliveryTerminalId = Guid.NewGuid() };
            // A request with an unknown terminal keeps only the department-wide itemA.
            Assert.That(request.Restrict(restrictions.Restrictions), Is.EqualTo(new[] { itemA }));
            // Zone "X" has no item and is skipped without error.
            Assert.That(new DeliveryRestrictionsValidator().FindItemsByZones(restrictions, new[] { "N", "X" }), Is.EqualTo(new[] { itemN }));
        }

        [Test]
        public void ExternalAssignation_AnswersFromServerAndFallsBackOnErrors()
        {
            var server = new FakeAssignationServer();
            ServiceClientFactory.DeliveryExternalAssignationService = server;
            var available = true;
            // The delegate gates every server call; once it returns false, the server is no longer
            // asked.
            var service = new DeliveryRestrictionsExternalAssignationService(TimeSpan.FromSeconds(5), () => available);

            server.Enabled = true;
            Assert.That(service.IsEnabled(), Is.True);
            var answer = new AssignationResponse(true, null, 7, null, null, null, null);
            server.Response = answer;
            // While the server works, its response object is returned unchanged.
            Assert.That(service.AssignDeliveryToTerminal(new AssignationRequest()), Is.SameAs(answer));

            server.Fail = true;
            Assert.That(service.IsEnabled(), Is.False);
            // A failing server call is turned into an unsuccessful fallback response instead of an
            // exception.
            var fallback = service.AssignDeliveryToTerminal(new AssignationRequest());
            Assert.That(fallback.Success, Is.False);
            Assert.That(fallback.ErrorMessage, Is.EqualTo("External assignation service is not available"));

            server.Fail = false;
            available = false;
            Assert.That(service.IsEnabled(), Is.False);
            // Four calls were made: two while working and two while failing. The last IsEnabled
            // added none because the delegate returned false.
            Assert.That(server.Calls, Is.EqualTo(4), "no call while the server is unavailable");
            Assert.Throws<ArgumentNullException>(() => new DeliveryRestrictionsExternalAssignationService(TimeSpan.Zero, null));
        }

        [Test]
        public void Facade_ReachesTheRestrictionService()
        {
            var request = new DeliveryCheckRestrictionsRequest { Restrictions = restrictions, Zones = new[] { "A", "N" }, DeliveryDate = Monday.AddDays(5).AddHours(1) };
            // Saturday 01:00 is outside itemA's days but inside itemN's overnight window, so only
            // itemN is allowed.
            Assert.That(CommonDeliveryRestrictionService.GetAllowedRestrictions(request).AllowedItems, Is.EqualTo(new[] { itemN }));

            // "7a" counts as odd house 7 within 1–9.
            Assert.That(CommonDeliveryRestrictionService.HousesRangeIncludes(HousesRangeType.Odd, null, false, 1, 9, "7a"), Is.True);
            Assert.That(CommonDeliveryRestrictionService.HousesRangeIncludes(HousesRangeType.Even, null, true, 2, 0, "7"), Is.False);
            // 11 lies above the upper bound 9.
            Assert.That(CommonDeliveryRestrictionService.HousesRangeIncludes(HousesRangeType.All, null, false, 1, 9, "11"), Is.False);
            // Specific house numbers match regardless of letter case: "12B" equals "12b".
            Assert.That(CommonDeliveryRestrictionService.HousesRangeIncludes(HousesRangeType.Specific, new[] { "5", "12b" }, false, 0, 0, "12B"), Is.True);

            // Without a format the address is joined as index, city, street, house, and the
            // missing building is left out.
            Assert.That(CommonDeliveryRestrictionService.GetAddressForGeocoding("Town", "Main st", "5", null, "101000", null), Is.EqualTo("101000, Town, Main st, 5"));
            // The format receives city, street, house and building as {0}–{3}; this format does
            // not use the index.
            Assert.That(CommonDeliveryRestrictionService.GetAddressForGeocoding("Town", "Main st", "5", "2", "101000", "{0}, {1} {2}/{3}"), Is.EqualTo("Town, Main st 5/2"));

            var server = new FakeAssignationServer { Enabled = true };
            ServiceClientFactory.DeliveryExternalAssignationService = server;
            // A null delegate leaves the decision to the server, which reports enabled.
            CommonDeliveryRestrictionService.InitializeCustom(null);
            Assert.That(CommonDeliveryRestrictionService.IsExternalAssignationEnabled(), Is.True);
            // A custom delegate returning false disables external assignation even though the
            // server is enabled.
            CommonDeliveryRestrictionService.InitializeCustom(() => false);
            Assert.That(CommonDeliveryRestrictionService.IsExternalAssignationEnabled(), Is.False);
        }

        /// <summary>
        /// Test server whose answers come from its fields. Calls counts how many service calls were
        /// created, and Fail makes each call throw when it is executed.
        /// </summary>
        private sealed class FakeAssignationServer : IDeliveryExternalAssignationServiceClient
        {
            public bool Enabled;
            public bool Fail;
            public AssignationResponse Response;
            public int Calls;

            public ServiceMethodCall<bool> IsEnabled() => Call(() => Enabled);

            public ServiceMethodCall<AssignationResponse> AssignDeliveryToTerminal(AssignationRequest request) => Call(() => Response);

            private ServiceMethodCall<T> Call<T>(Func<T> answer)
            {
                Calls++;
                // The failure is raised when the returned call runs, not when it is created, so
                // Calls counts it either way.
                return new ServiceMethodCall<T>(() => Fail ? throw new BrarovoServiceException("server error") : answer());
            }
        }
    }
}
