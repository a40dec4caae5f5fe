/*
 * Keeps an editable list of spare parts used against one vessel's hotel defect work order and
 * component, so the user can add parts, adjust stock and flag reorders. Rows come from two places:
 * a messenger reply from the common spare search view, which MapSpares opens with this instance's
 * ID, and the vessel HDM service through GetSparesForReportWorkDone. Every row gets callbacks, so
 * that reorder and quantity edits are reported through ExternalChanges. After a stock adjustment
 * is saved, the list is reloaded from the service and the user's pending quantity and reorder
 * edits are copied onto the fresh rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HotelDefectSparePartsUsageCollectionViewModel : BaseEditableCollection<HotelDefectComponentSparesViewModel>
    {
        /// <summary>
        /// Invoked once per part added from the search, and whenever a row's reorder flag or
        /// requested quantity changes; when it is null, nothing is notified.
        /// </summary>
        public Action ExternalChanges;

        // Fields
        string _vesselId;
        string _componentId;
        string _vesselName;

        /// <summary>
        /// Set only by the constructor that takes a work order; otherwise null, and sent as null in
        /// the spares request.
        /// </summary>
        string _hotelDefectWorkOrderId;
        string _hotelDefectReportWorkDoneId;
        /// <summary>
        /// Kept in step by CheckAnySpareMarkedForReorder, which recomputes it from every row.
        /// </summary>
        bool _isAnyMarkedForOrder;

        // Properties
        public bool IsAnyMarkedForOrder
        {
            get { return _isAnyMarkedForOrder; }
            set { Set(() => IsAnyMarkedForOrder, ref _isAnyMarkedForOrder, value); }
        }

        private RelayCommand _mapSparesCommand;
        public RelayCommand MapSparesCommand
        {
            // Created on first access; Cleanup clears the field, so a later access builds a new
            // command.
            get { return _mapSparesCommand ?? (_mapSparesCommand = new RelayCommand(MapSpares)); }
        }

        private RelayCommand _adjustStockCommand;
        public RelayCommand AdjustStockCommand
        {
            // Enabled only while a row is selected; RaiseCommandChanges re-evaluates this when the
            // selection changes.
            get { return _adjustStockCommand ?? (_adjustStockCommand = new RelayCommand(AdjustStock, CanAdjustStock)); }
        }

        // Constructor
        #region Constructor

        public HotelDefectSparePartsUsageCollectionViewModel(INavigationContext context, string vesselId, string componentId, string vesselName) : base(context)
        {
            // Using ID as the token means only messages sent with this instance's ID arrive here;
            // MapSpares passes ID as ParentId so the search view can reply to this list.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);

            _vesselId = vesselId;
            _componentId = componentId;
            _vesselName = vesselName;
        }

        public HotelDefectSparePartsUsageCollectionViewModel(INavigationContext context, HotelDefectReportWorkOrderViewModel sharedObject, string vesselName) : base(context)
        {
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);

            // With a null work order all ids stay null, and GetSparesForReportWorkDone then skips
            // the service call because VesselId is blank.
            if (sharedObject != null)
            {
                _vesselId = sharedObject.VesselId;
                _componentId = sharedObject.PtrId;

                _hotelDefectWorkOrderId = sharedObject.HdwId;
                _hotelDefectReportWorkDoneId = sharedObject.HrwId;

                _vesselName = vesselName;
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer; it adds one sample row only in design mode.
        /// </summary>
        public HotelDefectSparePartsUsageCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares()
                {
                    DrawingPosition = "Deck",
                    VesselInventoryName = "Ring",
                    AvailableStock = 100,
                    IsCritical = true
                }, NavigationContext));
            }
        }
        #endregion

        #region Base Method

        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        protected override bool ValidateItem(HotelDefectComponentSparesViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        /// <summary>
        /// Command state is refreshed before the base handling runs, so Adjust Stock is enabled or
        /// disabled as soon as the selection changes.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {
            if (AdjustStockCommand != null)
                AdjustStockCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region Other Method

        public void CheckAnySpareMarkedForReorder()
        {
            // Yields false when Items is null or empty.
            IsAnyMarkedForOrder = Items != null ? Items.Any(x => x.IsMarkForOrder) : false;
        }

        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            // A null message, null entity or empty list adds nothing and raises no notification.
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (var spares in selectedSpares.Entity)
                {
                    spares.IsSelected = false;
                    Add(TransformSpare(spares));

                    // Raised inside the loop, so picking three parts notifies listeners three
                    // times.
                    RaiseExternalChanges();
                }
            }
        }

        private HotelDefectComponentSparesViewModel TransformSpare(SearchPartResponseViewModel selectedSpare)
        {
            // VesId comes from this collection rather than the search result, and NewStockValue
            // starts equal to QuantityROB.
            var item = new HotelDefectComponentSparesViewModel(new HotelDefectComponentSpares()
            {
                VivId = selectedSpare.VesselInventoryId,
                VesselInventoryName = selectedSpare.PartName,

                AdjustStock = selectedSpare.AdjustStock,
                AvailableStock = selectedSpare.AvailableStock,
                MakerReferenceNumber = selectedSpare.MakerReferenceNumber,
                DrawingPosition = selectedSpare.DrawingPosition,
                PlateSheetNumber = selectedSpare.PlateSheetNumber,
                IsCertificateRequired = selectedSpare.IsCertificateRequired,
                IsDangerousGoods = selectedSpare.IsDangerousGoods,
                IsCritical = selectedSpare.IsCritical,
                MeasurementUnit = selectedSpare.MeasurUnit,
                MinimumStock = selectedSpare.MinimunStock,
                RemainingOnBoard = selectedSpare.QuantityROB,
                RecommendedROB = selectedSpare.RecommendedQuantity,

                ParId = selectedSpare.PartId,
                PilId = selectedSpare.PilId,
                PltId = selectedSpare.LocationId,

                Location = selectedSpare.Location,
                Condition = selectedSpare.Condition,

                MlaId = selectedSpare.MlaId,

                NewStockValue = selectedSpare.QuantityROB,
                QuantityUsed = selectedSpare.QuantityUsed,
                PtrId = selectedSpare.ComponentId,
                Remark = selectedSpare.Remarks,
                ReorderQuantity = selectedSpare.ReorderQuantity,

                VesId = _vesselId,
                OperationalMinimumStock = selectedSpare.OperationalMinimumStock

            }, NavigationContext);

            // Marks the row as added in this session; IsShared from the search becomes
            // HasMultipleMappedComponents.
            item.IsFirstTimeAdded = true;
            item.HasMultipleMappedComponents = selectedSpare.IsShared;

            // The same callbacks are attached to rows loaded from the service, so both kinds of
            // row report changes the same way.
            item.OnReorder = OnReorderChanged;
            item.RequestedQuantityChanged = RaiseExternalChanges;

            return item;
        }

        private void OnReorderChanged()
        {
            CheckAnySpareMarkedForReorder();

            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void MapSpares()
        {
            // The current Items are passed as SparesList so the search view knows which rows this
            // list already holds.
            var parameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                ParentId = ID,
                SparesList = Items,
                SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.HotelDefectManager),
                VesselName = _vesselName,
                PopupOrigin = VesselModules.HotelDefectManager
            };

            VMService.ModuleNavigationService.Common.NavigateToCommonSearchSpareView(NavigationContext, parameter);
        }

        private bool CanAdjustStock()
        {
            return SelectedItem != null;
        }

        private void AdjustStock()
        {
            // Repeats the CanAdjustStock check because Execute can be called without consulting
            // it.
            if (SelectedItem != null)
            {
                // UpdatePartList is handed over as SaveAction, and the adjust view calls it with a
                // success flag.
                var toModule = new AdjustInventoryStockParameter()
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    SelectedSpare = TransformSelectedItem(),
                    IsFinalSave = true,
                    ComponentId = _componentId,
                    SaveAction = UpdatePartList
                };

                VMService.ModuleNavigationService.Common.NavigateAdjustInventoryStock(NavigationContext, toModule);
            }
        }

        /// <summary>
        /// Copies only identity and descriptive fields of the selected row; stock and quantity
        /// values are not carried over.
        /// </summary>
        private SearchPartResponse TransformSelectedItem()
        {
            var transform = new SearchPartResponse()
            {
                ComponentId = SelectedItem.PtrId,
                DrawingPosition = SelectedItem.DrawingPosition,
                MakerReferenceNumber = SelectedItem.MakerReferenceNumber,
                PartId = SelectedItem.ParId,
                PartName = SelectedItem.VesselInventoryName,
                PlateSheetNumber = SelectedItem.PlateSheetNumber,
                VesselInventoryId = SelectedItem.VivId,
            };

            return transform;
        }


        /// <summary>
        /// Clears the list first, so it stays empty if the request is skipped or cancelled; pilId
        /// and vivId only choose which reloaded row becomes selected.
        /// </summary>
        public async Task GetSparesForReportWorkDone(string vivId, string pilId)
        {
            ResetItems();

            AddIsBusy();
            // A token built this way can never be cancelled.
            var token = new CancellationToken();

            List<HotelDefectComponentSpares> sparesList = null;
            var request = new HotelDefectComponentSparesRequest()
            {
                HdwId = _hotelDefectWorkOrderId,
                HrwId = _hotelDefectReportWorkDoneId,
                PtrId = _componentId,
                VesselId = _vesselId
            };

            // Other exceptions propagate to the caller, but the finally block still releases the
            // busy marker taken by AddIsBusy.
            try
            {
                // The request is never null here; a blank VesselId skips the call and leaves
                // sparesList null.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    sparesList = await VMService.DataService.VesselHDMService.GetMappedComponentSpareDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (sparesList != null && sparesList.Any())
            {
                // Rows loaded from the service use OnReorderChanged on reorder, like rows added
                // from the search, which also recomputes IsAnyMarkedForOrder; after a reload the
                // flag is only updated when CheckAnySpareMarkedForReorder is called.
                this.AddRange(sparesList.Select(spare => new HotelDefectComponentSparesViewModel(spare, NavigationContext)
                {
                    OnReorder = OnReorderChanged,
                    RequestedQuantityChanged = RaiseExternalChanges
                }));
            }

            // Selection prefers pilId, then vivId, then the first row. For example, pilId "" and
            // vivId "V1" select the first row whose VivId is "V1"; if no row matches, SelectedItem
            // becomes null.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(pilId))
                {
                    SelectedItem = Items.FirstOrDefault(x => x.PilId == pilId);
                }
                else if (!string.IsNullOrWhiteSpace(vivId))
                {
                    SelectedItem = Items.FirstOrDefault(x => x.VivId == vivId);
                }
                else
                {
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }

        private void UpdatePartList(bool success)
        {
            // The task is discarded, so the adjust view's save callback returns without waiting
            // for the reload.
            _ = UpdatePartListAsync(success);
        }

        private async Task UpdatePartListAsync(bool success)
        {
            // On a failed or cancelled save nothing is reloaded and the current rows stay as they
            // are.
            if (success)
            {
                // Get all the changed items before refreshing the list
                var selectedParts = Items.Where(x => x.IsDirty && (x.QuantityUsed.HasValue || (x.IsMarkForOrder && x.ReorderQuantity.HasValue)));
                List<HotelDefectComponentSparesViewModel> parts = null;
                if (selectedParts != null && selectedParts.Any())
                {
                    parts = new List<HotelDefectComponentSparesViewModel>();
                    // Copying into a list is required because the Where query is lazy; once the
                    // reload has replaced Items, it would no longer see the old rows.
                    selectedParts.ToList().ForEach(x =>
                    {
                        parts.Add(x);
                    });
                }

                // Read before the reload so the same part is selected again; a null SelectedItem
                // here throws.
                string vivId = SelectedItem.VivId;
                string pilId = SelectedItem.PilId;
                await GetSparesForReportWorkDone(vivId, pilId);

                // Update the changes made to items before refresh
                if (parts != null && parts.Any() && Items != null)
                {
                    parts.ForEach(item =>
                    {
                        // Rows are matched on both VivId and PilId; an edited row with no match in
                        // the reloaded list loses its edits.
                        var shipPart = Items.FirstOrDefault(x => x.VivId == item.VivId && x.PilId == item.PilId);
                        if (shipPart != null)
                        {
                            // Only the used quantity, reorder flag and reorder quantity are
                            // reapplied; other edits such as remarks are not.
                            shipPart.QuantityUsed = item.QuantityUsed;
                            shipPart.IsMarkForOrder = item.IsMarkForOrder;
                            shipPart.ReorderQuantity = item.ReorderQuantity;
                        }
                    });
                }
            }
        }

        public override void Cleanup()
        {
            // Uses the same ID token as the registration so this instance stops receiving search
            // replies.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            _mapSparesCommand = null;
            _adjustStockCommand = null;
            // Dropping the listener prevents rows that are still alive from calling back into a
            // cleaned-up owner.
            ExternalChanges = null;
            base.Cleanup();
        }

        #endregion
    }
}
