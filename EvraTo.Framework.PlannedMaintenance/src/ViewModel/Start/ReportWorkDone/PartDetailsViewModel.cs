/*
 * Loads and shows the details of one spare part chosen from a search result, for reporting work
 * done. Refresh, an override of the base details class, fetches the work order spare part detail
 * by the entity's vessel inventory id. It wraps the result in a WorkOrderSparePartDetailViewModel,
 * builds the alternative part number list and derives the barcode text from the inventory id.
 * Reset and Cleanup clean up the wrapped detail view model and drop it. A parameterless
 * constructor fills the same properties with sample data for the designer.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using NavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class PartDetailsViewModel : BaseDetailsViewModel<SearchPartResponse>
    {
        #region Variables

        private WorkOrderSparePartDetailViewModel _sparePartDetails;
        private string _barcodeText;
        private SpecialisedObservableCollection<AlternativePartNumberViewModel> _alternativePartNumbers;

        #endregion

        #region Properties

        /// <summary>
        /// Reset and Cleanup set this to null after calling Cleanup on the held instance.
        /// </summary>
        public WorkOrderSparePartDetailViewModel SparePartDetails { get => _sparePartDetails; set => Set(() => SparePartDetails, ref _sparePartDetails, value); }

        /// <summary>
        /// Holds "SP-" followed by the VivId, so a VivId of "X1" gives "SP-X1". It is null after a
        /// Refresh whose part has no usable inventory id.
        /// </summary>
        public string BarcodeText { get => _barcodeText; set => Set(() => BarcodeText, ref _barcodeText, value); }

        /// <summary>
        /// Null when the loaded part has no alternative part numbers, so a bound list has nothing
        /// to show.
        /// </summary>
        public SpecialisedObservableCollection<AlternativePartNumberViewModel> AlternativePartNumbers { get => _alternativePartNumbers; set => Set(() => AlternativePartNumbers, ref _alternativePartNumbers, value); }

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor loads no part data itself. Content arrives through Refresh.
        /// </summary>
        public PartDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            // Visible flag should always be specified that is why its being set independently
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// The designer uses this constructor. Sample data is built only when IsInDesignMode is
        /// true, so at run time it leaves SparePartDetails, BarcodeText and AlternativePartNumbers
        /// unset.
        /// </summary>
        public PartDetailsViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsVisible = true;
                SparePartDetails = new WorkOrderSparePartDetailViewModel(new WorkOrderSparePartDetail
                {
                    VesselInventoryDetail = new VesselInventoryDetail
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
                    MappedComponent = new List<string>() { "ME Alpha Lubricator Booster Pump No.1 & El.Motor", "Main Engine", "Dishwaher", "ME Cyliner" },
                    AlternativePartNumber = new List<AlternativePartNumber>()
                    {
                        new AlternativePartNumber
                        {
                            MlaName = "NATO",
                            ApnValue = "N11"
                        },
                        new AlternativePartNumber
                        {
                            MlaName = "SKU",
                            ApnValue = "S11"
                        }
                    },
                }, NavigationContext.DesignContext());

                // This applies the same barcode rule as Refresh to the sample VivId.
                if (SparePartDetails != null && SparePartDetails.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(SparePartDetails.VesselInventoryDetail.VivId))
                {
                    BarcodeText = $"SP-{SparePartDetails.VesselInventoryDetail.VivId}";
                }

                if (SparePartDetails != null && SparePartDetails.Entity.AlternativePartNumber != null && SparePartDetails.Entity.AlternativePartNumber.Any())
                {
                    AlternativePartNumbers = new SpecialisedObservableCollection<AlternativePartNumberViewModel>(NavigationContext, 
                        SparePartDetails.Entity.AlternativePartNumber.Select(x => new AlternativePartNumberViewModel(x, NavigationContext)));
                }
            }
        }

        #endregion

        /// <summary>
        /// Only the detail view model is released here. AlternativePartNumbers and BarcodeText are
        /// left as they are, and Refresh reassigns them.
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
            // This stays null when no fetch is made or the fetch is cancelled, which routes the
            // code to the empty-detail branch below.
            WorkOrderSparePartDetail sparePartDetail = null;

            // A cancelled fetch is swallowed, so Refresh still finishes and shows an empty detail.
            // Other exceptions propagate to the caller before any property is changed.
            try
            {
                // With a null entity or a null VesselInventoryId, no service call is made.
                if(entity != null && entity.VesselInventoryId != null)
                {
                    sparePartDetail = await VMService.DataService.VesselServiceCoreAPI.GetWOSparePartDetail(entity.VesselInventoryId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                // No worries
            }

            // The list is cleared before the new detail is assigned, so a part without
            // alternatives never keeps the previous part's list.
            AlternativePartNumbers = null;
            if (sparePartDetail != null)
            {
                SparePartDetails = new WorkOrderSparePartDetailViewModel(sparePartDetail, NavigationContext);

                // Alternative part numbers are only filled when the part has some; a part
                // without them shows no list.
                if (sparePartDetail.AlternativePartNumber != null && sparePartDetail.AlternativePartNumber.Any())
                {
                    AlternativePartNumbers = new SpecialisedObservableCollection<AlternativePartNumberViewModel>(NavigationContext,
                        sparePartDetail.AlternativePartNumber.Select(x => new AlternativePartNumberViewModel(x, NavigationContext)));
                }
            }
            else
            {
                // An empty detail view model is still assigned, so bindings see a non-null
                // SparePartDetails even when nothing was loaded.
                SparePartDetails = new WorkOrderSparePartDetailViewModel(NavigationContext);
            }

            // The barcode is only set when an inventory id exists; otherwise the barcode text
            // is cleared.
            if (SparePartDetails != null && SparePartDetails.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(SparePartDetails.VesselInventoryDetail.VivId))
            {
                BarcodeText = $"SP-{SparePartDetails.VesselInventoryDetail.VivId}";
            }
            else
            {
                BarcodeText = null;
            }
        }

        /// <summary>
        /// Works on the backing field rather than the property setter, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_sparePartDetails != null)
            {
                _sparePartDetails.Cleanup();
                _sparePartDetails = null;
            }

            base.Cleanup();
        }
    }
}
