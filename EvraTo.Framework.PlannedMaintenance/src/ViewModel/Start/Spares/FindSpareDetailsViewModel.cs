/*
 * Shows the details of a spare picked in the find-spare flow. RefreshDetails passes the selected
 * response and the current cancellation token to Refresh, which fetches the spare by
 * VesselInventoryId and wraps it in SparePartDetail. When the spare has location details, Refresh
 * builds the stock list and calls SetDetails, which builds the alternative part number list, the
 * barcode text and the mapped components list from the same entity. Reset cleans the child view
 * models but only drops SparePartDetail, while Cleanup cleans and drops all four.
 */
using EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    /// <summary>
    /// Details of a found spare
    /// </summary>
    public class FindSpareDetailsViewModel : BaseDetailsViewModel<FindSpareResponseViewModel>
    {
        #region Properties
        /// <summary>
        /// Rebuilt by SetDetails on each load that has location details; until then it keeps its
        /// earlier or design-time value.
        /// </summary>
        private CommonSparesMappedComponentListViewModel _mappedComponentsList;
        public CommonSparesMappedComponentListViewModel MappedComponentsList
        {
            get => _mappedComponentsList;
            set => Set(() => MappedComponentsList, ref _mappedComponentsList, value);
        }

        /// <summary>
        /// Set to "SP-" plus VivId, so VivId "42" gives "SP-42"; a spare with a blank VivId keeps
        /// the previous barcode.
        /// </summary>
        private string _barcodeText;
        public string BarcodeText
        {
            get => _barcodeText;
            set => Set(() => BarcodeText, ref _barcodeText, value);
        }

        private string _selectedUnit;
        public string SelectedUnit
        {
            get => _selectedUnit;
            set => Set(() => SelectedUnit, ref _selectedUnit, value);
        }

        private CommonAlternativePartCollectionViewModel _alternativePartNumberList;
        public CommonAlternativePartCollectionViewModel AlternativePartNumberList
        {
            get => _alternativePartNumberList;
            set => Set(() => AlternativePartNumberList, ref _alternativePartNumberList, value);
        }

        private StockDetailCollectionViewModel _stockDetailList;
        public StockDetailCollectionViewModel StockDetailList
        {
            get => _stockDetailList;
            set => Set(() => StockDetailList, ref _stockDetailList, value);
        }

        /// <summary>
        /// The loaded spare; SetDetails and the stock list read its Entity, and Reset and Cleanup
        /// clean and null it.
        /// </summary>
        private VesselInventoryViewModel _sparePartDetail;
        public VesselInventoryViewModel SparePartDetail
        {
            get => _sparePartDetail;
            set => Set(() => SparePartDetail, ref _sparePartDetail, value);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isDetailVisible"></param>
        public FindSpareDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            // IsVisible comes from the caller, so the panel can start hidden.
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Design-time constructor with sample spare values and empty lists.
        /// </summary>
        public FindSpareDetailsViewModel() : base(NavigationContext.DesignContext())
        {
            IsVisible = true;
            SparePartDetail = new VesselInventoryViewModel(new VesselInventory()
            {
                MakerReferenceNumber = "Ford",
                PlateSheetNumber = "GH87687",
                DrawingPosition = "HJ675",
                IsCritical = true,
                MinimumStock = 3,
                RecommendedROB = 3,
                MinimumReorderLevel = 2
            }, NavigationContext.DesignContext())
            {
            };
            AlternativePartNumberList = new CommonAlternativePartCollectionViewModel();
            SelectedUnit = "Meter";
            StockDetailList = new StockDetailCollectionViewModel();
            MappedComponentsList = new  CommonSparesMappedComponentListViewModel();
        }


        #endregion

        #region Helpers
        /// <summary>
        /// Does nothing without a loaded spare and entity; Refresh calls it only after
        /// StockDetailList has been built.
        /// </summary>
        void SetDetails()
        {
            if (SparePartDetail != null && SparePartDetail.Entity != null)
            {
                // Built from the entity's alternative part number details and keyed by the spare's
                // VivId.
                AlternativePartNumberList = new CommonAlternativePartCollectionViewModel(NavigationContext, SparePartDetail.Entity.AlternativePartNumberDetails, SparePartDetail.VivId);
                if (!string.IsNullOrWhiteSpace(SparePartDetail.VivId))
                {
                    BarcodeText = "SP-" + SparePartDetail.VivId;
                }
                if (SparePartDetail.Entity != null)
                {
                    MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext, SparePartDetail.Entity.MappedComponents, null, null);
                }
                else
                {
                    MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext);
                }
            }

        }
        #endregion

        #region Refresh Detail
        /// <summary>
        /// Refresh the spare details
        /// </summary>
        /// <param name="selectedSpare"></param>
        /// <returns></returns>
        public async Task RefreshDetails(FindSpareResponseViewModel selectedSpare)
        {
            // Uses the token from the base class so this load runs under the current cancellation
            // token.
            await Refresh(selectedSpare, GetCurrentCancellationToken());
        }

        /// <summary>
        /// Cleans the three lists but keeps their references, so they stay set until Refresh and
        /// SetDetails replace them; only SparePartDetail is set to null.
        /// </summary>
        protected override void Reset()
        {
            if (MappedComponentsList != null)
            {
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
        /// A response without a VesselInventoryId loads nothing, as the lookup uses
        /// VesselInventoryId.
        /// </summary>
        protected override async Task Refresh(FindSpareResponseViewModel entity, System.Threading.CancellationToken token)
        {
            if (entity != null && !string.IsNullOrWhiteSpace(entity.VesselInventoryId))
            {
                AddIsBusy();
                VesselInventory data = null;
                try
                {
                    // A cancellation is caught below and leaves data null.
                    data = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailsByVivId(entity.VesselInventoryId,token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Busy is removed whether the fetch finished, was cancelled or threw.
                    RemoveIsBusy();
                }
                // A null result does not replace SparePartDetail.
                if (data != null)
                {
                    SparePartDetail = new VesselInventoryViewModel(data, NavigationContext);
                }
                // The stock list and SetDetails depend on location details; a spare whose location
                // details are null gets none of its lists rebuilt.
                if (SparePartDetail != null && SparePartDetail.Entity != null && SparePartDetail.Entity.VesselInventoryLocationDetails != null)
                {
                    StockDetailList = new StockDetailCollectionViewModel(NavigationContext, SparePartDetail.Entity.VesselInventoryLocationDetails, false);
                    // Runs after the stock list is built; it rebuilds the alternative parts,
                    // barcode and mapped components.
                    SetDetails();
                }
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Unlike Reset, every child is cleaned and set to null before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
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
    }
}
