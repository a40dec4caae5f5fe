/*
 * Holds the spare-part rows shown when reporting work done on a work order, scoped to one vessel,
 * component and work order. Rows come from the vessel PMS service, either page by page through
 * GetItems or all at once through GetPartsForWorkOrderReportWorkDone. They can also arrive through
 * messenger messages keyed to this instance's ID, or be built from a newly created spare, one row
 * per inventory location. Every row gets the same callbacks, so quantity or reorder edits refresh
 * IsAnyMarkedForOrder, the adjust stock command and the owner's RaiseCommandChanged hook. A
 * successful stock adjustment reloads the list and copies the user's unsaved quantities back onto
 * the new rows.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// The vessel, component, schedule task, history and work order ids are fixed at construction
    /// and sent with every parts request.
    /// </summary>
    public class PartCollectionViewModel : BaseScrollCollection<SearchPartResponseViewModel>
    {
        /// <summary>
        /// Optional hook run last in RaiseCommandChanges, so the owner can refresh its own commands
        /// after this collection's state is updated; Cleanup clears it.
        /// </summary>
        public Action RaiseCommandChanged;

        private string _vesselId;
        private string _vesselName;
        private string _componentId;
        private string _componentName;
        private string _scheduleTaskId;
        private string _workOrderHistoryId;
        private string _workOrderId;
        /// <summary>
        /// Only CheckAnySpareMarkedForReorder writes this field through its property, on every
        /// command refresh.
        /// </summary>
        private bool _isAnyMarkedForOrder;
        /// <summary>
        /// Reset to 0 when a full reload starts, then set from TotalRecords of the first page
        /// returned.
        /// </summary>
        private int _totalParts;
        private RelayCommand _addCommand;
        private RelayCommand _adjustStockCommand;

        /// <summary>
        /// True when at least one row has IsMarkedForReorder set; the MvvmLight Set call raises
        /// PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsAnyMarkedForOrder
        {
            get { return _isAnyMarkedForOrder; }
            set
            {
                Set(() => IsAnyMarkedForOrder, ref _isAnyMarkedForOrder, value);
            }
        }

        public int TotalParts
        {
            get { return _totalParts; }
            set
            {
                Set(() => TotalParts, ref _totalParts, value);
            }
        }
        /// <summary>
        /// Created lazily on first read; Cleanup nulls it, so a later read builds a new command.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AddPart));
            }
        }

        /// <summary>
        /// Enabled only while a row is selected; its CanExecute is re-queried whenever
        /// RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand AdjustStockCommand
        {
            get
            {
                return _adjustStockCommand ?? (_adjustStockCommand = new RelayCommand(NavigateAdjustStock, CanNavigateAdjustStock));
            }
        }

        #region ctor

        public PartCollectionViewModel(INavigationContext context, string vesselId, string scheduleTaskId, string componentId, string workOrderHistoryId, string workOrderId) : base(context, false)
        {
            // Registered with ID as token, so only part lists sent for this instance are inserted
            // at the top.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            // A newly created spare sent with this instance's ID token is expanded into location
            // rows.
            Messenger.Default.Register<SearchSparePartResponseViewModel>(this, ID, AddNewCreatedPart);
            // Blank schedule task and history ids are kept as given here and turned into null only
            // when a request is built.
            _vesselId = vesselId;
            _componentId = componentId;
            _scheduleTaskId = scheduleTaskId;
            _workOrderHistoryId = workOrderHistoryId;
            _workOrderId = workOrderId;
        }

        /// <summary>
        /// Designer constructor using the design navigation context; sample rows are added only in
        /// design mode, so at runtime it starts empty.
        /// </summary>
        public PartCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                { PartName = "Balancing Cylinder", MakerReferenceNumber = "90201-0220", DrawingPosition = "075", PendingOrderCount = 5, QuantityROB = 2, QuantityRequired = 1, IsCritical = true, IsMappedToJob = true });

                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                { PartName = "Ball Bearing", MakerReferenceNumber = "90201-0220", DrawingPosition = "072", PendingOrderCount = 6, QuantityROB = 1, QuantityRequired = 1 });

                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                { PartName = "Circlip", MakerReferenceNumber = "90401-0183/118", DrawingPosition = "118", PendingOrderCount = 0, QuantityROB = 3, QuantityRequired = 1 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {PartName = "Circlip", MakerReferenceNumber = "90401-0183/035", DrawingPosition = "202", PendingOrderCount = 5, QuantityROB = 1, QuantityRequired = 1});
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {PartName = "Circlip", MakerReferenceNumber = "90401-0183/595", DrawingPosition = "202", PendingOrderCount = 2, QuantityROB = 2, QuantityRequired = 2, IsCritical = true});
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                { PartName = "Coupling Intermediate ring KS", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11", PendingOrderCount = 2, QuantityROB = 4, QuantityRequired = 2 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                { PartName = "Flat Gasket", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11", PendingOrderCount = 9, QuantityROB = 4, QuantityRequired = 2 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                { PartName = "Gasket", MakerReferenceNumber = "90401-0183/084", DrawingPosition = "90401-0183/11", PendingOrderCount = 1, QuantityROB = 1, QuantityRequired = 2, IsMappedToJob = true });
            }
        }

        #endregion

        /// <summary>
        /// Called by the scrolling base with its paging request. If the component id is blank or
        /// the load is cancelled, response stays null and an empty result comes back instead of an
        /// exception.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchPartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            EvraTo.DataServices.Shared.PagedResponse<List<SearchPartResponse>> response = null;

            // Blank or whitespace schedule task and history ids are sent as null rather than as
            // empty strings.
            var requestParameters = new ReportWorkDonePartsUsedRequest
            {
                ComponentId = _componentId,
                ScheduleTaskId = !string.IsNullOrWhiteSpace(this._scheduleTaskId) ? this._scheduleTaskId : null,
                WorkOrderHistoryId = !string.IsNullOrWhiteSpace(this._workOrderHistoryId) ? this._workOrderHistoryId : null,
                VesselId = _vesselId,
                WorkOrderId = _workOrderId
            };

            try
            {
                // Without a component id no service call is made.
                if (requestParameters != null && !string.IsNullOrWhiteSpace(_componentId))
                {
                    // A JSON round trip copies the paging properties of the base request into the
                    // service's request type by matching property names.
                    var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ReportWorkDonePartsUsedRequest>>(JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = requestParameters;
                    response = await VMService.DataService.VesselPMSService.GetPartsForWorkOrderReportWorkDone(pagedRequest, token);
                }
            }
            catch (OperationCanceledException) { }

            if (response != null && response.Result != null)
            {
                // Each returned part is wrapped with the shared callbacks and tagged with the work
                // order as its allocation source, so edits on the row refer to this work order.
                var data = response.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)
                {
                    QuantityValueChanged = ValidateSelectedItem,
                    OnReorder = RaiseCommandChanges,
                    SourceId = _workOrderId,
                    SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
                    VesselId = _vesselId
                }).ToList();

                // Paging metadata from the service response is passed through unchanged with the
                // rows.
                return new ScrollResult<List<SearchPartResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                return ScrollResult<List<SearchPartResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Broadcasts the selected entity, or null when the selection is cleared, tagged with the
        /// navigation context ID. It then refreshes commands because adjust stock depends on having
        /// a selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
                Messenger.Default.Send(new SelectionMessage<SearchPartResponse>(SelectedItem.Entity, NavigationContext.ID));
            else
                Messenger.Default.Send(new SelectionMessage<SearchPartResponse>(null, NavigationContext.ID));
            RaiseCommandChanges();
        }

        /// <summary>
        /// Any range change such as add, insert or reset refreshes command state and the reorder
        /// flag before the base handles the notification.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<SearchPartResponseViewModel> items)
        {
            RaiseCommandChanges();

            base.OnCollectionRangeChanged(action, items);
        }

        /// <summary>
        /// Single refresh point for row edits, selection and collection changes. The command is
        /// re-queried only if it was already created. The flag is recomputed before the external
        /// hook runs, so the owner sees the current IsAnyMarkedForOrder.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this._adjustStockCommand != null)
            { 
                this._adjustStockCommand.RaiseCanExecuteChanged();
            }
            CheckAnySpareMarkedForReorder();
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        private void CheckAnySpareMarkedForReorder()
        {
            // A null or empty Items gives false.
            IsAnyMarkedForOrder = Items != null && Items.Any(x => x.IsMarkedForReorder);
        }

        /// <summary>
        /// A null, entity-less or empty message is ignored. Each part is rewrapped from its entity
        /// into a new row owned by this collection and inserted at index 0, so a list A, B, C ends
        /// up as C, B, A above the existing rows.
        /// </summary>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                foreach (var part in partsList.Entity)
                {
                    Insert(0, new SearchPartResponseViewModel(part.Entity, NavigationContext)
                    {
                        OnReorder = RaiseCommandChanges,
                        QuantityValueChanged = ValidateSelectedItem,
                        SourceId = _workOrderId,
                        SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
                        VesselId = _vesselId
                    });
                }
            }
        }

        private void AddNewCreatedPart(SearchSparePartResponseViewModel newPart)
        {
            // Requires a non-blank VivId; the location lookup task is not awaited, so this returns
            // before any row is added.
            if (newPart != null && newPart.Entity != null && !string.IsNullOrWhiteSpace(newPart.Entity.VivId))
            {
                var getLocationsTask = GetVesselInventoryLocationDetail(newPart.Entity);
            }
        }

        /// <summary>
        /// Switches to a fresh cancellation token from the base, then fetches stock per location
        /// while the busy indicator is shown. If the call is cancelled, inventoryLocations stays
        /// null and the mapping step adds a single row without location data.
        /// </summary>
        private async Task GetVesselInventoryLocationDetail(SearchSparePartResponse entity)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            System.Collections.Generic.List<VesselInventoryLocation> inventoryLocations = null;

            AddIsBusy();
            try
            {
                inventoryLocations = await VMService.DataService.VesselServiceCoreAPI.GetInventoryStockDetails(entity.VivId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // In finally, so the busy count is released even when the call fails or is
                // cancelled.
                RemoveIsBusy();
            }
            MapLocationToSparePartDetail(inventoryLocations, entity);
        }

        /// <summary>
        /// Turns a newly created spare into rows appended at the end. A spare stocked in two
        /// locations yields two rows with the same part data, each with its own quantity, PilId,
        /// location and condition. With no locations, one row is added that uses RemainingOnBoard
        /// as its stock and has no location ids.
        /// </summary>
        private void MapLocationToSparePartDetail(List<VesselInventoryLocation> inventoryLocations, SearchSparePartResponse newPart)
        {
            if (inventoryLocations != null && inventoryLocations.Any())
            {
                // Every location row carries the same VesselInventoryId, which is why reload
                // selection prefers PilId when it is given.
                var locations = new List<SearchPartResponse>();
                foreach (var newLocation in inventoryLocations)
                {
                    locations.Add(new SearchPartResponse
                    {
                        VesselInventoryId = newPart.VivId,
                        PartName = newPart.VesselInventoryName,
                        MakerReferenceNumber = newPart.MakerReferenceNumber,
                        DrawingPosition = newPart.DrawingPosition,
                        PlateSheetNumber = newPart.PlateSheetNumber,
                        EstimatedPrice = newPart.EstimatedPrice,
                        IsCertificateRequired = newPart.IsCertificateRequired,
                        IsDangerousGoods = newPart.IsDangerousGoods,
                        IsCritical = newPart.IsCritical,
                        MeasurUnit = newPart.MeasurementUnit,
                        MinimunStock = Convert.ToInt32(newPart.MinimumStock),
                        AvailableStock = newLocation.Quantity,
                        RecommendedQuantity = newPart.RecommendedROB,
                        PartId = newPart.ParId,
                        OperationalMinimumStock = newPart.OperationalMinimumStock,
                        PilId = newLocation.PilId,
                        LocationId = newLocation.PltId,
                        Location = newLocation.LocationName,
                        MlaId = newLocation.MlaId,
                        Condition = newLocation.LocationCondition,
                        ComponentId = _componentId,
                        ComponentName = _componentName,
                        IsMappedToJob = false
                    });
                }

                // All location rows are added in one AddRange call, each wired with the same
                // callbacks as loaded rows.
                AddRange(locations.Select(x => new SearchPartResponseViewModel(x, NavigationContext)
                {
                    OnReorder = RaiseCommandChanges,
                    QuantityValueChanged = ValidateSelectedItem,
                    SourceId = _workOrderId,
                    SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
                    VesselId = _vesselId
                }));
            }
            else
            {
                var model = new SearchPartResponse
                {
                    PartName = newPart.VesselInventoryName,
                    MakerReferenceNumber = newPart.MakerReferenceNumber,
                    DrawingPosition = newPart.DrawingPosition,
                    PlateSheetNumber = newPart.PlateSheetNumber,
                    EstimatedPrice = newPart.EstimatedPrice,
                    IsCertificateRequired = newPart.IsCertificateRequired,
                    IsDangerousGoods = newPart.IsDangerousGoods,
                    IsCritical = newPart.IsCritical,
                    MeasurUnit = newPart.MeasurementUnit,
                    MinimunStock = Convert.ToInt32(newPart.MinimumStock),
                    AvailableStock = newPart.RemainingOnBoard,
                    RecommendedQuantity = newPart.RecommendedROB,
                    PartId = newPart.ParId,
                    VesselInventoryId = newPart.VivId,
                    OperationalMinimumStock = newPart.OperationalMinimumStock,
                    ComponentId = _componentId,
                    ComponentName = _componentName,
                    IsMappedToJob = false
                };

                Add(new SearchPartResponseViewModel(model, NavigationContext)
                {
                    OnReorder = RaiseCommandChanges,
                    QuantityValueChanged = ValidateSelectedItem,
                    SourceId = _workOrderId,
                    SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
                    VesselId = _vesselId
                });
            }
        }

        /// <summary>
        /// Opens the common spare search. It passes the current rows as SparesList and this
        /// instance's ID as ParentId, which matches the token the constructor registers its message
        /// handlers with. Popup requests from that view come back through OpenAddNewSpareView.
        /// </summary>
        private void AddPart()
        {
            var navigationParam = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                ComponentName = _componentName,
                ParentId = ID,
                SparesList = Items,
                SourceId = _workOrderId,
                SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
                VesselName = _vesselName,
                OpenAddNewSparePopupAction = (param) => { OpenAddNewSpareView(param); },
                PopupOrigin = VesselModules.None,
            };
            VMService.ModuleNavigationService.Common.NavigateToCommonSearchSpareView(NavigationContext, navigationParam);
        }

        private void OpenAddNewSpareView(object orderLineParameter)
        {
            // Any argument that is not OrderLineParameters, null included, is ignored.
            if (orderLineParameter is OrderLineParameters)
            {
                var orderLineParam = orderLineParameter as OrderLineParameters;
                VMService.ModuleNavigationService.Common.NavigateMapSparesDailogue(NavigationContext, orderLineParam);
            }
        }

        /// <summary>
        /// Called when a row's quantity changes. It refreshes commands and the reorder flag, then
        /// validates only the currently selected row.
        /// </summary>
        private void ValidateSelectedItem()
        {
            RaiseCommandChanges();
            if (SelectedItem != null)
            {
                SelectedItem.Validate();
            }
        }
    
        /// <summary>
        /// The names are not constructor arguments, so this must run before AddPart or before new
        /// spare rows are built, or null names are passed on.
        /// </summary>
        public void SetVesselName(string vesselName, string componentName)
        {
            _vesselName = vesselName;
            _componentName = componentName;
        }

        /// <summary>
        /// Full reload that clears the list and requests pages of 3000 from page 1 until the page
        /// number passes TotalPages from the first response. Afterwards it selects a row by pilId,
        /// then by vivId, otherwise the first row, and finally raises OnRefreshComplete.
        /// </summary>
        public async Task GetPartsForWorkOrderReportWorkDone(string vivId = null, string pilId = null)
        {
            // Zeroed first so a stale count is not shown while rows are reloading.
            this.TotalParts = 0;
            Reset();
            AddIsBusy();
            // A default token can never be cancelled, so the loop ends only through the page count
            // or a missing result.
            CancellationToken token = default(CancellationToken);
            var requestParameters = new ReportWorkDonePartsUsedRequest
            {
                ComponentId = _componentId,
                ScheduleTaskId = !string.IsNullOrWhiteSpace(this._scheduleTaskId) ? this._scheduleTaskId : null,
                WorkOrderHistoryId = !string.IsNullOrWhiteSpace(this._workOrderHistoryId) ? this._workOrderHistoryId : null,
                VesselId = _vesselId,
                WorkOrderId = _workOrderId
            };
            int? totalPages = null;
            var pageRequest = new PagedRequest
            {
                PageNumber = 1,
                PageSize = 3000
            };

            if (requestParameters != null && !string.IsNullOrWhiteSpace(_componentId))
            {
                try
                {
                    // Example: TotalPages 3 from page 1 lets pages 2 and 3 run, and the loop stops
                    // when PageNumber reaches 4; before the first response totalPages has no
                    // value, so page 1 always runs.
                    while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                    {
                        var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<ReportWorkDonePartsUsedRequest>>(JsonConvert.SerializeObject(pageRequest));
                        pagedRequest.RequestEntity = requestParameters;
                        var result = await VMService.DataService.VesselPMSService.GetPartsForWorkOrderReportWorkDone(pagedRequest, token);

                        if (result != null && result.Result != null)
                        {
                            AddRange(result.Result.Select(x => new SearchPartResponseViewModel(x, NavigationContext)
                            {
                                QuantityValueChanged = ValidateSelectedItem,
                                OnReorder = RaiseCommandChanges,
                                SourceId = _workOrderId,
                                SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
                                VesselId = _vesselId
                            }));

                            // Totals are taken from the first page only; later pages only add
                            // rows.
                            if (!totalPages.HasValue)
                            {
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                                TotalParts = result.TotalRecords;
                            }
                        }
                        else
                        {
                            // A null page sets totalPages to 0, so the next check ends the loop
                            // because the page number already exceeds it.
                            totalPages = 0;
                        }

                        pageRequest.PageNumber++;
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // set selection.
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(pilId))
                {
                    // PilId identifies a single location row, whereas a VesselInventoryId can
                    // match several rows of one spare, so PilId is tried first.
                    SelectedItem = Items.FirstOrDefault(x => x.PilId == pilId);
                }
                else if (!string.IsNullOrWhiteSpace(vivId))
                {
                    SelectedItem = Items.FirstOrDefault(x => x.VesselInventoryId == vivId);
                }
                else
                {
                    SelectedItem = Items.FirstOrDefault();
                }
            }

            // onrefresh complete raise.
            if (OnRefreshComplete != null)
            {
                // Raised after the selection is set, so handlers see the reselected row.
                OnRefreshComplete();
            }
        }

        private bool CanNavigateAdjustStock()
        {
            // Gives NavigateAdjustStock its precondition that SelectedItem is not null.
            return SelectedItem != null;
        }

        private void NavigateAdjustStock() 
        {
            // The selected entity goes to the stock adjustment view with IsFinalSave set; when
            // that view finishes it calls back through UpdatePartList.
            var navigationParameter = new AdjustInventoryStockParameter
            {
                VesselId = this._vesselId,
                ParentId = this.ID,
                SelectedSpare = this.SelectedItem.Entity,
                IsFinalSave = true,
                ComponentId = this._componentId,
                SaveAction = UpdatePartList
            };
            VMService.ModuleNavigationService.Common.NavigateAdjustInventoryStock(NavigationContext, navigationParameter);
        }

        private void UpdatePartList(bool success)
        {
            // SaveAction takes a void callback, so the async update is started and not awaited.
            var action = UpdatePartListAsync(success);
        }

        /// <summary>
        /// Does nothing on a failed save. On success it saves the user's unsaved edits, reloads the
        /// list with the same spare and location reselected, then copies QuantityUsed,
        /// IsMarkedForReorder and ReorderQuantity onto reloaded rows whose VesselInventoryId and
        /// PilId both match. Edits with no matching row are dropped.
        /// </summary>
        private async Task UpdatePartListAsync(bool success)
        {
            if (success)
            {
                // Keeps dirty rows with a used quantity, or rows marked for reorder that have a
                // reorder quantity.
                var selectedParts = this.Items.Where(x => x.IsDirty && (x.QuantityUsed.HasValue || (x.IsMarkedForReorder && x.ReorderQuantity.HasValue)));
                List<SearchPartResponseViewModel> parts = null;
                if (selectedParts != null && selectedParts.Any())
                {
                    parts = new List<SearchPartResponseViewModel>();
                    // The deferred query is copied into a list now because the reload below
                    // rebuilds Items, and evaluating the query later would read the new, clean
                    // rows.
                    selectedParts.ToList().ForEach(x =>
                    {
                        parts.Add(x);
                    });
                }
                // The selection keys are read before the reload clears the list.
                var vivid = SelectedItem.VesselInventoryId;
                var pilId = SelectedItem.PilId;
                await this.GetPartsForWorkOrderReportWorkDone(vivid, pilId);

                // Retain parts selection. It gets set to null on re-load.
                if (parts != null && parts.Any() && Items != null)
                {
                    parts.ForEach(item =>
                     {
                         var searchResponse = Items.FirstOrDefault(x => x.VesselInventoryId == item.VesselInventoryId && x.PilId == item.PilId);
                         if (searchResponse != null)
                         {
                             searchResponse.QuantityUsed = item.QuantityUsed;
                             searchResponse.IsMarkedForReorder = item.IsMarkedForReorder;
                             searchResponse.ReorderQuantity = item.ReorderQuantity;
                         }
                     });
                }
            }
        }

        public override void Cleanup()
        {
            // Removes the part-list registration and drops the owner hook and both commands before
            // the base cleanup runs.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }
            this._addCommand = null;
            this._adjustStockCommand = null;
            base.Cleanup();
        }
    }
}
