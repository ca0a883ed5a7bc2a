namespace jalneLio.Service.Contracts.Data.Settings
{
	using System.Runtime.Serialization;

	using jalneLio.Service.Contracts;

	using ProtoBuf;

	[DataContract, ProtoContract]
	public sealed class GoogleTagManagerSettings
	{
		/// <summary>
		/// Used only by the deserializers. The setters are private, so an instance cannot change
		/// after it is built.
		/// </summary>
		private GoogleTagManagerSettings() {}

		public GoogleTagManagerSettings(string id, bool enabled)
		{
			Id = id;
			// Enabled only with a non-blank id. (" ", true) gives false, while ("abc", true) gives
			// true.
			IsEnabled = enabled && !string.IsNullOrWhiteSpace(id);
		}

		/// <summary>
		/// Идентификатор GTM-контейнера для отслеживания событий
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public string Id
		{
			get; private set;
		}

		/// <summary>
		/// Логический флаг для включения или выключения аналитики
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public bool IsEnabled
		{
			get; private set;
		}
	}
}
