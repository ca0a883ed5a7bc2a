/*
 * Provides a popup for choosing a courier for a delivery, built on SearchState. Each match becomes
 * a CourierSearchModel that carries the delivery-count function, and the detailed text shown for a
 * row is read from its SearchDetailedInfo. The allowResetCourier flag controls two things
 * together: the reset label passed to the model, and whether a custom button controller is created
 * at all.
 */
using System;
using System.Collections.Generic;

using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    internal sealed class CourierSearchState : SearchState<ICourier, CourierSearchModel>
    {
        private readonly bool allowResetCourier;
        /// <summary>
        /// Passed unchanged into every CourierSearchModel that CreateSearchResult builds.
        /// </summary>
        private readonly Func<IUser, int> getCourierDeliveriesCount;
        /// <summary>
        /// Given to the model factory as is, and may be null.
        /// </summary>
        private readonly string searchButtonCancelText;
        /// <summary>
        /// Not used by this class except as the last argument to the model factory.
        /// </summary>
        private readonly IDeliveryModel delivery;

        #region State implementation

        /// <summary>
        /// No argument is null-checked; the detailed info function passed to the base always reads
        /// SearchDetailedInfo from the row model.
        /// </summary>
        public CourierSearchState(IEnumerable<ICourier> itemsSource, IDeliveryModel delivery, SearchAlgorithm<ICourier> searchAlgorithmFreezed,
            Func<IUser, int> getCourierDeliveriesCount, bool allowResetCourier, string searchButtonCancelText)
            : base(itemsSource, searchAlgorithmFreezed, x => x.SearchDetailedInfo, false)
        {
            this.getCourierDeliveriesCount = getCourierDeliveriesCount;
            this.allowResetCourier = allowResetCourier;
            this.searchButtonCancelText = searchButtonCancelText;
            this.delivery = delivery;
        }

        #region Overrides of SearchState<ICourier,CourierSearchModel>

        protected override IStringSearchModel<ICourier, CourierSearchModel> CreateSearchModel(IEnumerable<ICourier> itemsSource, SearchAlgorithm<ICourier> searchAlgorithm, Func<CourierSearchModel, string> getStringSearchDetailedInfo)
        {
            // The reset label is CommonUILocalResources.UnsetM only when resetting is allowed,
            // otherwise null. The predicate holds for rows whose courier is not external, and the
            // delivery is passed last.
            return ViewState.ModelFactory.GetStringSearch<ICourier, CourierSearchModel>(itemsSource, searchAlgorithm, false, true, getStringSearchDetailedInfo, CreateSearchResult,
                BrdLocalResources.ChooseCourier,
                allowResetCourier ? CommonUILocalResources.UnsetM : null,
                searchButtonCancelText,
                false,
                false,
                false,
                true,
                true,
                 courier => !courier.Matches.Object.IsExternalCourier,
                 null,
                 delivery);
        }

        protected override IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<ICourier, CourierSearchModel> model, IUpdatableSearchController updatableController)
        {
            // Returning null means no custom button controller exists when the courier cannot be
            // reset, matching the null reset label passed in CreateSearchModel.
            if (!allowResetCourier)
            {
                return null;
            }

            return ViewState.ControllerFactory.GetCommonCourierSearchCustomButton(popup, model);
        }

        #endregion

        /// <summary>
        /// Called for each match; each row gets the same delivery-count function to use with its
        /// courier.
        /// </summary>
        private CourierSearchModel CreateSearchResult(SearchMatches<ICourier> matches)
        {
            return new CourierSearchModel(matches, getCourierDeliveriesCount);
        }

        #endregion
    }
}
