using System.Collections.Generic;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
	/// <summary>
	/// A full screen the view manager navigates to: it may refuse entry, and hands its lock token to the next screen.
	/// </summary>
	public interface IScreenState : IViewState
	{
		View View { get; }

		ILockedObjectsToken LockedObjectsToken { get; }

		ExternalUiOperationsController ExternalUiOperations { get; }

		bool BeforeEnter(IScreenState oldState, bool navigatingBackward);

		void Enter();

		void AfterEnter();

		void Exit(IScreenState screenState);

		void NotifyScreenChanged();
	}

	/// <summary>
	/// A screen that may be entered only with a licence connection for its modules.
	/// </summary>
	public interface ILicensableState
	{
		IEnumerable<int> LicenseModuleIds { get; }
	}
}
