/*
 * Base for popup search states whose result is an optional search match. Subclasses supply the
 * model through CreateSearchModel and a button controller through GetSearchCustomButtonController.
 * Enter calls both in a fixed order, registers what it creates through AddDisposable and returns a
 * string search view bound to the model. One constructor chooses between synchronous and
 * asynchronous string search, the other is for external address search, and ConvertResult maps the
 * popup's raw result back to the typed match.
 */
namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    using System;
    using System.Collections.Generic;
    using Brarovo.CashServer.Services.Search;
    using Brarovo.Data;
    using Brarovo.Framework.Common;
    using Brarovo.Framework.Common.Search;
    using Brarovo.Front.Common.Ui.MvcFramework;
    using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
    using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
    using Brarovo.Front.Controllers.Core.Interfaces;
    using Brarovo.Front.Controllers.Interfaces;
    using Brarovo.Front.Views;

    public abstract class SearchState<T, TModel> : PopupState<Brarovo.Framework.Common.Maybe<Brarovo.Framework.Common.Search.SearchMatches<T>>> where TModel : StringSearchModel<T>
    {
        /// <summary>
        /// Selects the async string search controller in Enter, unless external address search is
        /// on.
        /// </summary>
        private readonly bool isAsyncSearch;
        /// <summary>
        /// Checked first in Enter, where it takes precedence over isAsyncSearch; only the second
        /// constructor sets it.
        /// </summary>
        private readonly bool isAsyncExternalAddressSearch;
        private readonly IEnumerable<T> itemsSource;
        private readonly SearchAlgorithm<T> searchAlgorithmFreezed;
        private readonly string initialSearchString;
        private readonly Func<TModel, string> getStringSearchDetailedInfo;
        private readonly SearchCustomersType searchCustomersType;

        public IEnumerable<IAddressModel> Addresses { get; }
        
        public SearchAlgorithm<Address> SearchAlgorithmFreezed { get; }
        
        public Func<StringSearchModel<IAddressModel>, string> GetStringSearchDetailedView { get; }

        public string Empty { get; }

        /// <summary>
        /// Called once per Enter, and the returned model is registered through AddDisposable.
        /// </summary>
        protected abstract IStringSearchModel<T, TModel> CreateSearchModel(IEnumerable<T> itemsSource,
            SearchAlgorithm<T> searchAlgorithm, Func<TModel, string> getStringSearchDetailedInfo);

        /// <summary>
        /// May return null, in which case Enter registers the default search button controller
        /// instead.
        /// </summary>
        protected abstract IDisposable GetSearchCustomButtonController(IPopup popup, IStringSearchModel<T, TModel> model, IUpdatableSearchController updatableController);

        protected SearchState(IEnumerable<T> itemsSource,
            SearchAlgorithm<T> searchAlgorithmFreezed,
            Func<TModel, string> getStringSearchDetailedInfo,
            bool isAsyncSearch,
            string initialSearchString = "",
            SearchCustomersType searchCustomersType = SearchCustomersType.NoCustomers)
        {
            // All four reference arguments are required. searchCustomersType defaults to
            // NoCustomers and is later passed to the async controller.
            if (itemsSource == null)
            {
                throw new ArgumentNullException("itemsSource");
            }

            if (searchAlgorithmFreezed is null)
            {
                throw new ArgumentNullException(nameof(searchAlgorithmFreezed));
            }

            if (getStringSearchDetailedInfo is null)
            {
                throw new ArgumentNullException(nameof(getStringSearchDetailedInfo));
            }

            if (initialSearchString is null)
            {
                throw new ArgumentNullException(nameof(initialSearchString));
            }

            this.initialSearchString = initialSearchString;
            this.searchAlgorithmFreezed = searchAlgorithmFreezed;
            this.itemsSource = itemsSource;
            this.getStringSearchDetailedInfo = getStringSearchDetailedInfo;
            this.isAsyncSearch = isAsyncSearch;
            this.searchCustomersType = searchCustomersType;
        }

        protected SearchState(IEnumerable<T> itemsSource,
            SearchAlgorithm<T> searchAlgorithmFreezed,
            Func<TModel, string> getStringSearchDetailedInfo,
            string initialSearchString,
            bool isAsyncExternalAddressSearch)
        {
            if (searchAlgorithmFreezed is null)
            {
                throw new ArgumentNullException(nameof(searchAlgorithmFreezed));
            }

            if (getStringSearchDetailedInfo is null)
            {
                throw new ArgumentNullException(nameof(getStringSearchDetailedInfo));
            }

            if (initialSearchString is null)
            {
                throw new ArgumentNullException(nameof(initialSearchString));
            }

            // Unlike the first constructor, this one accepts a null itemsSource, and the field is
            // then left unset.
            if (itemsSource is not null)
            {
                this.itemsSource = itemsSource;
            }

            this.initialSearchString = initialSearchString;
            this.searchAlgorithmFreezed = searchAlgorithmFreezed;
            this.getStringSearchDetailedInfo = getStringSearchDetailedInfo;
            // Async string search is forced off here, so the external address flag decides the
            // controller.
            this.isAsyncSearch = false;
            this.isAsyncExternalAddressSearch = isAsyncExternalAddressSearch;
        }

        protected IStringSearchModel<T, TModel> Model { get; private set; }

        protected override Maybe<SearchMatches<T>> ConvertResult(object result)
        {
            // A null result maps to Empty. Any other value must already be a Maybe of the match
            // type, or the cast throws InvalidCastException.
            if (result is null)
            {
                return Maybe<SearchMatches<T>>.Empty;
            }

            return (Maybe<SearchMatches<T>>)result;
        }

        public override View Enter(IPopup popup)
        {
            // A new model is created on every Enter and assigned before anything reads it; the
            // subclass Enter overrides rely on Model being set here.
            this.Model = this.AddDisposable(this.CreateSearchModel(this.itemsSource, this.searchAlgorithmFreezed, this.getStringSearchDetailedInfo));
            // The search string is set before the controller is created, so it is already in the
            // model when Init runs.
            this.Model.SearchString = this.initialSearchString;
            // External address search wins, then async search with the customer type, otherwise
            // synchronous search. For example, isAsyncSearch true with the address flag false
            // gives GetAsyncStringSearch.
            var controller = this.AddDisposable(
                this.isAsyncExternalAddressSearch
                    ? ViewState.ControllerFactory.GetAsyncExternalAddressSearch(this.Model, popup)
                    : this.isAsyncSearch
                        ? ViewState.ControllerFactory.GetAsyncStringSearch(this.Model, popup, this.searchCustomersType)
                        : ViewState.ControllerFactory.GetSyncStringSearch(this.Model, popup));

            controller.Init();

            // The initialized controller is passed along so subclasses can hand it to their button
            // controller.
            var customButtonDisposable = this.GetSearchCustomButtonController(popup, this.Model, controller);

            this.AddDisposable(customButtonDisposable ?? ViewState.ControllerFactory.GetSearchDefaultButton(popup, this.Model));

            // The same StringSearchView type is used for every kind of controller; only the model
            // is passed to it.
            var view = ViewState.GetView<StringSearchView>(this.Model);

            return view;
        }
    }
}
