/*
 * Carries the header data of a freight order (supplier, references, expected delivery, volume,
 * weight, pieces) and the list of vessel orders it covers. These are plain auto-properties, so
 * changing them does not go through the base class's Set.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class FreightOrdersDetails : BaseViewModel
    {
        public string CoyId { get; set; }
        public string FreightOrdersNumber { get; set; }
        public string AccountId { get; set; }
        public string AccountCodeDescription { get; set; }
        public string FreightSupplier { get; set; }
        public string MasterRefNumber { get; set; }
        public DateTime ExpectedDelivery { get; set; }
        public int TotalCBM { get; set; }
        public decimal Weight { get; set; }
        public int Pieces { get; set; }
        public string DeliveryTo { get; set; }
        public List<VesselOrderSearchResponseViewModel> OrderDetailsList { get; set; }

        #region Constructors

        public FreightOrdersDetails()
        {
        }

        public FreightOrdersDetails(INavigationContext context) : base(context)
        {
        }
        #endregion Constructors

        #region Overrides
        /// <summary>
        /// The list is emptied before the reference is dropped, so any other holder of the same
        /// list instance also sees it empty. The vessel order items themselves are not cleaned up
        /// here.
        /// </summary>
        public override void Cleanup()
        {
            if (OrderDetailsList != null)
            {
                OrderDetailsList.Clear();
                OrderDetailsList = null;
            }

            base.Cleanup();
        }
        #endregion Overrides
    }
}
