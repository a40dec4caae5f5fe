/*
 * Side panel that shows the required-spare-part details for one part, which it receives as a
 * SearchPartResponse. Refresh fetches the detail for the part's VesselInventoryId from the vessel
 * service. It wraps the result in a RequiredSparePartDetailViewModel, or in an empty one when
 * nothing was fetched, and derives BarcodeText as "SP-" plus the VivId. Reset and Cleanup both
 * release the current detail view model, and Cleanup then runs the base cleanup. The parameterless
 * constructor fills sample data for the designer only.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class WorkOrderSideDetailsViewModel : BaseDetailsViewModel<SearchPartResponse>
    {
        #region Properties

        private EvraTo.Framework.Common.Module.ViewModelBase.RequiredSparePartDetailViewModel _sparePartDetails;
        public EvraTo.Framework.Common.Module.ViewModelBase.RequiredSparePartDetailViewModel SparePartDetails
        {
            get { return _sparePartDetails; }
            set { Set(() => SparePartDetails, ref _sparePartDetails, value); }
        }

        private string _barcodeText;
        public string BarcodeText
        {
            get { return _barcodeText; }
            set { Set(() => BarcodeText, ref _barcodeText, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// isDetailVisible sets the panel's initial visibility; the required-parts tab passes
        /// false, so there the panel starts with IsVisible false.
        /// </summary>
        public WorkOrderSideDetailsViewModel(INavigationContext context,
                                       string jobId,
                                       bool isDetailVisible,
                                       string componentId)
            : base(context)
        {
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Designer-only constructor: outside design mode nothing is populated, so SparePartDetails
        /// and BarcodeText stay null.
        /// </summary>
        public WorkOrderSideDetailsViewModel()
              : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsVisible = true;

                SparePartDetails = new Common.Module.ViewModelBase.RequiredSparePartDetailViewModel(new RequiredSparePartDetail()
                {
                    VesselInventoryDetail = new VesselInventoryDetail()
                    {
                        VivId = "GLAS00084658",
                        VesselInventoryName = "O ring",
                        IsCritical = true,
                        UnitDescription = "Cube",
                        MinimumStock = 2,
                        RecommendedRob = 3,
                        TechnicalMinimumStock = 3,
                        OperationalMinimumStock = 4,
                    },
                    PendingOrderCount = 10,
                    RequiredInNext30Days = 20,
                    MappedComponent = new List<string>() { "ME Alpha Lubricator Booster Pump No.1 & El.Motor", "Main Engine", "Dishwaher", "ME Cyliner" },
                    AlternativePartNumber = new List<AlternativePartNumber>
                    {
                        new AlternativePartNumber()
                        {
                            MlaName= "NATO",
                            ApnValue = "N11"
                        },
                        new AlternativePartNumber()
                        {
                            MlaName = "SKU",
                            ApnValue = "S11"
                        }
                    },
                    SpareLocations = new List<VesselInventoryLocation>
                    {
                        new VesselInventoryLocation()
                        {
                            LocationCondition = "New",
                            Quantity = 1,
                            LocationName = "Location A",
                            VivId = "1"
                        },
                        new VesselInventoryLocation()
                        {
                            LocationCondition = "Reconditioned",
                            Quantity = 2,
                            LocationName = "Location B",
                            VivId = "2"
                        },
                        new VesselInventoryLocation()
                        {
                            LocationCondition = "Reconditioned",
                            Quantity = 2,
                            LocationName = "Location A",
                            VivId = "3"
                        },
                        new VesselInventoryLocation()
                        {
                            LocationCondition = "New",
                            Quantity = 4,
                            LocationName = "Location C",
                            VivId = "4"
                        }
                    }
                }, NavigationContext.DesignContext());

                // Same barcode rule as Refresh: the sample VivId "GLAS00084658" gives BarcodeText
                // "SP-GLAS00084658".
                if (SparePartDetails != null && SparePartDetails.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(SparePartDetails.VesselInventoryDetail.VivId))
                {
                    this.BarcodeText = "SP-" + SparePartDetails.VesselInventoryDetail.VivId;
                }

            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Cleans up and clears the current detail view model; BarcodeText is left as it was.
        /// </summary>
        protected override void Reset()
        {
            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }
        }

        protected override async Task Refresh(SearchPartResponse entity, CancellationToken token)
         {

            RequiredSparePartDetail sparePartDetails = null;
            try
            {
                // The service is called only when both the entity and its VesselInventoryId are
                // non-null; otherwise sparePartDetails stays null.
                if (entity != null && entity.VesselInventoryId != null)
                {
                    sparePartDetails = await VMService.DataService.VesselServiceCoreAPI.GetWORequiredSparePartDetail(entity.VesselInventoryId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // A cancelled fetch is swallowed and leaves sparePartDetails null, so cancellation and
            // a missing entity both end in the empty detail view below. Other exceptions propagate
            // to the caller.
            if (sparePartDetails != null)
            {
                SparePartDetails = new Common.Module.ViewModelBase.RequiredSparePartDetailViewModel(sparePartDetails, NavigationContext);
            }
            else
            {
                // The context-only constructor gives bindings an empty detail object rather than
                // null.
                SparePartDetails = new Common.Module.ViewModelBase.RequiredSparePartDetailViewModel(this.NavigationContext);
            }

            // BarcodeText is set from the VivId when one exists, and cleared
            // when the new detail has none.
            if (SparePartDetails != null && SparePartDetails.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(SparePartDetails.VesselInventoryDetail.VivId))
            {
                this.BarcodeText = "SP-" + SparePartDetails.VesselInventoryDetail.VivId;
            }
            else
            {
                this.BarcodeText = null;
            }
        }

        /// <summary>
        /// Same release as Reset, followed by the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }

            base.Cleanup();
        }
        #endregion
    }

}
