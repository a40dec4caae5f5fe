/*
 * Wraps planned-maintenance request and response contracts in bindable view-model classes, one
 * class per contract type. Every property reads and writes a field of the wrapped Entity. When no
 * entity is held, a read returns the type's default and a write is ignored. A write that changes
 * the stored value calls AddConditionalIsDirty before raising the change notification, while
 * writing an equal value only raises the notification. Each class has the same five constructors,
 * which either wrap a supplied entity or create a new empty contract instance, and all of them
 * hand the flags on to the shared base wrapper.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Component Hierarchy
    /// <summary>
    /// View model over one node of a component hierarchy response; its properties pass straight
    /// through to the contract object held in Entity, and it keeps no state of its own.
    /// </summary>
    public class ComponentHierarchyResponseViewModel : BaseEntityWrapper<ComponentHierarchyResponse>
    {
        /// <summary>
        /// Sets the pattern that every property in this file follows: a null guard, a compare, a
        /// write, a dirty mark, then a notification.
        /// </summary>
        public string PtrId
        {
            // The null check keeps binding from throwing when no entity is attached; for a string
            // the default is null, so the view shows an empty value instead of failing.
            get { return Entity == null ? default : Entity.PtrId; }
            set
            {
                // With no entity there is nowhere to store the value, so the setter does nothing
                // at all, and it raises no notification either.
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value, case-sensitively, and
                    // accepts null on either side, so changing "Pump" to "Pump" is a no-op while
                    // changing "Pump" to "pump" counts as a change.
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        // The dirty mark is reached only after a real change has been written, so
                        // assigning the current value again leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the compare, so an equal write still refreshes
                    // bindings; the lambda names the property by expression rather than by a
                    // string literal.
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string PgrId
        {
            get { return Entity == null ? default : Entity.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string TopSystemAreaId
        {
            get { return Entity == null ? default : Entity.TopSystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }

        public string Name
        {
            get { return Entity == null ? default : Entity.Name; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string ParentId
        {
            get { return Entity == null ? default : Entity.ParentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentId);
                }
            }
        }

        public bool IsRoot
        {
            // For a bool, the fallback with no entity is false, so a view bound to IsRoot shows
            // the node as not a root until an entity is present.
            get { return Entity == null ? default : Entity.IsRoot; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRoot, value))
                    {
                        Entity.IsRoot = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRoot);
                }
            }
        }

        public int Index
        {
            // With no entity, Index reads as 0. That is the same value a real entity at position 0
            // returns, so a reader cannot tell the two cases apart from this value alone.
            get { return Entity == null ? default : Entity.Index; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares them by value; for example, setting
                    // Index from 3 to 3 skips the dirty mark, while setting it from 3 to 4 writes
                    // the new value and marks it.
                    if (!Equals(Entity.Index, value))
                    {
                        Entity.Index = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Index);
                }
            }
        }

        public bool IsDualFuelTypesApplicable
        {
            get { return Entity == null ? default : Entity.IsDualFuelTypesApplicable; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDualFuelTypesApplicable, value))
                    {
                        Entity.IsDualFuelTypesApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDualFuelTypesApplicable);
                }
            }
        }

        public bool IsCOCRequired
        {
            get { return Entity == null ? default : Entity.IsCOCRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCOCRequired, value))
                    {
                        Entity.IsCOCRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCOCRequired);
                }
            }
        }

        /// <summary>
        /// This shorter overload forwards true for isStartMarkingDirty, so callers who omit the
        /// flag get the same behaviour as passing true.
        /// </summary>
        public ComponentHierarchyResponseViewModel(ComponentHierarchyResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Wraps an entity the caller already owns, for example a server response. The third base
        /// argument is false here, whereas the overloads that create their own contract pass true,
        /// and the fifth argument is true in every overload in this file.
        /// </summary>
        public ComponentHierarchyResponseViewModel(ComponentHierarchyResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ComponentHierarchyResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a new, empty ComponentHierarchyResponse to wrap, so Entity is set from the start
        /// and the property setters can store values.
        /// </summary>
        public ComponentHierarchyResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentHierarchyResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Calls the base parameterless constructor with no entity supplied; the null guards in
        /// every accessor cover the case where Entity is left null.
        /// </summary>
        public ComponentHierarchyResponseViewModel() { }
    }
    #endregion
    
    #region Component History
    /// <summary>
    /// Bindable form of a component history query. Its properties hold the vessel, the component,
    /// two retrieval switches and an order type, which are read from the wrapped request.
    /// </summary>
    public class ComponentHistoryRequestViewModel : BaseEntityWrapper<ComponentHistoryRequest>
    {
        public string VesselId
        {
            get { return Entity == null ? default : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity == null ? default : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// A plain bool pass-through with the same guard and dirty rules as the others; this class
        /// does not link it to RetrieveChildComponentOrders.
        /// </summary>
        public bool RetrieveAllOrders
        {
            get { return Entity == null ? default : Entity.RetrieveAllOrders; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RetrieveAllOrders, value))
                    {
                        Entity.RetrieveAllOrders = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RetrieveAllOrders);
                }
            }
        }

        public bool RetrieveChildComponentOrders
        {
            get { return Entity == null ? default : Entity.RetrieveChildComponentOrders; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RetrieveChildComponentOrders, value))
                    {
                        Entity.RetrieveChildComponentOrders = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RetrieveChildComponentOrders);
                }
            }
        }

        /// <summary>
        /// An enum-typed property. With no entity it reads as the enum's zero value, which can be
        /// any named member or none.
        /// </summary>
        public PurchaseOrderType OrderType
        {
            get { return Entity == null ? default : Entity.OrderType; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both enum values and compares their underlying values, so
                    // picking the order type that is already selected raises the notification but
                    // does not mark the model dirty.
                    if (!Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }

        /// <summary>
        /// Forwards to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ComponentHistoryRequestViewModel(ComponentHistoryRequest entity, INavigationContext context) : this(entity, context, true) { }
        public ComponentHistoryRequestViewModel(ComponentHistoryRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ComponentHistoryRequestViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Builds a new ComponentHistoryRequest so that a query can be filled in from the screen
        /// before it is sent.
        /// </summary>
        public ComponentHistoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentHistoryRequest(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// A parameterless constructor that leaves entity setup to the base class, as in the other
        /// wrappers.
        /// </summary>
        public ComponentHistoryRequestViewModel() { }
    }
    #endregion
    #region ComponentPurchaseDetailRequestViewModel
    /// <summary>
    /// Smallest wrapper in the file: a purchase detail request carrying only a company id and a
    /// component id.
    /// </summary>
    public class ComponentPurchaseDetailRequestViewModel : BaseEntityWrapper<ComponentPurchaseDetailRequest>
    {
        /// <summary>
        /// The property keeps the contract's member name COYId unchanged, so bindings must use that
        /// exact casing.
        /// </summary>
        public string COYId
        {
            get { return Entity == null ? default : Entity.COYId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.COYId, value))
                    {
                        Entity.COYId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => COYId);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity == null ? default : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, matching the other wrappers.
        /// </summary>
        public ComponentPurchaseDetailRequestViewModel(ComponentPurchaseDetailRequest entity, INavigationContext context) : this(entity, context, true) { }
        public ComponentPurchaseDetailRequestViewModel(ComponentPurchaseDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ComponentPurchaseDetailRequestViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a new ComponentPurchaseDetailRequest to be filled in by the user.
        /// </summary>
        public ComponentPurchaseDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentPurchaseDetailRequest(), context, true, isStartMarkingDirty, true) { }

        public ComponentPurchaseDetailRequestViewModel() { }
    }
    #endregion
    #region ComponentPurchaseDetailResponseViewModel
    /// <summary>
    /// Wraps the purchase detail response, which holds the spare and service account codes, each
    /// with its description.
    /// </summary>
    public class ComponentPurchaseDetailResponseViewModel : BaseEntityWrapper<ComponentPurchaseDetailResponse>
    {
        /// <summary>
        /// Each code and its description are stored as separate fields, and setting one does not
        /// update the other, so a caller that changes a code is responsible for setting the
        /// matching description.
        /// </summary>
        public string SpareAccountCode
        {
            get { return Entity == null ? default : Entity.SpareAccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpareAccountCode, value))
                    {
                        Entity.SpareAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareAccountCode);
                }
            }
        }

        public string SpareAccountCodeDescription
        {
            get { return Entity == null ? default : Entity.SpareAccountCodeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpareAccountCodeDescription, value))
                    {
                        Entity.SpareAccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareAccountCodeDescription);
                }
            }
        }

        public string ServiceAccountCode
        {
            get { return Entity == null ? default : Entity.ServiceAccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceAccountCode, value))
                    {
                        Entity.ServiceAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceAccountCode);
                }
            }
        }

        public string ServiceAccountCodeDescription
        {
            get { return Entity == null ? default : Entity.ServiceAccountCodeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceAccountCodeDescription, value))
                    {
                        Entity.ServiceAccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceAccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// Uses the same forwarding pattern, with true as the default for isStartMarkingDirty.
        /// </summary>
        public ComponentPurchaseDetailResponseViewModel(ComponentPurchaseDetailResponse entity, INavigationContext context) : this(entity, context, true) { }
        public ComponentPurchaseDetailResponseViewModel(ComponentPurchaseDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ComponentPurchaseDetailResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a new ComponentPurchaseDetailResponse to wrap; the third base argument is true,
        /// as in every other overload that creates its own contract.
        /// </summary>
        public ComponentPurchaseDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentPurchaseDetailResponse(), context, true, isStartMarkingDirty, true) { }

        public ComponentPurchaseDetailResponseViewModel() { }
    }
    #endregion
    #region ComponentPurchaseHistoryResponseViewModel
    public partial class ComponentPurchaseHistoryResponseViewModel : BaseEntityWrapper<ComponentPurchaseHistoryResponse>
    {
        /// <summary>
        /// First member of the purchase history wrapper, which describes one order for a component:
        /// its identifiers, its status, its names, the port where it was received, a partial flag
        /// and the requisition number.
        /// </summary>
        public string OrderId
        {
            get { return Entity == null ? default : Entity.OrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity == null ? default : Entity.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string OrderNumber
        {
            get { return Entity == null ? default : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// An enum status property. With no entity, a read returns the zero value of
        /// PurchaseOrderStatus.
        /// </summary>
        public PurchaseOrderStatus OrderStatus
        {
            get { return Entity == null ? default : Entity.OrderStatus; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed enum values, so assigning a status identical to
                    // the current one does not mark the model dirty.
                    if (!Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        public string ComponentId
        {
            get { return Entity == null ? default : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity == null ? default : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string OrderName
        {
            get { return Entity == null ? default : Entity.OrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderName);
                }
            }
        }

        public string PortReceivedId
        {
            get { return Entity == null ? default : Entity.PortReceivedId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortReceivedId, value))
                    {
                        Entity.PortReceivedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortReceivedId);
                }
            }
        }

        public string PortReceivedName
        {
            get { return Entity == null ? default : Entity.PortReceivedName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortReceivedName, value))
                    {
                        Entity.PortReceivedName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortReceivedName);
                }
            }
        }

        /// <summary>
        /// IsPartial is typed as a string, not a bool, so its default is null and the compare is a
        /// case-sensitive string match; for example, "true" and "True" count as different values
        /// and would mark the model dirty.
        /// </summary>
        public string IsPartial
        {
            get { return Entity == null ? default : Entity.IsPartial; }
            set
            {
                if (Entity != null)
                {
                    // Uses the same string comparison as the other text properties, so it inherits
                    // the same case rules.
                    if (!Equals(Entity.IsPartial, value))
                    {
                        Entity.IsPartial = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPartial);
                }
            }
        }

        /// <summary>
        /// The requisition number is a string pass-through, handled by the same guard, compare and
        /// notify steps.
        /// </summary>
        public string RequisitionNumber
        {
            get { return Entity == null ? default : Entity.RequisitionNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequisitionNumber, value))
                    {
                        Entity.RequisitionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequisitionNumber);
                }
            }
        }

        /// <summary>
        /// Forwards to the overload that takes isStartMarkingDirty, passing true.
        /// </summary>
        public ComponentPurchaseHistoryResponseViewModel(ComponentPurchaseHistoryResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Wraps an existing history row, passing false as the third base argument, as the other
        /// overloads that take an entity do.
        /// </summary>
        public ComponentPurchaseHistoryResponseViewModel(ComponentPurchaseHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ComponentPurchaseHistoryResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Creates a new ComponentPurchaseHistoryResponse so that a view model exists even before
        /// any data is loaded.
        /// </summary>
        public ComponentPurchaseHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentPurchaseHistoryResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// A parameterless constructor; the accessors above return defaults if the base leaves
        /// Entity null.
        /// </summary>
        public ComponentPurchaseHistoryResponseViewModel() { }
    }
    #endregion
}
