/*
 * Wraps one order search result for a planned maintenance order list. Most properties read and
 * write the wrapped record, marking it dirty only on a real change. A few, such as VesselId, the
 * display keys and the callout flag, live only on the view model. OnInitialised derives the
 * display keys and the pending-certificate flag from record values, so those values must already
 * be in place when it runs. Four lazily built commands drive the screen: two open order details,
 * one opens the links dialog, and one loads mapped defects through the vessel service under a
 * cancellation token. The loaded defect view models close the callout through their navigation
 * event, and Cleanup drops the cached commands and the child defects.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceClass.Resources.CommonModule;
using VesselOrderSearchResponse = EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselOrderSearchResponseViewModel : BaseEntityWrapper<VesselOrderSearchResponse>
    {
        /// <summary>
        /// Display text built once in OnInitialised; it does not change later when CoyId or
        /// OrderNumber change.
        /// </summary>
        private string _coyIdOrderNo;
        /// <summary>
        /// Stays null unless OnInitialised finds a freight order number with text, or the setter is
        /// called from outside.
        /// </summary>
        private string _coyIdFONumber;
        private bool _isSelected;
        private string _purchaseOrderTypeDescription;

        private decimal _weight;
        private int _pieces;
        private int _orderCBM;
        private string _vesselId;
        private bool _isAlreadyLinked;
        /// <summary>
        /// Null means the defects are not loaded yet. ShowMappedDefects checks only for null, so
        /// setting this back to null is what allows another fetch.
        /// </summary>
        private List<LinkedDefectViewModel> _mappedDefects;
        private bool _isOpen;
        private bool _hasPendingCertificates;

        /// <summary>
        /// Each command field is filled the first time its property is read.
        /// </summary>
        private RelayCommand _navigateOrderDetailsCommand;
        private RelayCommand _viewOrderCommand;
        private RelayCommand _showMappedDefectsCommand;
        private RelayCommand _navigateSSLinksDialogCommand;
        /// <summary>
        /// Order search row. Raw values come from the wrapped record, and a few display and command
        /// members are added on top.
        /// </summary>
        public PurchaseOrderType? PurchaseOrderType
        {
            // With no record the getter reads null, the same as a record with no type. The setter
            // then does nothing at all, not even raise a notice.
            get { return this.Entity == null ? default(PurchaseOrderType?) : this.Entity.PurchaseOrderType; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on the boxed nullable enums compares their underlying values.
                    // Null against null, or two equal members, counts as no change, but the notice
                    // after the check is still raised on every assignment.
                    if (!object.Equals(this.Entity.PurchaseOrderType, value))
                    {
                        this.Entity.PurchaseOrderType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchaseOrderType);
                }
            }
        }

        /// <summary>
        /// OrderStatusColor reads this value, but this setter raises a notice only for
        /// PurchaseOrderPriority. A binding to the colour therefore sees a new priority only when
        /// it reads the colour again.
        /// </summary>
        public PurchaseOrderPriority? PurchaseOrderPriority
        {
            get { return this.Entity == null ? default(PurchaseOrderPriority?) : this.Entity.PurchaseOrderPriority; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PurchaseOrderPriority, value))
                    {
                        this.Entity.PurchaseOrderPriority = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchaseOrderPriority);
                }
            }
        }

        /// <summary>
        /// Feeds both OrderStatusColor and SetPendingCertificates. HasPendingCertificates is
        /// computed only in that method, so a later status change does not update the flag by
        /// itself.
        /// </summary>
        public PurchaseOrderStatus? PurchaseOrderStatus
        {
            get { return this.Entity == null ? default(PurchaseOrderStatus?) : this.Entity.PurchaseOrderStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PurchaseOrderStatus, value))
                    {
                        this.Entity.PurchaseOrderStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchaseOrderStatus);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only. Two values with equal ticks but a different Kind
        /// count as the same, so that assignment does not mark the record dirty.
        /// </summary>
        public DateTime? RequisitionDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.RequisitionDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequisitionDate, value))
                    {
                        this.Entity.RequisitionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RequisitionDate);
                }
            }
        }

        public DateTime? ExpectDeliveryDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.ExpectDeliveryDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExpectDeliveryDate, value))
                    {
                        this.Entity.ExpectDeliveryDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExpectDeliveryDate);
                }
            }
        }

        /// <summary>
        /// Follows the same null and equality rules as the other dates: assigning null to a null
        /// date only raises the notice.
        /// </summary>
        public DateTime? OrderReceivedDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.OrderReceivedDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderReceivedDate, value))
                    {
                        this.Entity.OrderReceivedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderReceivedDate);
                }
            }
        }

        public DateTime? OrderDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.OrderDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderDate);
                }
            }
        }

        public PurchaseOrderStage? PurchaseOrderStage
        {
            get { return this.Entity == null ? default(PurchaseOrderStage?) : this.Entity.PurchaseOrderStage; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PurchaseOrderStage, value))
                    {
                        this.Entity.PurchaseOrderStage = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PurchaseOrderStage);
                }
            }
        }

        public DateTime? RequestedDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.RequestedDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedDate, value))
                    {
                        this.Entity.RequestedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RequestedDate);
                }
            }
        }

        /// <summary>
        /// Null here can mean either that no record is wrapped or that the record has no flag; the
        /// getter does not tell the two apart.
        /// </summary>
        public bool? IsComponentActive
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.IsComponentActive; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsComponentActive, value))
                    {
                        this.Entity.IsComponentActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsComponentActive);
                }
            }
        }

        public bool? IsComponentDeleted
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.IsComponentDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsComponentDeleted, value))
                    {
                        this.Entity.IsComponentDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsComponentDeleted);
                }
            }
        }

        /// <summary>
        /// Builds display keys such as "C1 - 1234" from CoyId and OrderNumber. The freight key is
        /// set only when a freight order number has text, so it can stay null.
        /// </summary>
        private void OnInitialised()
        {
            // String interpolation renders a null part as empty text. With CoyId "C1" and
            // OrderNumber null this gives "C1 - ", and with both null it gives " - ".
            this.CoyIdOrderNo = $"{this.CoyId} - {this.OrderNumber}";
            // A freight number made only of spaces counts as none. CoyIdFONumber then keeps
            // whatever it held, which is null on a fresh wrapper.
            if (!string.IsNullOrWhiteSpace(this.FreightOrderNumber))
            {
                this.CoyIdFONumber = $"{this.CoyId} - {this.FreightOrderNumber}";
            }

            // Runs last so it reads the status that the record already holds.
            this.SetPendingCertificates();
        }

        /// <summary>
        /// Computed again on every read, and stored in the field each time; it is null when there
        /// is no order type.
        /// </summary>
        public string PurchaseOrderTypeDescription => _purchaseOrderTypeDescription = this.PurchaseOrderType.HasValue ? this.PurchaseOrderType.Value.GetDescription() : null;
        /// <summary>
        /// With no status the order counts as not started. With a status, only the Urgent priority
        /// shows red and every other priority shows green.
        /// </summary>
        public KPI OrderStatusColor
        {
            // Example: a status with priority Urgent gives Red; a status with a null priority or
            // any other member gives Green; a null status gives NotStarted whatever the priority.
            get
            {
                if (this.PurchaseOrderStatus.HasValue)
                {
                    // The HasValue check is redundant with the lifted == comparison, but it is
                    // harmless.
                    if (this.PurchaseOrderPriority.HasValue && this.PurchaseOrderPriority == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Urgent)
                    {
                        return KPI.Red;
                    }
                    else
                    {
                        return KPI.Green;
                    }
                }

                // Also reached when no record is wrapped, since the status getter then reads null.
                return KPI.NotStarted;
            }
        }

        public RelayCommand NavigateOrderDetailsCommand
        {
            // The ?? keeps one command instance per wrapper until Cleanup nulls the field. The
            // next read then builds a new command bound to the same method.
            get { return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(this.NavigateOrderDetail)); }
        }

        public RelayCommand ViewOrderCommand
        {
            // Bound to ViewOrder, so this command runs even when CoyId or VesselId is empty or
            // null.
            get { return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(this.ViewOrder)); }
        }

        public RelayCommand ShowMappedDefectsCommand
        {
            // Bound to ShowMappedDefects, which has no can-execute check. Invoking it again after
            // a successful load therefore does nothing.
            get { return _showMappedDefectsCommand ?? (_showMappedDefectsCommand = new RelayCommand(this.ShowMappedDefects)); }
        }

        public RelayCommand NaviagteSSLinksDialogCommand
        {
            // Uses a can-execute check, unlike the other commands, so the dialog can be disabled.
            get { return _navigateSSLinksDialogCommand ?? (_navigateSSLinksDialogCommand = new RelayCommand(this.NaviagteSSLinksDialog, this.CanNaviagteSSLinksDialog)); }
        }

        /// <summary>
        /// True only for received orders whose certificate status key equals the
        /// PartialSurveyorApproval key.
        /// </summary>
        private void SetPendingCertificates()
        {
            // The lifted == gives false when the status is null. String == compares by ordinal
            // value, so a null or differently cased certificate status also gives false. The
            // setter raises a notice on every call, even when the result is unchanged.
            this.HasPendingCertificates = this.PurchaseOrderStatus == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Received &&
               this.CertificateStatus == OrderCertificateStatus.PartialSurveyorApproval.GetKeyValue();
        }

        /// <summary>
        /// Navigates only when both company and vessel ids have text; otherwise it does nothing.
        /// ViewOrder navigates without this check.
        /// </summary>
        private void NavigateOrderDetail()
        {
            // Values that are empty or only whitespace count as missing here, as they do in
            // CanNaviagteSSLinksDialog.
            if (!string.IsNullOrWhiteSpace(this.CoyId)
            && !string.IsNullOrWhiteSpace(this.VesselId))
            {
                // The order number, record id, component id and system area id are passed as they
                // stand and may be null.
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(this.VesselId, this.OrderNumber, this.CoyId, this.ID, this.ComponentId, this.SystemAreaId);
            }
        }

        private void ViewOrder()
        {
            // Passes the same six values in the same order as NavigateOrderDetail, so a change to
            // that argument list belongs in both places.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(this.VesselId, this.OrderNumber, this.CoyId, this.ID, this.ComponentId, this.SystemAreaId);
        }

        #region Linked Defects
        /// <summary>
        /// Loads the defects once. After a non-empty list is set, later calls do nothing; an empty
        /// or null result leaves MappedDefects null, so the next call fetches again.
        /// </summary>
        private void ShowMappedDefects()
        {
            // Once a non-empty list is loaded it blocks further fetches until Cleanup sets it back
            // to null.
            if (this.MappedDefects == null)
            {
                // Any earlier pending load is released before a new token is created, so only the
                // latest request counts.
                this.ReleaseCurrentCancelationToken();
                // The token is passed through to the service call. If the call is cancelled,
                // SetMappedDefectsAsync swallows the OperationCanceledException and sets no list.
                var loadMappedDefectDetailsToken = this.CreateCurrentCancelationToken();
                // Fire-and-forget: the task is not awaited, so faults other than cancellation are
                // not seen here.
                var fetchListTask = this.SetMappedDefectsAsync(this.VesselId, this.OrdId, loadMappedDefectDetailsToken);
            }
        }

        /// <summary>
        /// The ids are taken as arguments at call time, so the request uses the vessel and order
        /// ids as they were when the command ran.
        /// </summary>
        private async Task SetMappedDefectsAsync(string vesselId, string orderId, CancellationToken token)
        {
            // Stays null when the call is cancelled, and that null skips the list-building step
            // below.
            List<EvraTo.Contracts.Custom.DefectManager.LinkedDefect> response = null;
            // Busy is counted up here and always counted down in finally, even when the call is
            // cancelled or fails.
            this.AddIsBusy();
            try
            {
                // OrdId, not OrderNumber, is what goes into the request as the order id.
                var request = new GetMappedDefectDetailRequest()
                {
                    VesselId = vesselId,
                    OrderId = orderId
                };

                // Awaiting here makes RemoveIsBusy in finally run only after the service call
                // ends, whichever way it ends.
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetMappedDefectDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is released before the result is checked, so the list below is built while
                // the wrapper no longer counts as busy.
                this.RemoveIsBusy();
            }

            // A null result and an empty list both skip the assignment, so MappedDefects stays
            // null and the command can try again.
            if (response != null && response.Any())
            {
                // Each defect gets the vessel id of the request, not the current VesselId, in case
                // that has changed since.
                this.MappedDefects = response.Select(obj => new LinkedDefectViewModel(obj, this.NavigationContext) { VesselId = vesselId }).ToList();
                // These handlers are attached to defect view models this object owns; Cleanup
                // tears the defects down.
                this.MappedDefects.ForEach(obj => obj.NavigatingViewDefects += this.OnNavigatingViewDefects);
            }
        }
        #endregion

        /// <summary>
        /// A mapped defect is being opened: the defects callout closes first.
        /// </summary>
        private void OnNavigatingViewDefects(object sender, EventArgs e)
        {
            // Set raises a notice only when the callout was open. Several defects raising the
            // event in a row therefore cause a single change.
            IsOpen = false;
        }

        /// <summary>
        /// The links dialog opens for an order with a vessel and an order number.
        /// </summary>
        private bool CanNaviagteSSLinksDialog()
        {
            // CoyId is not checked here, so the dialog may open with a null company id.
            return !string.IsNullOrWhiteSpace(this.VesselId) && !string.IsNullOrWhiteSpace(this.OrderNumber);
        }

        private void NaviagteSSLinksDialog()
        {
            // Builds the parameters from the same ids that order detail navigation uses; no
            // emptiness check is made here.
            var pmsNavigationParameter = new PMSNavigationParameter
            {
                VesselId = this.VesselId,
                OrderNumber = OrderNumber,
                AccountingCompanyId = this.CoyId,
                ParentId = this.ID,
                ComponentId = this.ComponentId,
                SystemAreaId = this.SystemAreaId
            };

            // Unlike order detail navigation, this call also passes the wrapper's
            // NavigationContext.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOpenViewSSLinkDialog(this.NavigationContext, pmsNavigationParameter);
        }

        /// <summary>
        /// The command fields are dropped so that they are built again on next access;
        /// _viewOrderCommand is not cleared here.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing these drops only the references held here; the next read of each property
            // builds a fresh command.
            _navigateOrderDetailsCommand = null;
            _showMappedDefectsCommand = null;
            _navigateSSLinksDialogCommand = null;

            // Child defects are cleaned up before the list is cleared and set to null, and base
            // cleanup runs last.
            if (this.MappedDefects != null)
            {
                // Each child is cleaned up before the list goes, so no child is left without its
                // own cleanup.
                this.MappedDefects.ForEach(obj => obj.Cleanup());
                this.MappedDefects.Clear();
                this.MappedDefects = null;
            }

            // Base cleanup still runs when no defects were ever loaded.
            base.Cleanup();
        }

        public string CoyIdOrderNo
        {
            get { return _coyIdOrderNo; }
            set
            {
                // Assigns and notifies on every set, even with the same value, unlike IsOpen,
                // which goes through Set.
                _coyIdOrderNo = value;
                RaisePropertyChanged(() => CoyIdOrderNo);
            }
        }

        public string CoyIdFONumber
        {
            get { return _coyIdFONumber; }
            set
            {
                _coyIdFONumber = value;
                RaisePropertyChanged(() => CoyIdFONumber);
            }
        }

        /// <summary>
        /// Held on the view model, not on the record, so changing it never marks the record dirty.
        /// It starts null and must be assigned before navigation, the links dialog or the defect
        /// fetch can use it.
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

        public List<LinkedDefectViewModel> MappedDefects
        {
            get { return _mappedDefects; }
            set
            {
                // Replacing the list here does not clean up the previous children; only Cleanup
                // does that before clearing.
                _mappedDefects = value;
                RaisePropertyChanged(() => MappedDefects);
            }
        }

        /// <summary>
        /// Gets or sets whether the callout of the mapped defects is open.
        /// </summary>
        public bool IsOpen
        {
            get { return _isOpen; }
            // Set compares with the current value and notifies only on a change, which is what
            // OnNavigatingViewDefects relies on.
            set { Set(() => IsOpen, ref _isOpen, value); }
        }

        public bool HasPendingCertificates
        {
            get { return _hasPendingCertificates; }
            set
            {
                // Written only by SetPendingCertificates in this type, and notifies on every
                // write.
                _hasPendingCertificates = value;
                RaisePropertyChanged(() => HasPendingCertificates);
            }
        }

        public string CoyId
        {
            // Read by OnInitialised, by both order detail paths and by the links dialog as the
            // accounting company id.
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string OrderNumber
        {
            // Part of the display key, and with VesselId it decides whether the links dialog
            // command can execute.
            get { return Entity != null ? Entity.OrderNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        public string OrdId
        {
            // Used only as the order id of the mapped defects request. Navigation uses OrderNumber
            // instead.
            get { return Entity != null ? Entity.OrdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdId, value))
                    {
                        Entity.OrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrdId);
                }
            }
        }

        public string SystemAreaId
        {
            // Passed unchecked to both order detail paths and the links dialog.
            get { return Entity != null ? Entity.SystemAreaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }

        public string ComponentId
        {
            // Passed unchecked to navigation as the component id, alongside the system area id.
            get { return Entity != null ? Entity.ComponentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        /// <summary>
        /// Plain record-backed text with the same rules as the other strings: with no record it
        /// reads null and writes do nothing.
        /// </summary>
        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        public string ExpectedDeliveryPort
        {
            get { return Entity != null ? Entity.ExpectedDeliveryPort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDeliveryPort, value))
                    {
                        Entity.ExpectedDeliveryPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpectedDeliveryPort);
                }
            }
        }

        public string OrderName
        {
            get { return Entity != null ? Entity.OrderName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderName);
                }
            }
        }

        public string AccountId
        {
            get { return Entity != null ? Entity.AccountId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        public string FreightOrderNumber
        {
            // OnInitialised only checks whether this has text; its value goes into CoyIdFONumber
            // after the company id.
            get { return Entity != null ? Entity.FreightOrderNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FreightOrderNumber, value))
                    {
                        Entity.FreightOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FreightOrderNumber);
                }
            }
        }

        public string CertificateStatus
        {
            // Compared as raw text with the PartialSurveyorApproval key, so its casing and spacing
            // must match that key exactly for the pending flag to be set.
            get { return Entity != null ? Entity.CertificateStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateStatus, value))
                    {
                        Entity.CertificateStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CertificateStatus);
                }
            }
        }
    }
}
