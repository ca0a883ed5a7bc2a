/*
 * Base data contract for one threshold entry: a numeric Threshold with its name, a comment and SMS
 * options. Subclasses of it fill AbstractThresholdSettings.Items.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;

	[DataContract]
	public abstract class AbstractThresholdSettingsItem
	{
		/// <summary>
		/// Id is the only required member, so deserializing an item without it fails.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Id
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public string CommentText
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public string SmsTemplateText
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public bool SendSms
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public decimal Threshold
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public string Name
		{
			get; set;
		}
	}
}
