/*
 * Republishes the base filter's change notification as a FilterChanged event that carries the
 * current SearchText; the event starts with an empty handler, so raising it needs no null check.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer
{
    public class NewComplianceTemplateSideListFilterViewModel : BaseFilterViewModel
    {
        public event EventHandler<EventArgs<string>> FilterChanged = (a, b) => { };

        public NewComplianceTemplateSideListFilterViewModel(INavigationContext context):base(context)
        {

        }
                protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(SearchText));
        }
    }
}
