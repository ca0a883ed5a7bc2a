/*
 * Shows a virtual X report screen rendered from XML markup that is passed to the view as its data
 * context.
 */
using System;
using System.Xml.Linq;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class XReportPageState : ScreenState
    {
        private readonly XElement virtualXReportMarkup;

        public XReportPageState(XElement virtualXReportMarkup)
        {
            if (virtualXReportMarkup == null)
                throw new ArgumentNullException("virtualXReportMarkup");

            this.virtualXReportMarkup = virtualXReportMarkup;
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Entry is never refused, even when the previous screen is another X report.
            return true;
        }

        public override void Enter()
        {
            var xReportPageView = ViewState.ViewFactory.GetView<XReportPageView>(virtualXReportMarkup);
            xReportPageView.Reset();
            View = xReportPageView;
        }
    }
}
