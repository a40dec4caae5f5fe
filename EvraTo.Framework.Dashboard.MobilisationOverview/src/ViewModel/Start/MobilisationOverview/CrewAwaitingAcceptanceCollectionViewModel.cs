/*
 * Loads the crew planning rows awaiting acceptance for one crew pool into an editable collection.
 * RefreshItems requests AwaitingAcceptance details for CrewPoolId, wraps each row in a detail view
 * model and appends it. IsAllDataLoaded is set only when rows arrive. ValidateItem defers to each
 * item's own Validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    public class CrewAwaitingAcceptanceCollectionViewModel : BaseEditableCollection<CrewPlanningDetailsViewModel>
    {
        private bool _isAllDataLoaded;

        /// <summary>
        /// Must be set before RefreshItems runs; it is sent as-is and may be null.
        /// </summary>
        public string CrewPoolId { get; set; }
        public bool IsAllDataLoaded
        {
            get => _isAllDataLoaded;
            set => Set(() => IsAllDataLoaded, ref _isAllDataLoaded, value);
        }

        public CrewAwaitingAcceptanceCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {

        }

        public override async Task RefreshItems(CancellationToken token)
        {
            var data = new List<CrewPlanningDetails>();
            // Reset at the start so that a cancelled or empty load leaves it false.
            IsAllDataLoaded = false;
            AddIsBusy();
            try
            {
                var request = new CrewMOPlanningDetailRequest
                {
                    CrewPoolId = CrewPoolId,
                    RequestType = MOPlanningTypes.AwaitingAcceptance,
                };
                data = await VMService.DataService.CrewingDataserviceAPI.GetMOPlanningDetailByPoolId(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Rows are appended only when some arrive, so an empty pool leaves IsAllDataLoaded
            // false.
            if (data != null && data.Any())
            {
                AddRange(data.Select(x => new CrewPlanningDetailsViewModel(x, NavigationContext, true, true)));
                IsAllDataLoaded = true;
            }
        }

        protected override bool ValidateItem(CrewPlanningDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item fails validation; otherwise the item's own Validate decides.
            return item != null && item.Validate();
        }
    }
}
