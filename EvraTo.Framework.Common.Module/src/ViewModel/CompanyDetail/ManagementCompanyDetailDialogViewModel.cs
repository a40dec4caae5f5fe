/*
 * Loads one management company's details for a dialog. RefreshAsync reads the id from the parent's
 * parameter dictionary, and GetManagementDetails fetches the record. Each fetch ends with
 * VesselManagementContractSetup set to a view model, filled or empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyDetail
{
    public partial class ManagementCompanyDetailDialogViewModel : BaseNavigationViewModel
    {
        private string _managementId;
        private VesselManagementCompanyDetailViewModel _vesselManagementContractSetup;

        /// <summary>
        /// Anything other than a Dictionary&lt;string, object&gt; is ignored. The dictionary must
        /// contain ManagementId, or the indexer throws KeyNotFoundException; a null value converts
        /// to an empty string.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Fetch Paramters Passed From Parent
            var managementParameter = parameter as Dictionary<string, object>;

            if (managementParameter != null)
            {
                this._managementId = System.Convert.ToString(managementParameter["ManagementId"]);
                await this.GetManagementDetails(this._managementId);
            }
        }

        private async Task GetManagementDetails(string managementId)
        {
            AddIsBusy();
            // Replaces any earlier request's token with a new one for this fetch; the busy flag
            // added above is removed in finally.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            VesselManagementCompanyDetail managementContract = null;

            try
            {
                managementContract = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementCompanyDetails(managementId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled fetch or a null result falls through to the else branch, so the view
            // gets an empty view model rather than null.
            if (managementContract != null)
            {
                this.VesselManagementContractSetup = new VesselManagementCompanyDetailViewModel(managementContract, this.NavigationContext, false);
            }
            else
            {
                this.VesselManagementContractSetup = new VesselManagementCompanyDetailViewModel();
            }
        }

        public override void Cleanup()
        {
            if (VesselManagementContractSetup != null)
            {
                this.VesselManagementContractSetup.Cleanup();
                this.VesselManagementContractSetup = null;
            }

            base.Cleanup();
        }

        public VesselManagementCompanyDetailViewModel VesselManagementContractSetup
        {
            get { return _vesselManagementContractSetup; }
            set
            {
                _vesselManagementContractSetup = value;
                RaisePropertyChanged(() => VesselManagementContractSetup);
            }
        }
    }

}
