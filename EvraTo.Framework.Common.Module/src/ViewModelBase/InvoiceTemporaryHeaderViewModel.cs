/*
 * Wraps an InvoiceTemporaryHeader entity so the fields of a draft invoice header can be bound and
 * edited: its customer, bank, totals, dates, audit stamps and template text. Each stored property
 * reads through to Entity with a null or 0 fallback. On assignment it writes to the entity, marks
 * the wrapper dirty only on a real change, and raises a change notification whenever an entity is
 * wrapped. InvoiceDueDate is the one computed value and adds PaymentTerms days to InvoiceDate.
 * Constructors wrap a supplied entity or create a new one, with dirty marking on unless the caller
 * passes false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument types Entity as InvoiceTemporaryHeader, whose fields every property
    /// below reads and writes directly.
    /// </summary>
    public class InvoiceTemporaryHeaderViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.InvoiceTemporaryHeader>
    {
        #region Properties declaration
        
        /// <summary>
        /// The InvoiceId property. 
        /// </summary>
        /// <value>Primary column of type : System.String. Maximum length: 20</value>
        public string InvoiceId { 
            // Returns null instead of throwing when no entity is wrapped, so bindings can read it
            // at any time.
            get { return (this.Entity == null ? null : this.Entity.InvoiceId); } 
            set {
                // With no entity, the value is discarded and no notification is raised, so edits
                // made before an entity exists are lost.
                if (this.Entity != null)
                {
                    // object.Equals on two strings compares content ordinally, so a value
                    // differing only in case is a change, while assigning the same text again is
                    // not.
                    if (!object.Equals(this.Entity.InvoiceId, value))
                    {
                        this.Entity.InvoiceId = value;
                        // Dirty marking happens only after a real change, leaving the dirty state
                        // alone when the same value is assigned again.
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when nothing changed, and after the write, so a handler
                    // that reads InvoiceId sees the current value.
                    RaisePropertyChanged(()=>this.InvoiceId);
                }
            }
        }
        /// <summary>
        /// The InvoiceNumber property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 40</value>
        public string InvoiceNumber { 
            // InvoiceNumber is independent of InvoiceId; this wrapper does no uniqueness or format
            // check.
            get { return (this.Entity == null ? null : this.Entity.InvoiceNumber); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.InvoiceNumber);
                }
            }
        }
        /// <summary>
        /// The VoucherNumber property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 50</value>
        public string VoucherNumber { 
            get { return (this.Entity == null ? null : this.Entity.VoucherNumber); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.VoucherNumber);
                }
            }
        }
        /// <summary>
        /// The StatusAttribute property. 
        /// </summary>
        /// <value>Normal column of type : System.Int32</value>
        public int StatusAttribute { 
            // Falls back to default(int), which is 0, with no entity, so a missing entity and a
            // stored status of 0 look the same here.
            get { return (this.Entity == null ? default(int) : this.Entity.StatusAttribute); } 
            set {
                if (this.Entity != null)
                {
                    // Both ints are boxed for object.Equals and compared by value, so writing 3
                    // over 3 skips the dirty mark.
                    if (!object.Equals(this.Entity.StatusAttribute, value))
                    {
                        this.Entity.StatusAttribute = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.StatusAttribute);
                }
            }
        }
        /// <summary>
        /// The CustomerId property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 20</value>
        public string CustomerId { 
            get { return (this.Entity == null ? null : this.Entity.CustomerId); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerId, value))
                    {
                        this.Entity.CustomerId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.CustomerId);
                }
            }
        }
        /// <summary>
        /// The CustomerName property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 100</value>
        public string CustomerName { 
            // CustomerName is not derived from CustomerId; the caller must set both.
            get { return (this.Entity == null ? null : this.Entity.CustomerName); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerName, value))
                    {
                        this.Entity.CustomerName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.CustomerName);
                }
            }
        }
        /// <summary>
        /// The PONumber property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 20</value>
        public string PONumber { 
            get { return (this.Entity == null ? null : this.Entity.PONumber); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PONumber, value))
                    {
                        this.Entity.PONumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.PONumber);
                }
            }
        }
        /// <summary>
        /// The BankName property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 100</value>
        public string BankName { 
            get { return (this.Entity == null ? null : this.Entity.BankName); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankName, value))
                    {
                        this.Entity.BankName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.BankName);
                }
            }
        }
        /// <summary>
        /// The InvoiceTotal property. 
        /// </summary>
        /// <value>Normal column of type : System.Decimal</value>
        public Nullable<decimal> InvoiceTotal
        {
            // default(Nullable<decimal>) is null, so an unwrapped header shows no total rather
            // than 0.
            get { return (this.Entity == null ? default(Nullable<decimal>) : this.Entity.InvoiceTotal); }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on nullable decimals treats null and null as equal and
                    // compares numbers by value. So 10.0 and 10.00 count as equal and do not mark
                    // the wrapper dirty.
                    if (!object.Equals(this.Entity.InvoiceTotal, value))
                    {
                        // The nullable value is written as is, so assigning null clears a stored
                        // total.
                        this.Entity.InvoiceTotal = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceTotal);
                }
            }
        }
        /// <summary>
        /// The Currency property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 40</value>
        public string Currency { 
            // Currency is held as free text next to InvoiceTotal; the wrapper does no conversion
            // or rounding of the total.
            get { return (this.Entity == null ? null : this.Entity.Currency); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.Currency);
                }
            }
        }
        /// <summary>
        /// The InvoiceDate property. 
        /// </summary>
        /// <value>Normal column of type : System.DateTime</value>
        public Nullable<DateTime> InvoiceDate {
            // Returns null with no entity. An entity whose InvoiceDate is unset also gives null,
            // and both cases make InvoiceDueDate null.
            get { return (this.Entity == null ? default(Nullable<DateTime>) : this.Entity.InvoiceDate); } 
            set {
                if (this.Entity != null)
                {
                    // DateTime values compare by ticks and ignore Kind, so changing only the Kind
                    // of an equal instant is not a change.
                    if (!object.Equals(this.Entity.InvoiceDate, value))
                    {
                        this.Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // InvoiceDueDate depends on this value, yet only InvoiceDate is notified here.
                    RaisePropertyChanged(()=>this.InvoiceDate);
                }
            }
        }

        /// <summary>
        /// The PaymentTerms property. 
        /// </summary>
        /// <value>Normal column of type : System.Int32</value>
        public Nullable<int> PaymentTerms
        {
            // Null when no entity is wrapped or no terms are stored; InvoiceDueDate treats a null
            // here as 0 days.
            get { return (this.Entity == null ? default(Nullable<int>) : this.Entity.PaymentTerms); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaymentTerms, value))
                    {
                        // Stored as given; zero or negative terms are accepted and flow into the
                        // due date.
                        this.Entity.PaymentTerms = value;
                        this.AddConditionalIsDirty();
                    }
                    // Like InvoiceDate, this changes InvoiceDueDate without notifying that name.
                    RaisePropertyChanged(() => this.PaymentTerms);
                }
            }
        }
        /// <summary>
        /// The CreatedBy property. 
        /// </summary>
        /// <value>Primary column of type : System.String. Maximum length: 20</value>
        public string CreatedBy { 
            // Audit fields such as CreatedBy are writable like any other, and setting them marks
            // the wrapper dirty just as a user edit would.
            get { return (this.Entity == null ? null : this.Entity.CreatedBy); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreatedBy, value))
                    {
                        this.Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.CreatedBy);
                }
            }
        }
        /// <summary>
        /// The CreatedOn property. 
        /// </summary>
        /// <value>Normal column of type : System.DateTime</value>
        public Nullable<DateTime> CreatedOn { 
            // Returns null with no entity; nothing here stamps this value automatically.
            get { return (this.Entity == null ? default(Nullable<DateTime>) : this.Entity.CreatedOn); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.CreatedOn);
                }
            }
        }
        /// <summary>
        /// The ApprovedBy property. 
        /// </summary>
        /// <value>Primary column of type : System.String. Maximum length: 20</value>
        public string ApprovedBy { 
            get { return (this.Entity == null ? null : this.Entity.ApprovedBy); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovedBy, value))
                    {
                        this.Entity.ApprovedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.ApprovedBy);
                }
            }
        }
        /// <summary>
        /// The ApprovedOn property. 
        /// </summary>
        /// <value>Normal column of type : System.DateTime</value>
        public Nullable<DateTime> ApprovedOn { 
            get { return (this.Entity == null ? default(Nullable<DateTime>) : this.Entity.ApprovedOn); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovedOn, value))
                    {
                        this.Entity.ApprovedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.ApprovedOn);
                }
            }
        }
        /// <summary>
        /// The ClientCompanyId property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 20</value>
        public string ClientCompanyId { 
            get { return (this.Entity == null ? null : this.Entity.ClientCompanyId); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientCompanyId, value))
                    {
                        this.Entity.ClientCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.ClientCompanyId);
                }
            }
        }
        /// <summary>
        /// The CoyId property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 20</value>
        public string CoyId { 
            // CoyId is stored separately from ClientCompanyId; this wrapper neither links nor
            // checks the two ids.
            get { return (this.Entity == null ? null : this.Entity.CoyId); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.CoyId);
                }
            }
        }
        /// <summary>
        /// The BankId property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 20</value>
        public string BankId { 
            // BankId and BankName are set independently, so changing one does not update the
            // other.
            get { return (this.Entity == null ? null : this.Entity.BankId); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BankId, value))
                    {
                        this.Entity.BankId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.BankId);
                }
            }
        }
        /// <summary>
        /// The TemplateDescription property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 50</value>
        public string TemplateDescription
        {
            // Follows the same read-through pattern as the other strings; the 50-character limit
            // in the doc comment is not checked in this wrapper.
            get { return (this.Entity == null ? null : this.Entity.TemplateDescription); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TemplateDescription, value))
                    {
                        this.Entity.TemplateDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateDescription);
                }
            }
        }
        /// <summary>
        /// The TaxRegime property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 20</value>
        public string TaxRegime { 
            // A plain string compared ordinally like the others; no lookup validates it here.
            get { return (this.Entity == null ? null : this.Entity.TaxRegime); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaxRegime, value))
                    {
                        this.Entity.TaxRegime = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.TaxRegime);
                }
            }
        }
        /// <summary>
        /// The HeaderDescription property. 
        /// </summary>
        /// <value>Normal column of type : System.String. Maximum length: 2000</value>
        public string HeaderDescription { 
            // Text is passed to the entity as given, without trimming or length checks against the
            // documented 2000 characters.
            get { return (this.Entity == null ? null : this.Entity.HeaderDescription); } 
            set {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HeaderDescription, value))
                    {
                        this.Entity.HeaderDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.HeaderDescription);
                }
            }
        }
        /// <summary>
        /// Read-only and derived on each read from InvoiceDate and PaymentTerms, with no backing
        /// field on the entity.
        /// </summary>
        public Nullable<DateTime> InvoiceDueDate
        {
            // With a date, this adds PaymentTerms days, taking null as 0, and keeps the time of
            // day. A date with terms of 30 gives the date 30 days later, null terms give the
            // invoice date itself, and negative terms move it earlier. Without a date it returns
            // that null InvoiceDate. AddDays throws ArgumentOutOfRangeException if the result
            // falls outside the DateTime range.
            get { return InvoiceDate.HasValue ? InvoiceDate.Value.AddDays(PaymentTerms.GetValueOrDefault()) : InvoiceDate; }
        }
        #endregion

        /// <summary>
        /// Wraps a supplied header with dirty marking on by forwarding true as isStartMarkingDirty.
        /// </summary>
        public InvoiceTemporaryHeaderViewModel(EvraTo.Contracts.Custom.Accounts.InvoiceTemporaryHeader entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Gives the base false as its third argument for an existing entity, where the new-entity
        /// constructor gives true, and passes isStartMarkingDirty through as the fourth.
        /// </summary>
        public InvoiceTemporaryHeaderViewModel(EvraTo.Contracts.Custom.Accounts.InvoiceTemporaryHeader entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates the wrapper around a new, empty InvoiceTemporaryHeader with dirty marking on,
        /// via the two-argument constructor.
        /// </summary>
        public InvoiceTemporaryHeaderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceTemporaryHeader.
        /// </summary>
        public InvoiceTemporaryHeaderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Accounts.InvoiceTemporaryHeader(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceTemporaryHeaderViewModel()
        {
        }
    }
}
