/*
 * Implements the order-list screens with a template base class plus four concrete screens: closed
 * orders, documents, open orders and preliminary orders. The base class gates entry on the current
 * user through CanEnter. On Enter it builds the model, controller and view through the abstract
 * factory methods and registers them for disposal. It also keeps the search string across leaving
 * and re-entering a screen. Each concrete screen adds its license module id, its permission rule
 * and its own notification when the screen changes.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.CurrentOrders;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Model;
using Brarovo.Front.Views.CurrentOrders;
using View = Brarovo.Front.Common.Ui.MvcFramework.View;

namespace Brarovo.Front.Main.MVC.States.CurrentOrders {
	/// <summary>
	/// Базовое состояние для экранов списков заказов 
	/// </summary>
	/// <typeparam name="TModel">Тип конкретной модели</typeparam>
	internal abstract class BaseCurrentOrdersState<TModel> : ScreenState, IPbxAllowedScreenState, ITapiAllowedScreenState
		where TModel : class, IBaseCurrentOrdersModel {
		// модель текущего состояния
		private TModel model;

		// строка поиска, чтобы сохранить её при уходе состояния и восстановить при возвращении
		private string searchString;

		/// <summary>
		/// Passes null to the base ScreenState constructor.
		/// </summary>
		protected BaseCurrentOrdersState() : base(null) {
		}

		/// <summary>
		/// Возможно ли отображение состояния для текущего пользователя?
		/// </summary>
		protected abstract bool CanEnter(IUser currentUser);

		/// <summary>
		/// Создать модель для текущего состояния
		/// </summary>
		protected abstract TModel CreateModel();

		/// <summary>
		/// Создать контроллер для текущего состояния с указанной моделью 
		/// </summary>
		protected abstract IDisposable CreateController(TModel model);

		/// <summary>
		/// Создать объект представления для указанной модели
		/// </summary>
		protected abstract View GetView(TModel model);

		/// <summary>
		/// Sealed so subclasses can change only the permission rule: with no current user entry is
		/// refused, otherwise CanEnter decides.
		/// </summary>
		protected sealed override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward) {
			var user = ViewState.ModelFactory.ActiveSession.CurrentUser;
			return user != null && CanEnter(user);
		}

		/// <summary>
		/// The order matters: the model is created first so the search string saved by the previous
		/// Exit can be restored before the controller and view attach to it. On the first Enter the
		/// saved string is null.
		/// </summary>
		public sealed override void Enter() {
			// создаем модель
			model = AddDisposable(CreateModel());
			model.SearchString = searchString;

			// создаем контроллер
			AddDisposable(CreateController(model));

			// The card-binding barcode controller is added only when the restaurant routine and
			// the entry-card group setting are both on; otherwise no barcode lookup is attached to
			// this screen.
			if (ViewState.Services.Config.Routine == CashServerRoutine.Restaurant && ViewState.ModelFactory.GroupSettings.EntryCardEnabled) {
				// контроллер для привязки карты по сканированию штрих-кода
				AddDisposable(ViewState.ControllerFactory.GetCommonCardBoundOrderSearch(InputEvents));
			}

			// контроллер для внешних операций
			ExternalUiOperations = AddDisposable(ViewState.ControllerFactory.GetExternalUiOperations());

			// устанавливаем представление
			View = GetView(model);
		}

		/// <summary>
		/// The search text is read before base.Exit runs and kept in this instance, so the next
		/// Enter on the same state object restores it. If Enter never ran, model is null and the
		/// saved text stays unchanged.
		/// </summary>
		public override void Exit(IScreenState screenState) {
			if (model != null)
				searchString = model.SearchString;
			base.Exit(screenState);
		}
	}

	/// <summary>
	/// Состояние "Закрытые заказы".
	/// </summary>
	internal sealed class CurrentClosedOrdersState : BaseCurrentOrdersState<ICurrentClosedOrdersModel>, ILicensableState {
		// требуемые лицензионные модули
		public IEnumerable<int> LicenseModuleIds {
			get {
				yield return 100;
			}
		}

		// контроллер окна
		private CurrentClosedOrdersController controller;

		protected override bool CanEnter(IUser currentUser) {
			return currentUser.Allowed(Permission.CAN_VIEW_CLOSED_ORDERS);
		}

		protected override ICurrentClosedOrdersModel CreateModel() {
			return ViewState.ModelFactory.GetCurrentClosedOrders();
		}

		protected override IDisposable CreateController(ICurrentClosedOrdersModel model) {
			// The cast throws InvalidCastException if the factory returns a different controller
			// type.
			controller = (CurrentClosedOrdersController)ViewState.ControllerFactory.GetCurrentClosedOrders(model);
			return controller;
		}

		protected override View GetView(ICurrentClosedOrdersModel model) {
			return ViewState.ViewFactory.GetView<CurrentClosedOrdersView>(model);
		}

		/// <summary>
		/// Relies on Enter having already set controller through CreateController.
		/// </summary>
		public override void AfterEnter() {
			base.AfterEnter();
			controller.UpdateOrders();
		}

		public override void NotifyScreenChanged() {
			ViewState.Services.ApiExtensions.Notifications.NotifyOnClosedOrdersScreenChanged();
		}
	}

	/// <summary>
	/// Состояние "Документы"
	/// </summary>
	internal sealed class CurrentDocumentsState : BaseCurrentOrdersState<ICurrentDocumentsModel>, ILicensableState {
		// требуемые лицензионные модули
		public IEnumerable<int> LicenseModuleIds {
			get {
				yield return 800;
			}
		}

		protected override bool CanEnter(IUser currentUser) {
			// Entry is allowed if the user holds at least one of the permissions for document
			// actions reported by the documents service.
			return currentUser.AllowedAny(ViewState.Services.Documents.GetAllDocumentActionPermissions());
		}

		protected override ICurrentDocumentsModel CreateModel() {
			return ViewState.ModelFactory.GetCurrentDocuments();
		}

		protected override IDisposable CreateController(ICurrentDocumentsModel model) {
			return ViewState.ControllerFactory.GetCurrentDocuments(model);
		}

		protected override View GetView(ICurrentDocumentsModel model) {
			return ViewState.ViewFactory.GetView<CurrentDocumentsView>(model);
		}

		public override void NotifyScreenChanged() {
			ViewState.Services.ApiExtensions.Notifications.NotifyOnDocumentsScreenChanged();
		}
	}

	/// <summary>
	/// Состояние "Открытые заказы".
	/// </summary>
	internal sealed class CurrentOpenOrdersState : BaseCurrentOrdersState<ICurrentOpenOrdersModel>, ILicensableState {
		// какие разрешения позволяют сотруднику просматривать "Открытые заказы"
		private static readonly Permission[] PermissionsThatAllowToViewOpenOrders = {
			Permission.CAN_HAVE_ORDERS,
			Permission.CAN_ACCESS_OTHERS_TABLES,
			Permission.CAN_AUTH_PAYMENT
		};

		// требуемые лицензионные модули
		public IEnumerable<int> LicenseModuleIds {
			get {
				yield return 100;
			}
		}

		/// <summary>
		/// Holding any one of the three listed permissions is enough.
		/// </summary>
		protected override bool CanEnter(IUser currentUser) {
			return currentUser.AllowedAny(PermissionsThatAllowToViewOpenOrders);
		}

		protected override ICurrentOpenOrdersModel CreateModel() {
			return ViewState.ModelFactory.GetCurrentOpenOrders();
		}

		protected override IDisposable CreateController(ICurrentOpenOrdersModel model) {
			return ViewState.ControllerFactory.GetCurrentOpenOrders(model);
		}

		protected override View GetView(ICurrentOpenOrdersModel model) {
			return ViewState.ViewFactory.GetView<CurrentOpenOrdersView>(model);
		}

		public override void NotifyScreenChanged() {
			ViewState.Services.ApiExtensions.Notifications.NotifyOnOpenOrdersScreenChanged();
		}
	}

	/// <summary>
	/// Состояние "Предварительные счета"
	/// </summary>
	internal sealed class CurrentPreliminaryOrdersState : BaseCurrentOrdersState<ICurrentPreliminaryOrdersModel>, ILicensableState {
		// Какие разрешения позволяют сотруднику просматривать "Предварительные счета"
		private static readonly Permission[] PermissionsThatAllowToViewOpenOrders = new[] {
			Permission.CAN_HAVE_ORDERS,
			Permission.CAN_ACCESS_OTHERS_TABLES,
			Permission.CAN_AUTH_PAYMENT
		};

		// требуемые лицензионные модули
		public IEnumerable<int> LicenseModuleIds {
			get {
				yield return 100;
			}
		}

		protected override bool CanEnter(IUser currentUser) {
			// The service flag is checked first, so while the screen is disabled the user's
			// permissions are not consulted.
			return ViewState.Services.PreliminaryOrders.IsPreliminaryOrdersScreenEnabled && currentUser.AllowedAny(PermissionsThatAllowToViewOpenOrders);
		}

		protected override ICurrentPreliminaryOrdersModel CreateModel() {
			return ViewState.ModelFactory.GetCurrentPreliminaryOrders();
		}

		protected override IDisposable CreateController(ICurrentPreliminaryOrdersModel model) {
			return ViewState.ControllerFactory.GetCurrentPreliminaryOrders(model);
		}

		protected override View GetView(ICurrentPreliminaryOrdersModel model) {
			return ViewState.ViewFactory.GetView<CurrentPreliminaryOrdersView>(model);
		}

		public override void NotifyScreenChanged() {
			ViewState.Services.ApiExtensions.Notifications.NotifyOnPreliminaryOrdersScreenChanged();
		}
	}
}
