/*
 * Wraps one EntityInvoiceSearchResponse as a bindable invoice search result, exposing the
 * invoice's identifiers, dates, amounts, currency, status and names. The constructor passes the
 * entity and an INavigationContext to BaseEntityWrapper, from which Entity, AddConditionalIsDirty
 * and RaisePropertyChanged are inherited. Each property passes through to the same-named Entity
 * member with the same guards. Reads give the type default when Entity is null, and writes are
 * ignored without an Entity. AddConditionalIsDirty runs only when the stored value changes, while
 * the notification fires on every write that reaches an Entity. No validation rules are registered
 * here.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The Entitity Invoice search response wrapper only.
    /// </summary>
    public class EntityInvoiceSearchResponseViewModel : BaseEntityWrapper<EntityInvoiceSearchResponse>
    {
        /// <summary>
        /// Construction needs the response entity and a navigation context. The three literal flags
        /// go straight to the base constructor and are interpreted there. Every property below
        /// checks Entity for null before touching it.
        /// </summary>
        public EntityInvoiceSearchResponseViewModel(EntityInvoiceSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        #region Properties

        /// <summary>
        /// Gets or sets the ProjectDesc value.
        /// </summary>
        public string ProjectDesc
        {
            get
            {
                // Returns null when no entity is wrapped, so a result built around a null entity
                // reads as empty values rather than throwing.
                return Entity == null ? default(string) : Entity.ProjectDesc;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals accepts a null on either side, so clearing a description that
                    // is already null counts as no change and nothing is stored.
                    if (!object.Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so even an identical write
                    // raises a change notification for this property.
                    RaisePropertyChanged(() => this.ProjectDesc);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JournalType value.
        /// </summary>
        public string JournalType
        {
            get
            {
                return Entity == null ? default(string) : Entity.JournalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JournalType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the AccountingCompanyId value.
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
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InvoiceHeaderId value.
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
                    // Strings compare ordinally here, so two ids that differ only in letter case
                    // count as a change and are stored.
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        // Only a real change reaches this call, so repeated writes of the same id
                        // never call it.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceHeaderId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VoucherNumber value.
        /// </summary>
        public string VoucherNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.VoucherNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SupplierInvoiceDate value.
        /// </summary>
        public DateTime? SupplierInvoiceDate
        {
            get
            {
                // DateTime equality compares ticks and ignores Kind, so the same instant written
                // with a different Kind counts as unchanged and is not stored.
                return Entity == null ? default(DateTime?) : Entity.SupplierInvoiceDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierInvoiceDate, value))
                    {
                        Entity.SupplierInvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierInvoiceDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SupplierReference value.
        /// </summary>
        public string SupplierReference
        {
            get
            {
                return Entity == null ? default(string) : Entity.SupplierReference;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierReference, value))
                    {
                        Entity.SupplierReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierReference);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InvoiceStatusUpdated value.
        /// </summary>
        public DateTime? InvoiceStatusUpdated
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.InvoiceStatusUpdated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceStatusUpdated, value))
                    {
                        Entity.InvoiceStatusUpdated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceStatusUpdated);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LocalAmount value.
        /// </summary>
        public decimal? LocalAmount
        {
            get
            {
                // Decimal equality ignores scale, so writing 12.50 over 12.5 counts as unchanged
                // and the entity keeps the 12.5 form, which can affect how the value is formatted.
                return Entity == null ? default(decimal?) : Entity.LocalAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocalAmount, value))
                    {
                        Entity.LocalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LocalAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BaseAmount value.
        /// </summary>
        public decimal? BaseAmount
        {
            get
            {
                // LocalAmount, BaseAmount and BaseAmountInUSD are separate entity members. Setting
                // one never recomputes or touches the others in this wrapper.
                return Entity == null ? default(decimal?) : Entity.BaseAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BaseAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BaseAmountInUSD value.
        /// </summary>
        public decimal? BaseAmountInUSD
        {
            get
            {
                // A null written over an amount counts as a change and is stored, while null
                // written over null does not.
                return Entity == null ? default(decimal?) : Entity.BaseAmountInUSD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseAmountInUSD, value))
                    {
                        Entity.BaseAmountInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BaseAmountInUSD);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Currency value.
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity == null ? default(string) : Entity.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    // Currency is a plain string, and nothing here checks it against the amounts.
                    // A change reaches AddConditionalIsDirty exactly like any other property.
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InvoiceStatusCodeName value.
        /// </summary>
        public string InvoiceStatusCodeName
        {
            get
            {
                return Entity == null ? default(string) : Entity.InvoiceStatusCodeName;
            }
            set
            {
                if (Entity != null)
                {
                    // The status name is stored as given, and nothing here ties it to a status
                    // code.
                    if (!object.Equals(Entity.InvoiceStatusCodeName, value))
                    {
                        Entity.InvoiceStatusCodeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceStatusCodeName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InvoiceDocumentId value.
        /// </summary>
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
                    // InvoiceDocumentId and InvoiceDocEttId are distinct entity members, and each
                    // is compared and stored on its own.
                    if (!object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDocumentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the AccountingCompanyName value.
        /// </summary>
        public string AccountingCompanyName
        {
            get
            {
                return Entity == null ? default(string) : Entity.AccountingCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountingCompanyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SupplierName value.
        /// </summary>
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
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InvoiceDocEttId value.
        /// </summary>
        public string InvoiceDocEttId
        {
            get
            {
                // This is the last pass-through member. Any property added to this wrapper needs
                // the same Entity null guard, equality check, AddConditionalIsDirty call and
                // notification to behave like the others.
                return Entity == null ? default(string) : Entity.InvoiceDocEttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDocEttId, value))
                    {
                        Entity.InvoiceDocEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDocEttId);
                }
            }
        }

        #endregion
    }
}
