/*
 * Wraps one EntityInvoiceComparatorDetail record so that a view can bind to it, with every
 * property reading through to the wrapped Entity and writing back into it. Setters share one
 * pattern. When no entity is attached, the value is dropped and no notification fires. Otherwise a
 * changed value is stored and AddConditionalIsDirty is called, and PropertyChanged is raised
 * whether or not the value changed. Getters of value types fall back to false, zero or the type
 * default when Entity is null, while string and nullable getters return null. Two custom read-only
 * properties derive a display key and a priority light from the stored fields.
 */
using System;
using System.Reflection;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The existing-entity constructors pass false as the third base argument and the new-entity
    /// constructors pass true; the rest of the base call is the same, and isStartMarkingDirty
    /// defaults to true when not given. The new-entity path creates a fresh
    /// EntityInvoiceComparatorDetail itself. The parameterless constructor attaches no entity in
    /// this class, so until one is present every setter below is a no-op and every getter returns
    /// its fallback.
    /// </summary>
    public class EntityInvoiceComparatorDetailViewModel : BaseEntityWrapper<EntityInvoiceComparatorDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntityInvoiceComparatorDetailViewModel(EntityInvoiceComparatorDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntityInvoiceComparatorDetailViewModel(EntityInvoiceComparatorDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntityInvoiceComparatorDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntityInvoiceComparatorDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityInvoiceComparatorDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public EntityInvoiceComparatorDetailViewModel()
        {
        }

        #region Entity Properties

        /// <summary>
        /// Strings compare through Object.Equals, which uses ordinal, case-sensitive equality, so
        /// changing "abc" to "ABC" counts as a change and marks the wrapper dirty, while assigning
        /// an equal string does not.
        /// </summary>
        public string EicId
        {
            get => Entity?.EicId;
            set
            {
                // With no entity there is nothing to store into, so the write is discarded and the
                // bound view is not told to re-read the property.
                if (Entity != null)
                {
                    // Object.Equals handles null on either side: null replaced by null is no
                    // change, while null replaced by "" is a change and gets stored.
                    if (!Object.Equals(Entity.EicId, value))
                    {
                        Entity.EicId = value;
                        // Dirty marking happens only inside this branch, so assigning the same
                        // value again leaves the dirty state exactly as it was.
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the equality check, so even an unchanged assignment
                    // notifies listeners and a view that writes back its own value still gets a
                    // refresh.
                    RaisePropertyChanged(() => EicId);
                }
            }
        }

        public string JournalTypeId
        {
            get => Entity?.JournalTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JournalTypeId, value))
                    {
                        Entity.JournalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalTypeId);
                }
            }
        }
        
        /// <summary>
        /// The id and the description are separate fields, and setting JournalTypeId does not
        /// change or notify this one.
        /// </summary>
        public string JournalTypeDescription
        {
            get => Entity?.JournalTypeDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JournalTypeDescription, value))
                    {
                        Entity.JournalTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalTypeDescription);
                }
            }
        }
        
        public string AccountingCompanyName
        {
            get => Entity?.AccountingCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        
        /// <summary>
        /// This is one half of AccountingCompanyIdOrderNumber, but this setter raises
        /// PropertyChanged only under AccountingCompanyId, not for the combined value.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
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
        
        public bool IsCompanyInActive
        {
            // The ?? false maps a missing entity to false, so a view cannot tell an unattached
            // wrapper from a stored false.
            get => Entity?.IsCompanyInActive ?? false;
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed for Object.Equals, which compares their values, so
                    // setting true over true is treated as unchanged and not marked dirty.
                    if (!Object.Equals(Entity.IsCompanyInActive, value))
                    {
                        Entity.IsCompanyInActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompanyInActive);
                }
            }
        }

        /// <summary>
        /// OrderNumber also feeds AccountingCompanyIdOrderNumber, which reads the entity directly
        /// and is not announced when this setter runs.
        /// </summary>
        public string OrderNumber
        {
            get => Entity?.OrderNumber;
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
        
        public string PsoId
        {
            get => Entity?.PsoId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoId);
                }
            }
        }
        
        /// <summary>
        /// This text is kept apart from StatusInComparator and ComparatorStatusEnum, and changing
        /// either of those does not update it in this wrapper.
        /// </summary>
        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// OrderPriorityColor derives its light from this string, but the setter announces only
        /// PatIdPriority, so the colour is recomputed only when something reads it again.
        /// </summary>
        public string PatIdPriority
        {
            get => Entity?.PatIdPriority;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PatIdPriority, value))
                    {
                        Entity.PatIdPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdPriority);
                }
            }
        }
        
        /// <summary>
        /// The order-side and invoice-side currencies are held in separate fields, and nothing in
        /// this wrapper compares them or converts between them.
        /// </summary>
        public string OrderCurrency
        {
            get => Entity?.OrderCurrency;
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
        
        public decimal? OrderGoodsServiceAmount
        {
            // Nullable amounts return null both when the entity is missing and when the amount
            // itself is unset, so the two cases look the same to a view.
            get => Entity?.OrderGoodsServiceAmount;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, so replacing 10.0 with 10.00 is not
                    // a change. The wrapper is not marked dirty, the new value is not written, and
                    // the entity keeps 10.0 with its original scale.
                    if (!Object.Equals(Entity.OrderGoodsServiceAmount, value))
                    {
                        Entity.OrderGoodsServiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderGoodsServiceAmount);
                }
            }
        }
        
        public decimal? OrderGoodsServiceAmountReceived
        {
            get => Entity?.OrderGoodsServiceAmountReceived;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderGoodsServiceAmountReceived, value))
                    {
                        Entity.OrderGoodsServiceAmountReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderGoodsServiceAmountReceived);
                }
            }
        }
        
        public decimal? OrderDeliveryAmount
        {
            get => Entity?.OrderDeliveryAmount;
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

        public string InvoiceNumber
        {
            get => Entity?.InvoiceNumber;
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
        /// The order-side supplier id and InvoiceSupplierId live in separate fields, and nothing
        /// here compares them.
        /// </summary>
        public string PurchOrderSupplierId
        {
            get => Entity?.PurchOrderSupplierId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PurchOrderSupplierId, value))
                    {
                        Entity.PurchOrderSupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchOrderSupplierId);
                }
            }
        }
        public string OrderSupplier
        {
            get => Entity?.OrderSupplier;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderSupplier, value))
                    {
                        Entity.OrderSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderSupplier);
                }
            }
        }
        public string InvoiceSupplierId
        {
            get => Entity?.InvoiceSupplierId;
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
        public string InvoiceSupplier
        {
            get => Entity?.InvoiceSupplier;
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
        public DateTime InvoiceDate
        {
            // This is a non-nullable date, so with no entity it reads as default(DateTime), the
            // same as DateTime.MinValue, which a view may display as if it were a real date.
            get => Entity?.InvoiceDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs from the stored
                    // one only in its Kind is treated as unchanged and is not written.
                    if (!Object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public string InvoiceCurrency
        {
            get => Entity?.InvoiceCurrency;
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
        public decimal? InvoiceGoodsServiceAmount
        {
            get => Entity?.InvoiceGoodsServiceAmount;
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
        public decimal? InvoiceDeliveryAmount
        {
            get => Entity?.InvoiceDeliveryAmount;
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
        public decimal? InvoiceTaxAmount
        {
            get => Entity?.InvoiceTaxAmount;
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
        /// The total is stored exactly as given, and this wrapper does not add up the goods,
        /// delivery and tax amounts to check or fill it, so a null total can sit beside non-null
        /// parts.
        /// </summary>
        public decimal? InvoiceTotalAmount
        {
            get => Entity?.InvoiceTotalAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTotalAmount, value))
                    {
                        Entity.InvoiceTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTotalAmount);
                }
            }
        }
        
        public EntityComparatorWarningPriority ComparatorWarningType
        {
            // With no entity this returns the enum's zero value, whether or not the enum names a
            // member for zero.
            get => Entity?.ComparatorWarningType ?? default(EntityComparatorWarningPriority);
            set
            {
                if (Entity != null)
                {
                    // Enum values are boxed and compared by their underlying value, so assigning
                    // the member already stored neither writes nor marks dirty.
                    if (!Object.Equals(Entity.ComparatorWarningType, value))
                    {
                        Entity.ComparatorWarningType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorWarningType);
                }
            }
        }

        public decimal InvoiceDeliveryAmountInUSD
        {
            // Unlike the nullable invoice amounts, the USD amounts are plain decimals and read as
            // 0 without an entity, so zero and missing look the same.
            get => Entity?.InvoiceDeliveryAmountInUSD ?? 0;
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
        /// EosId and EosDescription are independent fields, and setting the id leaves the
        /// description as it was.
        /// </summary>
        public string EosId
        {
            get => Entity?.EosId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EosId, value))
                    {
                        Entity.EosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EosId);
                }
            }
        }

		public string EosDescription
		{
			get => Entity?.EosDescription;
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.EosDescription, value))
					{
						Entity.EosDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EosDescription);
				}
			}
		}

		public decimal FreightLimit
		{
			get => Entity?.FreightLimit ?? 0;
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

		public string InvoiceDocumentId
		{
			get => Entity?.InvoiceDocumentId;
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
        /// This int is stored separately from ComparatorStatusEnum, and each setter touches only
        /// its own field, so the wrapper does not keep the two in step.
        /// </summary>
        public int StatusInComparator
        {
            get => Entity?.StatusInComparator ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusInComparator, value))
                    {
                        Entity.StatusInComparator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusInComparator);
                }
            }
        }
        
        public EntityInvoiceComparatorStatus ComparatorStatusEnum
        {
            get => Entity?.ComparatorStatusEnum ?? default(EntityInvoiceComparatorStatus);
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComparatorStatusEnum, value))
                    {
                        Entity.ComparatorStatusEnum = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorStatusEnum);
                }
            }
        }

        /// <summary>
        /// This date is nullable, unlike InvoiceDate and DueDate, so an unset delivery date reads
        /// as null rather than DateTime.MinValue, and null replaced by null counts as unchanged.
        /// </summary>
        public DateTime? SupplierDeliveryDate
        {
            get => Entity?.SupplierDeliveryDate;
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

        public string Source
        {
            get => Entity?.Source;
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
        /// The int? is boxed before comparing, and a boxed int? holding 30 equals a stored 30. Only
        /// a different number or a switch to or from null marks the wrapper dirty.
        /// </summary>
        public int? SupplierCreditDays
        {
            get => Entity?.SupplierCreditDays;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierCreditDays, value))
                    {
                        Entity.SupplierCreditDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCreditDays);
                }
            }
        }

        public decimal InvoiceGoodsServiceAmountUSD
        {
            get => Entity?.InvoiceGoodsServiceAmountUSD ?? 0;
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
        /// IsAuthorised is kept apart from IsAuthAllowed and AuthorisationLevel, and setting one
        /// does not change or notify the others.
        /// </summary>
        public bool IsAuthorised
        {
            get => Entity?.IsAuthorised ?? false;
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

        public bool IsPartInvoice
        {
            get => Entity?.IsPartInvoice ?? false;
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
        /// 0 is returned both for a stored level of 0 and for a missing entity.
        /// </summary>
        public int AuthorisationLevel
        {
            get => Entity?.AuthorisationLevel ?? 0;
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
        /// The due date is stored independently; this wrapper does not derive it from InvoiceDate
        /// and SupplierCreditDays, so changing either of those leaves DueDate as stored.
        /// </summary>
        public DateTime DueDate
        {
            get => Entity?.DueDate ?? default(DateTime);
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
        /// IsFinalInvoice is held independently of IsPartInvoice, so as far as this wrapper is
        /// concerned both flags can be true, or both false, at the same time.
        /// </summary>
        public bool IsFinalInvoice
        {
            get => Entity?.IsFinalInvoice ?? false;
            set
            {
                if (Entity != null)
                {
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
        /// This is not computed from InvoiceTotalAmount and InvoiceCurrency here. Whatever was
        /// stored on the entity is returned, or 0 when there is no entity.
        /// </summary>
        public decimal InvoiceTotalAmountUSD
        {
            get => Entity?.InvoiceTotalAmountUSD ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceTotalAmountUSD, value))
                    {
                        Entity.InvoiceTotalAmountUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceTotalAmountUSD);
                }
            }
        }

        public string Allocated
        {
            get => Entity?.Allocated;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Allocated, value))
                    {
                        Entity.Allocated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Allocated);
                }
            }
        }

        public bool IsAuthAllowed
        {
            get => Entity?.IsAuthAllowed ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAuthAllowed, value))
                    {
                        Entity.IsAuthAllowed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuthAllowed);
                }
            }
        }

        public string OrderType
        {
            get => Entity?.OrderType;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        
        /// <summary>
        /// On a wrapper built with the parameterless constructor, assigning this or any other
        /// property does nothing until an entity is attached.
        /// </summary>
        public string UmiId
        {
            get => Entity?.UmiId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UmiId, value))
                    {
                        Entity.UmiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UmiId);
                }
            }
        }
        #endregion

        #region Entity Properties Custom

        /// <summary>
        /// The value is built by plain concatenation with a fixed separator, so company "AC1" and
        /// order "PO7" give "AC1 - PO7". A null part concatenates as empty, so a missing order
        /// number gives "AC1 - ". The whole value is null only when no entity is attached, and
        /// there is no setter and no notification under this name.
        /// </summary>
        public string AccountingCompanyIdOrderNumber
        {
            get => Entity != null ? Entity.AccountingCompanyId + " - " + Entity.OrderNumber : null;
        }

        /// <summary>
        /// The priority string is mapped to a light: VEP and Urgent both give Red_LED, Normal gives
        /// White_LED, and a null or any other value gives NoLight.
        /// </summary>
        public KPI OrderPriorityColor
        {
            get
            {
                // This reads through PatIdPriority, so a missing entity also lands in the null
                // branch and yields NoLight.
                if (PatIdPriority != null)
                {
                    // The checks run in order and the first match returns. VEP is tested before
                    // Urgent, though both give the same light.
                    if (PatIdPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.VEP))
                        return KPI.Red_LED;
                    if (PatIdPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Urgent))
                        return KPI.Red_LED;
                    if (PatIdPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Normal))
                        return KPI.White_LED;
                    // This is reached for a non-null priority that matches none of the three keys,
                    // for example an empty string.
                    return KPI.NoLight;
                }
                else
                    return KPI.NoLight;
            }
        }
		#endregion
	}
}
