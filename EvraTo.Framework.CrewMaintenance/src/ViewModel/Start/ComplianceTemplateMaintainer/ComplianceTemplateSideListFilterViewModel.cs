/*
 * Side-list filter for templates: when the base class calls RaiseFilterChange, the current
 * SearchText is published through FilterChanged.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer
{
    public class ComplianceTemplateSideListFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Starts with an empty delegate so it can be raised without a null check.
        /// </summary>
        public event EventHandler<EventArgs<string>> FilterChanged = delegate { };

        public ComplianceTemplateSideListFilterViewModel(INavigationContext context) : base(context)
        {

        }


        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(SearchText));
        }
    }
}
