/*
 * Holds the allowance description typed into the side-list filter and broadcasts that text through
 * FilterChanged whenever the base class raises a filter change.
 */
using System;

using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.AllowanceMaintainer
{
    public class AllowanceMaintainerSideListFilterViewModel : BaseFilterViewModel
    {
        #region Variables and Properties

        private string _allowanceDescription;

        public string AllowanceDescription
        {
            get { return _allowanceDescription; }
            set { Set(() => AllowanceDescription, ref _allowanceDescription, value); }
        }

        #endregion
        public AllowanceMaintainerSideListFilterViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        protected override void RaiseFilterChange()
        {
            this.FilterChanged(this, new EventArgs<string>(this.AllowanceDescription));
        }

        /// <summary>
        /// Starts with an empty delegate, so RaiseFilterChange can invoke the event without a null
        /// check even when nothing has subscribed.
        /// </summary>
        public event EventHandler<EventArgs<string>> FilterChanged = delegate { };
    }
}
