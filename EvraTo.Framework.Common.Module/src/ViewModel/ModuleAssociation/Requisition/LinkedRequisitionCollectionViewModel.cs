/*
 * Holds the requisitions linked to one module record and lets the user add more through a link
 * dialog. LoadLinkedRequisitions replaces the list with rows from the server and is reached
 * through Refresh or GetLinkedRequisitions. Rows picked in the dialog are appended locally through
 * AddRequisitionsToLink, with no reload. Loads, local adds and local removals all end by invoking
 * OnRefreshComplete, the callback an owner such as the expander sets so it can recount its header.
 * The constructor's request supplies the vessel, the server query and the display flags copied
 * onto each row, and Cleanup drops these along with the callback.
 */
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services.Default;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Requisition
{
    /// <summary>
    /// Rows loaded from the server and rows picked in the link dialog share this one collection,
    /// and the local add and remove steps only touch rows whose VmaId is blank.
    /// </summary>
    public class LinkedRequisitionCollectionViewModel : BaseEntityCollection<LinkedOrderRequisitionDetailViewModel>
    {
        //Action to check refreshing of the requisition id is complete when expander is refreshed
        public Action OnRefreshComplete;

        private LinkRequisitionParameter _request;
        /// <summary>
        /// Copied onto each row built here, and null when the constructor gets no request.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// Query sent to the server, which is only called when this is set and carries a non-blank
        /// VesselId.
        /// </summary>
        private EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Rows built from dialog selections, kept across dialog visits, created on first use and
        /// emptied in Cleanup.
        /// </summary>
        private List<LinkedOrderRequisitionDetailViewModel> _addedItems = null;
        private RelayCommand _linkRequisitionCommand;
        /// <summary>
        /// Built on first read and reused, until Cleanup sets the field back to null so that a
        /// later read builds a new one.
        /// </summary>
        public RelayCommand LinkRequisitionCommand =>
            _linkRequisitionCommand ??
            (_linkRequisitionCommand = new RelayCommand(LinkRequisition));


        /// <summary>
        /// A null request leaves the vessel and the query unset, so every load ends with an empty
        /// list.
        /// </summary>
        public LinkedRequisitionCollectionViewModel(INavigationContext context, LinkRequisitionParameter request) : base(context)
        {
            _request = request;
            if (_request != null)
            {
                _vesselId = _request.VesselId;
                _linkedModuleRequest = _request.LinkedModuleRequest;
            }
        }
        public LinkedRequisitionCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        /// <summary>
        /// Called when data on screen needs refreshing
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            // The incoming token is passed on so the load stops when the refresh is cancelled.
            await LoadLinkedRequisitions(token);
        }

        /// <summary>
        /// Method to Fetch Linked Requisition Ids
        /// </summary>
        public async Task GetLinkedRequisitions()
        {
            // A new token cancels a load still running, and Cleanup cancels this one.
            await LoadLinkedRequisitions(CreateCurrentCancelationToken());
        }

        /// <summary>
        /// Shared by Refresh and GetLinkedRequisitions. A completed call replaces the list with the
        /// server rows, and a cancelled one leaves the list as it was. Exceptions other than
        /// cancellation reach the caller once the busy mark is removed.
        /// </summary>
        private async Task LoadLinkedRequisitions(CancellationToken token)
        {
            AddIsBusy();
            // The local copies keep the row projection tied to the request this load started with,
            // even if Cleanup nulls the fields during the await. Both fields are set together in
            // the constructor, so a non-null query here implies a non-null request.
            var request = _request;
            var linkedModuleRequest = _linkedModuleRequest;
            List<LinkedOrderRequisitionDetail> linkedRequisitions = null;
            try
            {
                // With no query or a blank vessel, the service is not called, linkedRequisitions
                // stays null and the list is cleared to empty below.
                if (linkedModuleRequest != null && !string.IsNullOrWhiteSpace(linkedModuleRequest.VesselId))
                {
                    linkedRequisitions = await VMService.DataService.VesselServiceCoreAPI.GetLinkedRequisitions(linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placed in finally so that each AddIsBusy is matched even when the service
                // throws.
                RemoveIsBusy();
            }
            // Checked once the busy mark is gone, so a cancelled load keeps the current rows and
            // does not notify the owner.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Loaded rows replace existing items.
            Clear();
            if (linkedRequisitions != null && linkedRequisitions.Any())
            {
                // Each server row gets the vessel and the display flags from the request.
                // Unmapping a loaded row reloads through RefreshLinkedRequisitions, while a change
                // to its deleted flag only asks the owner to recount, so the row stays in the
                // list.
                AddRange(linkedRequisitions.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    AssociationTypeId = linkedModuleRequest.AssociationTypeId,
                    ShowUnlinkButton = request.ShowUnlinkButton,
                    IsFinalDelete = request.IsFinalDelete,
                    ShowLinkTypeTag = request.ShowLinkTypeTag,
                    TagText = request.TagText,
                    ActionTitle = request.ActionTitle,
                    ShowActionTitle = request.ShowActionTitle,
                    OnRequisitionUnmapped = RefreshLinkedRequisitions,
                    OnDeletedChanged = RaiseOnRefreshComplete
                }));
            }
            // Raised on every load that is not cancelled, including empty loads, so the header
            // count is always recomputed.
            RaiseOnRefreshComplete();
        }
        /// <summary>
        /// Method to inform whether Linked Requisition ids are refreshed or not
        /// </summary>
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }
        /// <summary>
        /// Callback for a row unmap and for a mapping saved in the dialog, and false leaves the
        /// list untouched.
        /// </summary>
        private void RefreshLinkedRequisitions(bool refresh)
        {
            if (refresh)
            {
                // Calls the parameterless Refresh overload, which this class does not declare, and
                // its result is not awaited.
                this.Refresh();
            }
        }

        /// <summary>
        /// Opens the link dialog with the ids of rows not marked deleted, so the dialog knows what
        /// is already linked. It also hands over two callbacks: a saved mapping reloads from the
        /// server, and a selection is added locally.
        /// </summary>
        private void LinkRequisition()
        {
            _request.OrderIds = Items != null ? Items.Where(y => y.IsDeleted == false).Select(x => x.OrderId).ToList() : new List<string>();
            _request.OnRequisitionMappingSaved = RefreshLinkedRequisitions;
            _request.OnOrdersSelected = AddRequisitionsToLink;
            VMService.ModuleNavigationService.Common.NavigateToLinkVesselRequisitionDialog(NavigationContext, _request);
        }

        /// <summary>
        /// Turns the dialog's selection into rows and appends the new ones. Input that is not a
        /// List&lt;VesselOrderSearchResponseViewModel&gt; is read as null and adds nothing, but the
        /// append step and the owner notice still run.
        /// </summary>
        private void AddRequisitionsToLink(object selectedOrders)
        {
            var selectedItems = selectedOrders as List<VesselOrderSearchResponseViewModel>;
            if (_addedItems == null) _addedItems = new List<LinkedOrderRequisitionDetailViewModel>();
            if (selectedItems != null && selectedItems.Any())
            {
                _addedItems.AddRange(selectedItems.Select(order =>
                {
                    // Both the status short code and the description take OrderStatusText, and
                    // GetValueOrDefault turns a null PurchaseOrderStatus into 0.
                    var item = new LinkedOrderRequisitionDetailViewModel
                    {
                        OrderId = order.OrdId,
                        OrderName = order.OrderName,
                        Number = order.OrderNumber,
                        OrderStatusId = order.PurchaseOrderStatus.GetValueOrDefault(),
                        OrderStatusShortCode = order.OrderStatusText,
                        OrderStatusDescription = order.OrderStatusText,
                    };
                    item.ShowUnlinkButton = _request.ShowUnlinkButton;
                    item.ShowLinkTypeTag = _request.ShowLinkTypeTag;
                    item.VesselId = _vesselId;
                    item.TagText = _request.TagText;
                    item.ActionTitle = _request.ActionTitle;
                    item.ShowActionTitle = _request.ShowActionTitle;
                    // Unlike a server row, a dialog row that flips its deleted flag is taken out
                    // of the list by RemoveItemOnUnmap.
                    item.OnDeletedChanged = RemoveItemOnUnmap;
                    return item;
                }));
            }
            AddNewlyLinkedRequisitions();
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Appends only the stored dialog rows whose OrderId is not already on a live row, whose
        /// VmaId is blank and which are not deleted. For example, live rows A and B with stored
        /// rows B and C gives only C, and picking C again later adds nothing because C is now live.
        /// </summary>
        private void AddNewlyLinkedRequisitions()
        {
            if (_addedItems != null && _addedItems.Any())
            {
                var alreadyAddedIds = Items.Where(y => y.IsDeleted == false).Select(x => x.OrderId);
                AddRange(_addedItems.Where(x => !alreadyAddedIds.Contains(x.OrderId) && string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted));
            }
        }

        /// <summary>
        /// Drops every row that has a blank VmaId and is marked deleted, then asks the owner to
        /// recount.
        /// </summary>
        private void RemoveItemOnUnmap()
        {
            RemoveRange(Items.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Nulls the callback first so that no later completion reaches the owner, then drops the
        /// request and the stored rows, and lets the base class finish last.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }
            if (_request != null)
            {
                _request = null;
            }
            if (_linkedModuleRequest != null)
            {
                _linkedModuleRequest = null;
            }
            if (_addedItems != null)
            {
                _addedItems.Clear();
                _addedItems = null;
            }
            _linkRequisitionCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Setting this changes the vessel given to rows built afterwards, while rows already in
        /// the list keep theirs.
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
