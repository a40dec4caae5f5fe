/*
 * Wraps a TransferManagementOfficeServiceRequest and sends it to
 * VesselServiceCoreAPI.TransferManagementOfficeService when saved. The view model keeps three
 * lists of office-service, responsibility-service and fleet-detail view models. Cleanup empties
 * and releases those lists before handing off to the base class.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using System.Threading.Tasks;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TransferManagementOfficeServiceRequestViewModel : BaseEntityWrapper<TransferManagementOfficeServiceRequest>
    {
        #region Field 

        /// <summary>
        /// All date and list fields start as null. Any consumer must handle them being unset before
        /// they are assigned.
        /// </summary>
        Nullable<System.DateTime> _procurementStartDate = null;
        Nullable<System.DateTime> _procurementEndDate = null;
        Nullable<System.DateTime> _estimatedManagementStartDate = null;
        Nullable<System.DateTime> _estimatedManagementEndDate = null;
        Nullable<System.DateTime> _managementStartDate = null;
        Nullable<System.DateTime> _managementEndDate = null;
        System.Collections.Generic.List<VesselManagementOfficeServiceViewModel> _officeServicesList = null;
        System.Collections.Generic.List<VesselManagementResponsibilityServiceViewModel> _responsibilityServicesList = null;
        System.Collections.Generic.List<VesselManageFleetDetailViewModel> _fleetDetailsList = null;

        #endregion

        /// <summary>
        /// Overrides the save step so the entity goes to the vessel service's transfer operation.
        /// The response comes straight from that call.
        /// </summary>
        protected override async Task<UpdateResponse<TransferManagementOfficeServiceRequest>> ExecuteSave( TransferManagementOfficeServiceRequest entity, CancellationToken token)
        {
            // Passes true as the second argument on every save, along with the caller's
            // cancellation token.
            return await VMService.DataService.VesselServiceCoreAPI.TransferManagementOfficeService(entity, true, token);
        }
        #region Cleanup

        public override void Cleanup()
        {
            #region List Dispose

            // Clear() empties the list instance itself, so any other holder of the same list also
            // sees it emptied. The property is then set to null.
            if (ResponsibilityServicesList != null)
            {
                ResponsibilityServicesList.Clear();
                ResponsibilityServicesList = null;
            }

            if (OfficeServicesList != null)
            {
                OfficeServicesList.Clear();
                OfficeServicesList = null;
            }

            // The three lists are released one after another, in this order, before base.Cleanup
            // runs.
            if (FleetDetailsList != null)
            {
                FleetDetailsList.Clear();
                FleetDetailsList = null;
            }
            #endregion


            base.Cleanup();
        }
        #endregion
    }
}
