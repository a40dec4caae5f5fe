/*
 * Wraps an OrderDeliveryDetails entity for binding, exposing each of its fields as a property that
 * reads straight from Entity and writes back to it. Every entity-backed setter follows one
 * pattern. It does nothing when Entity is null. Otherwise it writes the value and calls
 * AddConditionalIsDirty only when Object.Equals reports a change, then calls RaisePropertyChanged
 * for that property whether or not the value changed. When Entity is null, getters fall back to
 * null, a null nullable, false or the enum's default. IsLastIndex alone lives in a private field
 * on the wrapper and never touches the entity or the dirty state.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes the entity type, so Entity is typed as OrderDeliveryDetails and
    /// every property here reads its members directly without casting.
    /// </summary>
    public class OrderDeliveryDetailsViewModel: BaseEntityWrapper<OrderDeliveryDetails>
    {
        /// <summary>
        /// Hands the entity and navigation context to BaseEntityWrapper along with three flags
        /// whose meaning is defined there; nothing is copied out of the entity here, so later reads
        /// go to the live Entity.
        /// </summary>
        public OrderDeliveryDetailsViewModel(OrderDeliveryDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Backs IsLastIndex; it is the only state held by this wrapper itself rather than by
        /// Entity, and it starts false.
        /// </summary>
        private bool _isLastIndex;
        public string PortId
        {
            // Returns null both when Entity is missing and when the entity's PortId is null, so
            // callers cannot tell the two apart from this value.
            get { return Entity == null ? null : Entity.PortId; }
            set
            {
                if (Entity != null)
                {
                    // Static Object.Equals treats two nulls as equal and a null against a non-null
                    // as different, so clearing a value marks dirty but clearing it again does
                    // not; strings compare ordinally and case-sensitively, so "ab" over "AB" or ""
                    // over null counts as a change.
                    if(!Object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        // Reached only for a real change, so reassigning the current value never
                        // calls AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so listeners are notified even on a no-op
                    // assignment; with a null Entity neither this nor the write happens and the
                    // assignment is dropped silently.
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        /// <summary>
        /// PortName is stored separately from PortId; setting one leaves the other untouched, so
        /// keeping them in step is up to the caller.
        /// </summary>
        public string PortName
        {
            get { return Entity == null ? null : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public DateTime? ExpectedDate
        {
            // A missing Entity reads as null, the same as an entity with no expected date.
            get { return Entity == null ? default(DateTime?) : Entity.ExpectedDate; }
            set
            {
                if (Entity != null)
                {
                    // The boxed DateTime values compare by ticks alone, so assigning the same
                    // instant with a different Kind counts as unchanged and the entity keeps its
                    // old Kind.
                    if (!Object.Equals(Entity.ExpectedDate, value))
                    {
                        Entity.ExpectedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDate);
                }
            }
        }
        public DateTime? ReceivedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReceivedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
        /// <summary>
        /// OrderStatus and OrderPreviousStatus are independent entity fields; this setter does not
        /// copy the old status into OrderPreviousStatus.
        /// </summary>
        public PurchaseOrderStatus? OrderStatus
        {
            get { return Entity == null ? default(PurchaseOrderStatus?) : Entity.OrderStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        /// <summary>
        /// Written only through its own setter; nothing in this wrapper derives it from
        /// OrderStatus.
        /// </summary>
        public PurchaseOrderStatus? OrderPreviousStatus
        {
            get { return Entity == null ? default(PurchaseOrderStatus?) : Entity.OrderPreviousStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderPreviousStatus, value))
                    {
                        Entity.OrderPreviousStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPreviousStatus);
                }
            }
        }
        /// <summary>
        /// CompanyId and CompanyName, like the address and contact fields that follow, are plain
        /// pass-throughs with no validation or formatting applied.
        /// </summary>
        public string CompanyId
        {
            get { return Entity == null ? null : Entity.CompanyId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string CompanyName
        {
            get { return Entity == null ? null : Entity.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// Address, Town, State, Country and PostalCode are stored as five separate strings;
        /// nothing here composes or validates them as one address.
        /// </summary>
        public string Address
        {
            get { return Entity == null ? null : Entity.Address; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }
        public string Town
        {
            get { return Entity == null ? null : Entity.Town; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }
        public string State
        {
            get { return Entity == null ? null : Entity.State; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => State);
                }
            }
        }
        public string Country
        {
            get { return Entity == null ? null : Entity.Country; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }
        public string PostalCode
        {
            get { return Entity == null ? null : Entity.PostalCode; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostalCode);
                }
            }
        }
        /// <summary>
        /// Email, Telephone and Fax are passed through unchanged; no format check is applied before
        /// the write.
        /// </summary>
        public string Email
        {
            get { return Entity == null ? null : Entity.Email; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }
        public string Telephone
        {
            get { return Entity == null ? null : Entity.Telephone; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }
        public string Fax
        {
            get { return Entity == null ? null : Entity.Fax; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fax);
                }
            }
        }
        /// <summary>
        /// CompanyType and TypeOfCompany are two separate entity fields, an enum and a string;
        /// neither setter updates the other.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum? CompanyType
        {
            get { return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum?) : Entity.CompanyType; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.CompanyType, value))
                    {
                        Entity.CompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyType);
                }
            }
        }
        public string TypeOfCompany
        {
            get { return Entity == null ? null : Entity.TypeOfCompany; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.TypeOfCompany, value))
                    {
                        Entity.TypeOfCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeOfCompany);
                }
            }
        }
        /// <summary>
        /// Reads and sets the supplier rating on Entity.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating SupplierRating
        {
            // Unlike the nullable properties, a missing Entity reads here as the enum's zero
            // value, default(SupplierRating), rather than null.
            get { return Entity != null ? Entity.SupplierRating : default(EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierRating, value))
                    {
                        Entity.SupplierRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierRating);
                }
            }
        }
        /// <summary>
        /// Rating is a string kept apart from SupplierRating; changing either does not touch the
        /// other.
        /// </summary>
        public string Rating 
        {
            get { return Entity == null ? null : Entity.Rating; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Rating, value))
                    {
                        Entity.Rating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rating);
                }
            }
        }
        public string ProcurementType
        {
            get { return Entity == null ? null : Entity.ProcurementType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ProcurementType, value))
                    {
                        Entity.ProcurementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcurementType);
                }
            }
        }
        public bool IsBELVITO
            {
                // The null-conditional yields a nullable bool, which ?? turns into false when
                // Entity is null.
                get { return (Entity?.IsBELVITO ?? false); }
            set
            {
                if (Entity != null)
                {
                    // Both booleans are boxed and compared by value, so assigning true over true
                    // does nothing beyond the notification below.
                    if (!Object.Equals(Entity.IsBELVITO, value))
                    {
                        Entity.IsBELVITO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBELVITO);
                }
            }
        }
        public bool IsGroupCompany
        {
            // Same fallback as IsBELVITO: a missing Entity reads as false.
            get { return Entity == null ? false : Entity.IsGroupCompany; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsGroupCompany, value))
                    {
                        Entity.IsGroupCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsGroupCompany);
                }
            }
        }
        /// <summary>
        /// DefaultCurrency and Top1Currency are independent strings; no rule here ties one to the
        /// other or checks them against a currency list.
        /// </summary>
        public string DefaultCurrency
        {
            get { return Entity == null ? null : Entity.DefaultCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DefaultCurrency, value))
                    {
                        Entity.DefaultCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultCurrency);
                }
            }
        }
        public string Top1Currency
        {
            get { return Entity == null ? null : Entity.Top1Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Top1Currency, value))
                    {
                        Entity.Top1Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Top1Currency);
                }
            }
        }

        /// <summary>
        /// Held on the wrapper, not the entity, so it is not part of the entity's data and changing
        /// it never calls AddConditionalIsDirty.
        /// </summary>
        public bool IsLastIndex
        {
            get { return _isLastIndex; }
            set
            {
                // Written and announced without an equality check, so every assignment, including
                // one with the same value, raises a notification; it also works when Entity is
                // null.
                _isLastIndex = value;
                RaisePropertyChanged(() => IsLastIndex);
            }
        }
        /// <summary>
        /// Calls BaseEntityWrapper's parameterless constructor, so no entity or context is passed
        /// here; while Entity is null, getters return their fallbacks and setters are ignored.
        /// </summary>
        public OrderDeliveryDetailsViewModel()
        {
        }
    }
}
