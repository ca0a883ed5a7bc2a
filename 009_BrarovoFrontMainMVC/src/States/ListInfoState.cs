/*
 * Read-only popup that lists strings under a title and a text. The three constructor values are
 * stored and handed to the list-info model factory in Enter, and no controller is created.
 */
using System.Collections.Generic;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ListInfoState : PopupState
    {
        private readonly string title;
        private readonly string text;
        private readonly IList<string> items;

        public ListInfoState(string title, string text, IList<string> items)
        {
            this.title = title;
            this.text = text;
            this.items = items;
        }

        public override View Enter(IPopup popup)
        {
            // The model is registered for disposal and bound to the view in a single expression.
            return ViewState.GetView<ListInfoView>(AddDisposable(ViewState.ModelFactory.GetListInfo(title, text, items)));
        }
    }
}
