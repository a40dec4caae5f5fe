/*
 * Shows the details of one spare part picked from a search: its inventory record, stock per
 * location, alternative part numbers, mapped components and a barcode text. Refresh is the entry
 * point, reached directly or through RefreshDetails; it loads the inventory record by its id,
 * wraps it in SparePartDetail, builds the stock list and then calls SetDetails for the other lists
 * and the barcode. Reset cleans the child lists and drops the current record, while Cleanup also
 * releases every child list. The parameterless constructor fills sample data for design time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonFindSpareDetailsViewModel : BaseDetailsViewModel<FindSpareResponseViewModel>
    {

        #region Variables & Properties
        private CommonSparesMappedComponentListViewModel _mappedComponentsList;
        /// <summary>
        /// Set from the record's VivId in SetDetails.
        /// </summary>
        private string _barcodeText;
        /// <summary>
        /// Only the design-time constructor sets this.
        /// </summary>
        private string _selectedUnit;
        private CommonAlternativePartCollectionViewModel _alternativePartNumberList;
        private CommonStockDetailCollectionViewModel _stockDetailList;
        private VesselInventoryViewModel _sparePartDetail;
        #endregion
        #region Constructors
        /// <summary>
        /// The caller fixes the panel's visibility when it creates it.
        /// </summary>
        public CommonFindSpareDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Design-time constructor: uses the design navigation context and fixed sample values so
        /// the view has something to bind.
        /// </summary>
        public CommonFindSpareDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            IsVisible = true;

            // Create the design time data(if required)
            SparePartDetail = new VesselInventoryViewModel(new VesselInventory
            {
                MakerReferenceNumber = "Ford",
                PlateSheetNumber = "GH87687",
                DrawingPosition = "HJ675",
                IsCritical = true,
                MinimumStock = 3,
                RecommendedROB = 3,
                MinimumReorderLevel = 2
            }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            AlternativePartNumberList = new CommonAlternativePartCollectionViewModel();
            SelectedUnit = "Meter";
            StockDetailList = new CommonStockDetailCollectionViewModel();
            MappedComponentsList = new CommonSparesMappedComponentListViewModel();
        }


        #endregion

        #region Helper Methods
        /// <summary>
        ///The function used to set Component detail properties
        /// </summary>
        private void SetDetails()
        {
            // Set the component details

            if (SparePartDetail != null && SparePartDetail.Entity != null)
            {
                // Built from the record's alternative part number details together with its VivId.
                AlternativePartNumberList = new CommonAlternativePartCollectionViewModel(NavigationContext, SparePartDetail.Entity.AlternativePartNumberDetails, SparePartDetail.VivId);

                if (!string.IsNullOrWhiteSpace(SparePartDetail.VivId))
                {
                    // For example, a VivId of 1234 gives "SP-1234"; a blank VivId leaves the
                    // earlier barcode text in place.
                    BarcodeText = "SP-" + SparePartDetail.VivId;
                }

                if (SparePartDetail.Entity != null)
                {
                    // Mapped components come from the loaded record.
                    MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext, SparePartDetail.Entity.MappedComponents);
                }
                else
                {
                    MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Helper method to refresh stock details
        /// </summary>
        public async Task RefreshDetails(FindSpareResponseViewModel selectedSpare)
        {
            // Load the spare part details
            await Refresh(selectedSpare, GetCurrentCancellationToken());
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The function used to reset 
        /// </summary>
        protected override void Reset()
        {
            // Normal reset
            if (MappedComponentsList != null)
            {
                // Child lists are cleaned but their references are kept; only SparePartDetail is
                // set to null here.
                MappedComponentsList.Cleanup();
            }

            if (AlternativePartNumberList != null)
            {
                AlternativePartNumberList.Cleanup();
            }

            if (StockDetailList != null)
            {
                StockDetailList.Cleanup();
            }

            if (SparePartDetail != null)
            {
                SparePartDetail.Cleanup();
                SparePartDetail = null;
            }
        }

        /// <summary>
        /// If applicable, the function allows the details to be refreshed
        /// </summary>
        protected override async Task Refresh(FindSpareResponseViewModel entity, CancellationToken token)
        {
            // A blank PartId skips loading entirely, although the lookup itself uses
            // VesselInventoryId.
            if (entity != null && !string.IsNullOrWhiteSpace(entity.PartId))
            {
                // Track number of requests executing in the background
                AddIsBusy();
                VesselInventory data = null;

                try
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailsByVivId(entity.VesselInventoryId, token);
                }
                catch (OperationCanceledException)
                {
                    // Ignore any cancelled operations
                }
                finally
                {
                    // Stop tracking request
                    RemoveIsBusy();
                }
                // When the call was cancelled or returned nothing, SparePartDetail keeps whatever
                // it held before, and the lists below are built from that.
                if (data != null)
                {
                    SparePartDetail = new VesselInventoryViewModel(data, NavigationContext);
                }
                // Only populate if not cancelled
                if (SparePartDetail != null && SparePartDetail.Entity != null && SparePartDetail.Entity.VesselInventoryLocationDetails != null)
                {
                    // Stock and the other lists are only rebuilt when the record has location
                    // details; without them none of the lists change.
                    StockDetailList = new CommonStockDetailCollectionViewModel(NavigationContext, SparePartDetail.Entity.VesselInventoryLocationDetails, false);
                    // Set the details of alternate part details
                    SetDetails();
                }

            }
        }
        #endregion

        #region ICleanup

        /// <summary>
        /// Cleanup method to dispose managed resources
        /// </summary>
        public override void Cleanup()
        {
            // Unlike Reset, every child is cleaned and released before the base cleanup runs.
            if (MappedComponentsList != null)
            {
                MappedComponentsList.Cleanup();
                MappedComponentsList = null;
            }

            if (AlternativePartNumberList != null)
            {
                AlternativePartNumberList.Cleanup();
                AlternativePartNumberList = null;
            }

            if (StockDetailList != null)
            {
                StockDetailList.Cleanup();
                StockDetailList = null;
            }

            if (SparePartDetail != null)
            {
                SparePartDetail.Cleanup();
                SparePartDetail = null;
            }

            base.Cleanup();
        }
        #endregion

        public CommonSparesMappedComponentListViewModel MappedComponentsList
        {
            get { return _mappedComponentsList; }
            set
            {
                _mappedComponentsList = value;
                RaisePropertyChanged(() => MappedComponentsList);
            }
        }

        public string BarcodeText
        {
            get { return _barcodeText; }
            set
            {
                _barcodeText = value;
                RaisePropertyChanged(() => BarcodeText);
            }
        }

        public string SelectedUnit
        {
            get { return _selectedUnit; }
            set
            {
                _selectedUnit = value;
                RaisePropertyChanged(() => SelectedUnit);
            }
        }

        public CommonAlternativePartCollectionViewModel AlternativePartNumberList
        {
            get { return _alternativePartNumberList; }
            set
            {
                _alternativePartNumberList = value;
                RaisePropertyChanged(() => AlternativePartNumberList);
            }
        }

        public CommonStockDetailCollectionViewModel StockDetailList
        {
            get { return _stockDetailList; }
            set
            {
                _stockDetailList = value;
                RaisePropertyChanged(() => StockDetailList);
            }
        }

        public VesselInventoryViewModel SparePartDetail
        {
            get { return _sparePartDetail; }
            set
            {
                _sparePartDetail = value;
                RaisePropertyChanged(() => SparePartDetail);
            }
        }
    }
}
