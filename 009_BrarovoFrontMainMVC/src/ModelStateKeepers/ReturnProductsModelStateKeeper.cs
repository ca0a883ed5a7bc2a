/*
 * Holds the model of the product-return screen for one closed order. The constructor stores the
 * cash register, order, mode flag, input-event provider and lock token, then calls
 * ResetToInitialState. That call builds the return model through the model factory and attaches
 * four controllers to it. Products reads straight through to the current model, so after a reset
 * it shows the new model's items.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MVCFramework.ModelInterfaces.StateKeepers;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Interfaces;
using IDisposable = System.IDisposable;
using Brarovo.Front.Model;

namespace Brarovo.Front.Main.MVC.ModelStateKeepers {
	/// <summary>
	/// Хранит состояние модели возврата
	/// </summary>
	public class ReturnProductsModelStateKeeper : ModelStateKeeperBase<IReturnProductsModel>, IReturnProductsModelStateKeeper {
		private readonly ICashRegister cashRegister;
		private readonly IClosedOrderBaseModel order;
		private readonly bool isBuyChequeMode;
		/// <summary>
		/// Stored as a factory, not a value: it is called each time controllers are built, so every
		/// new model gets whatever input observable the provider returns at that moment.
		/// </summary>
		private readonly Func<IInputObservable> inputEventsProvider;
		private readonly ILockedObjectsToken lockedObjectsToken;

		public ReturnProductsModelStateKeeper(ICashRegister cashRegister, IClosedOrderBaseModel order, bool isBuyChequeMode, Func<IInputObservable> inputEvents, ILockedObjectsToken lockedObjectsToken) {
			this.cashRegister = cashRegister ?? throw new ArgumentNullException("cashRegister");
			this.order = order;
			this.isBuyChequeMode = isBuyChequeMode;
			inputEventsProvider = inputEvents ?? throw new ArgumentNullException("inputEvents");
			this.lockedObjectsToken = lockedObjectsToken;

			// Must stay after the field assignments, because CreateInitialState and
			// CreateControllers read those fields during this call.
			ResetToInitialState();
		}

		public IReadOnlyObservableCollection<IReturnProductItem> Products {
			get {
				return State.Products;
			}
		}

		protected override IReturnProductsModel CreateInitialState() {
			return ModelFactoryBase.Instance.GetReturnProducts(cashRegister, order, isBuyChequeMode);
		}

		/// <summary>
		/// Only the return-products controller receives the input events and lock token. The
		/// barcode search is limited to the Menu, Stopped and Sugessted scopes combined as flags.
		/// The other two controllers work on parts of the model's menu, and ClearControllers
		/// disposes all four in array order.
		/// </summary>
		protected override IEnumerable<IDisposable> CreateControllers(IReturnProductsModel model) {
			return new IDisposable[] {
				Controller.Controllers.GetReturnProducts(model, inputEventsProvider(), lockedObjectsToken),
				Controller.Controllers.GetBarcodeProductSearch(model.Menu.DynamicRegion.Filter, BarcodeProductSearchScope.Menu | BarcodeProductSearchScope.Stopped | BarcodeProductSearchScope.Sugessted),
				Controller.Controllers.GetDynamicRegion(model.Menu.DynamicRegion),
				Controller.Controllers.GetFastMenu(model.Menu.FastMenu),
			};
		}
	}
}
