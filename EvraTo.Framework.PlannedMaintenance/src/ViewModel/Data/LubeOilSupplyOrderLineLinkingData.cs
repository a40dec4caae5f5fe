/*
 * Carries a vessel, company and LorId, flags for viewing and unlinking order lines, the vessel
 * header, the order line requests and the pending module associations for linking supply order
 * lines. Cleanup cleans up the header view model and drops it, the association list and the update
 * callback.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class LubeOilSupplyOrderLineLinkingData : BaseViewModel
    {
        /// <summary>
        /// Callback for header updates; Cleanup clears it, so this object no longer references its
        /// target.
        /// </summary>
        public Action OnVesselHeaderUpdated;
        public string VesselId { get; set; }
        public string CoyId { get; set; }
        public string LorId { get; set; }
        public bool ViewOrderLines { get; set; }
        public bool UnlinkOrderLines { get; set; }
        public VesselHeaderDetailViewModel VesselHeaderDetail { get; set; }
        public List<VesselOrderLineDetailRequest> OrderLineRequest;

        public List<VesModuleAssociationDetail> SupplyOrderLinesModuleAssociationRequest { get; set; }

        public int SavedUneditedOrderLines { get; set; }

        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (SupplyOrderLinesModuleAssociationRequest != null)
            {
                SupplyOrderLinesModuleAssociationRequest = null;
            }
            OnVesselHeaderUpdated = null;
            base.Cleanup();
        }
    }
}
