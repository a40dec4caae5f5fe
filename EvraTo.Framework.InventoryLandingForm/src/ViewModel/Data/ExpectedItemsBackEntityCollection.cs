/*
 * Lists the items expected back for a vessel and lets the user send exactly one selected item to
 * the scrap-pending-quantity screen. Refresh requests the items, wraps each one with a selection
 * callback, and disables the rows already in addedItems. Each selection change re-evaluates the
 * scrap command and forwards to SelectionChanged. A true bool message on the token ID +
 * ScrappedPendingQuantityToken triggers a reload, and Cleanup unregisters that token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Data
{
    public class ExpectedItemsBackEntityCollection : BaseEntityCollection<ExpectedReceiveItemResponseViewModel>
    {
        public Action SelectionChanged;
        private string _vesselId;
        private IEnumerable<LandingFormItemDetail> _addedItems;
        /// <summary>
        /// The command is built the first time ScrapPendingQuantityCommand is read, and until then
        /// this field is null.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _scrapPendingQuantityCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ScrapPendingQuantityCommand
        {
            get
            {
                return _scrapPendingQuantityCommand ?? (_scrapPendingQuantityCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ScrapPendingQuantity, CanScrapPendingQuantity));
            }
        }
        public ExpectedItemsBackEntityCollection(INavigationContext context, string vesselId, IEnumerable<LandingFormItemDetail> addedItems) : base(context)
        {
            // The token includes this instance's ID, which ScrapPendingQuantity also passes as
            // ParentId, so a message built from that ID is addressed to this collection alone.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, ID + Constant.ScrappedPendingQuantityToken, RefreshListing);
            _vesselId = vesselId;
            _addedItems = addedItems;
        }
        /// <summary>
        /// This design-time constructor adds one sample row so the view has something to display.
        /// </summary>
        public ExpectedItemsBackEntityCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.Add(new ExpectedReceiveItemResponseViewModel(new ExpectedReceiveItemResponse()
                {
                    DrawingPosition = "RWDB POS",
                    IsDangerousGoods = true,
                    ItemName = "Door Knob",
                    LandingFormId = string.Empty,
                    LandingFormReferenceNumber = "2232",
                    LandingQuantity = 5,
                    LandingReason = "Renewed item",
                    MakerReferenceNumber = "3424432",
                    MeasurementUnit = "Pieces",
                    MlaIdLandingReason = string.Empty,
                    PtrId = null,
                    ReceivedQuantity = 4
                }, NavigationContext.DesignContext()));
            }
        }
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<ExpectedReceiveItemResponse> result = null;
            // GetRequest returns null for a blank vessel id, and then no service call is made.
            ExpectedReceiveItemRequest request = GetRequest();
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    result = await VMService.DataService.VesselPMSService.GetExpectedReceiveItems(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                AddRange(result.Select(x => new ExpectedReceiveItemResponseViewModel(x, NavigationContext) { SelectionChanged = RaiseSelectionChanged }));
                if (_addedItems != null && _addedItems.Any())
                {
                    foreach (var item in _addedItems)
                    {
                        // A row counts as already added only when LandingFormId, SourceId and
                        // ItemType all match. If several rows match, only the first is disabled.
                        var addedItem = Items.FirstOrDefault(x => x.LandingFormId == item.LandingFormId && x.SourceId == item.SourceId && x.ItemType == item.ItemType);
                        if (addedItem != null)
                        {
                            addedItem.IsEnabled = false;
                        }
                    }
                }
            }
        }
        protected override void RaiseCommandChanges()
        {
            // The check reads the backing field, so notifying never creates the command just to
            // raise CanExecuteChanged.
            if (_scrapPendingQuantityCommand != null)
                ScrapPendingQuantityCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        private ExpectedReceiveItemRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                return new ExpectedReceiveItemRequest()
                {
                    VesselId = _vesselId
                };
            }
            return null;
        }
        private void RaiseSelectionChanged()
        {
            this.RaiseCommandChanges();
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        private bool CanScrapPendingQuantity()
        {
            // The command is enabled only when exactly one item is selected. With none or with two
            // selected, it is disabled.
            return this.Items != null && this.Items.Count(x => x.IsSelected) == 1;
        }
        private void ScrapPendingQuantity()
        {
            // CanScrapPendingQuantity has already ensured that exactly one item is selected, so
            // this finds it.
            var selectedItem = this.Items.FirstOrDefault(x => x.IsSelected);
            var requestParameter = new LandingFormNavigationParameter()
            {
                ParentId = this.ID,
                LandingFormItem = selectedItem,
                VesselId = _vesselId
            };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToScrapLandedItemPendingQuantity(NavigationContext, requestParameter);
        }
        private void RefreshListing(bool refresh)
        {
            // A false message is ignored.
            if (refresh)
            {
                Refresh();
            }
        }
        public override void Cleanup()
        {
            // The unregister call must use the same token string as the Register call in the
            // constructor, or the messenger keeps this instance registered.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<bool>(this, ID + Constant.ScrappedPendingQuantityToken, RefreshListing);
            SelectionChanged = null;
            _scrapPendingQuantityCommand = null;
            base.Cleanup();
        }
    }
}
