/*
 * Shows the details of one spare part recorded as used in defect work. When its base details view
 * model refreshes with a DefectReportWorkOrderPartsUsed entity, it fetches that part's
 * required-spare-part detail from the vessel service by VivId. It wraps the result in a
 * RequiredSparePartDetailViewModel and derives a barcode string from the wrapped detail's VivId.
 * Reset and Cleanup both release the wrapped detail view model. The parameterless constructor
 * fills sample data only when running in the designer.
 */
namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    using Framework.Common.Module.ViewModel;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using EvraTo.Contracts.Custom.DefectManager;

    /// <summary>
    /// Defines the <see cref="DefectPartDetailsViewModel" />
    /// </summary>
    public class DefectPartDetailsViewModel : BaseDetailsViewModel<DefectReportWorkOrderPartsUsed>
    {
        /// <summary>
        /// Defines the _sparePartDetails
        /// </summary>
        private RequiredSparePartDetailViewModel _sparePartDetails;

        /// <summary>
        /// Defines the _barcodeText
        /// </summary>
        private string _barcodeText;

        /// <summary>
        /// Gets or sets the SparePartDetails
        /// </summary>
        public RequiredSparePartDetailViewModel SparePartDetails
        {
            get => _sparePartDetails;
            // Set stores the new value and notifies bindings, so the view follows each replacement
            // Refresh makes.
            set => Set(() => SparePartDetails, ref _sparePartDetails, value);
        }

        /// <summary>
        /// Gets or sets the BarcodeText
        /// </summary>
        public string BarcodeText
        {
            get => _barcodeText;
            set => Set(() => BarcodeText, ref _barcodeText, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectPartDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="isVisible">The isVisible<see cref="bool"/></param>
        public DefectPartDetailsViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            // The wizard step passes false here, so the panel it creates starts hidden.
            IsVisible = isVisible;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectPartDetailsViewModel"/> class.
        /// </summary>
        public DefectPartDetailsViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Only in the designer is a sample part built for previewing layouts; at runtime
            // nothing beyond the base constructor runs.
            if (IsInDesignMode)
            {
                IsVisible = true;
                SparePartDetails = new RequiredSparePartDetailViewModel(new Contracts.Custom.PlannedMaintenance.RequiredSparePartDetail()
                {
                    VesselInventoryDetail = new Contracts.Custom.PlannedMaintenance.VesselInventoryDetail()
                    {
                        VivId = "GLAS00084658",
                        VesselInventoryName = "O ring",
                        IsCritical = true,
                        UnitDescription = "Cube",
                        MinimumStock = 2,
                        RecommendedRob = 3,
                        TechnicalMinimumStock = 3,
                        OperationalMinimumStock = 4
                    },
                    PendingOrderCount = 10,
                    RequiredInNext30Days = 20,
                    MappedComponent = new System.Collections.Generic.List<string>() { "ME Alpha Lubricator Booster Pump No.1 & El.Motor", "Main Engine", "Dishwaher", "ME Cyliner" },
                    AlternativePartNumber = new System.Collections.Generic.List<Contracts.Custom.PlannedMaintenance.AlternativePartNumber>()
                    {
                        new Contracts.Custom.PlannedMaintenance.AlternativePartNumber() { MlaName = "NATO", ApnValue = "N11" },
                        new Contracts.Custom.PlannedMaintenance.AlternativePartNumber() { MlaName = "SKU", ApnValue = "S11" }
                    }
                }, Framework.Common.Services.Default.NavigationContext.DesignContext());

                // Uses the same barcode rule as Refresh: a VivId of "A1" gives BarcodeText
                // "SP-A1".
                if (SparePartDetails?.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(SparePartDetails.VesselInventoryDetail.VivId))
                {
                    BarcodeText = "SP-" + SparePartDetails.VesselInventoryDetail.VivId;
                }
            }
        }

        /// <summary>
        /// The Refresh
        /// </summary>
        /// <param name="entity">The entity<see cref="DefectReportWorkOrderPartsUsed"/></param>
        /// <param name="token">The token<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        protected async override Task Refresh(DefectReportWorkOrderPartsUsed entity, CancellationToken token)
        {
            // Starts as null, so a null entity, a null VivId or a cancelled fetch all reach the
            // empty-detail branch below.
            Contracts.Custom.PlannedMaintenance.RequiredSparePartDetail sparePartDetail = null;
            // Only OperationCanceledException is swallowed, so a cancelled token ends the fetch
            // quietly; any other exception leaves Refresh before SparePartDetails is replaced.
            try
            {
                // Only a null VivId skips the call; an empty or whitespace VivId is still sent to
                // the service.
                if(entity != null && entity.VivId != null)
                {
                    sparePartDetail = await VMService.DataService.VesselServiceCoreAPI.GetWORequiredSparePartDetail(entity.VivId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }

            if (sparePartDetail != null)
            {
                SparePartDetails = new RequiredSparePartDetailViewModel(sparePartDetail, NavigationContext);
            }
            else
            {
                // An empty detail view model is still created, so bindings see an object rather
                // than null after a completed Refresh.
                SparePartDetails = new RequiredSparePartDetailViewModel(NavigationContext);
            }

            // BarcodeText is set from the VivId when one exists, and cleared after an empty or
            // cancelled fetch.
            if (SparePartDetails?.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(SparePartDetails.VesselInventoryDetail.VivId))
            {
                BarcodeText = "SP-" + SparePartDetails.VesselInventoryDetail.VivId;
            }
            else
            {
                BarcodeText = null;
            }
        }

        /// <summary>
        /// The Reset
        /// </summary>
        protected override void Reset()
        {
            // Reset releases the child view model before dropping it and leaves BarcodeText as it
            // was.
            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (SparePartDetails != null)
            {
                SparePartDetails.Cleanup();
                SparePartDetails = null;
            }

            // The base cleanup runs last, after the child detail has been released.
            base.Cleanup();
        }
    }
}
