/*
 * Presents a defect requisition entity to the view layer. Most properties read from and write to
 * the wrapped DefectRequisition, while VesselId and the three PurchaseOrder enum properties are
 * held in this object's own fields. Each entity-backed setter runs a Changing hook that may
 * rewrite the incoming value, stores it and marks the wrapper dirty only on a real change, and
 * then raises PropertyChanged. Priority, Status and OrderType are enums on the entity but are
 * exposed as key strings: GetKeyValue converts them out and SetPurchaseOrderEnum converts them
 * back in. Both constructors call OnInitialised, which copies those strings into the enum fields
 * that OrderStatusColor reads, and the navigation command opens order details once VesselId,
 * OrderNumber and CoyId are all present.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;
using DefectRequisition = EvraTo.Contracts.Custom.DefectManager.DefectRequisition;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectRequisitionViewModel : BaseEntityWrapper<DefectRequisition>
    {
        #region Members
        /// <summary>
        /// Not stored on the entity; only this wrapper holds it, and NavigateOrderDetails needs it
        /// to be non-blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The three enum fields are filled from the entity's key strings in OnInitialised. The
        /// Priority, Status and OrderType setters write only to the entity, so these fields keep
        /// their values until they are assigned directly.
        /// </summary>
        private PurchaseOrderPriority _purchaseOrderPriority;
        private PurchaseOrderStatus _purchaseOrderStatus;
        private PurchaseOrderType _purchaseOrderType;
        /// <summary>
        /// Stays null until NavigateOrderDetailsCommand is first read, then holds the one command
        /// instance that is reused.
        /// </summary>
        private RelayCommand _navigateOrderDetailsCommand;
        #endregion

        #region Properties

        /// <summary>
        /// To get order grid background color
        /// </summary>
        public KPI OrderStatusColor
        {
            // Reads the PurchaseOrderPriority field, not the entity's Priority text, so it
            // reflects the priority captured in OnInitialised or last assigned to that field.
            get
            {
                // The Status setter stores blank text as null, so clearing the status yields
                // KPI.Unknown whatever the priority is.
                if (Status != null)
                {
                    // Example: a non-null Status with the field at Urgent gives KPI.Medium; a
                    // non-null Status with any other priority gives KPI.Low.
                    if (PurchaseOrderPriority == PurchaseOrderPriority.Urgent)
                    {
                        return KPI.Medium;
                    }
                    else
                        return KPI.Low;
                }
                else return KPI.Unknown;
            }
        }

        /// <summary>
        /// VesselId
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            // Set is given the field by reference so it can assign it and raise the notification
            // for VesselId. This works even when no entity is wrapped.
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        /// <summary>
        /// Held here rather than on the entity; OrderStatusColor is its reader in this class.
        /// </summary>
        public PurchaseOrderPriority PurchaseOrderPriority
        {
            get { return _purchaseOrderPriority; }
            set { Set(() => PurchaseOrderPriority, ref _purchaseOrderPriority, value); }
        }
        public PurchaseOrderStatus PurchaseOrderStatus
        {
            get { return _purchaseOrderStatus; }
            set { Set(() => PurchaseOrderStatus, ref _purchaseOrderStatus, value); }
        }
        public PurchaseOrderType PurchaseOrderType
        {
            get { return _purchaseOrderType; }
            set { Set(() => PurchaseOrderType, ref _purchaseOrderType, value); }
        }
        public string DrqId
        {
            // Returns null rather than failing when no entity is wrapped. The setter likewise
            // ignores assignments in that case, so a value set without an entity is lost and no
            // notification is raised.
            get { return this.Entity == null ? null : this.Entity.DrqId; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook takes the value by ref and may replace it; the comparison and the
                    // write below use whatever value it leaves.
                    OnDrqIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning the current text neither marks the wrapper dirty nor calls
                    // OnDrqIdChanged.
                    if (!object.Equals(this.Entity.DrqId, value))
                    {
                        this.Entity.DrqId = value;
                        AddConditionalIsDirty();
                        OnDrqIdChanged();
                    }

                    // Raised on every assignment while an entity is wrapped, whether or not the
                    // value changed.
                    RaisePropertyChanged(() => this.DrqId);
                }
            }
        }
        public string DwoId
        {
            // Same flow as DrqId: the hook may rewrite the value, the entity is written and marked
            // dirty only on a change, and the notification is always raised.
            get { return this.Entity == null ? null : this.Entity.DwoId; }
            set
            {
                if (this.Entity != null)
                {
                    OnDwoIdChanging(ref value);
                    if (!object.Equals(this.Entity.DwoId, value))
                    {
                        this.Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }

                    RaisePropertyChanged(() => this.DwoId);
                }
            }
        }
        public string OrderId
        {
            get { return this.Entity == null ? null : this.Entity.OrderId; }
            set
            {
                if (this.Entity != null)
                {
                    OnOrderIdChanging(ref value);
                    if (!object.Equals(this.Entity.OrderId, value))
                    {
                        this.Entity.OrderId = value;
                        AddConditionalIsDirty();
                        OnOrderIdChanged();
                    }

                    RaisePropertyChanged(() => this.OrderId);
                }
            }
        }
        public string PgrId
        {
            get { return this.Entity == null ? null : this.Entity.PgrId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }

                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        public string PtrId
        {
            get { return this.Entity == null ? null : this.Entity.PtrId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }

                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
        /// <summary>
        /// CoyId is one of the three values that NavigateOrderDetails requires to be non-blank,
        /// together with VesselId and OrderNumber.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity == null ? null : this.Entity.CoyId; }
            set
            {
                if (this.Entity != null)
                {
                    OnCoyIdChanging(ref value);
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }

                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public string OrderNumber
        {
            // The order number is passed to navigation as it stands, so whatever text is stored
            // here is what the details view receives.
            get { return this.Entity == null ? null : this.Entity.OrderNumber; }
            set
            {
                if (this.Entity != null)
                {
                    OnOrderNumberChanging(ref value);
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }

                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }
        public string Priority
        {
            // Unlike Status, this uses no null-conditional, so with an entity present it always
            // goes through GetKeyValue to produce the key text.
            get { return this.Entity == null ? null : this.Entity.Priority.GetKeyValue(); }
            set
            {
                if (this.Entity != null)
                {
                    OnPriorityChanging(ref value);
                    // The text is turned back into the enum before comparing, so two strings that
                    // map to the same member count as no change. Blank text is not special-cased
                    // here as it is for Status; it goes to SetPurchaseOrderEnum like any other
                    // key.
                    var priority = (PurchaseOrderPriority)SetPurchaseOrderEnum(value, typeof(PurchaseOrderPriority));
                    if (!object.Equals(this.Entity.Priority, priority))
                    {
                        this.Entity.Priority = priority;
                        AddConditionalIsDirty();
                        OnPriorityChanged();
                    }

                    RaisePropertyChanged(() => this.Priority);
                }
            }
        }
        public string Status
        {
            // A null Status on the entity comes out as null text, which is what OrderStatusColor
            // tests.
            get { return this.Entity == null ? null : this.Entity.Status?.GetKeyValue(); }
            set
            {
                if (this.Entity != null)
                {
                    OnStatusChanging(ref value);
                    // Blank or whitespace text clears the status to null instead of being parsed,
                    // and any other text must map to a PurchaseOrderStatus member. Example:
                    // assigning whitespace while a status is stored sets null, marks the wrapper
                    // dirty, and turns OrderStatusColor to KPI.Unknown.
                    var status = string.IsNullOrWhiteSpace(value) ? (PurchaseOrderStatus?)null : (PurchaseOrderStatus)SetPurchaseOrderEnum(value, typeof(PurchaseOrderStatus));
                    if (!object.Equals(this.Entity.Status, status))
                    {
                        this.Entity.Status = status;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }

                    RaisePropertyChanged(() => this.Status);
                }
            }
        }
        public string OrderName
        {
            get { return this.Entity == null ? null : this.Entity.OrderName; }
            set
            {
                if (this.Entity != null)
                {
                    OnOrderNameChanging(ref value);
                    if (!object.Equals(this.Entity.OrderName, value))
                    {
                        this.Entity.OrderName = value;
                        AddConditionalIsDirty();
                        OnOrderNameChanged();
                    }

                    RaisePropertyChanged(() => this.OrderName);
                }
            }
        }
        public string OrderType
        {
            // Converted to its key string the same way as Priority.
            get { return this.Entity == null ? null : this.Entity.OrderType.GetKeyValue(); }
            set
            {
                if (this.Entity != null)
                {
                    OnOrderTypeChanging(ref value);
                    // Parsed back to the enum before comparing, as in the Priority setter, so an
                    // equivalent key leaves the entity untouched.
                    var orderType = (PurchaseOrderType)SetPurchaseOrderEnum(value, typeof(PurchaseOrderType));
                    if (!object.Equals(this.Entity.OrderType, orderType))
                    {
                        this.Entity.OrderType = orderType;
                        AddConditionalIsDirty();
                        OnOrderTypeChanged();
                    }

                    RaisePropertyChanged(() => this.OrderType);
                }
            }
        }
        public string DepartmentShortCode
        {
            get { return this.Entity == null ? null : this.Entity.DepartmentShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    OnDepartmentShortCodeChanging(ref value);
                    if (!object.Equals(this.Entity.DepartmentShortCode, value))
                    {
                        this.Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                        OnDepartmentShortCodeChanged();
                    }

                    RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }
        public string DepartmentName
        {
            get { return this.Entity == null ? null : this.Entity.DepartmentName; }
            set
            {
                if (this.Entity != null)
                {
                    OnDepartmentNameChanging(ref value);
                    if (!object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                        OnDepartmentNameChanged();
                    }

                    RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }
        public string AccountCode
        {
            get { return this.Entity == null ? null : this.Entity.AccountCode; }
            set
            {
                if (this.Entity != null)
                {
                    OnAccountCodeChanging(ref value);
                    if (!object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        AddConditionalIsDirty();
                        OnAccountCodeChanged();
                    }

                    RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }
        public string AccountCodeDescription
        {
            get { return this.Entity == null ? null : this.Entity.AccountCodeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    OnAccountCodeDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                        OnAccountCodeDescriptionChanged();
                    }

                    RaisePropertyChanged(() => this.AccountCodeDescription);
                }
            }
        }
        public System.DateTime? RequestedDate
        {
            get { return this.Entity == null ? null : this.Entity.RequestedDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnRequestedDateChanging(ref value);
                    // object.Equals on boxed DateTime values compares ticks only. Two dates that
                    // differ only in DateTimeKind therefore count as equal and are not written,
                    // and the same holds for the other date properties.
                    if (!object.Equals(this.Entity.RequestedDate, value))
                    {
                        this.Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                        OnRequestedDateChanged();
                    }

                    RaisePropertyChanged(() => this.RequestedDate);
                }
            }
        }
        public System.DateTime? OrderDate
        {
            get { return this.Entity == null ? null : this.Entity.OrderDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnOrderDateChanging(ref value);
                    if (!object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        AddConditionalIsDirty();
                        OnOrderDateChanged();
                    }

                    RaisePropertyChanged(() => this.OrderDate);
                }
            }
        }
        public string ExpectedPort
        {
            get { return this.Entity == null ? null : this.Entity.ExpectedPort; }
            set
            {
                if (this.Entity != null)
                {
                    OnExpectedPortChanging(ref value);
                    if (!object.Equals(this.Entity.ExpectedPort, value))
                    {
                        this.Entity.ExpectedPort = value;
                        AddConditionalIsDirty();
                        OnExpectedPortChanged();
                    }

                    RaisePropertyChanged(() => this.ExpectedPort);
                }
            }
        }
        public System.DateTime? ExpectedDeliveryDate
        {
            get { return this.Entity == null ? null : this.Entity.ExpectedDeliveryDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnExpectedDeliveryDateChanging(ref value);
                    if (!object.Equals(this.Entity.ExpectedDeliveryDate, value))
                    {
                        this.Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                        OnExpectedDeliveryDateChanged();
                    }

                    RaisePropertyChanged(() => this.ExpectedDeliveryDate);
                }
            }
        }
        public System.DateTime? ReceivedDate
        {
            get { return this.Entity == null ? null : this.Entity.ReceivedDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnReceivedDateChanging(ref value);
                    if (!object.Equals(this.Entity.ReceivedDate, value))
                    {
                        this.Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                        OnReceivedDateChanged();
                    }

                    RaisePropertyChanged(() => this.ReceivedDate);
                }
            }
        }
        public System.Int32? LinkedDefect
        {
            get { return this.Entity == null ? null : this.Entity.LinkedDefect; }
            set
            {
                if (this.Entity != null)
                {
                    OnLinkedDefectChanging(ref value);
                    // Null and a stored number are unequal, so clearing a linked defect does count
                    // as a change and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.LinkedDefect, value))
                    {
                        this.Entity.LinkedDefect = value;
                        AddConditionalIsDirty();
                        OnLinkedDefectChanged();
                    }

                    RaisePropertyChanged(() => this.LinkedDefect);
                }
            }
        }
        public bool IsDeleted
        {
            // Gives false rather than null when no entity is wrapped, because the property is a
            // plain bool.
            get { return this.Entity == null ? false : this.Entity.IsDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance. It is built without a can-execute check, so the guard against blank
                // fields lives inside NavigateOrderDetails.
                return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetails));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a fresh DefectRequisition. OnCreated runs before OnInitialised, so anything
        /// OnCreated puts on the entity is seen when the enum fields are filled.
        /// </summary>
        public DefectRequisitionViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectRequisition(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing requisition of the defect; its stored strings are mapped to the enums as
        /// for a new one.
        /// </summary>
        public DefectRequisitionViewModel(DefectRequisition entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Unlike the constructor for a new entity, this one does not call OnCreated.
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Fills the three enum fields from the entity's key strings, skipping each one whose text
        /// is blank so that field keeps its current value. The reads go through the getters, so a
        /// missing entity gives null text and all three are skipped.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(Priority))
                PurchaseOrderPriority = (PurchaseOrderPriority)SetPurchaseOrderEnum(Priority, typeof(PurchaseOrderPriority));
            if (!string.IsNullOrWhiteSpace(Status))
                PurchaseOrderStatus = (PurchaseOrderStatus)SetPurchaseOrderEnum(Status, typeof(PurchaseOrderStatus));
            if (!string.IsNullOrWhiteSpace(OrderType))
                PurchaseOrderType = (PurchaseOrderType)SetPurchaseOrderEnum(OrderType, typeof(PurchaseOrderType));
        }

        /// <summary>
        /// Converts a key string to a boxed member of enumType. EnumsHelper.GetEnumItemFromKeyValue
        /// supplies a name that System.Enum.Parse then resolves, and Enum.Parse throws if that name
        /// matches no member.
        /// </summary>
        private object SetPurchaseOrderEnum(string status, System.Type enumType)
        {
            // The null result needs both a non-enum type and blank text. Every caller in this
            // class passes an enum type, so each call reaches Enum.Parse; this is why the Status
            // setter and OnInitialised screen out blank text beforehand.
            if (!enumType.IsEnum && string.IsNullOrWhiteSpace(status))
                return null;
            else
                return System.Enum.Parse(enumType, EnumsHelper.GetEnumItemFromKeyValue(enumType, status));
        }
        /// <summary>
        /// Navigate to Order Details view
        /// </summary>
        void NavigateOrderDetails()
        {
            // VesselId, OrderNumber and CoyId must all be non-blank; otherwise the command does
            // nothing and reports nothing.
            if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                // ID comes from the base wrapper. PtrId and PgrId are passed as they are and may
                // be null, since only the three keys above are checked.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, this.ID, PtrId, PgrId);
            }
        }
        /// <summary>
        /// Each Changing hook receives the incoming value by ref, so an implementation can replace
        /// it before the setter compares and stores it. Each Changed hook runs only after a real
        /// change has been written and marked dirty. A hook that no part of the class implements
        /// has no effect, and its setter behaves as if the call were absent.
        /// </summary>
        partial void OnDrqIdChanging(ref string value);
        partial void OnDrqIdChanged();
        partial void OnDwoIdChanging(ref string value);
        partial void OnDwoIdChanged();
        partial void OnOrderIdChanging(ref string value);
        partial void OnOrderIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnOrderNumberChanging(ref string value);
        partial void OnOrderNumberChanged();
        /// <summary>
        /// The Priority, Status and OrderType Changing hooks see the raw key text before it is
        /// converted to the enum, so rewriting it changes which member is parsed.
        /// </summary>
        partial void OnPriorityChanging(ref string value);
        partial void OnPriorityChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnOrderNameChanging(ref string value);
        partial void OnOrderNameChanged();
        partial void OnOrderTypeChanging(ref string value);
        partial void OnOrderTypeChanged();
        partial void OnDepartmentShortCodeChanging(ref string value);
        partial void OnDepartmentShortCodeChanged();
        partial void OnDepartmentNameChanging(ref string value);
        partial void OnDepartmentNameChanged();
        partial void OnAccountCodeChanging(ref string value);
        partial void OnAccountCodeChanged();
        partial void OnAccountCodeDescriptionChanging(ref string value);
        partial void OnAccountCodeDescriptionChanged();
        /// <summary>
        /// The date hooks receive a nullable DateTime, so an implementation may also turn a date
        /// into null or null into a date before the comparison.
        /// </summary>
        partial void OnRequestedDateChanging(ref System.DateTime? value);
        partial void OnRequestedDateChanged();
        partial void OnOrderDateChanging(ref System.DateTime? value);
        partial void OnOrderDateChanged();
        partial void OnExpectedPortChanging(ref string value);
        partial void OnExpectedPortChanged();
        partial void OnExpectedDeliveryDateChanging(ref System.DateTime? value);
        partial void OnExpectedDeliveryDateChanged();
        partial void OnReceivedDateChanging(ref System.DateTime? value);
        partial void OnReceivedDateChanged();
        partial void OnLinkedDefectChanging(ref System.Int32? value);
        partial void OnLinkedDefectChanged();
        /// <summary>
        /// A replacement flag from this hook is compared with the entity's current flag, so forcing
        /// it back to the stored value leaves the wrapper clean.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
    }
}
