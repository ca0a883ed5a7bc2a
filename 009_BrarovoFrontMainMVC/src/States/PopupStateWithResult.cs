/*
 * Adds a typed result to popup states. The sealed Exit runs BeforeExit first and then stores
 * ConvertResult's output in Result, so anything a subclass changes in BeforeExit is seen by the
 * conversion.
 */
using Brarovo.Front.Common.MessageBox;

namespace Brarovo.Front.Main.MVC.States
{
	public abstract class PopupState<TResult> : PopupState
	{
		protected abstract TResult ConvertResult(object result);

		internal TResult Result { get; private set; }

		/// <summary>
		/// Returns false for null and for any value that is not a DialogResult.
		/// </summary>
		protected static bool IsDialogResultOk(object result)
		{
			return result is DialogResult && (DialogResult)result == DialogResult.OK;
		}

		protected static bool IsDialogResultIgnore(object result)
		{
		    return result is DialogResult && (DialogResult)result == DialogResult.Ignore;
		}

		protected virtual void BeforeExit()
		{
		}

		protected internal sealed override void Exit(object result)
		{
			BeforeExit();
			Result = ConvertResult(result);
		}
	}
}
