/*
 * Wraps an OrderDeliveryDetailResponse so its fields can be bound and edited: every property reads
 * through to the entity, returning null or the type's default when there is none, and writes back
 * with change detection and dirty marking. OrderStatusColor derives a KPI colour from Status and
 * Priority. Two lazily created commands act on the order: one navigates to the vessel order
 * details when VesselId, OrderNumber and CoyId are filled in, the other loads the order's linked
 * defects once, by OrderId, into LinkedDefectList. Cleanup releases that list and the linked
 * defect command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View Model for <see cref="OrderDeliveryDetailResponse"/>
    /// </summary>
    public partial class OrderDeliveryDetailResponseViewModel : BaseEntityWrapper<OrderDeliveryDetailResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OrderDeliveryDetailResponseViewModel(OrderDeliveryDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OrderDeliveryDetailResponseViewModel(OrderDeliveryDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OrderDeliveryDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OrderDeliveryDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderDeliveryDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public OrderDeliveryDetailResponseViewModel()
        {
        }

        #region Private Variables

        /// <summary>
        /// Holds the loaded linked defects; null means not loaded yet, which is the condition that
        /// lets GetLinkedDefects run, and Cleanup resets it to null.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDefect> _linkedDefectList;
        /// <summary>
        /// Created on first read of LinkedDefectCommand and reused until Cleanup clears it.
        /// </summary>
        private RelayCommand _linkedDefectCommand;
        /// <summary>
        /// Created on first read of NavigateOrderDetailsCommand and reused afterwards.
        /// </summary>
        private RelayCommand _navigateOrderDetailsCommand;

        #endregion

        /// <summary>
        /// Gets or sets Vesselid
        /// </summary>
        public string VesselId
        {
            // One of the three values NavigateOrderDetails requires to be non-blank; reads null
            // when there is no entity.
            get
            {
                return this.Entity == null ? null : this.Entity.VesselId;
            }
            set
            {
                // Every setter in this class follows this pattern: without an entity nothing
                // happens at all; otherwise the value is written and AddConditionalIsDirty called
                // only when it differs by Object.Equals, while PropertyChanged is raised either
                // way, so assigning the same value notifies but does not mark dirty.
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Coyid
        /// </summary>
        public string CoyId
        {
            // Also required non-blank by NavigateOrderDetails and passed to the navigation service
            // as its third argument.
            get
            {
                return this.Entity == null ? null : this.Entity.CoyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Ordernumber
        /// </summary>
        public string OrderNumber
        {
            // Required non-blank by NavigateOrderDetails and passed to the navigation service as
            // its second argument.
            get
            {
                return this.Entity == null ? null : this.Entity.OrderNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }


        /// <summary>
        /// Gets or sets Orderid
        /// </summary>
        public string OrderId
        {
            // Sent as the OrderId of the linked defect request in GetLinkedDefects; changing it
            // after the list has loaded does not reload it, because loading only happens while
            // LinkedDefectList is null.
            get
            {
                return this.Entity == null ? null : this.Entity.OrderId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrderId, value))
                    {
                        this.Entity.OrderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderId);
                }
            }
        }


        /// <summary>
        /// Gets or sets Ptrid
        /// </summary>
        public string PtrId
        {
            // Passed to navigation as it is, null or blank included; unlike VesselId it is not
            // checked before navigating.
            get
            {
                return this.Entity == null ? null : this.Entity.PtrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }


        /// <summary>
        /// Gets or sets Pgrid
        /// </summary>
        public string PgrId
        {
            // Also passed to navigation unchecked, as the last argument.
            get
            {
                return this.Entity == null ? null : this.Entity.PgrId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Req Priority
        /// </summary>
        public PurchaseOrderPriority Priority
        {
            // An enum, so without an entity the getter returns default(PurchaseOrderPriority)
            // rather than null; OrderStatusColor turns Red only when this equals Emergency.
            get
            {
                return this.Entity == null ? default(PurchaseOrderPriority) : this.Entity.Priority;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals boxes both enum values and compares them by value, so setting
                    // an equal priority does not mark dirty.
                    if (!Object.Equals(this.Entity.Priority, value))
                    {
                        this.Entity.Priority = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Priority);
                }
            }
        }


        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        public PurchaseOrderStatus? Status
        {
            // Nullable, so it reads null both when there is no entity and when the entity has no
            // status; OrderStatusColor treats null as Yellow.
            get
            {
                return this.Entity == null ? default(PurchaseOrderStatus?) : this.Entity.Status;
            }
            set
            {
                // Neither this setter nor the Priority setter raises a change for
                // OrderStatusColor, so a bound colour is only recomputed when it is read again.
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets OrderName
        /// </summary>
        public string OrderName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OrderName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrderName, value))
                    {
                        this.Entity.OrderName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderName);
                }
            }
        }

        /// <summary>
        /// Gets or sets OrderType
        /// </summary>
        public PurchaseOrderType OrderType
        {
            // Like Priority, reads default(PurchaseOrderType) without an entity, so a missing
            // entity and a real default value look the same to callers.
            get
            {
                return this.Entity == null ? default(PurchaseOrderType) : this.Entity.OrderType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrderType, value))
                    {
                        this.Entity.OrderType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderType);
                }
            }
        }

        /// <summary>
        /// Gets or sets Departmentcode
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DepartmentShortCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DepartmentShortCode, value))
                    {
                        this.Entity.DepartmentShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets Department Name
        /// </summary>
        public string DepartmentName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DepartmentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets AccountCode
        /// </summary>
        public string AccountCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets Accountcodedescription
        /// </summary>
        public string AccountCodeDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountCodeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets Request Date
        /// </summary>
        public DateTime? RequestedDate
        {
            get
            {
                // Nullable date: reads null both without an entity and when the entity leaves it
                // unset; the other date properties below behave the same way.
                return this.Entity == null ? default(DateTime?) : this.Entity.RequestedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.RequestedDate, value))
                    {
                        this.Entity.RequestedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RequestedDate);
                }
            }
        }
		
		/// <summary>
        /// Gets or sets PurchaseOrderDate
        /// </summary>
        public DateTime? OrderDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.OrderDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets Expectedport
        /// </summary>
        public string ExpectedPort
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ExpectedPort;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ExpectedPort, value))
                    {
                        this.Entity.ExpectedPort = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExpectedPort);
                }
            }
        }

        /// <summary>
        /// Gets or sets Expecteddeliverydate
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.ExpectedDeliveryDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ExpectedDeliveryDate, value))
                    {
                        this.Entity.ExpectedDeliveryDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExpectedDeliveryDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets Receiveddate
        /// </summary>
        public DateTime? ReceivedDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.ReceivedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ReceivedDate, value))
                    {
                        this.Entity.ReceivedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReceivedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets Linked Defect
        /// </summary>
        public int? LinkedDefect
        {
            get
            {
                // Read straight from the entity; GetLinkedDefects does not use this value and
                // queries by OrderId instead.
                return this.Entity == null ? default(int?) : this.Entity.LinkedDefect;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LinkedDefect, value))
                    {
                        this.Entity.LinkedDefect = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LinkedDefect);
                }
            }
        }

        /// <summary>
        /// Gets or sets Isdeleted
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // Reads false without an entity, which cannot be told apart from an entity that is
                // not marked deleted.
                return this.Entity == null ? default(bool) : this.Entity.IsDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets status color kpi
        /// </summary>
        public KPI OrderStatusColor
        {
            // Computed on every read and never stored. Status decides first: with no status the
            // colour is Yellow whatever the priority; with a status, Emergency priority gives Red
            // and any other priority gives Green. For example Status set and Priority Emergency
            // gives Red, while Status null and Priority Emergency gives Yellow.
            get
            {
                if (Status.HasValue)
                {
                    if (Priority == PurchaseOrderPriority.Emergency)
                    {
                        return KPI.Red;
                    }
                    else
                    {
                        return KPI.Green;
                    }
                }
                else
                {
                    return KPI.Yellow;
                }
            }
        }

        #region Commands

        /// <summary>
        /// Linked Defect Cmd
        /// </summary>
        public RelayCommand LinkedDefectCommand
        {
            get
            {
                // The ?? assignment builds the command on first read and returns the same instance
                // afterwards; once Cleanup nulls the field, the next read builds a new one.
                return this._linkedDefectCommand ?? (this._linkedDefectCommand = new RelayCommand(ShowLinkedDefect));
            }
        }

        /// <summary>
        /// Show Order Details
        /// </summary>
        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            {
                // Built lazily on first read in the same way and reused afterwards.
                return this._navigateOrderDetailsCommand ?? (this._navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetails));
            }
        }
        #endregion

        #region Methods

        #region Linked Defect

        /// <summary>
        /// Navigate Order Details
        /// </summary>
        private void NavigateOrderDetails()
        {
            // Navigation happens only when VesselId, OrderNumber and CoyId are all non-blank;
            // otherwise the command silently does nothing. PtrId and PgrId are passed as they are,
            // together with the wrapper's ID.
            if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, this.ID, PtrId, PgrId);
            }
        }

        private void ShowLinkedDefect()
        {
            // The task is discarded, so the command returns at once; a failure other than
            // cancellation ends up on the discarded task instead of reaching the command.
            _ = GetLinkedDefects();
        }

        /// <summary>
        /// Get Linked Defects
        /// </summary>
        /// <returns></returns>
        private async System.Threading.Tasks.Task GetLinkedDefects()
        {
            // Loads only once per instance: any non-null list, even an empty one, skips the
            // request until Cleanup resets the field.
            if (this.LinkedDefectList == null)
            {
                // The busy counter is raised here and lowered in the finally block, so it stays
                // balanced whether the call succeeds, is cancelled or throws.
                this.AddIsBusy();

                // Any previous token is released before a new one is created, and the new token is
                // handed to the service call so the request can be cancelled.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                // Stays null when the call is cancelled, so cancellation falls through to the
                // empty-list branch below.
                List<LinkedDefect> linkedRequisition = null;
                try
                {
                    // The request filters by OrderId only, with DwoId left null.
                    var request = new GetLinkedDefectForRequisitionRequest()
                    {
                        OrderId = OrderId,
                        DwoId = null
                    };
                    linkedRequisition = await this.VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectForRequisition(request, token);
                }
                catch (OperationCanceledException)
                {
                    // Do Nothing
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A null or empty result still assigns an empty collection, which marks the list
                // as loaded; only an exception other than cancellation leaves the list null and
                // lets a later command retry. Example: a cancelled call leaves linkedRequisition
                // null, an empty collection is assigned, and further commands do nothing.
                if (linkedRequisition != null && linkedRequisition.Any())
                {
                    LinkedDefectList = new SpecialisedObservableCollection<LinkedDefect>(this.NavigationContext, linkedRequisition);
                }
                else
                {
                    this.LinkedDefectList = new SpecialisedObservableCollection<LinkedDefect>(this.NavigationContext);
                }
            }
        }

        #endregion

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up and drops the loaded list, which also re-enables loading, then clears the
            // linked defect command and runs base.Cleanup last.
            if (this._linkedDefectList != null)
            {
                this._linkedDefectList.Cleanup();
                this._linkedDefectList = null;
            }

            this._linkedDefectCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter stores and notifies without comparing; assigning null makes the next
        /// LinkedDefectCommand execution load again.
        /// </summary>
        public SpecialisedObservableCollection<LinkedDefect> LinkedDefectList
        {
            get { return _linkedDefectList; }
            set
            {
                _linkedDefectList = value;
                RaisePropertyChanged(() => LinkedDefectList);
            }
        }
    }
}
