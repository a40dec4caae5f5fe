/*
 * Presents one InvoiceComparatorDetail record to a screen through one property per stored field,
 * and the class declares no fields of its own. Past the null check, each setter writes the field
 * and then calls AddConditionalIsDirty only when the static Object.Equals finds the new value
 * different from the stored one. It then raises a notification for that property whether or not
 * anything was written. Getters fall back to null for strings and nullable types, and to a fixed
 * value for the rest: the enum value 0, DateTime.MinValue, Decimal.Zero, 0 or false. No property
 * reads or writes another field, so ids and names, order and invoice amounts, and the USD figures
 * are never kept in step here, and the properties can be set in any order.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one InvoiceComparatorDetail record for binding. Every property reads from and writes
    /// to Entity directly, so the record always holds the latest edited values. While Entity is
    /// null, every setter does nothing and raises no notification.
    /// </summary>
    public class InvoiceComparatorDetailViewModel : BaseEntityWrapper<InvoiceComparatorDetail>
    {
        /// <summary>
        /// Hands the base no record. If Entity stays null, every getter returns its fallback and
        /// every setter only returns, with no notification.
        /// </summary>
        public InvoiceComparatorDetailViewModel() { }

        /// <summary>
        /// The fourth base argument, which the inventory view models fill from isStartMarkingDirty,
        /// is fixed at true here, and no overload lets a caller choose it.
        /// </summary>
        public InvoiceComparatorDetailViewModel(InvoiceComparatorDetail entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        /// <summary>
        /// This getter returns null both when Entity is null and when the stored date is empty, so
        /// a binding cannot tell the two cases apart.
        /// </summary>
        public DateTime? CreatedDate
        {
            get
            {
                return Entity?.CreatedDate;
            }
            set
            {
                // The guard comes first, so with no Entity the value is dropped before any
                // comparison. Nothing is notified, so the bound control is not told to re-read the
                // getter.
                if (Entity != null)
                {
                    // Object.Equals compares two nullable DateTime values by ticks only and
                    // ignores DateTimeKind. A value that differs only in Kind is treated as
                    // unchanged and is not written.
                    if (!Object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        // This is called only when the stored value actually changes, so setting
                        // the current value again does not mark the record as edited.
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change. A rejected or
                    // identical edit still makes the screen re-read this property.
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public String OrderId
        {
            get
            {
                return Entity?.OrderId;
            }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive. Null and an empty
                    // string count as different, so replacing one with the other marks the record
                    // as edited.
                    if (!Object.Equals(Entity.OrderId, value))
                    {
                        // The field is written before AddConditionalIsDirty runs, so anything it
                        // reads from Entity already sees the new OrderId.
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda form takes the name from the property itself. Renaming OrderId
                    // therefore keeps the notification name in step, which a literal string would
                    // not.
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }
        /// <summary>
        /// The property has the same name as its enum type. Inside this class, a plain JournalType
        /// refers to the property, not the type.
        /// </summary>
        public JournalType? JournalType
        {
            get
            {
                // Returns null both for a missing Entity and for a record with no journal type
                // stored, so bindings cannot tell the two apart.
                return Entity?.JournalType;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed nullable enums. Null differs from every member of the
                    // enum, including its default member.
                    if (!Object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }
        /// <summary>
        /// InvoiceId, InvoiceNumber and InvoiceDocumentId are separate fields. Each setter compares
        /// and writes only its own, so changing one leaves the others as they were.
        /// </summary>
        public String InvoiceId
        {
            get
            {
                return Entity?.InvoiceId;
            }
            set
            {
                if (Entity != null)
                {
                    // No trimming happens. " INV-1" over "INV-1" counts as a change because the
                    // leading space is compared like any other character.
                    if (!Object.Equals(Entity.InvoiceId, value))
                    {
                        Entity.InvoiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceId);
                }
            }
        }
        /// <summary>
        /// VesselName and VesselId are written independently. Setting one leaves the other
        /// unchanged, and nothing here keeps them matching.
        /// </summary>
        public String VesselName
        {
            get
            {
                return Entity?.VesselName;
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
        public String AllocatedUserName
        {
            get
            {
                // AllocatedUserName, AllocatedUserId and AllocatedUserRole come from three
                // separate entity fields. A screen can therefore show a name that no longer fits
                // the stored id.
                return Entity?.AllocatedUserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AllocatedUserName, value))
                    {
                        Entity.AllocatedUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedUserName);
                }
            }
        }
        public String OrderNumber
        {
            get
            {
                // OrderNumber is held apart from OrderId. The getter returns only what was stored
                // in this field and does not fall back to the other.
                return Entity?.OrderNumber;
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
        public String AccountingCompanyId
        {
            get
            {
                // The id is passed through as stored. No check against any list of companies is
                // made before writing.
                return Entity?.AccountingCompanyId;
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
        public String OrderSupplier
        {
            get
            {
                // OrderSupplier and PurchOrderSupplierId are independent, as are InvoiceSupplier
                // and InvoiceSupplierId. None of the four setters reads another field.
                return Entity?.OrderSupplier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderSupplier, value))
                    {
                        // The stored name is replaced whole. For example, "Supplier A" over
                        // "SUPPLIER A" writes and calls AddConditionalIsDirty, because case
                        // counts.
                        Entity.OrderSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderSupplier);
                }
            }
        }
        public PurchaseOrderStatus OrderStatus
        {
            get
            {
                // With no Entity, this returns the enum's default member rather than null. A
                // binding cannot tell a missing record from one that actually holds that status.
                return (Entity != null ? Entity.OrderStatus : default(PurchaseOrderStatus));
            }
            set
            {
                if (Entity != null)
                {
                    // Both values are boxed before comparison. Two members with the same
                    // underlying value count as equal, so the record is not marked as edited.
                    if (!Object.Equals(Entity.OrderStatus, value))
                    {
                        // Only equality with the current value decides the write. A move from any
                        // status to any other is accepted without a check that the move is
                        // allowed.
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        public PurchaseOrderPriority OrderPriority
        {
            get
            {
                // The fallback is the enum value 0, whether or not PurchaseOrderPriority declares
                // a member for it. A stored priority of 0 therefore reads the same as a missing
                // record.
                return (Entity != null ? Entity.OrderPriority : default(PurchaseOrderPriority));
            }
            set
            {
                if (Entity != null)
                {
                    // A value cast from an integer with no matching member is still accepted and
                    // written, since only equality with the stored value is checked.
                    if (!Object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        public String OrderCurrency
        {
            get
            {
                return Entity?.OrderCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    // Codes are compared as plain strings. "usd" over "USD" counts as a change,
                    // writes the entity and calls AddConditionalIsDirty, and nothing converts case
                    // first.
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
        /// Null means no value has been stored and is not the same as zero. Setting zero over null
        /// counts as a change.
        /// </summary>
        public Decimal? OrderGoodsServiceAmount
        {
            get
            {
                return Entity?.OrderGoodsServiceAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, not scale. For example, 10.0 and
                    // 10.00 are equal, so changing only the number of decimal places neither
                    // updates the record nor marks it as edited.
                    if (!Object.Equals(Entity.OrderGoodsServiceAmount, value))
                    {
                        Entity.OrderGoodsServiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderGoodsServiceAmount);
                }
            }
        }
        public Decimal? OrderDeliveryAmount
        {
            get
            {
                // Negative amounts are accepted as given. No range check is made before writing.
                return Entity?.OrderDeliveryAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // For example, 12.5m over null writes the entity and calls
                    // AddConditionalIsDirty, while 12.5m over 12.50m writes nothing yet still
                    // notifies.
                    if (!Object.Equals(Entity.OrderDeliveryAmount, value))
                    {
                        Entity.OrderDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDeliveryAmount);
                }
            }
        }
        public Decimal? OrderPackagingAmount
        {
            get
            {
                // Kept apart from InvoicePackagingAmount. Nothing in this class compares the order
                // amount with the invoice amount.
                return Entity?.OrderPackagingAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderPackagingAmount, value))
                    {
                        Entity.OrderPackagingAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPackagingAmount);
                }
            }
        }
        public String InvoiceNumber
        {
            get
            {
                // The getter passes the stored text straight through. Any formatting or trimming
                // for display is left to the binding.
                return Entity?.InvoiceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceNumber, value))
                    {
                        // An empty string over null is a change. Clearing a box that was never
                        // filled can still call AddConditionalIsDirty if the binding sends ""
                        // rather than null.
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public String PurchOrderSupplierId
        {
            get
            {
                return Entity?.PurchOrderSupplierId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PurchOrderSupplierId, value))
                    {
                        // Null and "" differ, so a supplier id cleared to "" is stored as "" and
                        // not as null.
                        Entity.PurchOrderSupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchOrderSupplierId);
                }
            }
        }
        public String InvoiceSupplierId
        {
            get
            {
                // Read straight from Entity. An InvoiceSupplierId that differs from
                // PurchOrderSupplierId is not flagged here.
                return Entity?.InvoiceSupplierId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceSupplierId, value))
                    {
                        Entity.InvoiceSupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSupplierId);
                }
            }
        }
        public String InvoiceSupplier
        {
            get
            {
                // Returns null for a missing Entity and for a record with no supplier name, the
                // same null fallback as every string property here.
                return Entity?.InvoiceSupplier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceSupplier, value))
                    {
                        Entity.InvoiceSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSupplier);
                }
            }
        }
        /// <summary>
        /// This date is not nullable. With no Entity, the getter returns DateTime.MinValue, and a
        /// screen showing that value may be showing a missing record rather than a real date.
        /// </summary>
        public DateTime InvoiceDate
        {
            get
            {
                return (Entity != null ? Entity.InvoiceDate : DateTime.MinValue);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs only in Kind
                    // leaves the stored date as it was.
                    if (!Object.Equals(Entity.InvoiceDate, value))
                    {
                        // The new date replaces the stored one in full, including its time of day.
                        // 09:00 and 17:00 on the same day differ and count as a change.
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public String InvoiceCurrency
        {
            get
            {
                // Not checked against OrderCurrency. The two fields can hold different codes, and
                // both are written as given.
                return Entity?.InvoiceCurrency;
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
        public Decimal? InvoiceGoodsServiceAmount
        {
            get
            {
                // The nullable amount and InvoiceGoodsServiceAmountUSD are separate fields.
                // Setting this one leaves the USD figure unchanged and raises no notification for
                // it.
                return Entity?.InvoiceGoodsServiceAmount;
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
        public Decimal? InvoiceDeliveryAmount
        {
            get
            {
                return Entity?.InvoiceDeliveryAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDeliveryAmount, value))
                    {
                        // Setting null over a stored 25m is a change. Object.Equals sees one side
                        // null, so null is written and AddConditionalIsDirty is called.
                        Entity.InvoiceDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDeliveryAmount);
                }
            }
        }
        public Decimal? InvoicePackagingAmount
        {
            get
            {
                return Entity?.InvoicePackagingAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicePackagingAmount, value))
                    {
                        // The packaging amount is not converted here. InvoicePackagingAmountInUSD
                        // keeps its old value until it is set through its own setter.
                        Entity.InvoicePackagingAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePackagingAmount);
                }
            }
        }
        public Decimal? InvoiceTaxAmount
        {
            get
            {
                // Null tax stays null rather than zero. Adding these nullable amounts with the
                // lifted + gives null when any part is null: 100m + null is null.
                return Entity?.InvoiceTaxAmount;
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
        public Decimal? InvoiceTotalAmount
        {
            get
            {
                // Not computed from the other invoice amounts. Parts of 100, 10, 5 and 15, which
                // sum to 130, can sit beside a stored total of 120, since the setter only checks
                // equality with the previous total.
                return Entity?.InvoiceTotalAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTotalAmount, value))
                    {
                        Entity.InvoiceTotalAmount = value;
                        // Because the total is written on its own, a later change to
                        // InvoiceTaxAmount leaves InvoiceTotalAmount exactly as it was.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTotalAmount);
                }
            }
        }
        /// <summary>
        /// The comparator's warning level for the invoice.
        /// </summary>
        public WarningPriority ComparatorWarningType
        {
            // With no Entity this returns WarningPriority value 0, the same as a record stored at
            // that level.
            get { return Entity != null ? Entity.ComparatorWarningType : default(WarningPriority); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComparatorWarningType, value))
                    {
                        Entity.ComparatorWarningType = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the level changed, so anything bound to the level
                    // re-reads it on every write.
                    RaisePropertyChanged(() => ComparatorWarningType);
                }
            }
        }
        /// <summary>
        /// Unlike InvoiceDeliveryAmount, this amount is not nullable. With no Entity it reads as
        /// zero, which cannot be told apart from a stored zero.
        /// </summary>
        public Decimal InvoiceDeliveryAmountInUSD
        {
            get
            {
                // Zero is returned when Entity is null, so sums built from these USD fields treat
                // a missing record as zero.
                return (Entity != null ? Entity.InvoiceDeliveryAmountInUSD : Decimal.Zero);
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
        public Decimal InvoicePackagingAmountInUSD
        {
            get
            {
                // Zero fallback. With Entity set and holding 0m, assigning 0m writes nothing but
                // still raises the notification.
                return (Entity != null ? Entity.InvoicePackagingAmountInUSD : Decimal.Zero);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicePackagingAmountInUSD, value))
                    {
                        Entity.InvoicePackagingAmountInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePackagingAmountInUSD);
                }
            }
        }
        public PurchaseOrderStage OrderStage
        {
            get
            {
                // Falls back to PurchaseOrderStage value 0. OrderStage is not tied to OrderStatus
                // or PrevOrderStatus by any code in this class.
                return (Entity != null ? Entity.OrderStage : default(PurchaseOrderStage));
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
        /// This limit is not nullable, unlike VesselLimit and OfficeLimit. A missing record reads
        /// as a limit of zero.
        /// </summary>
        public Decimal FreightLimit
        {
            get
            {
                return (Entity != null ? Entity.FreightLimit : Decimal.Zero);
            }
            set
            {
                if (Entity != null)
                {
                    // Compared by numeric value, so 500m over a stored 500.00m writes nothing. The
                    // stored scale, which decides how many decimals the value prints with, stays
                    // at 500.00.
                    if (!Object.Equals(Entity.FreightLimit, value))
                    {
                        Entity.FreightLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightLimit);
                }
            }
        }
        public String InvoiceDocumentId
        {
            get
            {
                // Holds an id only. No document is loaded or checked when it is read or written.
                return Entity?.InvoiceDocumentId;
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
        public String SuperintendentName
        {
            get
            {
                // SuperintendentName and SuperintendentId, like BuyerName and BuyerId, are
                // separate fields that nothing here keeps in agreement.
                return Entity?.SuperintendentName;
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
        public String BuyerName
        {
            get
            {
                // Writing a new buyer name leaves BuyerId as it was, and the two raise separate
                // notifications.
                return Entity?.BuyerName;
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
        public String SuperintendentId
        {
            get
            {
                return Entity?.SuperintendentId;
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
        public String BuyerId
        {
            get
            {
                return Entity?.BuyerId;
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
        public String AllocatedUserId
        {
            get
            {
                return Entity?.AllocatedUserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AllocatedUserId, value))
                    {
                        Entity.AllocatedUserId = value;
                        // A change to AllocatedUserId does not touch AllocatedUserRole. The role
                        // keeps its stored value until it is written through its own setter.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedUserId);
                }
            }
        }
        public InvoiceComparatorStatus StatusInComparator
        {
            get
            {
                // Falls back to InvoiceComparatorStatus value 0, so a missing record reads with
                // the same status as one stored at that value.
                return (Entity != null ? Entity.StatusInComparator : default(InvoiceComparatorStatus));
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusInComparator, value))
                    {
                        Entity.StatusInComparator = value;
                        // Any status value is accepted. Only equality with the current status
                        // decides whether the entity is written.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusInComparator);
                }
            }
        }
        public DateTime? SupplierDeliveryDate
        {
            get
            {
                // Nullable, unlike InvoiceDate and DueDate. A missing record and a record with no
                // delivery date both read as null instead of DateTime.MinValue.
                return Entity?.SupplierDeliveryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierDeliveryDate, value))
                    {
                        Entity.SupplierDeliveryDate = value;
                        // Both sides are nullable DateTime values. Null over a stored date is a
                        // change, and so is a date over null, while null over null writes nothing
                        // and only notifies.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierDeliveryDate);
                }
            }
        }
        public String Source
        {
            get
            {
                // Stored as free text. No set of allowed sources is enforced before writing.
                return Entity?.Source;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Source);
                }
            }
        }
        /// <summary>
        /// Null means no credit days are stored, and it differs from zero. Setting 0 over null
        /// marks the record as edited.
        /// </summary>
        public Int32? SupplierCreditDays
        {
            get
            {
                return Entity?.SupplierCreditDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierCreditDays, value))
                    {
                        // Negative day counts are written as given, and nothing here limits the
                        // range.
                        Entity.SupplierCreditDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCreditDays);
                }
            }
        }
        public Decimal InvoiceGoodsServiceAmountUSD
        {
            get
            {
                // Unlike the nullable InvoiceGoodsServiceAmount, this returns zero with no Entity.
                // The pair then reads as null for the amount and 0 for its USD form.
                return (Entity != null ? Entity.InvoiceGoodsServiceAmountUSD : Decimal.Zero);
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
        public String FleetManagerName
        {
            get
            {
                // FleetManagerName and FleetManagerId are written separately, so setting the id
                // leaves the name as it was.
                return Entity?.FleetManagerName;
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
        public String FleetManagerId
        {
            get
            {
                return Entity?.FleetManagerId;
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
        /// With no Entity, this reads as false, which is the same as a record that is stored as not
        /// authorised.
        /// </summary>
        public Boolean IsAuthorised
        {
            get
            {
                return (Entity != null ? Entity.IsAuthorised : false);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for Object.Equals. Writing true over a stored true
                    // leaves the record and the dirty state alone, yet still notifies.
                    if (!Object.Equals(Entity.IsAuthorised, value))
                    {
                        Entity.IsAuthorised = value;
                        // Runs only on a real flip, true to false or false to true.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuthorised);
                }
            }
        }
        public Boolean IsPartInvoice
        {
            get
            {
                return (Entity != null ? Entity.IsPartInvoice : false);
            }
            set
            {
                if (Entity != null)
                {
                    // IsPartInvoice and IsFinalInvoice are independent. Both can be true at once,
                    // since neither setter reads or clears the other.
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
        /// With no Entity, this reads as level 0. Any check that treats 0 as a real level also
        /// matches a missing record.
        /// </summary>
        public Int32 AuthorisationLevel
        {
            get
            {
                return (Entity != null ? Entity.AuthorisationLevel : 0);
            }
            set
            {
                if (Entity != null)
                {
                    // No range check is made. -1 or any large level is written as given once it
                    // differs from the stored level.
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
        /// Null means no vessel limit is stored. It is kept separate from zero, unlike the
        /// non-nullable limits in this class.
        /// </summary>
        public Decimal? VesselLimit
        {
            get
            {
                return Entity?.VesselLimit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselLimit, value))
                    {
                        Entity.VesselLimit = value;
                        // For example, 0m over null writes the entity and calls
                        // AddConditionalIsDirty, while null over null only raises the
                        // notification.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselLimit);
                }
            }
        }
        public Decimal? OfficeLimit
        {
            get
            {
                // OfficeLimit and VesselLimit are separate, and setting one never copies into the
                // other.
                return Entity?.OfficeLimit;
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
        public UserSecurityRole AllocatedUserRole
        {
            get
            {
                // Falls back to UserSecurityRole value 0, so a missing record reads with the same
                // role as a user stored at that value.
                return (Entity != null ? Entity.AllocatedUserRole : default(UserSecurityRole));
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AllocatedUserRole, value))
                    {
                        Entity.AllocatedUserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedUserRole);
                }
            }
        }
        /// <summary>
        /// Like InvoiceDate, this date falls back to DateTime.MinValue when there is no Entity.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return (Entity != null ? Entity.DueDate : DateTime.MinValue);
            }
            set
            {
                if (Entity != null)
                {
                    // Not checked against InvoiceDate. A due date earlier than the invoice date is
                    // written as given.
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public Boolean IsFinalInvoice
        {
            get
            {
                return (Entity != null ? Entity.IsFinalInvoice : false);
            }
            set
            {
                if (Entity != null)
                {
                    // Writing true here leaves IsPartInvoice unchanged. Writing false over a
                    // stored false does not call AddConditionalIsDirty.
                    if (!Object.Equals(Entity.IsFinalInvoice, value))
                    {
                        Entity.IsFinalInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFinalInvoice);
                }
            }
        }
        /// <summary>
        /// With no Entity, this reads as false, so a screen bound to it offers no delete action
        /// until a record is attached.
        /// </summary>
        public Boolean CanInvDelete
        {
            get
            {
                return (Entity != null ? Entity.CanInvDelete : false);
            }
            set
            {
                if (Entity != null)
                {
                    // The setter is public and follows the same compare, write and dirty path as
                    // the data fields. Changing the flag from a binding therefore counts as an
                    // edit of the record.
                    if (!Object.Equals(Entity.CanInvDelete, value))
                    {
                        Entity.CanInvDelete = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanInvDelete);
                }
            }
        }
        /// <summary>
        /// With no Entity, this returns the same default member as OrderStatus, so the two read as
        /// equal.
        /// </summary>
        public PurchaseOrderStatus PrevOrderStatus
        {
            get
            {
                return (Entity != null ? Entity.PrevOrderStatus : default(PurchaseOrderStatus));
            }
            set
            {
                if (Entity != null)
                {
                    // Not filled from OrderStatus. A write to OrderStatus leaves PrevOrderStatus
                    // as it was, and this setter accepts any value.
                    if (!Object.Equals(Entity.PrevOrderStatus, value))
                    {
                        Entity.PrevOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrevOrderStatus);
                }
            }
        }
        public PurchaseOrderType OrderType
        {
            get
            {
                // Falls back to PurchaseOrderType value 0 when there is no Entity.
                return (Entity != null ? Entity.OrderType : default(PurchaseOrderType));
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderType, value))
                    {
                        // Changing the order type does not reset OrderStage, OrderStatus or any
                        // amount. Each stays as stored.
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        /// <summary>
        /// This is a three-state flag. Null differs from false, so clearing it from false to null
        /// marks the record as edited.
        /// </summary>
        public Boolean? IsProforma
        {
            get
            {
                return Entity?.IsProforma;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsProforma, value))
                    {
                        Entity.IsProforma = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsProforma);
                }
            }
        }
        public String VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // VesselId is compared as an ordinal string, so "V01" over "v01" is treated as
                    // a different value and written.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public String VarianceApproverId
        {
            get
            {
                // VarianceApproverId and VarianceApproverName are separate fields, and
                // IsVarianceApprover is not derived from either of them.
                return Entity?.VarianceApproverId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VarianceApproverId, value))
                    {
                        Entity.VarianceApproverId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VarianceApproverId);
                }
            }
        }
        public String VarianceApproverName
        {
            get
            {
                return Entity?.VarianceApproverName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VarianceApproverName, value))
                    {
                        Entity.VarianceApproverName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VarianceApproverName);
                }
            }
        }
        /// <summary>
        /// This is a three-state flag with the same null-versus-false rule as IsProforma.
        /// </summary>
        public Boolean? IsVarianceApprover
        {
            get
            {
                return Entity?.IsVarianceApprover;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsVarianceApprover, value))
                    {
                        Entity.IsVarianceApprover = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVarianceApprover);
                }
            }
        }
        /// <summary>
        /// The naming differs from InvoiceGoodsServiceAmountUSD and OrderDeliveryAmountInUSD.
        /// Bindings must use this exact name, or they fail to resolve without an error.
        /// </summary>
        public Decimal OrderGoodsServiceAmtInUSD
        {
            get
            {
                return (Entity != null ? Entity.OrderGoodsServiceAmtInUSD : Decimal.Zero);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderGoodsServiceAmtInUSD, value))
                    {
                        // Writes only this entity field. OrderGoodsServiceAmount, the nullable
                        // order amount, is left as it was.
                        Entity.OrderGoodsServiceAmtInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderGoodsServiceAmtInUSD);
                }
            }
        }
        public Decimal OrderDeliveryAmountInUSD
        {
            get
            {
                // Zero fallback, like the other USD amounts. With no Entity, OrderDeliveryAmount
                // reads null while this reads 0.
                return (Entity != null ? Entity.OrderDeliveryAmountInUSD : Decimal.Zero);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderDeliveryAmountInUSD, value))
                    {
                        Entity.OrderDeliveryAmountInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDeliveryAmountInUSD);
                }
            }
        }
        /// <summary>
        /// This limit is not nullable. A missing record reads as zero, the same as a record that
        /// stores a limit of zero.
        /// </summary>
        public Decimal VarianceGoodsLimit
        {
            get
            {
                return (Entity != null ? Entity.VarianceGoodsLimit : Decimal.Zero);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VarianceGoodsLimit, value))
                    {
                        // The limit is stored as given, and nothing here compares any goods amount
                        // against it.
                        Entity.VarianceGoodsLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VarianceGoodsLimit);
                }
            }
        }
        public Decimal VarianceFreightLimit
        {
            get
            {
                // VarianceFreightLimit is independent of FreightLimit and VarianceGoodsLimit. None
                // of them is derived from or checked against another.
                return (Entity != null ? Entity.VarianceFreightLimit : Decimal.Zero);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VarianceFreightLimit, value))
                    {
                        Entity.VarianceFreightLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VarianceFreightLimit);
                }
            }
        }
        public String EttId
        {
            get
            {
                // Passed through as stored. The getter returns null both with no Entity and with
                // no id stored.
                return Entity?.EttId;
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
        /// Level1Limit, Level2Limit and Level3Limit are each nullable and independent. None of them
        /// is checked against the others here.
        /// </summary>
        public Decimal? Level1Limit
        {
            get
            {
                return Entity?.Level1Limit;
            }
            set
            {
                if (Entity != null)
                {
                    // For example, Level1Limit 5000m beside a Level2Limit of 1000m is written as
                    // given, since only the previous Level1Limit is compared, and 5000m over
                    // 5000.00m writes nothing.
                    if (!Object.Equals(Entity.Level1Limit, value))
                    {
                        Entity.Level1Limit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level1Limit);
                }
            }
        }
        /// <summary>
        /// This is a three-state flag. Null differs from false and counts as a change when it
        /// replaces false.
        /// </summary>
        public Boolean? ApplicableForDryDock
        {
            get
            {
                return Entity?.ApplicableForDryDock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApplicableForDryDock, value))
                    {
                        Entity.ApplicableForDryDock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForDryDock);
                }
            }
        }
        public String OrderTitle
        {
            get
            {
                // The title is free text. It is compared and stored exactly, with no length or
                // content check.
                return Entity?.OrderTitle;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        public Decimal? Level2Limit
        {
            get
            {
                // Null and 0m differ here as for the other nullable limits, so clearing a limit to
                // null after it held 0m counts as a change.
                return Entity?.Level2Limit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Level2Limit, value))
                    {
                        Entity.Level2Limit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level2Limit);
                }
            }
        }
        public Decimal? Level3Limit
        {
            get
            {
                // Returns null both with no Entity and with no third-level limit stored, so each
                // of the three level limits can read null independently.
                return Entity?.Level3Limit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Level3Limit, value))
                    {
                        Entity.Level3Limit = value;
                        AddConditionalIsDirty();
                    }
                    // The notification follows the write, so a handler that reads Level3Limit sees
                    // the newly stored value.
                    RaisePropertyChanged(() => Level3Limit);
                }
            }
        }
    }
}
