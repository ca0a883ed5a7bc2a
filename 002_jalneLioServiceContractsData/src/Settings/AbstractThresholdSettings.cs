/*
 * Serializable base shape for a set of threshold items, with footer texts, guest-category
 * selection and rank-reset options. A subclass fixes the item type through TItem, which must
 * derive from AbstractThresholdSettingsItem. It is marked only for data-contract serialization,
 * and every member is optional.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	using jalneLio.Common.Enums;

	[DataContract]
	public abstract class AbstractThresholdSettings<TItem> where TItem : AbstractThresholdSettingsItem
	{
		/// <summary>
		/// Items has no initializer, so it stays null until it is assigned or filled by
		/// deserialization, and callers should allow for a null list.
		/// </summary>
		[DataMember(IsRequired = false)]
		public IList<TItem> Items
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public string FooterForUnknownUser
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public string FooterForKnownUser
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public string BillFooterForKnownUser
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public string Name
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public bool ForGuestsWithoutCategories
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public GuestCategoriesSelectType GuestCategoriesSelectType
		{
			get; set;
		}

		[DataMember(IsRequired = false)]
		public Guid Id
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public bool InformAboutRankResetBySms
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public string RankResetMessage
		{
			get;
			set;
		}

		[DataMember(IsRequired = false)]
		public RankResetMethodType RankResetMethod
		{
			get;
			set;
		}
	}
}
