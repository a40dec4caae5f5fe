/*
 * Shows the usage history of one spare part. Refresh reads the vessel inventory id and the
 * selected spare from a dictionary parameter. It then starts a background load of that item's
 * usage records from the vessel PMS service and replaces UsageHistory with view models wrapping
 * them. A blank id, a cancelled or failed call, or an empty result all end with an empty
 * collection instead of the previous entries.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public class CommonSparesUsageHistoryViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the VesselInventoryId entry. Convert.ToString turns a null entry into an empty
        /// string, and the load then skips the service call.
        /// </summary>
        private string _vesselInventoryId;
        private SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel> _usageHistory;
        private SearchSparePartResponseViewModel _selectedSpare;

        #region Properties
        /// <summary>
        /// Gets the Usage History.
        /// </summary>
        /// <value>The Usage history.</value>
        public SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel> UsageHistory
        {
            get
            {
                return _usageHistory;
            }
            set
            {
                Set<SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel>>(() => UsageHistory, ref _usageHistory, value);
            }
        }

        /// <summary>
        /// Selected Spare
        /// </summary>
        public SearchSparePartResponseViewModel SelectedSpare
        {
            get
            {
                return _selectedSpare;
            }
            set
            {
                Set<SearchSparePartResponseViewModel>(() => SelectedSpare, ref _selectedSpare, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CommonSparesUsageHistoryViewModel()
            : base("Usage history", "Spares Usage history")
        {
            if (IsInDesignMode)
            {
                // Sample data for a designer only; at run time both properties stay null until
                // Refresh.
                INavigationContext designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                UsageHistory = new SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel>(designContext);
                UsageHistory.Add(new SpareUsageHistoryDetailViewModel(new SpareUsageHistoryDetail()
                {
                    AdjustedBy = "User",
                    AdjustedOn = DateTime.Now,
                    Comments = "Test",
                    QuantityAdjusted = 20
                }, designContext));
                SelectedSpare = new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    ComponentName = "Test",
                    VesselInventoryName = "Details",
                    MakerReferenceNumber = "22012"
                }, designContext);
            }
        }
        #endregion

        #region Refresh

        protected override void Refresh(Object parameter)
        {
            ExtractParameters(parameter);
            // The load is started without being awaited, so Refresh returns while
            // GetSpareUsageHistory still holds the busy flag.
            Task parallelTask = GetSpareUsageHistory();
        }
        #endregion
        #region Private/ Protected methods

        private async Task GetSpareUsageHistory()
        {
            // Busy is raised before any token work, and finally lowers it on every path, including
            // a call skipped for a blank id.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The previous token is released first, and this load's call runs under the new one.
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            System.Collections.Generic.IList<SpareUsageHistoryDetail> usageEntity = null;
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
            catch (Exception ex)
            {
                // A failed load leaves the history null, so the empty list below replaces the
                // previous spare's entries.
                System.Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                RemoveIsBusy();
            }

            if (usageEntity != null && usageEntity.Any())
            {
                // Each record gets its own view model sharing this navigation context; the whole
                // collection is replaced, not appended to.
                UsageHistory = new SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel>(NavigationContext, usageEntity.Select(usage => new SpareUsageHistoryDetailViewModel(usage, NavigationContext)));
            }
            else
            {
                UsageHistory = new SpecialisedObservableCollection<SpareUsageHistoryDetailViewModel>(NavigationContext);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The fields are cleared directly rather than through the setters, so cleanup raises
            // no property-change notifications.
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
        #endregion

        /// <summary>
        /// Method to extract parameters send from callers
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // Only a Dictionary<string, object> is read; any other parameter keeps the id and
            // spare from the previous refresh. Both the VesselInventoryId and SelectedSpare keys
            // must exist, or the indexer throws.
            System.Collections.Generic.IDictionary<string, object> requestParameter = parameter as System.Collections.Generic.Dictionary<string, object>;
            if (requestParameter != null)
            {
                _vesselInventoryId = Convert.ToString(requestParameter["VesselInventoryId"]);

                SelectedSpare = requestParameter["SelectedSpare"] as SearchSparePartResponseViewModel;
                // A missing or differently typed spare is replaced with an empty one, so bindings
                // on SelectedSpare still have an object to read.
                if (SelectedSpare == null)
                {
                    SelectedSpare = new SearchSparePartResponseViewModel(NavigationContext);
                }
            }
        }
    }
}
