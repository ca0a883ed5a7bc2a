/*
 * Shows the attendance edit popup for one employee inside the operational day wizard. Enter
 * creates the controller for the wizard model and the employee, suspends the logout timer and
 * binds the view to the employee. Both the controller and the timer suspension are released when
 * the state is disposed.
 */
using System;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Attendances;

namespace Brarovo.Front.Main.MVC.States
{
	/// <summary>
	/// Состояние открытия смены сотрудников при открытии кассовой сессии, логики <see cref="IOperationalDayWizardModel"/>
	/// </summary>
	internal sealed class OperationalDayWizardAttendancesEditState : PopupState
	{
		private readonly IOperationalDayWizardModel wizardModel;
		private readonly IEmployeeModel employee;
		
		public OperationalDayWizardAttendancesEditState(IOperationalDayWizardModel wizardModel, IEmployeeModel employee)
		{
			if (wizardModel == null)
			{
				throw new ArgumentNullException("wizardModel");
			}

			if (employee == null)
			{
				throw new ArgumentNullException("employee");
			}

			this.wizardModel = wizardModel;
			this.employee = employee;
		}

		public override View Enter(IPopup popup)
		{
			AddDisposable(ViewState.ControllerFactory.GetOperationalDayWizardAttendancesEdit(popup, wizardModel, employee));
			// Keeps the logout timer from firing during the edit until the suspension token is
			// disposed with the state.
			AddDisposable(MainControllerInstance.Instance.SuspendLogoutTimer());
			return ViewState.GetView<AttendancesEditPopupView>(employee);
		}
	}
}
