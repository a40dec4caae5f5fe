/*
 * Shows the tracking history of one replication package in a dialog. Initialise creates the
 * history list and the request view model. Refresh then takes a dictionary of package values,
 * copies them into the request and reloads the list with the request's entity. Cleanup releases
 * both objects.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.Data;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.SiteWisePackagesHUB
{
    public class ShowPackageTrackingViewModel : BaseNavigationViewModel
    {
        private PackageTrackingCollectionViewModel _packageHistoryList;

        public PackageTrackingCollectionViewModel PackageHistoryList
        {
            get => _packageHistoryList;
            set => Set(() => PackageHistoryList, ref _packageHistoryList, value);
        }

        private PackageTrackerRequestViewModel _packageRequest;

        public PackageTrackerRequestViewModel PackageRequest
        {
            get => _packageRequest;
            set => Set(() => PackageRequest, ref _packageRequest, value);
        }

        public ShowPackageTrackingViewModel()
          : base("Package Tracking History", "Package Tracking History", null)
        {
        }


        protected override void Initialise()
        {
            PackageHistoryList = new PackageTrackingCollectionViewModel(NavigationContext);
            PackageRequest = new PackageTrackerRequestViewModel(NavigationContext, false);
            // Refresh writes into PackageRequest without a null check, so both objects must exist
            // before the first Refresh.
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            // If the parameter is not a dictionary, `as` gives null and the indexer throws. A
            // missing key throws KeyNotFoundException, and an unboxing type mismatch throws
            // InvalidCastException; for example, UniqueIdentifier must be a boxed long, not an
            // int.
            Dictionary<string, object> packageParameters = parameter as Dictionary<string, object>;

            PackageRequest.SiteId = (int)packageParameters["SiteId"];
            PackageRequest.PackageNumber = (int)packageParameters["PackageNo"];
            // Only the value 1 maps to PIP; any other value, including 0, maps to PLP.
            PackageRequest.PackageType = (int)packageParameters["PackageType"] == 1 ? PackageType.PIP : PackageType.PLP;
            PackageRequest.PackageRowGuid = (long)packageParameters["UniqueIdentifier"];
            // Values outside 1 to 3 give a null sub type instead of throwing.
            PackageRequest.PackageSubType = GetSubType((int)packageParameters["PackageSubType"]);
            // The history is reloaded with the newly filled request before base.Refresh runs.
            GetPackageHistory();

            base.Refresh(parameter);
        }

        private PackageSubType? GetSubType(int subType) =>
            subType switch
            {
                1 => PackageSubType.PackageOut,
                2 => PackageSubType.FileOut,
                3 => PackageSubType.Resend,
                _ => null

            };
        public void GetPackageHistory()
        {
            if (PackageHistoryList != null)
            {
                // Clearing first keeps rows from the previous package out of the new results.
                PackageHistoryList.Clear();

                PackageHistoryList.SetRequestParameter(PackageRequest.Entity);
                PackageHistoryList.Refresh();
            }
        }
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
    }
}
