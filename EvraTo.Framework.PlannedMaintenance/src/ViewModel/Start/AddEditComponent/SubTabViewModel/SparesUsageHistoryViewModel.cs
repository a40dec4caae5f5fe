/*
 * Shows the usage history of one spare part in a tab. Refresh reads the inventory id and the
 * selected spare from a parameter dictionary, then starts the history load without awaiting it.
 * Before each request the load releases the current cancellation token and creates a new one, and
 * it wraps each returned record in a detail view model. When there is no id, nothing comes back or
 * the call is cancelled, UsageHistory becomes an empty collection. Cleanup releases both the
 * history and the selected spare.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    /// <summary>
    /// ViewModel that holds details for spare usage history tab
    /// </summary>
    public class SparesUsageHistoryViewModel : BaseNavigationViewModel
    {
        #region MemberFields

        /// <summary>
        /// Set by ExtractParameters; when it is blank the load makes no service call and shows an
        /// empty history.
        /// </summary>
        private string _vesselInventoryId;
        private SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel> _usageHistory;
        private SearchSparePartResponseViewModel _selectedSpare;

        #endregion MemberFields

        #region Properties

        /// <summary>
        /// Get or set the spare part usage history collection
        /// </summary>
        public SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel> UsageHistory
        {
            get
            {
                return _usageHistory;
            }
            set
            {
                Set(() => UsageHistory, ref _usageHistory, value);
            }
        }

        /// <summary>
        /// Get or set the spare for which the usage history is fetched
        /// </summary>
        public SearchSparePartResponseViewModel SelectedSpare
        {
            get
            {
                return _selectedSpare;
            }
            set
            {
                Set(() => SelectedSpare, ref _selectedSpare, value);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public SparesUsageHistoryViewModel() : base("Usage history", "Spares Usage history", null)
        {
            // Sample collection and spare exist only in the designer; at run time both are filled
            // by Refresh.
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();
                UsageHistory = new SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel>(context);
                SelectedSpare = new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Test",
                    VesselInventoryName = "Details",
                    MakerReferenceNumber = "22012",                    
                }, context);
            }
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Invokes on context change event
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // Parameters must be read first because the load uses _vesselInventoryId.
            ExtractParameters(parameter);
            // The load is not awaited, so Refresh returns at once and UsageHistory is replaced
            // when the data arrives.
            Task task = GetSpareUsageHistory();
        }

        /// <summary>
        /// Cleanup the object data
        /// </summary>
        public override void Cleanup()
        {
            // Fields are cleaned and cleared directly, so no change notifications fire during
            // teardown.
            if (_usageHistory != null)
            {
                _usageHistory.Cleanup();
                _usageHistory = null;
            }

            if (_selectedSpare != null)
            {
                _selectedSpare.Cleanup();
                _selectedSpare = null;
            }

            base.Cleanup();
        }

        #endregion Overrides

        #region Events

        /// <summary>
        /// Events on load
        /// </summary>
        /// <returns></returns>
        private async Task GetSpareUsageHistory()
        {
            AddIsBusy();
            // The previous token is released and a fresh one made, so each load works with its own
            // token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Stays null when the id is blank or the request is cancelled, which leads to the
            // empty collection below.
            List<SpareUsageHistoryDetail> usageEntity = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselInventoryId))
                {
                    usageEntity = await VMService.DataService.VesselPMSService.GetSpareUsageHistory(_vesselInventoryId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is cleared before the collection is built, so the indicator drops even on
                // cancellation.
                RemoveIsBusy();
            }

            // UsageHistory is always replaced with a new collection, never left null; for example
            // three records give three rows, and zero records give an empty grid.
            if (usageEntity != null && usageEntity.Any())
            {
                // Each record is wrapped in its own detail view model, keeping the service's
                // order.
                UsageHistory = new SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel>(NavigationContext,
                    usageEntity.Select(usage =>
                    new SpareUsageHistoryDetailViewModel(usage, NavigationContext)));
            }
            else
            {
                UsageHistory = new SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel>(NavigationContext);
            }
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter that is not a dictionary leaves the earlier id and spare in place, and
            // the load that follows uses the earlier id.
            if (parameter is Dictionary<string, object> parameters)
            {
                // Both keys, VesselInventoryId and SelectedSpare, must be present or the indexer
                // throws KeyNotFoundException.
                _vesselInventoryId = Convert.ToString(parameters["VesselInventoryId"]);
                // The as cast gives null for a missing or wrong-typed value, and that case is
                // replaced by an empty spare so the view never binds to null.
                SelectedSpare = parameters["SelectedSpare"] as SearchSparePartResponseViewModel;
                if (SelectedSpare == null)
                    SelectedSpare = new SearchSparePartResponseViewModel(NavigationContext);
            }
        }

        #endregion Events
    }
}
