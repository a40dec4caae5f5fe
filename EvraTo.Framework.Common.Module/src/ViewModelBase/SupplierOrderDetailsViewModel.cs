/*
 * Exposes each field of a SupplierOrderDetails entity as a bindable property, with no commands and
 * no extra state. Each getter reads through Entity with ?.: strings and nullable types give null
 * and the plain bool flags give false when no entity is attached. Each setter does nothing without
 * an entity. Otherwise it stores the value, calls AddConditionalIsDirty only when object.Equals
 * reports a change, and raises PropertyChanged either way. Unlike
 * SupplierDetailsForQuoteAuthorizationViewModel, its amounts TotalCost and FreightCost are
 * decimal? and pass null through instead of falling back to zero.
 */
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Only wraps the entity. There is no Cleanup override and no loaded data, so teardown is
    /// whatever BaseEntityWrapper does.
    /// </summary>
    public class SupplierOrderDetailsViewModel : BaseEntityWrapper<SupplierOrderDetails>
    {
        /// <summary>
        /// Reads null without an entity, so a binding sees the same value for no entity and for an
        /// entity whose id is unset.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return this.Entity?.AccountingCompanyId;
            }

            set
            {
                // Writes made before an entity is attached are lost; attaching one later does not
                // replay them.
                if (this.Entity != null)
                {
                    // Strings compare by content here, so writing an equal string held in a
                    // different instance adds no dirty mark.
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every write to an attached entity, even when the value did not
                    // change.
                    this.RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string OrderNumber
        {
            get
            {
                return this.Entity?.OrderNumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string SupplierOrderId
        {
            get
            {
                return this.Entity?.SupplierOrderId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierOrderId);
                }
            }
        }

        public string SupplierCompanyId
        {
            get
            {
                return this.Entity?.SupplierCompanyId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyId, value))
                    {
                        Entity.SupplierCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierCompanyId);
                }
            }
        }

        public string SupplierCompanyName
        {
            get
            {
                return this.Entity?.SupplierCompanyName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyName, value))
                    {
                        Entity.SupplierCompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierCompanyName);
                }
            }
        }

        public string SupplierOrderCurrency
        {
            get
            {
                return this.Entity?.SupplierOrderCurrency;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderCurrency, value))
                    {
                        Entity.SupplierOrderCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierOrderCurrency);
                }
            }
        }

        /// <summary>
        /// A bool? with no fallback: null, true and false are three distinct states, and null also
        /// stands for a missing entity.
        /// </summary>
        public bool? IsSupplierOrdered
        {
            get
            {
                return this.Entity?.IsSupplierOrdered;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Moving from null to false counts as a change, because object.Equals(null,
                    // false) is false, so the entity is updated and a dirty mark is added.
                    if (!object.Equals(Entity.IsSupplierOrdered, value))
                    {
                        Entity.IsSupplierOrdered = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsSupplierOrdered);
                }
            }
        }

        public bool? IsOrderAuthorised
        {
            get
            {
                return this.Entity?.IsOrderAuthorised;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsOrderAuthorised, value))
                    {
                        Entity.IsOrderAuthorised = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOrderAuthorised);
                }
            }
        }

        public bool? IsCompleteQuote
        {
            get
            {
                return this.Entity?.IsCompleteQuote;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsCompleteQuote, value))
                    {
                        Entity.IsCompleteQuote = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCompleteQuote);
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing entity and an entity with no cost both read as null rather than
        /// 0.
        /// </summary>
        public decimal? TotalCost
        {
            get
            {
                return this.Entity?.TotalCost;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed decimal? values. Null equals null, and amounts that
                    // differ only in scale, such as 10.5m and 10.50m, also count as equal, so in
                    // either case nothing is stored or marked dirty.
                    if (!object.Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TotalCost);
                }
            }
        }

        /// <summary>
        /// A nullable enum read straight from the entity, so null covers both a missing entity and
        /// an unset status.
        /// </summary>
        public PurchaseOrderStatus? SupplierOrderStatus
        {
            get
            {
                return this.Entity?.SupplierOrderStatus;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderStatus, value))
                    {
                        Entity.SupplierOrderStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierOrderStatus);
                }
            }
        }

        public bool IsBelvito
        {
            get
            {
                // Unlike the bool? flags above, the plain bool flags fall back to false when no
                // entity is attached.
                return this.Entity?.IsBelvito ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsBelvito, value))
                    {
                        Entity.IsBelvito = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsBelvito);
                }
            }
        }

        public bool IsPreferred
        {
            get
            {
                return this.Entity?.IsPreferred ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsPreferred, value))
                    {
                        Entity.IsPreferred = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsPreferred);
                }
            }
        }

        /// <summary>
        /// Stored separately from IsPreferred; nothing here clears this reason when IsPreferred is
        /// set to false.
        /// </summary>
        public string SupplierPreferredReason
        {
            get
            {
                return this.Entity?.SupplierPreferredReason;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierPreferredReason, value))
                    {
                        Entity.SupplierPreferredReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierPreferredReason);
                }
            }
        }

        public bool IsContracted
        {
            get
            {
                return this.Entity?.IsContracted ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsContracted, value))
                    {
                        Entity.IsContracted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsContracted);
                }
            }
        }

        /// <summary>
        /// PortName and PortId are separate fields, and setting one does not update the other.
        /// </summary>
        public string PortName
        {
            get
            {
                return this.Entity?.PortName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string PortId
        {
            get
            {
                return this.Entity?.PortId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PortId);
                }
            }
        }

        public bool IsHazardous
        {
            get
            {
                return this.Entity?.IsHazardous ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsHazardous, value))
                    {
                        Entity.IsHazardous = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsHazardous);
                }
            }
        }

        /// <summary>
        /// Nullable like TotalCost, so a missing entity reads as null. FreightCost and TotalCost
        /// are stored separately, and neither setter recalculates the other.
        /// </summary>
        public decimal? FreightCost
        {
            get
            {
                return this.Entity?.FreightCost;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.FreightCost, value))
                    {
                        Entity.FreightCost = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FreightCost);
                }
            }
        }

        public string SupplierCountry
        {
            get
            {
                return this.Entity?.SupplierCountry;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCountry, value))
                    {
                        Entity.SupplierCountry = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierCountry);
                }
            }
        }

        /// <summary>
        /// Like every property here, it raises PropertyChanged with a name taken from the lambda
        /// expression, so renaming the property also changes the name the event reports.
        /// </summary>
        public string SupplierNotes
        {
            get
            {
                return this.Entity?.SupplierNotes;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierNotes, value))
                    {
                        Entity.SupplierNotes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierNotes);
                }
            }
        }
    }
}
