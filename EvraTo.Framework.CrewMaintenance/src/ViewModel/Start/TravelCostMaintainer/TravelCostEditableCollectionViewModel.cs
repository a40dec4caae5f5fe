/*
 * Editable collection of travel-cost rows built from service data through InitCollection.
 * RefreshItems completes at once with nothing loaded, so the owning screen reloads the data and
 * rebuilds this collection rather than refreshing it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer
{
    public class TravelCostEditableCollectionViewModel : BaseEditableCollection<CrewTravelCostDetailViewModel>
    {
        public TravelCostEditableCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        public void InitCollection(List<CrewTravelCostDetail> crewTravelCosts) {
            // Appends one row per detail, and each row shares this collection's navigation
            // context.
            this.AddRange(crewTravelCosts.Select(crewCost => new CrewTravelCostDetailViewModel(crewCost, NavigationContext)));
        }
    }
}
