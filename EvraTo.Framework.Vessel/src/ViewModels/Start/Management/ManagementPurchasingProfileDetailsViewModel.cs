/*
 * Loads and shows the procurement profile for one vessel management record. The constructor stores
 * the selected detail and starts an unawaited load, which asks the marine API for the profile by
 * company and vessel id and wraps the response in a view model. Cleanup releases that view model.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementPurchasingProfileDetailsViewModel : BaseViewModel
    {
        private VesselManagementDetailViewModel _selectedVesselManagementDetail;

        private VesselManagementProcurementProfileResponseViewModel _purchasingProfile;

        public VesselManagementProcurementProfileResponseViewModel PurchasingProfile
        {
            get { return _purchasingProfile; }
            set { Set(() => PurchasingProfile, ref _purchasingProfile, value); }
        }

        public ManagementPurchasingProfileDetailsViewModel(INavigationContext navigationContext, VesselManagementDetailViewModel selectedVesselManagementDetail) : base(navigationContext)
        {
            _selectedVesselManagementDetail = selectedVesselManagementDetail;
            // Starts the load without awaiting it; a non-cancellation exception stays on the
            // discarded task.
            RefreshPurchasingProfile();
        }

        private void RefreshPurchasingProfile()
        {
            Task task = GetPurchasingProfileList();
        }
        private async Task GetPurchasingProfileList()
        {
            // The selected detail must not be null; its CoyId and VesselId are read before any
            // check.
            VesselManagementProcurementProfileRequest request = new VesselManagementProcurementProfileRequest
            {
                CoyId = _selectedVesselManagementDetail.CoyId,
                VesselId = _selectedVesselManagementDetail.VesselId
            };
            // The release comes before GetCurrentCancellationToken, so this load does not reuse a
            // token that was already held.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            VesselManagementProcurementProfileResponse response = null;
            AddIsBusy();
            try
            {
                // A blank CoyId skips the service call; response stays null and PurchasingProfile
                // keeps its earlier value.
                if (request != null && !string.IsNullOrWhiteSpace(request.CoyId))
                {
                    response = await VMService.DataService.SSMarineAPI.GetVesselManagementProcurementProfileDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or skipped call leaves PurchasingProfile unchanged instead of clearing
            // it.
            if (response != null)
            {
                PurchasingProfile = new VesselManagementProcurementProfileResponseViewModel(response, NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (_purchasingProfile != null)
            {
                // The field is cleared directly, so no change notification is raised.
                _purchasingProfile.Cleanup();
                _purchasingProfile = null;
            }
            base.Cleanup();
        }
    }

}
