/*
 * Round-trips contract types through DataContractSerializer, protobuf-net and Newtonsoft JSON,
 * then checks what comes back. Two private helpers write a value into a MemoryStream, rewind it
 * and read it back, so each test compares an original with its restored copy. The tests cover
 * dates and offsets, a lock timeout, combo groups, a campaign setting whose Value returns only
 * after an explicit restore call, and the JSON key names of a push payload.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.Data.Certificates;
using jalneLio.Service.Contracts.Data.Coupons;
using jalneLio.Service.Contracts.Data.Editors;
using jalneLio.Service.Contracts.Data.Locks;
using jalneLio.Service.Contracts.Data.MarketingCampaign;
using jalneLio.Service.Contracts.Data.Push;
using jalneLio.Service.Contracts.Front.Data.Guests;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using ProtoBuf;
using Campaign = jalneLio.Service.Contracts.Data.MarketingCampaign.MarketingCampaign;

namespace jalneLio.Service.Contracts.Data.Tests
{
    public class WireContractsTests
    {
        private static T DataContractRoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // WriteObject leaves the stream at its end; without rewinding, ReadObject would
                // start reading past the written data.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Same pattern with protobuf-net's static Serializer: serialize, rewind to position 0,
        /// then deserialize as T.
        /// </summary>
        private static T ProtoRoundTrip<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                stream.Position = 0;
                return Serializer.Deserialize<T>(stream);
            }
        }

        [Test]
        public void Dates_SurviveProtobufThroughTheirWrappers()
        {
            var from = new DateTime(2024, 3, 1, 10, 0, 0, DateTimeKind.Utc);
            // PeriodTo is left null so the test also checks that a missing date stays null rather
            // than turning into a default date.
            var campaign = ProtoRoundTrip(new Campaign { Name = "Spring", PeriodFrom = from, PeriodTo = null });
            Assert.That(campaign.Name, Is.EqualTo("Spring"));
            Assert.That(campaign.PeriodFrom, Is.EqualTo(from));
            Assert.That(campaign.PeriodFrom.Kind, Is.EqualTo(DateTimeKind.Utc));
            Assert.That(campaign.PeriodTo, Is.Null);

            var issued = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.FromHours(3));
            // The issue date carries a +3 hour offset, and the 100m and 40m amounts let the test
            // check the balance after the round trip.
            var certificate = new CertificateInfo(Guid.NewGuid(), Guid.NewGuid(), CertificateCounteragentType.None, "c", null, "n",
                null, "g", CertificateType.None, "t", 100m, 40m, "0001", "A", CertificateStatus.None, "s", 30, issued);
            certificate.ActivationDate = issued.AddDays(1);
            var restored = ProtoRoundTrip(certificate);
            Assert.That(restored.IssueDate, Is.EqualTo(issued));
            // DateTimeOffset equality compares only the instant, so the offset needs its own
            // check.
            Assert.That(restored.IssueDate.Offset, Is.EqualTo(TimeSpan.FromHours(3)));
            Assert.That(restored.ActivationDate, Is.EqualTo(issued.AddDays(1)));
            // BlockDate is never set, so it is expected back as null.
            Assert.That(restored.BlockDate, Is.Null);
            Assert.That(restored.Balance, Is.EqualTo(40m));
        }

        [Test]
        public void Dates_SurviveDataContractSerializer()
        {
            var lockInfo = new LockInfo();
            // 15,007,000 ticks is 1500.7 ms; the test expects TimeoutMs to come back as 1500.
            lockInfo.Init(Guid.NewGuid(), 7, "export", true, false, TimeSpan.FromTicks(15_007_000));
            var restored = DataContractRoundTrip(lockInfo);
            Assert.That(restored.StartTime, Is.EqualTo(lockInfo.StartTime));
            Assert.That(restored.TimeoutMs, Is.EqualTo(1500));
            Assert.That(restored.CompanyId, Is.EqualTo(7));
        }

        [Test]
        public void ComboSettings_GroupsSurviveDataContractSerializer()
        {
            var combo = new ComboSettings();
            combo.Groups.Add(new ComboSettings.ComboGroup());
            Assert.That(DataContractRoundTrip(combo).Groups, Has.Count.EqualTo(1));
        }

        [Test]
        public void CampaignSetting_ValueSetLaterIsRestoredAfterGrpc()
        {
            var id = Guid.NewGuid();
            // Covers decimal, Guid, string, int, double and null. After the protobuf round trip
            // Value is null until RestoreValueAfterGrpcDeserialization is called.
            foreach (var value in new object[] { 2.5m, id, "text", 5, 0.25, null })
            {
                var setting = new MarketingCampaignSetting("n", EditorType.None, "initial", "key") { Value = value };
                var restored = ProtoRoundTrip(setting);
                Assert.That(restored.Value, Is.Null);
                restored.RestoreValueAfterGrpcDeserialization();
                Assert.That(restored.Value, Is.EqualTo(value));
            }

            // Here the constructor's initial value is a typed null decimal, and Value is still
            // expected to be null after the restore.
            var typed = ProtoRoundTrip(new MarketingCampaignSetting("n", EditorType.None, (decimal?)null, "key"));
            typed.RestoreValueAfterGrpcDeserialization();
            Assert.That(typed.Value, Is.Null);
        }

        [Test]
        public void CampaignSetting_UnsupportedValueCannotBeRestored()
        {
            // A long is not among the value types the restore accepts, so the call throws
            // ArgumentOutOfRangeException.
            var unknown = ProtoRoundTrip(new MarketingCampaignSetting("n", EditorType.None, "x", "key") { Value = 1L });
            Assert.Throws<ArgumentOutOfRangeException>(() => unknown.RestoreValueAfterGrpcDeserialization());
        }

        [Test]
        public void PushPayload_CarriesCommonKeysAndNotificationName()
        {
            var id = Guid.NewGuid();
            var organizationId = Guid.NewGuid();
            var push = new GuestActionNotificationRequestPushData(id, organizationId, null, Guid.NewGuid(), "shop", "+100", "hi", "pwd",
                "2024-01-01", GuestSubscriptionNotificationTypes.None, "Order", 12, true, null);
            // The payload is parsed into a JObject so that keys can be checked by their camel-case
            // names. The notification type is expected as the enum name, not its number.
            var json = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(push));
            Assert.That((Guid)json["id"], Is.EqualTo(id));
            Assert.That((Guid)json["organizationId"], Is.EqualTo(organizationId));
            Assert.That((string)json["notificationType"], Is.EqualTo("None"));
            Assert.That((string)json["phone"], Is.EqualTo("+100"));
            Assert.That((int)json["orderNumber"], Is.EqualTo(12));
        }
    }
}
