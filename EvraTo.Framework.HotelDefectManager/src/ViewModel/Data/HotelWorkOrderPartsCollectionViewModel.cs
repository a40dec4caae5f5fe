/*
 * Loads, edits and saves the spare parts required by one hotel work order on one vessel, as an
 * editable collection of spare view models. The constructor stores the vessel, work order and
 * component ids and triggers a refresh, which fetches the mapped spares from the HDM data service.
 * LinkPart opens a spare picker, and the picked spares come back as a messenger message that
 * AddParts appends. Whenever an item changes or is reordered, RaiseCommandChanges notifies the
 * owner and recomputes IsAnyMarkedForOrder. SaveRequiredSparesDetail sends only the dirty items
 * and reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
	public class HotelWorkOrderPartsCollectionViewModel : BaseEditableCollection<HDMWorkOrderMappedSparesViewModel>
	{        
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        /// <summary>
        /// Backing field for IsAnyMarkedForOrder; it is only recomputed by
        /// CheckAnySpareMarkedForReorder.
        /// </summary>
        private bool _isAnyMarkedForOrder;

        /// <summary>
        /// Optional callback for the owning view; RaiseCommandChanges invokes it, when set, on
        /// every item update, reorder toggle or parts addition.
        /// </summary>
        public Action OnValueChanged;

        #region Properties

        public bool IsAnyMarkedForOrder
        {
            get
            {
                return this._isAnyMarkedForOrder;
            }
            set
            {
                Set(() => this.IsAnyMarkedForOrder, ref this._isAnyMarkedForOrder, value);
            }
        }

        private RelayCommand _linkSpareCommand;
        public RelayCommand LinkSpareCommand
        {
            get
            {
                // Built lazily on first access; Cleanup nulls the field, so a later access creates
                // a fresh command.
                return _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(LinkPart));
            }
        }
        #endregion

        #region Initializer

        /// <summary>
        /// initializer
        /// </summary>
        public HotelWorkOrderPartsCollectionViewModel(INavigationContext context, string vesselId, string workOrderId, string componentId)
            : base(context)
        {
            // Listens only for messages sent with this collection's ID as token, the same ID that
            // LinkPart passes to the spare picker navigation.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddParts);
            // The ids are stored before Refresh because RefreshItems and LinkPart read them.
            _vesselId = vesselId;
            _componentId = componentId;
            _workOrderId = workOrderId;
            Refresh();
        }

        public HotelWorkOrderPartsCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // The sample spares are added only at design time, so this constructor yields an empty
            // collection at run time.
            if (IsInDesignMode)
            {
                Add(new HDMWorkOrderMappedSparesViewModel(new HDMWorkOrderMappedSpares(),NavigationContext)
                {
                    PartName = "Balancing Cylinder",
                    MakerReferenceNo = "90201-0220",
                    DrawingPosition = "075",
                    PendingOrderCount = 5,
                    ROB = 2,
                    QuantityNeeded = 1,
                    IsCritical = true
                });
                Add(new HDMWorkOrderMappedSparesViewModel(new HDMWorkOrderMappedSpares(), NavigationContext)
                {
                    PartName = "Ball Bearing",
                    MakerReferenceNo = "90201-0220",
                    DrawingPosition = "072",
                    PendingOrderCount = 6,
                    ROB = 1,
                    QuantityNeeded = 1
                });
                Add(new HDMWorkOrderMappedSparesViewModel(new HDMWorkOrderMappedSpares(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNo = "90401-0183/118",
                    DrawingPosition = "118",
                    PendingOrderCount = 0,
                    ROB = 3,
                    QuantityNeeded = 1
                });
                Add(new HDMWorkOrderMappedSparesViewModel(new HDMWorkOrderMappedSpares(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNo = "90401-0183/035",
                    DrawingPosition = "202",
                    PendingOrderCount = 5,
                    ROB = 1,
                    QuantityNeeded = 1
                });
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Refresh required spares list
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Dirty flags on this collection and the navigation context are reset before
            // reloading, so freshly loaded items do not count as unsaved edits.
            this.ClearIsDirty();
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }

            List<HDMWorkOrderMappedSpares> responseList = null;
            try
            {
                // A blank work order id skips the service call, leaving responseList null so
                // nothing is added.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    responseList = await VMService.DataService.VesselHDMService.GetHMMWORequiredSpares(new HMMWORequiredSparesRequest()
                    {
                        VesselId = _vesselId,
                        HdwId = _workOrderId
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                // The busy indicator is cleared even when the call is cancelled or throws;
                // exceptions other than cancellation still propagate after this.
                RemoveIsBusy();
            }
            if (responseList != null && responseList.Any())
            {
                // Each loaded spare gets RaiseCommandChanges as its OnReorder callback, so
                // toggling reorder on it recomputes IsAnyMarkedForOrder.
                this.AddRange(responseList.Select(x=> new HDMWorkOrderMappedSparesViewModel(x, NavigationContext)
                {
                    OnReorder = RaiseCommandChanges
                }).ToList());
                // An existing selection is kept; otherwise the first item becomes selected.
                if (SelectedItem == null && this.Items != null)
                {
                    this.SelectedItem = this.Items.FirstOrDefault();
                }
            }
        }

        protected override void UpdateItem(HDMWorkOrderMappedSparesViewModel item)
        {
            // Any item edit reported by the base collection re-notifies the owner and rechecks the
            // reorder flag.
            RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            if (_linkSpareCommand != null)
            {
                _linkSpareCommand = null;
            }
            base.Cleanup();
        }
        protected override bool ValidateItem(HDMWorkOrderMappedSparesViewModel item, IDictionary<string, object> oldValues)
        {
            // The old values are ignored; validity depends only on the item's own Validate result.
            return item.Validate();
        }
        protected override void RaiseCommandChanges()
        {
            // The owner callback runs before IsAnyMarkedForOrder is recomputed, so inside the
            // callback that property still holds its previous value.
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
            CheckAnySpareMarkedForReorder();
        }

        /// <summary>
        /// Maps a search result from the spare picker into a new required-spare entity, copying
        /// identity and descriptive fields and converting QuantityRequired to an int through
        /// Convert.ToInt32.
        /// </summary>
        private HDMWorkOrderMappedSparesViewModel TransformSpare(SearchPartResponseViewModel selectedSpare)
        {
            return new HDMWorkOrderMappedSparesViewModel(NavigationContext)
            {
                Entity = new HDMWorkOrderMappedSpares()
                {
                    VivId=selectedSpare.VesselInventoryId,
                    PartName = selectedSpare.PartName,
                    DrawingPosition = selectedSpare.DrawingPosition,
                    MakerReferenceNo = selectedSpare.MakerReferenceNumber,
                    MeasuringUnit = selectedSpare.MeasurUnit,
                    NumberFitted = selectedSpare.NumberFitted,
                    PartId = selectedSpare.PartId,
                    QuantityNeeded = Convert.ToInt32(selectedSpare.QuantityRequired),
                },
                OnReorder = RaiseCommandChanges
            };
        }

        private void CheckAnySpareMarkedForReorder()
        {
            // False when Items is null or empty; true as soon as one item has IsMarkedForReorder
            // set.
            IsAnyMarkedForOrder = this.Items != null && this.Items.Any(x => x.IsMarkedForReorder);
        }

        private void AddParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            // A null message, null list or empty list adds nothing, but RaiseCommandChanges below
            // still runs.
            if(selectedSpares!=null && selectedSpares.Entity!=null && selectedSpares.Entity.Any())
            {
                foreach (var spare in selectedSpares.Entity)
                {
                    // Spares are appended one by one in message order; nothing here skips parts
                    // that are already in the collection.
                    this.Add(TransformSpare(spare));
                }
            }
            RaiseCommandChanges();
        }

        private void LinkPart()
        {
            List<string> selectedIds = null;
            if (Items != null && Items.Any())
            {
                // The part ids already in the collection are handed to the picker; selectedIds
                // stays null when the collection is empty.
                selectedIds = Items.Select(x => x.PartId).ToList();
            }
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectMapSparesNavigationView(NavigationContext, _vesselId, _componentId, ID, selectedIds, true);
        }
        #endregion

        #region Public methods
       
        public async Task<bool> SaveRequiredSparesDetail()
        {
            // Sets the busy indicator; it is cleared in the finally block whatever the outcome.
            AddIsBusy();

            // Any earlier cancellation token is released before a new one is created for this
            // save.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            HMMWorkOrderRequiredSpareRequest request = null;
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<HDMWorkOrderMappedSpares>> response = null;
            if (this.Items != null && this.Items.Any())
            {
                var changedSpares = this.Items.Where(x => x.IsDirty);
                // The request is built only when at least one item is dirty, and it carries only
                // the dirty items' entities; with no dirty items the request stays null and the
                // method returns false without calling the service.
                if (changedSpares!=null && changedSpares.Any())
                    request = new HMMWorkOrderRequiredSpareRequest() { HdwId = _workOrderId, VesselId = _vesselId, PtrId = _componentId, SpareParts = this.Items.Where(x=>x.IsDirty).Select(x => x.Entity).ToList() };
            }
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselHDMService.SaveHMMWorkOrderRequiredSpares(request, false, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response means nothing was sent or the save was cancelled, so the method
            // returns false and the dirty flags stay set.
            if (response != null)
            {
                var message = $"Required spares saved successfully.";
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, message);

                // This check covers every item in the collection, not just the dirty ones that
                // were sent.
                if(this.Items!=null && this.Items.Any(x => x.IsMarkedForReorder))
                {
                    message = $"Parts marked for order added to Purchase Basket successfully.";
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, message);
                }

                // Dirty flags are cleared only after a successful save, so a failed or skipped
                // save keeps the edits pending.
                this.RemoveIsDirty();
                return true;
            }
            return false;
        }

        #endregion
    }
}
