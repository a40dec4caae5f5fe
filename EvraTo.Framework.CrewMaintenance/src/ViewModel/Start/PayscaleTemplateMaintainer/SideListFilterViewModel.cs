/*
 * Keeps the template-name text for a side-list filter and hands it to FilterChanged subscribers
 * when the base filter calls RaiseFilterChange. The search and clear hooks update the name first,
 * then pass control to the base.
 */
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PayscaleTemplateMaintainer
{
    public class SideListFilterViewModel :
        BaseFilterViewModel
    {
        #region UI Properties

        #region PayscaleTemplateName

        private string _payscaleTemplateName;

        /// <summary>
        /// Sets and gets the PayscaleTemplateName property.
        /// </summary>
        public string PayscaleTemplateName
        {
            get { return _payscaleTemplateName; }
            set
            {
                Set(() => PayscaleTemplateName, ref _payscaleTemplateName, value);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// The empty default handler lets the event be raised with no null check, even when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler<EventArgs<string>>
            FilterChanged = (a, b) => { };

        public SideListFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(PayscaleTemplateName));
        }

        protected override void OnClearSearch()
        {
            // Only a non-blank name is reset, so blank or whitespace values stay as they are.
            if (!string.IsNullOrWhiteSpace(PayscaleTemplateName))
                PayscaleTemplateName = string.Empty;

            base.OnClearSearch();
        }

        protected override void OnSearch(string searchText)
        {
            // The name is set before the base search runs.
            PayscaleTemplateName = searchText;
            base.OnSearch(searchText);
        }

        public override void Cleanup()
        {
            // Writing the field directly skips Set, so cleanup raises no property-change
            // notification.
            _payscaleTemplateName = null;

            base.Cleanup();
        }
    }
}
