/*
 * Wraps crew expected-wage responses in editable item view models for a list. Callers fill it
 * through InitCollection, and RefreshItems loads nothing, so the contents change only through
 * further InitCollection calls or edits made through the base collection. RaiseCommandChanges runs
 * an optional extra action before the base notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpectedWagesMaintainer
{
    public class ExpectedWagesCollectionViewModel : BaseEditableCollection<CrewExpectedWagesResponseViewModel>
    {
        private Action _raiseCommandChangeAction;

        public ExpectedWagesCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        public SpecialisedObservableCollection<CrewExpectedWagesResponse> GetExpectedWagesList()
        {
            SpecialisedObservableCollection<CrewExpectedWagesResponse> cost = new SpecialisedObservableCollection<CrewExpectedWagesResponse>();

            return cost;
        }

        public void InitCollection(List<CrewExpectedWagesResponse> crewExpectedWagesCosts)
        {
            // This appends rather than replaces: each response becomes one item view model that
            // shares this collection's navigation context, so a second call adds to the existing
            // items.
            this.AddRange(crewExpectedWagesCosts.Select(Cost => new CrewExpectedWagesResponseViewModel(Cost, NavigationContext)));
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);   
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The extra action runs first and only when it has been set; the base notification
            // follows in either case.
            if (_raiseCommandChangeAction != null)
            {
                _raiseCommandChangeAction();
            }
            base.RaiseCommandChanges();
        }
    }
}
