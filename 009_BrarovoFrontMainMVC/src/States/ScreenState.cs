/*
 * Base class for full-screen states that the view manager enters and exits. BeforeEnter runs first
 * and takes over the previous state's lock token. For a licensable state it then obtains a license
 * connection. Last it asks the subclass whether entry may go ahead. If entry is refused,
 * everything registered so far is released. After a successful BeforeEnter the expected order is
 * Enter, AfterEnter and finally Exit, which releases the same resources.
 */
using System.Linq;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Common.Ui.Mvvm;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Main.MVC.States
{
	public abstract class ScreenState : ViewState, IScreenState
	{
		public View View { get; protected set; }

		public ExternalUiOperationsController ExternalUiOperations { get; protected set; }

		protected ScreenState(ILockedObjectsToken token = null) : base(token)
		{
		}

		public bool BeforeEnter(IScreenState oldState, bool navigatingBackward)
		{
			// The old state's lock token is added so that objects locked there stay locked while
			// this state is active.
			if(oldState != null)
			{
				AddLockToken(oldState.LockedObjectsToken);
			}

			if(this is ILicensableState licensableState)
			{
				// When navigating backward or coming from the login or personal page, this value
				// is true, so TryGetLicenseConnection receives false as its first argument.
				var neccessaryLicenseAcquired = navigatingBackward || oldState is LoginScreenState || oldState is UserPersonalPageState;

				var licenseConnection = ViewState.ViewManager.TryGetLicenseConnection(!neccessaryLicenseAcquired, licensableState.LicenseModuleIds.ToArray());
				if(licenseConnection is null)
				{
					return false;
				}

				AddDisposable(licenseConnection);
			}

			// No state can be entered after the shutdown screen. Because of the short-circuit,
			// BeforeEnterOverride is not called in that case.
			var isBeforeEnterSuccessful = !(oldState is ShutdownScreenState) && BeforeEnterOverride(oldState, navigatingBackward);

			if(!isBeforeEnterSuccessful)
			{
				// Runs the same cleanup as Exit, so the license connection and other registered
				// resources do not outlive a refused entry.
				DisposeResourcesOnExit();
			}

			return isBeforeEnterSuccessful;
		}

		protected abstract bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward);

		public abstract void Enter();

		public virtual void AfterEnter()
		{
		}

		public virtual void Exit(IScreenState screenState)
		{
			DisposeResourcesOnExit();
		}

		protected static void DisableGoBack()
		{
			ViewState.ViewManager.DisableGoBack();
		}

		public virtual void NotifyScreenChanged()
		{
			ViewState.Services.ApiExtensions.Notifications.NotifyOnUnknownScreenChanged();
		}
	}
}
