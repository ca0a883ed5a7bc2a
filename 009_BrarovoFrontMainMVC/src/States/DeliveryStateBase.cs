/*
 * Base for the delivery screen states. It adds no work on Enter, disables going back after
 * entering, and reports two license module ids through ILicensableState.
 */
using System.Collections.Generic;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;
using Brarovo.CashServer.Services.Data.LockInfo;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Базовый класс для состояний экрана доставок
    /// </summary>
    internal abstract class DeliveryStateBase : ScreenState, IPbxAllowedScreenState, ILicensableState
    {
        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        protected DeliveryStateBase()
            : base()
        {
        }

        /// <summary>
        /// Конструктор с блокировкой.
        /// </summary>
        protected DeliveryStateBase(ILockedObjectsToken token)
            : base(token)
        {
        }

        /// <summary>
        /// Does nothing, so derived states calling base.Enter() get no side effects from this
        /// level.
        /// </summary>
        public override void Enter()
        {

        }

        public override void AfterEnter()
        {
            base.AfterEnter();

            DisableGoBack();
        }

        /// <summary>
        /// Built by an iterator, so each enumeration yields 400 then 100 afresh.
        /// </summary>
        public IEnumerable<int> LicenseModuleIds
        {
            get
            {
                yield return 400;
                yield return 100;
            }
        }
    }
}
