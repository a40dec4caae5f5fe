/*
 * Holds the spare parts required by one work order's scheduled task: it loads them from the vessel
 * service, takes extra parts sent by message, and saves the edited ones back. The constructor
 * subscribes to two messenger channels keyed by this view model's ID, one carrying extra parts to
 * append and one carrying a reload flag, and Cleanup unsubscribes both. Edits, reorder marks and
 * item updates all pass through RaiseCommandChanges, which fires the OnValueChanged callback and
 * recomputes IsAnyMarkedForOrder. SaveRequiredSparesDetail sends only the dirty parts and clears
 * the dirty state when the service answers.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class WorkOrderPartsCollectionViewModel : BaseEditableCollection<SearchPartResponseViewModel>
    {
        /// <summary>
        /// Invoked from RaiseCommandChanges on every part change or reorder; when it is null
        /// nothing outside is notified.
        /// </summary>
        public Action OnValueChanged;
        private string _vesselId;
        private string _componentId;
        private string _scheduleTaskId;
        private string _workOrderId;
        /// <summary>
        /// Recomputed from the items by CheckAnySpareMarkedForReorder and not set from anywhere
        /// else.
        /// </summary>
        private bool _isAnyMarkedForOrder;
        public bool IsAnyMarkedForOrder
        {
            get { return _isAnyMarkedForOrder; }
            set { Set(() => IsAnyMarkedForOrder, ref _isAnyMarkedForOrder, value); }
        }        
        private RelayCommand _linkSpareCommand;
        /// <summary>
        /// Both commands are built on first access and cached; Cleanup nulls them, so a later
        /// access builds new instances.
        /// </summary>
        public RelayCommand LinkSpareCommand => _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(LinkPart));
        private RelayCommand _allocateSpareCommand;
        /// <summary>
        /// Can execute only while the module security key grants permission.
        /// </summary>
        public RelayCommand AllocateSpareCommand => _allocateSpareCommand ?? (_allocateSpareCommand = new RelayCommand(NavigateAllocateSpareView, CanNavigateToAllocateSpareView));

        public WorkOrderPartsCollectionViewModel(INavigationContext context, string vesselId, string scheduleTaskId, string componentId, string workOrderId) : base(context)
        {
            // Passing ID as the token means only messages sent with this instance's ID reach these
            // handlers; the same ID goes out as the parent id in the link and allocate
            // navigations.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Register<bool>(this, ID, RefreshList);
            _vesselId = vesselId;
            _componentId = componentId;
            _scheduleTaskId = scheduleTaskId;
            _workOrderId = workOrderId;
        }

       
        /// <summary>
        /// Used by the designer: sample parts are added only in design mode, and outside it the
        /// list stays empty and every id field stays null.
        /// </summary>
        public WorkOrderPartsCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {  // Generate design date here

                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Balancing Cylinder", MakerReferenceNumber = "90201-0220", DrawingPosition = "075", PendingOrderCount = 5, QuantityROB = 2, QuantityRequired = 1, IsCritical = true });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Ball Bearing", MakerReferenceNumber = "90201-0220", DrawingPosition = "072", PendingOrderCount = 6, QuantityROB = 1, QuantityRequired = 1 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Circlip", MakerReferenceNumber = "90401-0183/118", DrawingPosition = "118", PendingOrderCount = 0, QuantityROB = 3, QuantityRequired = 1 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Circlip", MakerReferenceNumber = "90401-0183/035", DrawingPosition = "202", PendingOrderCount = 5, QuantityROB = 1, QuantityRequired = 1 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Circlip", MakerReferenceNumber = "90401-0183/595", DrawingPosition = "202", PendingOrderCount = 2, QuantityROB = 2, QuantityRequired = 2, IsCritical = true });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Coupling Intermediate ring KS", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11", PendingOrderCount = 2, QuantityROB = 4, QuantityRequired = 2 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Flat Gasket", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11", PendingOrderCount = 9, QuantityROB = 4, QuantityRequired = 2 });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext) { PartName = "Gasket", MakerReferenceNumber = "90401-0183/084", DrawingPosition = "90401-0183/11", PendingOrderCount = 1, QuantityROB = 1, QuantityRequired = 2});
            }
        }
        public override async Task RefreshItems(CancellationToken token)
        {
            // Dirty flags are cleared before loading, so freshly fetched parts start out clean.
            ClearIsDirty();
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }
            List<SearchPartResponse> responseList = null;
            try
            {
                // With no scheduled task id nothing is requested and this method adds no items.
                if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                {
                    responseList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRequiredParts(_scheduleTaskId, token);
                }
            }
            catch(OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            
            if (responseList != null && responseList.Any())
            {
                // Loaded parts are tagged with the vessel, the WorkOrder source type and the
                // work-order id, which allocation needs in order to trace where a spare came from.
                // OnReorder routes reorder marks into RaiseCommandChanges.
                AddRange(responseList.Select(x => new SearchPartResponseViewModel(x, NavigationContext, true, false)
                {
                    VesselId = _vesselId,
                    SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
                    SourceId = _workOrderId,
                    OnReorder = RaiseCommandChanges
                }).ToList());

                // Every item currently in Items is subscribed here, so any property change on a
                // part raises command changes.
                Items?.ToList().ForEach(spare => spare.PropertyChanged += (sender, eventArgs) => { RaiseCommandChanges(); });
                // An existing selection is kept, and the first part is selected only when nothing
                // was selected.
                if (SelectedItem == null && Items != null)
                    SelectedItem = Items.FirstOrDefault();
            }
        }

        protected override void UpdateItem(SearchPartResponseViewModel item)
        {
            RaiseCommandChanges();
        }

        protected override void OnSelectedItemChanged()
        {
            // The selection is broadcast with the navigation context's ID, including null when it
            // is cleared, so listeners in that context can reset their detail views.
            if (SelectedItem != null)
                Messenger.Default.Send(new SelectionMessage<SearchPartResponse>(SelectedItem.Entity, NavigationContext.ID));
            else
                Messenger.Default.Send(new SelectionMessage<SearchPartResponse>(null, NavigationContext.ID));
        }

        protected override bool ValidateItem(SearchPartResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // The validation rule is delegated entirely to the part view model.
            return item.Validate();
        }

        protected override void RaiseCommandChanges()
        {
            OnValueChanged?.Invoke();
            CheckAnySpareMarkedForReorder();
        }

        private void CheckAnySpareMarkedForReorder()
        {
            // Is false when Items is null or empty; for example, parts with reorder marks false,
            // true and false give true.
            IsAnyMarkedForOrder = Items != null && Items.Any(x => x.IsMarkedForReorder);
        }

        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // Null messages and empty lists are ignored. Each new view model wraps the incoming
            // item's Entity and gets only the OnReorder callback, and its constructor flags are
            // true, true where loaded parts use true, false.
            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                AddRange(partsList.Entity.Select(x => new SearchPartResponseViewModel(x.Entity, NavigationContext, true, true)
                {
                    OnReorder = RaiseCommandChanges
                }).ToList());
            }
        }

        private void LinkPart()
        {
            List<string> partIDs = null;
            // The ids of parts already listed go to the link-spare view, and null is passed when
            // the list is empty.
            if (Items != null && Items.Any())
                partIDs = Items.Select(x => x.PartId).ToList();

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkSpare(NavigationContext, this._vesselId, this._componentId, this.ID, partIDs, false, false);
        }

        /// <summary>
        /// Returns true only when the service returns a response. It returns false when no part is
        /// dirty, when the call is cancelled, or when the response is null.
        /// </summary>
        public async Task<bool> SaveRequiredSparesDetail()
        {
            AddIsBusy();
            // Any earlier pending operation's token is released before a fresh one is created for
            // this save.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();            
            RequiredSpareRequest request = null;
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<SearchPartResponse>> response = null;
            if (Items != null && Items.Any())
            {
                // Only dirty parts are sent; for example, with three parts and one edited,
                // SpareParts holds that single entity.
                var changedSpares = Items.Where(x => x.IsDirty);
                if (changedSpares != null && changedSpares.Any())
                    request = new RequiredSpareRequest()
                    {
                        PstId = this._scheduleTaskId,
                        VesselId = this._vesselId,
                        PtrId = this._componentId,
                        SpareParts = new List<SearchPartResponse>(Items.Where(x => x.IsDirty).Select(x => x.Entity)),
                    };
            }

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveSTSparePartDetail(request, false, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                string message = "Required spares saved successfully.";
                // The purchase-basket note checks every part, not only the dirty ones, for a
                // reorder mark.
                if (Items != null && Items.Any(x => x.IsMarkedForReorder))
                {
                    message = message + " Parts marked for order added to Purchase Basket successfully.";
                }
                VMService.DialogService.AlertOnUI(MessageType.Information, message);
                // Clearing dirty state after success means an immediate second save finds no
                // changes and returns false.
                RemoveIsDirty();
                return true;
            }
            return false;
        }

        void SpareItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanNavigateToAllocateSpareView()
        {
            // Permission is read from the module's security key each time the command's CanExecute
            // is evaluated.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BD2846FD-7822-4CF8-AC47-14010A9808EC").Permission;
        }

        private void NavigateAllocateSpareView()
        {
            // ParentId carries this instance's ID, and the source fields mark the allocation as
            // coming from this work order.
            var navParam = new PMSNavigationParameter
            {
                VesselId = this._vesselId,
                ScheduleTaskId = this._scheduleTaskId,
                SourceId = this._workOrderId,
                ComponentId = this._componentId,
                ParentId = this.ID,
                SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder),
            };
            VMService.ModuleNavigationService.Common.NavigateToAllocateSpareView(NavigationContext, navParam);
        }

        private void RefreshList(bool refresh)
        {
            // A false flag is ignored; only true triggers a full reload through RefreshItems.
            if (refresh)
                Refresh();
        }
        public override void Cleanup()
        {
            // The unregistrations use the same ID token as the registrations, so only this
            // instance's handlers are removed before base cleanup runs.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);
            _linkSpareCommand = null;
            _allocateSpareCommand = null;
            base.Cleanup();
        }
    }
}
