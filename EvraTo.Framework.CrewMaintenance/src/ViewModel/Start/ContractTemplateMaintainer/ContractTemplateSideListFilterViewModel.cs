/*
 * Republishes the base filter's change notification as a FilterChanged event that carries the
 * current SearchText, so a side list can subscribe and refilter.
 */
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer
{
    public class ContractTemplateSideListFilterViewModel : BaseFilterViewModel
    {
        #region Constructors

        public ContractTemplateSideListFilterViewModel(INavigationContext navigationContext) : base(navigationContext) { }

        #endregion

        #region Events

        /// <summary>
        /// Starts with an empty delegate so RaiseFilterChange can invoke it without a null check
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler<EventArgs<string>> FilterChanged = delegate { };

        #endregion

        #region Events Invokers/Delegates

        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EvraTo.Framework.Common.Events.EventArgs<string>(SearchText));
        }

        #endregion
    }
}
