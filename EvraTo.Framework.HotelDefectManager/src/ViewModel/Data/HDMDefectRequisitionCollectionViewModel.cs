/*
 * Manages the purchase requisitions linked to one hotel defect work order. It loads existing links
 * from the purchasing data service, adds links chosen in the link dialog or made through the
 * create-requisition flow, and marks unlinked entries as deleted instead of removing them. The
 * constructor reads vessel, shared work order and change callback from a parameter dictionary and
 * subscribes to two messenger tokens, which Cleanup unregisters. Every path that changes items
 * recomputes LinkedRequisitionCount from non-deleted items, and most then invoke the caller's
 * change callback. After each range change, a placeholder add-button item is put back as the last
 * entry.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HDMDefectRequisitionCollectionViewModel : BaseEntityCollection<HDMLinkedOrderDetailViewModel>
    {
        /// <summary>
        /// Comes from the "ActionToBePerformed" parameter. It is invoked after links are loaded,
        /// added or unlinked.
        /// </summary>
        private Action _requisitionChanged;
        /// <summary>
        /// Invoked on every assignment of LinkedRequisitionCount, even when the value did not
        /// change, because the call follows Set unconditionally.
        /// </summary>
        public Action OnRefreshComplete = null;

        private Dictionary<string, object> _parameters;
        private string _vesselId = null;
        /// <summary>
        /// Taken from the shared work order's HdwId. While it is blank, GetMappedRequisition does
        /// nothing, so Refresh loads no links.
        /// </summary>
        private string _defectWorkOrderId = null;
        private HotelDefectWorkOrderViewModel _sharedObject = null;
        private string _vesselName = null;
        private List<string> _orderIds;
        private int _linkedRequisitionCount;
        private bool _isDropDownOpen;
        private bool _isEnabled = false;

        public List<string> OrderIds
        {
            get { return _orderIds; }
            set
            {
                Set(() => OrderIds, ref _orderIds, value);
            }
        }

        public int LinkedRequisitionCount
        {
            get { return _linkedRequisitionCount; }
            set
            {
                Set(() => LinkedRequisitionCount, ref _linkedRequisitionCount, value);

                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
            }
        }

        public bool IsDropDownOpen
        {
            get { return _isDropDownOpen; }
            set
            {
                Set(() => IsDropDownOpen, ref _isDropDownOpen, value);
            }
        }

        /// <summary>
        /// Has no setter; the value is fixed in the constructor from a security key's Permission.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        private RelayCommand _linkRequisitionCommand;
        public RelayCommand LinkRequisitionCommand
        {
            // Created lazily; its enabled state comes from CanLinkRequisition, which queries a
            // separate security key each time it is evaluated.
            get { return _linkRequisitionCommand ?? (_linkRequisitionCommand = new RelayCommand(LinkRequisition, CanLinkRequisition)); }
        }

        private RelayCommand _sparesCommand;
        public RelayCommand SparesCommand
        {
            get { return _sparesCommand ?? (_sparesCommand = new RelayCommand(AddSpares)); }
        }

        private RelayCommand _consumablesCommand;
        public RelayCommand ConsumablesCommand
        {
            get { return _consumablesCommand ?? (_consumablesCommand = new RelayCommand(AddConsumables)); }
        }

        private RelayCommand _servicesCommand;
        public RelayCommand ServicesCommand
        {
            get { return _servicesCommand ?? (_servicesCommand = new RelayCommand(AddService)); }
        }

        public HDMDefectRequisitionCollectionViewModel(INavigationContext context, Dictionary<string, object> parameters) : base(context)
        {
            // The "Create Requisition" token is not tied to this instance, so every instance
            // registered on it receives created-requisition messages. The link token is prefixed
            // with ID, the same value sent as ParentId in GetRequisitionParameters.
            Messenger.Default.Register<List<string>>(this, "Create Requisition", RequisitionCreated);
            Messenger.Default.Register<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", AddRequisitionsToLink);

            _parameters = parameters;
            if (_parameters != null)
            {
                // A missing key leaves the matching field null.
                _vesselId = _parameters.ContainsKey("VesselId") ? Convert.ToString(_parameters["VesselId"]) : null;
                _vesselName = _parameters.ContainsKey("VesselName") ? Convert.ToString(_parameters["VesselName"]) : null;
                // The as-casts yield null for a value of another type, so a wrongly typed
                // SharedObject or ActionToBePerformed behaves like a missing one.
                _sharedObject = _parameters.ContainsKey("SharedObject") ? _parameters["SharedObject"] as HotelDefectWorkOrderViewModel : null;
                _requisitionChanged = _parameters.ContainsKey("ActionToBePerformed") ? _parameters["ActionToBePerformed"] as Action : null;
            }

            if (_sharedObject != null)
            {
                _defectWorkOrderId = _sharedObject.HdwId;
            }

            _isEnabled = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "DDFEE7D2-A8E5-4FE0-B71E-766A382BC7DB").Permission;
            // Raised by hand because the backing field is written directly and IsEnabled has no
            // setter to notify.
            RaisePropertyChanged(() => IsEnabled);
        }

        protected async override Task Refresh(CancellationToken token)
        {
            // Loads first and then counts. The count skips deleted items, which include unlinked
            // orders and the add-button placeholder.
            await GetMappedRequisition();
            LinkedRequisitionCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
        }

        protected override void OnCollectionRangeChanged(System.Collections.Specialized.NotifyCollectionChangedAction action, List<HDMLinkedOrderDetailViewModel> items)
        {
            // The placeholder is reinserted before the base handler runs, on every range change.
            InsertAddButton();
            base.OnCollectionRangeChanged(action, items);
        }

        #region private methods

        /// <summary>
        /// LinkedRequisition holds the order ids of non-deleted items, or null when there are none.
        /// For example, items [O1, O2 unlinked, add button] give [O1].
        /// </summary>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            VesModuleAssociationDetail vesModuleAssociationDetail = new VesModuleAssociationDetail
            {
                SourceId = _sharedObject.HdwId,
                SourceName = VesselModuleAssociationTable.HotelDefectWorkOrder.GetKeyValue(),
                RelatedTo = VesselModuleAssociationTable.Orders.GetKeyValue(),
                AssociationTypeId = VesselModuleAssociationType.HotelDefectWorkOrderOrders.GetKeyValue(),
                VesId = _vesselId
            };

            var parameters = new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "LinkedRequisition", Items != null && Items.Any(x => !x.IsDeleted) ? Items.Where(x => !x.IsDeleted).Select(order => order.OrderId).ToList<string>() : null },
                { "IsFinalSave", false },
                { "IsSingleSelect", false },
                { "VesModuleAssociation", vesModuleAssociationDetail }
            };

            return parameters;
        }

        private void AddRequisitionsToLink(List<VesselOrderSearchResponseViewModel> linkedOrders)
        {
            // The dirty mark comes before the null check, so even a null message marks the
            // collection dirty and triggers a recount and the callback.
            AddIsDirty();
            if (linkedOrders != null)
            {
                AddRange(linkedOrders.Select(x =>
                {
                    var linkedOrderModel = new HDMLinkedOrderDetailViewModel(new LinkedOrderRequisitionDetail
                    {
                        OrderId = x.OrdId,
                        OrderNumber = x.OrderNumber,
                        OrderDate = x.OrderDate,
                        RequestedDate = x.RequestedDate,
                        PurchaseOrderPriority = x.PurchaseOrderPriority,
                        Status = x.PurchaseOrderStatus,
                        OrderType = x.PurchaseOrderType.Value,
                        OrderTitle = x.PurchaseOrderTypeDescription,
                        CoyId = x.CoyId
                    }, NavigationContext);
                    // Each new link carries the vessel and work order ids and sends unlinking back
                    // to UnlinkRequisition, the same wiring used by the load and create paths.
                    linkedOrderModel.VesselId = _vesselId;
                    linkedOrderModel.HDwoId = _defectWorkOrderId;
                    linkedOrderModel.OnUnlinked = UnlinkRequisition;
                    return linkedOrderModel;
                }
                ));
            }

            LinkedRequisitionCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
            RaiseCommandChanged();
        }

        private void LinkRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        private bool CanLinkRequisition()
        {
            return VMService.ModuleService.GetSecurityKey("HotelDefectManager", "72FABDAA-22FE-424C-B1DE-282E351386CC").Permission;
        }

        /// <summary>
        /// Unlinking only sets IsDeleted, so the item stays in Items but drops out of the count and
        /// out of the ids passed to the link dialog. A null argument skips the marking, but the
        /// recount and callback still run.
        /// </summary>
        private void UnlinkRequisition(LinkedOrderRequisitionDetailViewModel requisition)
        {
            if (requisition != null)
            {
                AddIsDirty();
                requisition.IsDeleted = true;
            }

            if (Items != null)
            {
                LinkedRequisitionCount = Items.Count(x => !x.IsDeleted);
            }

            if (_requisitionChanged != null)
            {
                _requisitionChanged();
            }
        }

        private async Task GetMappedRequisition()
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // Swaps the current cancellation token for a fresh one; AddNewRequisitionAsync
                // does the same, so the two share this token slot.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;
                LinkedModuleDetailRequest request = new LinkedModuleDetailRequest
                {
                    VesselId = _vesselId,
                    SourceId = _defectWorkOrderId,
                    AssociationTypeId = VesselModuleAssociationType.HotelDefectWorkOrderOrders.GetKeyValue(),
                    SourceName = VesselModuleAssociationTable.HotelDefectWorkOrder.GetKeyValue(),
                    RelatedToName = VesselModuleAssociationTable.Orders.GetKeyValue()
                };
                // The busy mark is paired with RemoveIsBusy in the finally block, so it is cleared
                // on success, on cancellation and on any other exception.
                AddIsBusy();
                try
                {
                    linkedOrderRequisitionDetails = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Cancellation leaves the details null, so nothing is added. Results are appended
                // to the existing items, not used to replace them.
                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any() && Items != null)
                {
                    AddRange(linkedOrderRequisitionDetails.Select(x => new HDMLinkedOrderDetailViewModel(x, NavigationContext)
                    {
                        VesselId = _vesselId,
                        HDwoId = _defectWorkOrderId,
                        OnUnlinked = UnlinkRequisition
                    }).ToList());
                }

                RaiseCommandChanged();
            }
        }

        private void RequisitionCreated(List<string> detail)
        {
            if (detail != null && detail.Any())
            {
                // Started without awaiting, so this message handler returns before the order
                // lookup finishes.
                var linkNewRequisition = AddNewRequisitionAsync(detail);
            }
        }

        private async Task AddNewRequisitionAsync(List<string> detail)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            OrderPreview orderPreview = null;

            string coyId = null;
            string orderNumber = null;
            if (detail != null && detail.Any())
            {
                // The message is read as the accounting company id first and the order number
                // second. For example, ["C1", "1001"] becomes a lookup with AccountingCompanyId C1
                // and OrderNumber 1001.
                coyId = detail[0];
                orderNumber = detail[1];
            }

            AddIsBusy();
            try
            {
                // A blank company id or order number skips the lookup. orderPreview then stays
                // null, and only the recount and callback run.
                if (!string.IsNullOrWhiteSpace(coyId) && !string.IsNullOrWhiteSpace(orderNumber))
                {
                    orderPreview = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest
                    {
                        AccountingCompanyId = coyId,
                        OrderNumber = orderNumber
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (orderPreview != null)
            {
                AddIsDirty();
                List<HDMLinkedOrderDetailViewModel> linkedOrder = new List<HDMLinkedOrderDetailViewModel>();
                // Maps the preview's RequisitionDate to RequestedDate and AccountingCompanyId to
                // CoyId, so the item matches those built from loaded links.
                linkedOrder.Add(new HDMLinkedOrderDetailViewModel(new LinkedOrderRequisitionDetail
                {
                    OrderId = orderPreview.OrderId,
                    OrderNumber = orderPreview.OrderNumber,
                    RequestedDate = orderPreview.RequisitionDate,
                    OrderDate = orderPreview.OrderDate,
                    Status = orderPreview.OrderStatus,
                    PurchaseOrderPriority = orderPreview.OrderPriority,
                    OrderType = orderPreview.OrderType,
                    OrderTitle = orderPreview.OrderTitle,
                    CoyId = orderPreview.AccountingCompanyId
                }, NavigationContext)
                {
                    VesselId = _vesselId,
                    HDwoId = _defectWorkOrderId,
                    OnUnlinked = UnlinkRequisition
                });

                AddRange(linkedOrder);
            }

            // The count is refreshed whether or not an order was found.
            LinkedRequisitionCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
            RaiseCommandChanged();
        }

        /// <summary>
        /// Only invokes the change callback supplied through the constructor parameters.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (_requisitionChanged != null)
            {
                _requisitionChanged();
            }
        }

        /// <summary>
        /// Opens the create-requisition navigation for the given order type in non-edit mode,
        /// marked as coming from a hotel defect. Vessel, component and system area are prefilled;
        /// the last two come from the shared work order's PtrId and PgrId, and are null when there
        /// is no shared object.
        /// </summary>
        private void CreateRequisition(PurchaseOrderType orderType)
        {
            OrderLineParameters parameters = new OrderLineParameters(NavigationContext);
            parameters.VesselId = _vesselId;
            parameters.ComponentId = _sharedObject?.PtrId;
            parameters.SystemAreaId = _sharedObject?.PgrId;
            parameters.OrderType = orderType;
            parameters.OrderNumber = null;
            parameters.IsEditMode = false;
            parameters.NavigateToOrderLine = false;
            parameters.IsFromHotelDefect = true;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameters);
        }

        private void AddSpares()
        {
            CreateRequisition(PurchaseOrderType.Spares);
            // Closes the drop-down after navigating. The three add commands differ only in the
            // order type they pass.
            IsDropDownOpen = false;
        }

        private void AddConsumables()
        {
            CreateRequisition(PurchaseOrderType.Consumables);
            IsDropDownOpen = false;
        }

        private void AddService()
        {
            CreateRequisition(PurchaseOrderType.Services);
            IsDropDownOpen = false;
        }

        /// <summary>
        /// Removes any existing placeholder and then appends a new one, so repeated range changes
        /// leave at most one, always last.
        /// </summary>
        private void InsertAddButton()
        {
            if (Items != null)
            {
                Items.Remove(Items.FirstOrDefault(x => x.IsAddButton));
                Items.Add(new HDMLinkedOrderDetailViewModel(new LinkedOrderRequisitionDetail(), NavigationContext, false)
                {
                    IsAddButton = true,
                    IsDeleted = true
                });
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // The tokens match those used at registration, so both handlers are released.
            Messenger.Default.Unregister<List<string>>(this, "Create Requisition", RequisitionCreated);
            Messenger.Default.Unregister<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", AddRequisitionsToLink);
            if (_requisitionChanged != null)
            {
                _requisitionChanged = null;
            }
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }

            if (_sharedObject != null)
            {
                // The shared work order received through the parameters is cleaned up here too, so
                // callers must not use it after this collection is cleaned up.
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if(_parameters != null)
            {
                _parameters = null;
            }

            if (_orderIds != null)
            {
                _orderIds = null;
            }

            // Nulling the fields means the lazy getters would build new commands if they were read
            // again.
            _linkRequisitionCommand = null;
            _sparesCommand = null;
            _servicesCommand = null;
            _consumablesCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
