/*
 * Wraps a list of port crew change cost records in an editable collection of detail view models,
 * each sharing the owning navigation context. RefreshItems loads nothing, so the collection's
 * contents come only from InitCollection.
 */
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Crew;
using System.Threading;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortCrewChangeCostMaintainer
{
    public class PortCostChangeEditableCollectionViewModel : BaseEditableCollection<PortCrewChangeCostDetailViewModel>
    {
        public PortCostChangeEditableCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Does no loading; the returned task is already complete and holds null.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        public void InitCollection(List<PortCrewChangeCostDetail> portCosts)
        {
            // Each cost record gets its own detail view model, built with this collection's
            // navigation context.
            AddRange(portCosts.Select(cost => new PortCrewChangeCostDetailViewModel(cost, NavigationContext)));
        }
    }
}
