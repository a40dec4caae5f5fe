/*
 * Raises FilterChanged with the current search text each time the base filter reports a change;
 * the event starts with an empty handler, so raising it needs no null check.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.LetterTemplateMaintainer
{
 public class LetterTemplateSideListFilterViewModel : BaseFilterViewModel
    {

        public event EventHandler<EventArgs<string>> FilterChanged = (a, b) => { };

        public LetterTemplateSideListFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(SearchText));
        }
    }
}
