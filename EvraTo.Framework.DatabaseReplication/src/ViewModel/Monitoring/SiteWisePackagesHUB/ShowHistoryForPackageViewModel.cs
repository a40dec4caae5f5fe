/*
 * Shows the event history of one replication package. Refresh copies the site, package number,
 * type and subtype from a dictionary parameter into the shared PackageRequest, then starts
 * GetPackageHistoryAsync. That method sends the request to the replication API and fills
 * PackageHistoryList. Initialise must run before Refresh so that PackageRequest exists, and
 * Cleanup releases both the list and the request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.SiteWisePackagesHUB
{
    public class ShowHistoryForPackageViewModel : BaseNavigationViewModel
    {
        #region Property Region

        // Property history event item
        private SpecialisedObservableCollection<PackageHistoryDetails> _packageHistoryList;
        public SpecialisedObservableCollection<PackageHistoryDetails> PackageHistoryList
        {
            get { return _packageHistoryList; }
            set { Set(() => PackageHistoryList, ref _packageHistoryList, value); }
        }

        //Package Request 
        private PackageHistoryRequest _packageRequest;
        public PackageHistoryRequest PackageRequest
        {
            get { return _packageRequest; }
            set { Set(() => PackageRequest, ref _packageRequest, value); }
        }

        /// <summary>
        /// True only when PackageType is 1; Refresh sets it from the same parameter it copies into
        /// the request.
        /// </summary>
        private bool _isPackageIn;
        public bool IsPackageIn
        {
            get { return _isPackageIn; }
            set { Set(() => IsPackageIn, ref _isPackageIn, value); }
        }

        #endregion

        #region Constructor Region

        /// <summary>
        /// Default ViewModel Constructor
        /// </summary>
        public ShowHistoryForPackageViewModel()
            : base("Package History", "Package History", new ResourceIcon("HistoryGeometry"))
        {
        }

        /// <summary>
        /// Initialise View Model
        /// </summary>
        protected override void Initialise()
        {
            // Refresh writes into this object rather than creating one, so it has to exist before
            // the first Refresh.
            PackageRequest = new PackageHistoryRequest();
            
            base.Initialise();
        }

        #endregion

        #region Command Method Region

        protected override void Refresh(object parameter)
        {
            // Each of the four keys must be present and hold a boxed int: a missing key throws
            // KeyNotFoundException and a value of another type throws InvalidCastException.
            var parameterCasted = parameter as Dictionary<string, object>;
            PackageRequest.SiteId = (int)parameterCasted["SiteId"];
            PackageRequest.PackageNo = (int)parameterCasted["PackageNo"];
            PackageRequest.PackageSubType = (int)parameterCasted["PackageSubType"];
            PackageRequest.PackageType = (int)parameterCasted["PackageType"];
            IsPackageIn = PackageRequest.PackageType == 1;
            // The load is started but not awaited, so base.Refresh runs at once and the history
            // arrives later.
            var getPackageHistory = GetPackageHistoryAsync();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Get History along with folllowup
        /// </summary>
        public async Task GetPackageHistoryAsync()
        { 
            if (PackageRequest != null)
            {
                // A new empty list replaces the old one before the call, so stale rows disappear
                // at once and the list stays empty if the call is cancelled.
                PackageHistoryList = new SpecialisedObservableCollection<PackageHistoryDetails>();

                // Any previous token is released before a new one is made for this call. A
                // cancelled call is swallowed below and leaves result null, so nothing is added.
                ReleaseCurrentCancelationToken();
                AddIsBusy();
                var token = CreateCurrentCancelationToken();

                List<PackageHistoryDetails> result = null;
                try
                {
                    result = await this.VMService.DataService.ReplicationCoreAPI.GetPackageHistory(PackageRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // In a finally block, so any exception still clears the busy indicator.
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    PackageHistoryList.AddRange(result);
                }
            }
        }

        #endregion

        #region Unload

        public override void Cleanup()
        {
            if (PackageHistoryList != null)
            {
                PackageHistoryList.Cleanup();
                PackageHistoryList = null;
            }
            if (PackageRequest != null)
            {
                PackageRequest = null;
            }

            base.Cleanup();
        }

        #endregion

    }
}
