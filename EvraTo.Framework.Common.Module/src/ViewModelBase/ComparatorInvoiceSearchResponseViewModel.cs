/*
 * Wraps a ComparatorInvoiceSearchResponse entity so that its fields can be bound as view-model
 * properties. Almost every property passes through to the entity in the same way. The getter
 * returns the type's default when Entity is null. The setter writes to the entity only when
 * Object.Equals says the value differs, and only then calls AddConditionalIsDirty; it raises a
 * change notification whenever an entity is present, even if the value did not change. Two
 * read-only properties, PONumber and Proforma, build display text from entity fields. They are
 * never announced by any setter here.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own. Every read and write goes through the Entity exposed by
    /// BaseEntityWrapper, so two wrappers around the same entity instance see each other's writes.
    /// </summary>
    public class ComparatorInvoiceSearchResponseViewModel : BaseEntityWrapper<ComparatorInvoiceSearchResponse>
    {
        /// <summary>
        /// Forwards the entity, the navigation context and isStartMarkingDirty to the base
        /// constructor. The other two base flags are fixed here, false before and true after, and
        /// no caller of this class can change them.
        /// </summary>
        public ComparatorInvoiceSearchResponseViewModel(ComparatorInvoiceSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true. Callers
        /// that need the other setting must use the longer overload.
        /// </summary>
        public ComparatorInvoiceSearchResponseViewModel(ComparatorInvoiceSearchResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }



        #region Properties

        /// <summary>
        /// Builds a combined order label from two entity fields. For example, AccountingCompanyId
        /// "C1" and OrderNumber "4500" give "C1 - 4500". OrderNumber is the only field checked. A
        /// null AccountingCompanyId still yields " - 4500", because C# string concatenation treats
        /// null as empty.
        /// </summary>
        public string PONumber
        {
            get
            {
                // A null or empty OrderNumber, or a missing entity, produces null rather than a
                // dangling " - ". A bound control can therefore show a blank cell.
                if (Entity != null && !string.IsNullOrEmpty(Entity.OrderNumber))
                {
                    return Entity.AccountingCompanyId + " - " + Entity.OrderNumber;
                }
                else
                {
                    // No setter in this class raises a change for PONumber. Changing OrderNumber
                    // or AccountingCompanyId through their setters only notifies those two names.
                    return null;
                }

            }
        }

        /// <summary>
        /// Maps the nullable IsProforma flag to a Yes/No string. The test is "!= true", so both
        /// false and null give "No"; only true gives "Yes".
        /// </summary>
        public string Proforma
        {

            get
            {
                // When Entity is null the condition fails and the else branch runs. A wrapper with
                // no entity therefore reports "Yes", not "No".
                if (Entity != null && Entity.IsProforma != true)
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
        }

        /// <summary>
        /// All the pass-through properties below follow this pattern. Reading with no entity
        /// returns default(T), which is null here. Writing with no entity is ignored with no
        /// notification. Writing a value that is already stored raises a notification but leaves
        /// the dirty state alone.
        /// </summary>
        public JournalType? JournalType
        {
            get
            {
                return Entity == null ? default(JournalType?) : Entity.JournalType;
            }
            set
            {
                // Without an entity there is nowhere to store the value. The whole setter body is
                // skipped, including the change notification.
                if (Entity != null)
                {
                    // Object.Equals on the boxed nullable enum treats two nulls as equal. Setting
                    // null over null therefore does not mark the view model dirty, while setting a
                    // value over null does.
                    if (!Object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        // Only a real change reaches this call. Re-assigning the current value
                        // never marks dirty, whatever the base class does with the call.
                        AddConditionalIsDirty();
                    }
                    // This notification sits outside the equality check, so it fires even when
                    // nothing changed. Bound controls re-read the value on every set.
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        /// <summary>
        /// Object.Equals on strings compares contents, so a new string equal to the stored one is
        /// not a change. Null and "" are different values, however: setting "" over null marks
        /// dirty.
        /// </summary>
        public string InvoiceHeaderId
        {
            get
            {
                return Entity == null ? default(string) : Entity.InvoiceHeaderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns default(DateTime), which is DateTime.MinValue, not
        /// null. A view cannot tell "no entity" from a real minimum date.
        /// </summary>
        public DateTime SupplierInvoiceDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.SupplierInvoiceDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Re-setting the same
                    // instant with a different Kind is therefore not treated as a change.
                    if (!Object.Equals(Entity.SupplierInvoiceDate, value))
                    {
                        Entity.SupplierInvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierInvoiceDate);
                }
            }
        }

        /// <summary>
        /// Decimal equality is by value and ignores scale. Replacing 1.0 with 1.00 is not a change
        /// and does not mark dirty, although the stored scale stays as before.
        /// </summary>
        public decimal? LocalAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.LocalAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LocalAmount, value))
                    {
                        Entity.LocalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalAmount);
                }
            }
        }
        /// <summary>
        /// Stores whatever string is given. Nothing here checks the currency code or ties it to the
        /// amounts on this object.
        /// </summary>
        public string InvoiceCurrency
        {
            get
            {
                return Entity == null ? default(string) : Entity.InvoiceCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceCurrency, value))
                    {
                        Entity.InvoiceCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCurrency);
                }
            }
        }
        /// <summary>
        /// With no entity the getter returns the enum value whose underlying number is zero. That
        /// value is returned whether or not it is a named member of InvoiceComparatorStatus.
        /// </summary>
        public InvoiceComparatorStatus ComparatorInvoiceStatus
        {
            get
            {
                return Entity == null ? default(InvoiceComparatorStatus) : Entity.ComparatorInvoiceStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // Enum values are boxed before comparison. Equality holds only when both the
                    // enum type and the underlying number match, which is always true between two
                    // values read through this property.
                    if (!Object.Equals(Entity.ComparatorInvoiceStatus, value))
                    {
                        Entity.ComparatorInvoiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorInvoiceStatus);
                }
            }
        }
        /// <summary>
        /// This property and the next few identifier and name properties are plain string
        /// pass-throughs. They follow the same rules as InvoiceHeaderId: content comparison, and
        /// null distinct from "".
        /// </summary>
        public string InvoiceComparatorId
        {
            get
            {
                return Entity == null ? default(string) : Entity.InvoiceComparatorId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceComparatorId, value))
                    {
                        Entity.InvoiceComparatorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceComparatorId);
                }
            }
        }
        public string InvoiceDocumentId
        {
            get
            {
                return Entity == null ? default(string) : Entity.InvoiceDocumentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }
        /// <summary>
        /// The vessel name is stored on its own. No ID property for the vessel is exposed here, so
        /// nothing keeps it in step with any other field.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string SupplierName
        {
            get
            {
                return Entity == null ? default(string) : Entity.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// InvoiceNumber is independent of InvoiceHeaderId and InvoiceDocumentId. Setting one never
        /// updates or validates the others.
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.InvoiceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        /// <summary>
        /// Feeds PONumber, but only the OrderNumber notification is raised here. A view bound to
        /// PONumber needs another trigger to refresh after this setter runs.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// Also feeds PONumber as the text before " - ". As with OrderNumber, only this property's
        /// own name is announced.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity == null ? default(string) : Entity.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Nullable, so with no entity, or with a limit the entity never set, the getter returns
        /// null. No comparison against any invoice amount happens in this class.
        /// </summary>
        public decimal? VesselLimit
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VesselLimit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselLimit, value))
                    {
                        Entity.VesselLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselLimit);
                }
            }
        }
        /// <summary>
        /// Stored independently of VesselLimit. Setting one leaves the other untouched, and no
        /// ordering between the two is enforced.
        /// </summary>
        public decimal? OfficeLimit
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.OfficeLimit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeLimit, value))
                    {
                        Entity.OfficeLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeLimit);
                }
            }
        }
        /// <summary>
        /// The name and ID pairs for superintendent, buyer and fleet manager are separate
        /// properties. Changing a name does not change the matching ID, and the reverse is also
        /// true.
        /// </summary>
        public string SuperintendentName
        {
            get
            {
                return Entity == null ? default(string) : Entity.SuperintendentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SuperintendentName, value))
                    {
                        Entity.SuperintendentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuperintendentName);
                }
            }
        }
        public string BuyerName
        {
            get
            {
                return Entity == null ? default(string) : Entity.BuyerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BuyerName, value))
                    {
                        Entity.BuyerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BuyerName);
                }
            }
        }
        public string FleetManagerName
        {
            get
            {
                return Entity == null ? default(string) : Entity.FleetManagerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetManagerName, value))
                    {
                        Entity.FleetManagerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerName);
                }
            }
        }
        /// <summary>
        /// The ID is stored as a string with no lookup. A mismatch with SuperintendentName is kept
        /// as given.
        /// </summary>
        public string SuperintendentId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SuperintendentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SuperintendentId, value))
                    {
                        Entity.SuperintendentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuperintendentId);
                }
            }
        }
        /// <summary>
        /// Independent of BuyerName. Each setter announces only its own property.
        /// </summary>
        public string BuyerId
        {
            get
            {
                return Entity == null ? default(string) : Entity.BuyerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BuyerId, value))
                    {
                        Entity.BuyerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BuyerId);
                }
            }
        }
        /// <summary>
        /// Independent of FleetManagerName, under the same rules as the other ID properties.
        /// </summary>
        public string FleetManagerId
        {
            get
            {
                return Entity == null ? default(string) : Entity.FleetManagerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetManagerId, value))
                    {
                        Entity.FleetManagerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerId);
                }
            }
        }

        /// <summary>
        /// Without an entity the getter returns the zero-valued PurchaseOrderStage. Stage and
        /// status are separate fields and are not checked against each other.
        /// </summary>
        public PurchaseOrderStage OrderStage
        {
            get
            {
                return Entity == null ? default(PurchaseOrderStage) : Entity.OrderStage;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }

        /// <summary>
        /// Returns the zero-valued PurchaseOrderStatus when there is no entity. Equality compares
        /// the boxed enum values.
        /// </summary>
        public PurchaseOrderStatus OrderStatus
        {
            get
            {
                return Entity == null ? default(PurchaseOrderStatus) : Entity.OrderStatus;
            }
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
        /// Order currency is held apart from InvoiceCurrency. No conversion or consistency check
        /// links the two here.
        /// </summary>
        public string OrderCurrency
        {
            get
            {
                return Entity == null ? default(string) : Entity.OrderCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderCurrency, value))
                    {
                        Entity.OrderCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderCurrency);
                }
            }
        }

        /// <summary>
        /// Nullable order amounts return null with no entity. The order and invoice amounts below
        /// are never added up or compared in this class.
        /// </summary>
        public decimal? OrderGoodsServiceAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.OrderGoodsServiceAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderGoodsServiceAmount, value))
                    {
                        Entity.OrderGoodsServiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderGoodsServiceAmount);
                }
            }
        }

        /// <summary>
        /// Stored as given. The value is not derived from OrderGoodsServiceAmount or any invoice
        /// figure.
        /// </summary>
        public decimal? OrderDeliveryAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.OrderDeliveryAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderDeliveryAmount, value))
                    {
                        Entity.OrderDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDeliveryAmount);
                }
            }
        }

        /// <summary>
        /// Invoice goods amount in the invoice's own currency. The USD field further down is a
        /// separate stored value, not computed from this one.
        /// </summary>
        public decimal? InvoiceGoodsServiceAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.InvoiceGoodsServiceAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceGoodsServiceAmount, value))
                    {
                        Entity.InvoiceGoodsServiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceGoodsServiceAmount);
                }
            }
        }

        /// <summary>
        /// Setting this does not update InvoiceDeliveryAmountInUSD. The two must be set separately
        /// to stay consistent.
        /// </summary>
        public decimal? InvoiceDeliveryAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.InvoiceDeliveryAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDeliveryAmount, value))
                    {
                        Entity.InvoiceDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDeliveryAmount);
                }
            }
        }

        /// <summary>
        /// Tax is stored on its own. No total including tax is computed here.
        /// </summary>
        public decimal? InvoiceTaxAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.InvoiceTaxAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTaxAmount, value))
                    {
                        Entity.InvoiceTaxAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTaxAmount);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so with no entity the getter returns false. That result looks the same as
        /// an entity that is really not authorised.
        /// </summary>
        public Boolean IsAuthorised
        {
            get
            {
                return Entity == null ? default(Boolean) : Entity.IsAuthorised;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAuthorised, value))
                    {
                        Entity.IsAuthorised = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuthorised);
                }
            }
        }

        /// <summary>
        /// Returns false with no entity. The boxed bools are compared by value, so only a real flip
        /// marks dirty.
        /// </summary>
        public Boolean IsPartInvoice
        {
            get
            {
                return Entity == null ? default(Boolean) : Entity.IsPartInvoice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsPartInvoice, value))
                    {
                        Entity.IsPartInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPartInvoice);
                }
            }
        }

        /// <summary>
        /// Returns 0 with no entity, which is indistinguishable from a stored level of 0. No range
        /// is enforced on the value set.
        /// </summary>
        public int AuthorisationLevel
        {
            get
            {
                return Entity == null ? default(int) : Entity.AuthorisationLevel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuthorisationLevel, value))
                    {
                        Entity.AuthorisationLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuthorisationLevel);
                }
            }
        }
        /// <summary>
        /// A non-nullable decimal, so the getter returns 0 rather than null with no entity. It
        /// differs from the nullable InvoiceDeliveryAmount, which can hold null.
        /// </summary>
        public decimal InvoiceDeliveryAmountInUSD
        {
            get
            {
                return Entity == null ? default(decimal) : Entity.InvoiceDeliveryAmountInUSD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDeliveryAmountInUSD, value))
                    {
                        Entity.InvoiceDeliveryAmountInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDeliveryAmountInUSD);
                }
            }
        }
        /// <summary>
        /// Also non-nullable and stored directly. It is never recalculated from
        /// InvoiceGoodsServiceAmount or InvoiceCurrency.
        /// </summary>
        public decimal InvoiceGoodsServiceAmountUSD
        {
            get
            {
                return Entity == null ? default(decimal) : Entity.InvoiceGoodsServiceAmountUSD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceGoodsServiceAmountUSD, value))
                    {
                        Entity.InvoiceGoodsServiceAmountUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceGoodsServiceAmountUSD);
                }
            }
        }
        /// <summary>
        /// Unlike VesselLimit and OfficeLimit, this limit is non-nullable. It reads as 0 when there
        /// is no entity.
        /// </summary>
        public decimal FreightLimit
        {
            get
            {
                return Entity == null ? default(decimal) : Entity.FreightLimit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightLimit, value))
                    {
                        Entity.FreightLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightLimit);
                }
            }
        }
        /// <summary>
        /// Nullable date, so with no entity or no stored date the getter returns null. This differs
        /// from SupplierInvoiceDate, which falls back to MinValue.
        /// </summary>
        public DateTime? SupplierDeliveryDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.SupplierDeliveryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierDeliveryDate, value))
                    {
                        Entity.SupplierDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierDeliveryDate);
                }
            }
        }
        /// <summary>
        /// Stored flag only. It is not derived from whether OrderNumber is empty, so it can
        /// disagree with PONumber being null.
        /// </summary>
        public Boolean IsOrderExists
        {
            get
            {
                return Entity == null ? default(Boolean) : Entity.IsOrderExists;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsOrderExists, value))
                    {
                        Entity.IsOrderExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOrderExists);
                }
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue with no entity, like the other non-nullable dates.
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.CreatedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        /// <summary>
        /// A stored due date. AgedDays is not recalculated when this changes.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Kept as a stored integer rather than computed from DueDate or CreatedDate. It returns 0
        /// with no entity.
        /// </summary>
        public int AgedDays
        {
            get
            {
                return Entity == null ? default(int) : Entity.AgedDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AgedDays, value))
                    {
                        Entity.AgedDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgedDays);
                }
            }
        }

        /// <summary>
        /// Nullable packaging amount, independent of the delivery and goods amounts above.
        /// </summary>
        public decimal? InvoicePackagingAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.InvoicePackagingAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicePackagingAmount, value))
                    {
                        Entity.InvoicePackagingAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePackagingAmount);
                }
            }
        }

        /// <summary>
        /// Feeds the Proforma text, but only IsProforma is announced. A view bound to Proforma is
        /// not told when this setter changes it.
        /// </summary>
        public bool? IsProforma
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsProforma;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable bool comparison treats null and false as different. Moving from
                    // null to false marks dirty even though Proforma reads "No" both before and
                    // after.
                    if (!Object.Equals(Entity.IsProforma, value))
                    {
                        Entity.IsProforma = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProforma);
                }
            }
        }

        /// <summary>
        /// A plain string pass-through, compared by content like the other identifiers.
        /// </summary>
        public string EttId
        {
            get
            {
                return Entity == null ? default(string) : Entity.EttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        /// <summary>
        /// The last pass-through. With no entity it returns null, and setting it is ignored.
        /// </summary>
        public string OrderProjectDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.OrderProjectDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderProjectDescription, value))
                    {
                        Entity.OrderProjectDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderProjectDescription);
                }
            }
        }


        #endregion
    }
}
