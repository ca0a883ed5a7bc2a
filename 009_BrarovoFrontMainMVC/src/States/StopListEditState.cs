/*
 * Stop-list editing screen. Entry is never refused. Enter creates the model and attaches three
 * controllers: barcode search on the dynamic region's filter, the stop-list editor fed by input
 * events, and the dynamic region itself. All of them are released on exit.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
	internal sealed class StopListEditState : ScreenState, IPbxAllowedScreenState
	{
		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			return true;
		}

		public override void Enter()
		{
			IStopListEditModel model = AddDisposable(ViewState.ModelFactory.GetStopListEdit());

			// The combined scope flags let one barcode search handle product search, moneybox
			// marks and bad marked codes.
			AddDisposable(ViewState.ControllerFactory.GetBarcodeProductSearch(model.DynamicRegion.Filter, BarcodeProductSearchScope.ProductSearch | BarcodeProductSearchScope.MarkMoneybox | BarcodeProductSearchScope.SearchBadMarkedCode));
			AddDisposable(ViewState.ControllerFactory.GetStopListEditController(InputEvents));
			AddDisposable(ViewState.ControllerFactory.GetDynamicRegion(model.DynamicRegion));

			View = ViewState.ViewFactory.GetView<StopListView>(model);
		}
	}
}
