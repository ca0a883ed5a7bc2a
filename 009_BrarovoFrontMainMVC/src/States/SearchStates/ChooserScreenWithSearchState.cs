/*
 * Opens a generic chooser popup that searches any reference-type collection by the text that a
 * caller-supplied selector returns. The constructor stores the inputs and prepares a per-instance
 * lazy search algorithm built from that selector. Enter builds the string search model, sets the
 * initial text, and registers a keyboard controller and an async search controller. It then
 * returns the chooser view. The selector is used twice, as the single searched property and again
 * by CreateSearchResult when it wraps each match.
 */
using System;
using System.Collections.Generic;

using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Main.MVC.States.SearchStates
{
    internal sealed class ChooserScreenWithSearchState<TObj> : PopupState<ChooserSearchResult<TObj>> where TObj : class
    {
        #region Implementation

        /// <summary>
        /// Per instance rather than static, because the algorithm depends on this instance's
        /// selector.
        /// </summary>
        private readonly LazyObject<SearchAlgorithm<TObj>> searchAlgorithm;
        private readonly IReadOnlyCollection<TObj> objects;
        private readonly string initialSearchString;
        private readonly string title;
        private readonly bool isVisibleSimpleSearchButton;
        /// <summary>
        /// Not checked for null; the constructor passes it to the algorithm factory, and
        /// CreateSearchResult uses it as well.
        /// </summary>
        private readonly Func<TObj, string> selector;
        #endregion

        #region State implementation

        /// <summary>
        /// Only objects is null-checked; title and initialSearchString may be null and are used as
        /// given.
        /// </summary>
        public ChooserScreenWithSearchState(IReadOnlyCollection<TObj> objects, Func<TObj, string> selector, string initialSearchString, string title, bool isVisibleSimpleSearchButton = true)
        {
            if (objects == null)
            {
                throw new ArgumentNullException("objects");
            }

            this.objects = objects;
            this.initialSearchString = initialSearchString;
            this.title = title;
            this.isVisibleSimpleSearchButton = isVisibleSimpleSearchButton;
            this.selector = selector;
            // The lambda captures the selector parameter, so nothing is built until
            // searchAlgorithm.Value is first read in Enter.
            searchAlgorithm = new LazyObject<SearchAlgorithm<TObj>>(() => CreateSearcherAlgorithm(selector));
        }

        #region Overrides of PopupState<TObj>

        public override View Enter(IPopup popup)
        {
            var model = this.AddDisposable(
                ViewState.ModelFactory.GetStringSearch(
                    objects,
                    searchAlgorithm.Value,
                    true,
                    false,
                    _ => string.Empty,
                    CreateSearchResult,
                    title,
                    null,
                    null,
                    false,
                    false,
                    false,
                    isVisibleSimpleSearchButton));

            // The initial text is set after the model is built and before the controllers that
            // receive it are created.
            model.SearchString = initialSearchString;

            RegisterKeyboardController(ViewState.ControllerFactory.GetChooserScreenWithSearch(popup, model));
            // Unlike the product search, no search type is passed here; Init is called as soon as
            // the controller is registered.
            this.AddDisposable(ViewState.ControllerFactory.GetAsyncStringSearch(model, popup)).Init();

            return ViewState.GetView<ChooserScreenWithSearchView>(model);
        }

        #region Overrides of PopupState

        protected override ChooserSearchResult<TObj> ConvertResult(object result)
        {
            // ChooserSearchResult<TObj> is a value type, so a null result or one of any other type
            // falls back to Cancel.
            return result as ChooserSearchResult<TObj>? ?? ChooserSearchResult<TObj>.Cancel;
        }

        private StringSearchModel<TObj> CreateSearchResult(SearchMatches<TObj> matches)
        {
            return new ChooserStringSearchModel<TObj>(matches, selector);
        }

        #endregion

        /// <summary>
        /// Each object is searched only on the selector's text, matched with StartsWith, and the
        /// frozen algorithm is returned.
        /// </summary>
        private static SearchAlgorithm<TObj> CreateSearcherAlgorithm(Func<TObj, string> selector)
        {
            return new SearchAlgorithm<TObj>()
                .AddProperty(selector, PropertySearchMode.StartsWith)
                .Freeze();
        }

        #endregion

        #endregion
    }
}
