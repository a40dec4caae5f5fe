/*
 * Loads and shows the details of a spare part picked from a spare search. Refresh fetches the
 * inventory record and wraps it in SparePartDetail. When that record has location details, Refresh
 * builds the stock list and calls SetDetails. SetDetails then derives the alternative part
 * numbers, the barcode text and the mapped component rows from the same record. RefreshDetails is
 * the public entry point and supplies the current cancellation token. Reset empties the
 * collections and drops the part, while Cleanup releases all four members.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

    public class HdmFindSpareDetailsViewModel : BaseDetailsViewModel<FindSpareResponseViewModel>
    {
        /// <summary>
        /// Flattened rows for the components this spare is mapped to. SetDetails recreates it on
        /// each successful load.
        /// </summary>
        private SpecialisedObservableCollection<MappedComponentDetail> _mappedComponentsList;
        public SpecialisedObservableCollection<MappedComponentDetail> MappedComponentsList
        {
            get
            {
                return this._mappedComponentsList;
            }
            set
            {
                this.Set(() => this.MappedComponentsList, ref this._mappedComponentsList, value);
            }
        }

        /// <summary>
        /// Set by SetDetails only when VivId is not blank, so otherwise it keeps any earlier value.
        /// </summary>
        private string _barcodeText;
        public string BarcodeText
        {
            get
            {
                return this._barcodeText;
            }
            set
            {
                this.Set(() => this.BarcodeText, ref this._barcodeText, value);
            }
        }

        private string _selectedUnit;
        public string SelectedUnit
        {
            get
            {
                return this._selectedUnit;
            }
            set
            {
                this.Set(() => this.SelectedUnit, ref this._selectedUnit, value);
            }
        }

        private HdmAlternativePartCollectionViewModel _alternativePartNumberList;
        public HdmAlternativePartCollectionViewModel AlternativePartNumberList
        {
            get { return this._alternativePartNumberList; }
            set
            {
                this.Set(() => this.AlternativePartNumberList, ref this._alternativePartNumberList, value);
            }
        }

        private AdjustStockCollectionViewModel _stockDetailList;
        public AdjustStockCollectionViewModel StockDetailList
        {
            get { return this._stockDetailList; }
            set
            {
                this.Set(() => this.StockDetailList, ref this._stockDetailList, value);
            }
        }

        private VesselInventoryViewModel _sparePartDetail;
        public VesselInventoryViewModel SparePartDetail
        {
            get
            {
                return this._sparePartDetail;
            }
            set
            {
                this.Set(() => this.SparePartDetail, ref this._sparePartDetail, value);
            }
        }

        public HdmFindSpareDetailsViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            this.IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Designer constructor that fills the panel with a sample part and empty collections,
        /// without calling any service.
        /// </summary>
        public HdmFindSpareDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
            this.IsVisible = true;
            this.SparePartDetail = new VesselInventoryViewModel(new VesselInventory
            {
                MakerReferenceNumber = "Ford",
                PlateSheetNumber = "GH87687",
                DrawingPosition = "HJ675",
                IsCritical = true,
                MinimumStock = 3,
                RecommendedROB = 3,
                MinimumReorderLevel = 2,
            }, NavigationContext.DesignContext());
            this.AlternativePartNumberList = new HdmAlternativePartCollectionViewModel();
            this.SelectedUnit = "Meter";
            this.StockDetailList = new AdjustStockCollectionViewModel();
            this.MappedComponentsList = new SpecialisedObservableCollection<MappedComponentDetail>();
        }

        /// <summary>
        /// Cleans up the collections but keeps their objects. Only SparePartDetail is set to null,
        /// so the next Refresh cannot show a stale part when its fetch returns nothing.
        /// </summary>
        protected override void Reset()
        {
            if (this.MappedComponentsList != null)
            {
                this.MappedComponentsList.Cleanup();
            }

            if (this.AlternativePartNumberList != null)
            {
                this.AlternativePartNumberList.Cleanup();
            }

            if (this.StockDetailList != null)
            {
                this.StockDetailList.Cleanup();
            }
            if (this.SparePartDetail != null)
            {
                this.SparePartDetail.Cleanup();
                this.SparePartDetail = null;
            }
        }

        /// <summary>
        /// Nothing happens when the entity is null or its PartId is blank. The fetch itself is
        /// keyed by VesselInventoryId, not PartId.
        /// </summary>
        protected override async Task Refresh(FindSpareResponseViewModel entity, CancellationToken token)
        {
            if (entity != null && !string.IsNullOrWhiteSpace(entity.PartId))
            {
                this.AddIsBusy();
                // Stays null on cancellation, which skips the assignment below. SparePartDetail
                // then keeps its current value.
                VesselInventory data = null;
                try
                {
                    data = await this.VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailsByVivId(entity.VesselInventoryId, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (data != null)
                {
                    this.SparePartDetail = new VesselInventoryViewModel(data, this.NavigationContext);
                }

                // The stock list, alternative parts, barcode and mapped components are rebuilt
                // only when the record carries location details. Without them, those members keep
                // their previous contents.
                if (this.SparePartDetail != null && this.SparePartDetail.Entity != null && this.SparePartDetail.Entity.VesselInventoryLocationDetails != null)
                {
                    this.StockDetailList = new AdjustStockCollectionViewModel(this.NavigationContext, this.SparePartDetail.VesId, this.SparePartDetail.VivId, this.SparePartDetail.Entity.VesselInventoryLocationDetails);
                    this.SetDetails();
                }
            }
        }

        /// <summary>
        /// Reads everything from SparePartDetail.Entity, so it must run after SparePartDetail has
        /// been assigned.
        /// </summary>
        private void SetDetails()
        {
            if (this.SparePartDetail != null && this.SparePartDetail.Entity != null)
            {
                this.AlternativePartNumberList = new HdmAlternativePartCollectionViewModel(this.NavigationContext, this.SparePartDetail.Entity.AlternativePartNumberDetails, this.SparePartDetail.VivId);

                if (!string.IsNullOrWhiteSpace(this.SparePartDetail.VivId))
                {
                    // Example: a VivId of 42 gives the barcode text SP-42.
                    this.BarcodeText = "SP-" + this.SparePartDetail.VivId;
                }
                // A new, empty collection is always assigned first, so a part with no mapped
                // components shows an empty list rather than the previous part's rows.
                this.MappedComponentsList = new SpecialisedObservableCollection<MappedComponentDetail>(this.NavigationContext);
                if (this.SparePartDetail.Entity != null && this.SparePartDetail.Entity.MappedComponents != null && System.Linq.Enumerable.Any(this.SparePartDetail.Entity.MappedComponents))
                {
                    // Copies each mapped component into a MappedComponentDetail row, with PtrId
                    // becoming ComponentId and the maker, type, position and system area names
                    // carried over.
                    this.SparePartDetail.Entity.MappedComponents.ForEach(spare => this.MappedComponentsList.Add(new MappedComponentDetail
                    {
                        ComponentId = spare.PtrId,
                        ComponentName = spare.ComponentName,
                        Maker = spare.ComponentMaker,
                        ModelType = spare.ComponentType,
                        Position = spare.ComponentPosition,
                        SystemArea = spare.SystemAreaName,

                    }));
                }
            }
        }

        /// <summary>
        /// Calls Refresh with the token from GetCurrentCancellationToken, so a cancelled load ends
        /// quietly, as described in Refresh.
        /// </summary>
        public async Task RefreshDetails(FindSpareResponseViewModel selectedSpare)
        {
            await this.Refresh(selectedSpare, this.GetCurrentCancellationToken());
        }

        /// <summary>
        /// Unlike Reset, this sets every member to null through its property setter, so bindings
        /// are notified, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (this.MappedComponentsList != null)
            {
                this.MappedComponentsList.Cleanup();
                this.MappedComponentsList = null;
            }
            if (this.AlternativePartNumberList != null)
            {
                this.AlternativePartNumberList.Cleanup();
                this.AlternativePartNumberList = null;
            }
            if (this.StockDetailList != null)
            {
                this.StockDetailList.Cleanup();
                this.StockDetailList = null;
            }

            if (this.SparePartDetail != null)
            {
                this.SparePartDetail.Cleanup();
                this.SparePartDetail = null;
            }

            base.Cleanup();
        }
    }
}
