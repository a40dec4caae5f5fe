/*
 * Exposes the fields of one wrapped supplier-order entity as bindable properties, so a view reads
 * and edits that entity directly. Every property follows one pattern. The getter reads the entity,
 * or returns null or false when there is none. The setter writes through only when an entity is
 * present and the value differs, then marks the wrapper dirty and raises change notification. No
 * value is cached here, so the wrapped entity is the single store and swapping it in the base
 * wrapper changes what every property reports.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The inherited Entity, AddConditionalIsDirty and RaisePropertyChanged are the only state and
    /// hooks these properties use. Any new field should copy the same guard, compare, write, dirty
    /// and notify order.
    /// </summary>
    public class EntitySupplierOrderDetailsViewModel : BaseEntityWrapper<EntitySupplierOrderDetails>
    {
        /// <summary>
        /// This property shows the pattern the other nineteen repeat, so a change to how writes are
        /// tracked has to be made in each of them.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                // Returning null when no entity is attached lets a binding render an empty field
                // instead of throwing before the wrapper has been given an entity.
                return Entity == null ? null : Entity.AccountingCompanyId;
            }
            set
            {
                // A set with no entity attached is silently dropped, and no notification is
                // raised, so the bound control keeps showing whatever it last read.
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so setting null over null counts
                    // as no change. For strings the comparison is ordinal, so "abc" and "ABC"
                    // differ while two equal strings with different instances do not.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        // Dirty marking happens only inside the changed branch, so re-entering the
                        // same text does not flag the order as modified.
                        AddConditionalIsDirty();
                    }
                    // Notification sits outside the equality check, so listeners are told even
                    // when nothing changed, which lets a control re-read and reformat its value.
                    // The lambda form passes the property by reference rather than as a typed
                    // string.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string OrderNumber
        {
            get
            {
                return Entity == null ? null : Entity.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string SupplierOrderId
        {
            get
            {
                return Entity == null ? null : Entity.SupplierOrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderId);
                }
            }
        }
        public string SupplierCompanyId
        {
            get
            {
                return Entity == null ? null : Entity.SupplierCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyId, value))
                    {
                        Entity.SupplierCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCompanyId);
                }
            }
        }
        public string SupplierCompanyName
        {
            get
            {
                return Entity == null ? null : Entity.SupplierCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyName, value))
                    {
                        Entity.SupplierCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCompanyName);
                }
            }
        }
        public string SupplierOrderCurrency
        {
            get
            {
                return Entity == null ? null : Entity.SupplierOrderCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderCurrency, value))
                    {
                        Entity.SupplierOrderCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderCurrency);
                }
            }
        }
        /// <summary>
        /// Nullable flag with three states. Null is both the value for no entity and a legitimate
        /// unset state on the entity, and a reader cannot tell the two apart.
        /// </summary>
        public bool? IsSupplierOrdered
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsSupplierOrdered;
            }
            set
            {
                if (Entity != null)
                {
                    // Both nullable operands are boxed before comparison, so null against null is
                    // equal and null against false is not. Moving from unset to false therefore
                    // marks the wrapper dirty.
                    if (!object.Equals(Entity.IsSupplierOrdered, value))
                    {
                        Entity.IsSupplierOrdered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSupplierOrdered);
                }
            }
        }
        public bool? IsOrderAuthorised
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsOrderAuthorised;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOrderAuthorised, value))
                    {
                        Entity.IsOrderAuthorised = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOrderAuthorised);
                }
            }
        }
        public bool? IsCompleteQuote
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsCompleteQuote;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCompleteQuote, value))
                    {
                        Entity.IsCompleteQuote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompleteQuote);
                }
            }
        }
        /// <summary>
        /// Nullable amount passed through unchanged, with no rounding or range check applied here.
        /// </summary>
        public decimal? TotalCost
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.TotalCost;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, not by scale. Replacing 10.0 with
                    // 10.00 is treated as no change and leaves the dirty state alone, although the
                    // stored value keeps the old scale.
                    if (!object.Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCost);
                }
            }
        }
        public string SupplierOrderStatusId
        {
            get
            {
                return Entity == null ? null : Entity.SupplierOrderStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderStatusId, value))
                    {
                        Entity.SupplierOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderStatusId);
                }
            }
        }
        public string SupplierOrderStatusDescription
        {
            get
            {
                return Entity == null ? null : Entity.SupplierOrderStatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderStatusDescription, value))
                    {
                        Entity.SupplierOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderStatusDescription);
                }
            }
        }
        /// <summary>
        /// Non-nullable flag, so with no entity attached the getter reports false, which looks the
        /// same as an entity whose flag is false.
        /// </summary>
        public bool IsBelvito
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsBelvito;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed bool values compare by value, so assigning true twice marks the
                    // wrapper dirty only the first time.
                    if (!object.Equals(Entity.IsBelvito, value))
                    {
                        Entity.IsBelvito = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBelvito);
                }
            }
        }
        /// <summary>
        /// Behaves exactly like the neighbouring non-nullable flags. The reason text below is a
        /// separate field and is not cleared or required when this flag changes.
        /// </summary>
        public bool IsPreferred
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsPreferred;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPreferred, value))
                    {
                        Entity.IsPreferred = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPreferred);
                }
            }
        }
        /// <summary>
        /// Free text stored as given. Nothing here ties it to the preferred flag or trims it.
        /// </summary>
        public string SupplierPreferredReason
        {
            get
            {
                return Entity == null ? null : Entity.SupplierPreferredReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierPreferredReason, value))
                    {
                        Entity.SupplierPreferredReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierPreferredReason);
                }
            }
        }
        /// <summary>
        /// Like the other plain bool properties, a missing entity reads as false and a write to it
        /// is discarded.
        /// </summary>
        public bool IsContracted
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsContracted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContracted, value))
                    {
                        Entity.IsContracted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContracted);
                }
            }
        }
        /// <summary>
        /// Reads and writes the entity flag directly. No other property here reacts when it
        /// changes.
        /// </summary>
        public bool IsHazardous
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsHazardous;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHazardous, value))
                    {
                        Entity.IsHazardous = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHazardous);
                }
            }
        }
        /// <summary>
        /// Second nullable amount, held apart from the total. No sum of the two is computed in this
        /// wrapper.
        /// </summary>
        public decimal? FreightCost
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.FreightCost;
            }
            set
            {
                if (Entity != null)
                {
                    // A null value and a value of 0 are not equal under object.Equals, so clearing
                    // the field to null after it held 0 marks the wrapper dirty.
                    if (!object.Equals(Entity.FreightCost, value))
                    {
                        Entity.FreightCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightCost);
                }
            }
        }
        /// <summary>
        /// String passed through as entered, with no lookup or validation of the country value.
        /// </summary>
        public string SupplierCountry
        {
            get
            {
                return Entity == null ? null : Entity.SupplierCountry;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCountry, value))
                    {
                        Entity.SupplierCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCountry);
                }
            }
        }
        /// <summary>
        /// Notes are compared in full on each set, so long text is still diffed character by
        /// character before the entity is touched.
        /// </summary>
        public string SupplierNotes
        {
            get
            {
                return Entity == null ? null : Entity.SupplierNotes;
            }
            set
            {
                if (Entity != null)
                {
                    // An empty string and null count as different, so clearing a text box that
                    // produced "" over a stored null marks the order dirty even though nothing
                    // visible changed.
                    if (!object.Equals(Entity.SupplierNotes, value))
                    {
                        Entity.SupplierNotes = value;
                        AddConditionalIsDirty();
                    }
                    // Raised last, after the entity already holds the new value, so handlers that
                    // read this property back see the updated notes.
                    RaisePropertyChanged(() => SupplierNotes);
                }
            }
        }
    }
}
