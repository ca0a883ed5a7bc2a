/*
 * Stores a product with its simple and group modifiers in a compact form for
 * DataContractSerializer. Every stored member uses EmitDefaultValue = false, so nulls, zeros,
 * false and empty Guids are left out of the output. The nested types also use one- to three-letter
 * member names to keep the remaining entries short. Nested Stored types copy values from the API
 * DTOs through static FromDto methods and, for simple and child modifiers, back again through
 * ToDto. The array getters turn a missing array into an empty one, so readers need no null check
 * while the stored form still omits the array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Api.Data.Nomenclature;
using Brarovo.Framework.Common;

namespace jalneLio.Service.Contracts.Data.Nomenclature
{
	/// <summary>
	/// Optimized for minimized storage
	/// </summary>
	[DataContract]
	public class ProductWithModifiersPlain
	{
		private ProductWithModifiersPlain()
		{
		}

		public ProductWithModifiersPlain(ProductInfoStored product)
		{
			this.product = product;
		}

		/// <summary>
		/// The field is readonly and Product has no setter, so in code it is assigned only by the
		/// public constructor.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		readonly ProductInfoStored product;

		public ProductInfoStored Product
		{
			get { return product; }
		}

		[DataMember(EmitDefaultValue = false)]
		SimpleModifierInfoStored[] modifiers;

		public SimpleModifierInfoStored[] Modifiers
		{
			// Array.Empty returns a shared zero-length array, so a null field reads as empty.
			// Assigning null, or never assigning, keeps the field null and therefore out of the
			// serialized form.
			get { return modifiers ?? Array.Empty<SimpleModifierInfoStored>(); }
			set { modifiers = value; }
		}

		[DataMember(EmitDefaultValue = false)]
		GroupModifierInfoStored[] groupModifiers;

		public GroupModifierInfoStored[] GroupModifiers
		{
			// Follows the same null-to-empty rule as Modifiers.
			get { return groupModifiers ?? Array.Empty<GroupModifierInfoStored>(); }
			set { groupModifiers = value; }
		}

		[DataContract]
		public class SimpleModifierInfoStored
		{
			/// <summary>
			/// Copies the five fields one to one, and ToDto below copies them back, so a round trip
			/// keeps the same values.
			/// </summary>
			public static SimpleModifierInfoStored FromDto(SimpleModifierInfoDto source)
			{
				return new SimpleModifierInfoStored
				{
					DefaultAmount = source.DefaultAmount,
					ModifierId = source.ModifierId,
					MinAmount = source.MinAmount,
					MaxAmount = source.MaxAmount,
					Required = source.Required,
				};
			}

			public static SimpleModifierInfoDto ToDto(SimpleModifierInfoStored source)
			{
				return new SimpleModifierInfoDto
				{
					DefaultAmount = source.DefaultAmount,
					ModifierId = source.ModifierId,
					MinAmount = source.MinAmount,
					MaxAmount = source.MaxAmount,
					Required = source.Required,
				};
			}

			[DataMember(EmitDefaultValue = false, Name = "da")]
			public int? DefaultAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "i")]
			public Guid ModifierId { get; set; }

			/// <summary>
			/// EmitDefaultValue = false drops a 0 here, and reading it back yields 0 again, so
			/// leaving it out loses nothing.
			/// </summary>
			[DataMember(EmitDefaultValue = false, Name = "mi")]
			public int MinAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "ma")]
			public int MaxAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "r")]
			public bool? Required { get; set; }
		}

		[DataContract]
		public class GroupModifierInfoStored
		{
			/// <summary>
			/// Child modifiers are mapped one by one through ChildModifierInfoStored.FromDto. A
			/// null source list stays null through ?., and the IsNullOrEmpty check below also sets
			/// an empty result to null, so the member is left out of storage.
			/// </summary>
			public static GroupModifierInfoStored FromDto(GroupModifierInfoDto source)
			{
				var item = new GroupModifierInfoStored
				{
					ChildModifiersHaveMinMaxRestrictions = source.ChildModifiersHaveMinMaxRestrictions,
					ChildModifiers = source.ChildModifiers?.Select(ChildModifierInfoStored.FromDto).ToList(),
					ModifierId = source.ModifierId,
					MinAmount = source.MinAmount,
					MaxAmount = source.MaxAmount,
					Required = source.Required,
				};
				if (item.ChildModifiers.IsNullOrEmpty())
				{
					item.ChildModifiers = null;
				}
				return item;
			}

			[DataMember(EmitDefaultValue = false, Name = "chr")]
			public bool? ChildModifiersHaveMinMaxRestrictions { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "cm")]
			public List<ChildModifierInfoStored> ChildModifiers { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "i")]
			public Guid ModifierId { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "mi")]
			public int MinAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "ma")]
			public int MaxAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "r")]
			public bool? Required { get; set; }
		}

		[DataContract]
		public class ChildModifierInfoStored
		{
			public static ChildModifierInfoStored FromDto(ChildModifierInfoDto source)
			{
				return new ChildModifierInfoStored
				{
					HideIfDefaultAmount = source.HideIfDefaultAmount,
					DefaultAmount = source.DefaultAmount,
					ModifierId = source.ModifierId,
					MinAmount = source.MinAmount,
					MaxAmount = source.MaxAmount,
					Required = source.Required,
				};
			}

			public static ChildModifierInfoDto ToDto(ChildModifierInfoStored source)
			{
				return new ChildModifierInfoDto
				{
					HideIfDefaultAmount = source.HideIfDefaultAmount,
					DefaultAmount = source.DefaultAmount,
					ModifierId = source.ModifierId,
					MinAmount = source.MinAmount,
					MaxAmount = source.MaxAmount,
					Required = source.Required,
				};
			}

			[DataMember(EmitDefaultValue = false, Name = "h")]
			public bool? HideIfDefaultAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "da")]
			public int? DefaultAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "i")]
			public Guid ModifierId { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "mi")]
			public int MinAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "ma")]
			public int MaxAmount { get; set; }

			[DataMember(EmitDefaultValue = false, Name = "r")]
			public bool? Required { get; set; }

			/// <summary>
			/// Compares all six serialized fields. For the nullable ones, == treats two nulls as
			/// equal and a null against a value as unequal.
			/// </summary>
			protected bool Equals(ChildModifierInfoStored other)
			{
				return HideIfDefaultAmount == other.HideIfDefaultAmount
				       && DefaultAmount == other.DefaultAmount
				       && ModifierId.Equals(other.ModifierId)
				       && MinAmount == other.MinAmount
				       && MaxAmount == other.MaxAmount
				       && Required == other.Required;
			}

			public override bool Equals(object obj)
			{
				if (obj is null)
				{
					return false;
				}

				if (ReferenceEquals(this, obj))
				{
					return true;
				}

				// Requires an exact type match, so an instance of a derived type never equals a
				// base instance, even when the fields match.
				if (obj.GetType() != GetType())
				{
					return false;
				}

				return Equals((ChildModifierInfoStored)obj);
			}

			public override int GetHashCode()
			{
				// unchecked lets the multiply-by-397 steps wrap on overflow instead of throwing. A
				// null nullable hashes to 0, so with HideIfDefaultAmount null and DefaultAmount 2
				// the value after two steps is 0 * 397 ^ 2 = 2. The hash uses the same six fields
				// as Equals, so equal instances get equal hashes.
				unchecked
				{
					var hashCode = HideIfDefaultAmount.GetHashCode();
					hashCode = (hashCode * 397) ^ DefaultAmount.GetHashCode();
					hashCode = (hashCode * 397) ^ ModifierId.GetHashCode();
					hashCode = (hashCode * 397) ^ MinAmount;
					hashCode = (hashCode * 397) ^ MaxAmount;
					hashCode = (hashCode * 397) ^ Required.GetHashCode();
					return hashCode;
				}
			}
		}
	}
}
