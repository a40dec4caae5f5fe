/*
 * Keeps the editable list of landing basket items for one vessel and lets the user add items or
 * send selected ones to rejection. New items arrive in two ways: Create builds a manual item, and
 * the add-item view, opened by AddNewItem with this collection's ID as its parent, sends a list
 * back through the messenger under that same ID. Item property changes are passed on through
 * ExternalChange, and command state is re-evaluated through RaiseCommandChanges. Cleanup undoes
 * the messenger registrations and drops the handler and both commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    public partial class LandingBasketItemEditableCollection : BaseEditableCollection<LandingBasketItemResponseViewModel>
    {
        /// <summary>
        /// Raised on basket and item changes so an owner can react; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChange;

        /// <summary>
        /// Request the basket was opened with; a null request disables AddNewItemCommand and leaves
        /// the vessel ID unset.
        /// </summary>
        private LandingBasketRequest _request;
        private string _vesselId;

        /// <summary>
        /// ID lists stored by SetAddedItems; DisableAddedItems turns off selection for items whose
        /// ID is in the list that matches their item source.
        /// </summary>
        private List<string> _addedVivIds;
        private List<string> _addedSerialNumbers;
        private List<string> _addedDamagedGoodsOrderLines;
        private List<string> _addedIncorrectItemOrderLines;
        private List<string> _addedComponents;

        private RelayCommand _addNewItemCommand;
        /// <summary>
        /// Built lazily on first read; Cleanup nulls the field, so a later read builds a new
        /// command.
        /// </summary>
        public RelayCommand AddNewItemCommand =>
            _addNewItemCommand ?? (_addNewItemCommand = new RelayCommand(AddNewItem, CanAddNewItem));

        private RelayCommand _rejectLandingViewCommand;
        public RelayCommand RejectLandingViewCommand =>
            _rejectLandingViewCommand ?? (_rejectLandingViewCommand = new RelayCommand(NavigateRejectLandingView, CanNavigateRejectLandingView));
        public LandingBasketItemEditableCollection(INavigationContext navigationContext, LandingBasketRequest request)
            : base(navigationContext)
        {
            // Both registrations use this collection's ID as the token, so only messages sent for
            // this instance arrive; a true message on the bool channel reloads the listing.
            Messenger.Default.Register<List<LandingBasketItemResponseViewModel>>(this, ID, AddNewLandingBasketItems);
            Messenger.Default.Register<bool>(this, ID, RefreshListing);

            _request = request;
            if (_request != null) _vesselId = _request.VesselId;
        }

        /// <summary>
        /// Design-time constructor: it registers no messenger handlers and has no request, so
        /// AddNewItemCommand stays disabled.
        /// </summary>
        public LandingBasketItemEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        protected override bool ValidateItem(LandingBasketItemResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // A non-null item validates itself; a null item falls back to the base rule.
            if (item != null) return item.Validate();
            return base.ValidateItem(item, oldValues);
        }

        public override object Create()
        {
            // A manual item has no source item, hence the NA item source.
            var item = new LandingBasketItemResponseViewModel(NavigationContext) {
                MlaIdLandingBasketSource = EnumsHelper.GetKeyValue(LandingBasketSource.Manual),
                ItemType = EnumsHelper.GetDescription(LandingBasketSource.Manual),
                MlaIdLandingItemSource = EnumsHelper.GetKeyValue(LandingItemSource.NA),
                IsNewItem = true
            };

            // Edits to the new item reach the owner through ExternalChange, as do edits to items
            // received from the add-item view.
            item.PropertyChanged += (sender, eventArgs) => RaiseExternalChanged();
            item.SetStartMarkDirty();
            RaiseExternalChanged();
            return item;
        }

        protected override void RaiseCommandChanges()
        {
            AddNewItemCommand?.RaiseCanExecuteChanged();

            RejectLandingViewCommand?.RaiseCanExecuteChanged();

            RaiseExternalChanged();

            base.RaiseCommandChanges();
        }

        private void RaiseExternalChanged()
        {
            ExternalChange?.Invoke();
        }

        private void AddNewItem()
        {
            // ParentId = ID lets the add-item view send its items back on this instance's
            // messenger token.
            LandingBasketNavigationParameter parameter = new LandingBasketNavigationParameter
                {
                    ParentId = ID,
                    LandingFormTypeId = _request?.LandingFormTypeId,
                };

            VMService.ModuleNavigationService.Common.NavigateToAddNewLandingBasketItemView(NavigationContext, parameter);
        }

        /// <summary>
        /// Items can be added once the basket knows what it lands, from its request.
        /// </summary>
        private bool CanAddNewItem()
        {
            return _request != null;
        }

        /// <summary>
        /// Takes the items the add-item view sent under this collection's ID into the basket as new
        /// items, each watched for edits like the items the basket creates itself.
        /// </summary>
        private void AddNewLandingBasketItems(List<LandingBasketItemResponseViewModel> items)
        {
            // A null or empty list changes nothing and leaves the dirty state alone.
            if (items == null || !items.Any())
            {
                return;
            }

            foreach (var item in items)
            {
                item.PropertyChanged += (sender, eventArgs) => RaiseExternalChanged();
                Add(item);
            }

            // Marked dirty once per batch, after all items are in; commands are then refreshed so
            // the reject command sees the new rows.
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A change to an item, such as its selection, refreshes the basket's commands.
        /// </summary>
        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanNavigateRejectLandingView()
        {
            // Enabled while at least one item is selected; an empty basket disables it.
            return Items.Any(x => x.IsSelected);
        }

        private void NavigateRejectLandingView()
        {
            // Selected items go to rejection if they have an order line, or have none but carry a
            // basket source ID. For example, an item with an empty OrderLineId and
            // LandingBasketSourceId "S1" qualifies, and one with both blank does not. The query is
            // deferred, so it runs only when checked below, after the manual items are removed.
            IEnumerable<LandingBasketItemResponseViewModel> rejectLandingItems = Items.Where(x => x.IsSelected && ((string.IsNullOrWhiteSpace(x.OrderLineId) && !string.IsNullOrWhiteSpace(x.LandingBasketSourceId)) || !string.IsNullOrWhiteSpace(x.OrderLineId)));
            // Selected manual items are only dropped from the basket; they are not sent to
            // rejection.
            IEnumerable<LandingBasketItemResponseViewModel> manualLandingItems = Items.Where(x => x.IsSelected && x.MlaIdLandingBasketSource == EnumsHelper.GetKeyValue(LandingBasketSource.Manual));

            if (manualLandingItems != null && manualLandingItems.Any())
            {
                RemoveRange(manualLandingItems);
            }

            // Dirty state is cleared on this collection, its navigation context and that context's
            // parent, even when nothing is navigated to.
            ClearDirtyMark();

            if (rejectLandingItems != null && rejectLandingItems.Any())
            {
                LandingBasketNavigationParameter parameter = new LandingBasketNavigationParameter
                {
                    ParentId = ID,
                    VesselId = _vesselId,
                    RejectLandingItems = rejectLandingItems.ToList()
                };

                VMService.ModuleNavigationService.Common.NavigateToRejectLandingView(NavigationContext, parameter);
            }
        }

        private void ClearDirtyMark()
        {
            base.ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
        }

        private void RefreshListing(bool refresh)
        {
            // A false message is ignored.
            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// The lists are stored as given; a null or empty list leaves the selection state of
        /// matching items unchanged in DisableAddedItems.
        /// </summary>
        public void SetAddedItems(List<string> addedVivIds, List<string> addedSerialNumbers, List<string> addedDamagedGoodOrderLines, List<string> addedIncorrectItemOrderLines, List<string> addedComponents)
        {
            _addedVivIds = addedVivIds;
            _addedSerialNumbers = addedSerialNumbers;
            _addedDamagedGoodsOrderLines = addedDamagedGoodOrderLines;
            _addedIncorrectItemOrderLines = addedIncorrectItemOrderLines;
            _addedComponents = addedComponents;
        }

        public override void Cleanup()
        {
            // Unregistering with the same token and handlers stops messages sent to this ID from
            // reaching a cleaned-up instance.
            Messenger.Default.Unregister<List<LandingBasketItemResponseViewModel>>(this, ID, AddNewLandingBasketItems);
            Messenger.Default.Unregister<bool>(this, ID, RefreshListing);

            ExternalChange = null;
            _addNewItemCommand = null;
            _rejectLandingViewCommand = null;

            base.Cleanup();
        }

        #region Private Methods

        /// <summary>
        /// The item's source decides which list it is checked against: VIT by VivId, SSN by SsnId,
        /// damaged-good and incorrect-item by OrderLineId, and component by LandingComponentId. For
        /// example, a VIT item with VivId "V1" gets IsSelectionEnabled false while _addedVivIds
        /// holds "V1"; if the list is null or empty, the flag keeps its value.
        /// </summary>
        private void DisableAddedItems(LandingBasketItemResponseViewModel item)
        {
            if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.VIT))
            {
                if (_addedVivIds != null && _addedVivIds.Any())
                {
                    item.IsSelectionEnabled = !_addedVivIds.Contains(item.VivId);
                }
            }
            else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.SSN))
            {
                if (_addedSerialNumbers != null && _addedSerialNumbers.Any())
                {
                    item.IsSelectionEnabled = !_addedSerialNumbers.Contains(item.SsnId);
                }
            }
            else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.DamagedGood))
            {
                if (_addedDamagedGoodsOrderLines != null && _addedDamagedGoodsOrderLines.Any())
                {
                    item.IsSelectionEnabled = !_addedDamagedGoodsOrderLines.Contains(item.OrderLineId);
                }
            }
            else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.IncorrectItem))
            {
                if (_addedIncorrectItemOrderLines != null && _addedIncorrectItemOrderLines.Any())
                {
                    item.IsSelectionEnabled = !_addedIncorrectItemOrderLines.Contains(item.OrderLineId);
                }
            }
            else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Component))
            {
                if (_addedComponents != null && _addedComponents.Any())
                {
                    item.IsSelectionEnabled = !_addedComponents.Contains(item.LandingComponentId);
                }
            }

            // Subscribed on every call whatever the source, so calling twice for one item
            // refreshes commands twice per change.
            item.PropertyChanged += Item_PropertyChanged;
        }

        #endregion

        /// <summary>
        /// The setter raises change notification; NavigateRejectLandingView sends this value as the
        /// vessel ID.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
