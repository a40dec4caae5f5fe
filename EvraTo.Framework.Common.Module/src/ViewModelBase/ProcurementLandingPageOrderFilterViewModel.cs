/*
 * Exposes a procurement landing page order filter entity to data binding as a set of pass-through
 * properties: every getter reads the matching member of the wrapped Entity and every setter writes
 * back to it. Each setter runs the same steps in order: do nothing when no entity is wrapped,
 * compare the old and new value, store the value and flag the wrapper dirty only on a real change,
 * then raise a change notification either way. Identifier strings and nullable enum selections sit
 * beside a long run of boolean flags. With no entity wrapped, strings and enums read as null and
 * flags read as false.
 */
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ProcurementLandingPageOrderFilterViewModel : BaseEntityWrapper<ProcurementLandingPageOrderFilter>
    {
        private bool _isTotalInvoices = false;
        private bool _isDisputedInvoices = false;

        /// <summary>
        /// Accounting company identifier on the wrapped entity. This getter and setter pair is the
        /// template every other property in the class repeats, changing only the member name and
        /// the empty default.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                // With no entity wrapped the getter yields null instead of throwing, so a binding
                // that reads it before an entity is assigned simply sees null.
                return this.Entity != null ? this.Entity.AccountingCompanyId : null;
            }
            set
            {
                // When Entity is null the assigned value is dropped silently and no notification
                // is raised, so a later read still returns null.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by ordinal value. Assigning "A" over "A"
                    // leaves the dirty state alone, while "a" over "A" counts as a change.
                    if (!Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        // Dirty marking happens only inside the change branch, and the bookkeeping
                        // itself is handed to the base wrapper.
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so it fires on every
                    // assignment while an entity is wrapped, including writes of the same value.
                    this.RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Vessel identifier, with the same compare, store and notify sequence as
        /// AccountingCompanyId and null as the unwrapped value.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Nullable enum selection. object.Equals boxes both sides, so null over null is no change,
        /// while null to a stage value, or one stage to another, marks the wrapper dirty.
        /// </summary>
        public PurchaseOrderStage? OrderStage
        {
            get
            {
                // Returns null both when no entity is wrapped and when the entity's stage is
                // unset, and a caller cannot tell these two cases apart.
                return this.Entity != null ? this.Entity.OrderStage : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OrderStage, value))
                    {
                        this.Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderStage);
                }
            }
        }
        /// <summary>
        /// Priority selection, handled like OrderStage, including the rule that null to a value
        /// counts as a change.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderPriority : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OrderPriority, value))
                    {
                        this.Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        /// <summary>
        /// Order type selection, with the same nullable enum comparison as OrderStage.
        /// </summary>
        public PurchaseOrderType? OrderType
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OrderType, value))
                    {
                        this.Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderType);
                }
            }
        }
        /// <summary>
        /// First of the boolean flags. Each flag reads false when no entity is wrapped, so an
        /// unwrapped filter looks the same as one with every flag cleared.
        /// </summary>
        public bool IsConfirmedOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsConfirmedOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bool comparison: true over true is no change, while false over true
                    // marks the wrapper dirty before the notification.
                    if (!Equals(this.Entity.IsConfirmedOrders, value))
                    {
                        this.Entity.IsConfirmedOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsConfirmedOrders);
                }
            }
        }
        /// <summary>
        /// Stored and compared on its own, with no link to IsConfirmedOrders; both flags can be
        /// true or both false at once.
        /// </summary>
        public bool IsNonConfirmedOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsNonConfirmedOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsNonConfirmedOrders, value))
                    {
                        this.Entity.IsNonConfirmedOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsNonConfirmedOrders);
                }
            }
        }
        /// <summary>
        /// Same flag pattern. Its setter raises a notification only for this property and never for
        /// related flags.
        /// </summary>
        public bool IsOverdueOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsOverdueOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsOverdueOrders, value))
                    {
                        this.Entity.IsOverdueOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOverdueOrders);
                }
            }
        }
        /// <summary>
        /// From here on the flags repeat the same pattern. Toggling any one of them marks the
        /// wrapper dirty on its own account, and nothing in this class keeps the flags mutually
        /// exclusive.
        /// </summary>
        public bool IsCancelPOStageOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCancelPOStageOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsCancelPOStageOrders, value))
                    {
                        this.Entity.IsCancelPOStageOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCancelPOStageOrders);
                }
            }
        }
        /// <summary>
        /// Stored separately from IsHoldOrders further down; setting one does not change the other.
        /// </summary>
        public bool IsHoldPOStageOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsHoldPOStageOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsHoldPOStageOrders, value))
                    {
                        this.Entity.IsHoldPOStageOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsHoldPOStageOrders);
                }
            }
        }
        public bool IsAuthorisePendingOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsAuthorisePendingOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsAuthorisePendingOrders, value))
                    {
                        this.Entity.IsAuthorisePendingOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAuthorisePendingOrders);
                }
            }
        }
        /// <summary>
        /// Each flag write raises its own notification, so setting several flags in a row produces
        /// one notification per property.
        /// </summary>
        public bool IsOpenOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsOpenOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsOpenOrders, value))
                    {
                        this.Entity.IsOpenOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOpenOrders);
                }
            }
        }
        public bool IsHoldOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsHoldOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsHoldOrders, value))
                    {
                        this.Entity.IsHoldOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsHoldOrders);
                }
            }
        }
        /// <summary>
        /// Stored separately from IsCancelPOStageOrders above; the two flags are compared and
        /// notified independently.
        /// </summary>
        public bool IsCancelOrder
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCancelOrder : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsCancelOrder, value))
                    {
                        this.Entity.IsCancelOrder = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCancelOrder);
                }
            }
        }
        public bool IsCloseOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCloseOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsCloseOrders, value))
                    {
                        this.Entity.IsCloseOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCloseOrders);
                }
            }
        }
        /// <summary>
        /// Menu item type, a nullable enum handled like OrderStage. The response view model exposes
        /// a non-nullable SummaryListType of this same enum type.
        /// </summary>
        public UserMenuItemType? UserMenuItemType
        {
            get
            {
                return this.Entity != null ? this.Entity.UserMenuItemType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.UserMenuItemType, value))
                    {
                        this.Entity.UserMenuItemType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UserMenuItemType);
                }
            }
        }
        /// <summary>
        /// Office identifier string, compared by ordinal value like the other identifier
        /// properties.
        /// </summary>
        public string OfficeIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.OfficeIdentifier : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OfficeIdentifier, value))
                    {
                        this.Entity.OfficeIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OfficeIdentifier);
                }
            }
        }
        /// <summary>
        /// Flag with the usual null-entity default of false.
        /// </summary>
        public bool IsTrackedOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsTrackedOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsTrackedOrders, value))
                    {
                        this.Entity.IsTrackedOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsTrackedOrders);
                }
            }
        }
        /// <summary>
        /// The property name matches the entity member it reads and writes. The notification name
        /// comes from the lambda below, so renaming the property also renames what bindings must
        /// listen for.
        /// </summary>
        public bool IsAdditionaInfoRequestedOtrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsAdditionaInfoRequestedOtrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsAdditionaInfoRequestedOtrders, value))
                    {
                        this.Entity.IsAdditionaInfoRequestedOtrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAdditionaInfoRequestedOtrders);
                }
            }
        }
        /// <summary>
        /// Equipment category identifier string. An empty string and null compare as different
        /// values here, so switching between them marks the wrapper dirty.
        /// </summary>
        public string EquipCategoryId
        {
            get
            {
                return this.Entity != null ? this.Entity.EquipCategoryId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EquipCategoryId, value))
                    {
                        this.Entity.EquipCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EquipCategoryId);
                }
            }
        }
        /// <summary>
        /// Remaining flags follow the same compare, store and notify steps with false as the
        /// unwrapped value.
        /// </summary>
        public bool IsAccrualsAdjAuthPendingOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsAccrualsAdjAuthPendingOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsAccrualsAdjAuthPendingOrders, value))
                    {
                        this.Entity.IsAccrualsAdjAuthPendingOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAccrualsAdjAuthPendingOrders);
                }
            }
        }
        public bool IsDryDockOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDryDockOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsDryDockOrders, value))
                    {
                        this.Entity.IsDryDockOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDryDockOrders);
                }
            }
        }
        /// <summary>
        /// Despite the name this is a bool flag like the others and holds no count.
        /// </summary>
        public bool IsProformaOrdCount
        {
            get
            {
                return this.Entity != null ? this.Entity.IsProformaOrdCount : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsProformaOrdCount, value))
                    {
                        this.Entity.IsProformaOrdCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsProformaOrdCount);
                }
            }
        }
        /// <summary>
        /// Last property. Adding a filter field means adding the matching member to the entity and
        /// copying this accessor pair, because getter and setter go straight to Entity with no
        /// local copy.
        /// </summary>
        public bool IsAuthPendingFreightOrders
        {
            get
            {
                return this.Entity != null ? this.Entity.IsAuthPendingFreightOrders : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsAuthPendingFreightOrders, value))
                    {
                        this.Entity.IsAuthPendingFreightOrders = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAuthPendingFreightOrders);
                }
            }
        }

    }
}
