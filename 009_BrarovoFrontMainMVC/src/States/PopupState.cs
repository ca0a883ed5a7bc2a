/*
 * Abstract base for popup states. Enter builds the popup's view. BeforeEnter, CanExit and Exit
 * default to allowing entry, allowing exit and ignoring the result. Dispose delegates to the
 * inherited DisposeResourcesOnExit.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.Attributes;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;

namespace Brarovo.Front.Main.MVC.States
{
	public abstract class PopupState : ViewState, IDisposable
	{
	    [NoView]
	    public abstract View Enter(IPopup popup);

		public void Dispose()
		{
			DisposeResourcesOnExit();
		}

		public virtual bool BeforeEnter()
		{
			return true;
		}

	    internal virtual bool CanExit()
	    {
	        return true;
	    }

	    internal bool CanShowAtShutdown { get; set; }

	    protected internal virtual void Exit(object result)
	    {
	    }

		protected PopupState() : base(null)
		{
		}
	}
}
