using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket
{
	/// <summary>
	/// Приложение
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class Application
	{
		/// <summary>
		/// Плейсхолдер для токена доступа пользователя
		/// </summary>
		public const string BizUserAccessTokenPlaceholder = "{bizUserAccessToken}";

		/// <summary>
		/// Плейсхолдер для идентификатора компании
		/// </summary>
		public const string OrganizationIdPlaceholder = "{organizationId}";

		/// <summary>
		/// Идентификатор приложения
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Наименование приложения
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }
		
		/// <summary>
		/// Количество лицензий, необходимых для покупки приложения
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public decimal Quantity { get; set; }

		/// <summary>
		/// Описание приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(4, IsRequired = false)]
		public string Description { get; set; }

		/// <summary>
		/// Сайт приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(5, IsRequired = false)]
		public string WebSiteUrl { get; set; }

		/// <summary>
		/// Ссылка на приложение в AppStore
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(6, IsRequired = false)]
		public string AppStoreUrl { get; set; }

		/// <summary>
		/// Ссылка на приложение в GooglePlay
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(7, IsRequired = false)]
		public string GooglePlayUrl { get; set; }
		
		/// <summary>
		/// Тип приложения
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public ApplicationType ApplicationType { get; set; }
		
		/// <summary>
		/// Ссылка на логотип приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(9, IsRequired = false)]
		public string LogoUrl { get; set; }

		/// <summary>
		/// Ссылка на веб-модуль настроек приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(10, IsRequired = false)]
		public string SettingsUrl { get; set; }
		
		/// <summary>
		/// Скриншоты приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(11, IsRequired = false)]
		public IList<ApplicationScreenshot> Screenshots { get; set; }

		/// <summary>
		/// Сообщение для администраторов организаций, у которых отключена возможность покупать это приложение. 
		/// Именно это сообщение выведется, когда у организации отключится возможность подписываться на это приложение (в том числе если организация не относится к клиентам)
		/// </summary>
		/// <see cref="AppMarketProduct.IsFree"/>
		[DataMember(IsRequired = false)]
		[ProtoMember(12, IsRequired = false)]
		public string SubscriptionNotPossibleMessage { get; set; }

		/// <summary>
		/// Ссылка на варианты подключения приложения. Если ссылка не задана, то в приложении ссылка не будет отображаться.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(13, IsRequired = false)]
		public string ConnectionManualUrl { get; set; }

		/// <summary>
		/// Ссылка на руководство пользователя приложения. Если ссылка не задана, то в приложении ссылка не будет отображаться.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(14, IsRequired = false)]
		public string UserManualUrl { get; set; }

		/// <summary>
		/// Приложение может быть подключено к нескольким клиентам.
		/// Если true, то нужно будет указать идентификатор клиента при покупке.
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(15, IsRequired = false)]
		public bool CanHaveManyClients { get; set; }
		
		/// <summary>
		/// Наименование кнопки, ведущей к странице настроек приложения. Если название пропущено, то используется "Настроить"
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(16, IsRequired = false)]
		public string SettingsButtonName { get; set; }

		/// <summary>
		/// Признак, купила ли организация это приложение
		/// </summary>
		/// <remarks>
		/// Признак заполняется только при получении приложений через
		/// <see cref="AppMarketProduct.Applications"/> 
		/// </remarks>
		[DataMember(IsRequired = false)]
		[ProtoMember(17, IsRequired = false)]
		public bool IsOrganizationBoughtThisApplication { get; set; }
		
		/// <summary>
		/// Email разработчиков приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(18, IsRequired = false)]
		public string DevelopersEmail { get; set; }
		
		/// <summary>
		/// Идентификатор составного продукта
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(19, IsRequired = true)]
		public Guid AppMarketProductId { get; set; }

		/// <summary>
		/// Output is limited to Id and Name, so descriptions and links stay out of log lines.
		/// </summary>
		public override string ToString()
		{
			return $"{nameof(this.Id)}:{this.Id}, " +
				$"{nameof(this.Name)}:{this.Name}";
		}
	}
}
