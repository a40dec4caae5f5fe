/*
 * Wraps a consolidated invoice header response as a bindable view model. Each property reads from
 * and writes to the wrapped Entity, marks the wrapper dirty through AddConditionalIsDirty on a
 * real change, and raises PropertyChanged so bound controls re-read the value. InvoiceDate passes
 * through OnInvoiceDateChanging before its comparison, so the entity only receives a date with the
 * time removed from that setter. The partial hooks let another part of the class react to
 * attribute, currency or invoice date changes. The constructors either wrap a supplied entity or
 * create a new one, and hand their flags to BaseEntityWrapper.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ConsolidatedVessInvoiceHeaderResponseViewModel : BaseEntityWrapper<ConsolidatedVessInvoiceHeaderResponse>
    {
        #region Properties

        /// <summary>
        /// Header properties follow the same pattern as the detail wrapper. They do nothing without
        /// an Entity, mark the row dirty and run hooks only on a real change, and always raise
        /// PropertyChanged.
        /// </summary>
        public int Attribute
        {
            // This reads as 0 when no Entity is attached.
            get => this.Entity?.Attribute ?? default;
            set
            {
                // Without an Entity the setter drops the value and raises no PropertyChanged, so a
                // value assigned before an entity is attached is lost.
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed ints by value, so assigning 5 over a stored
                    // 5 counts as no change and neither marks dirty nor runs the hook.
                    if (!object.Equals(this.Entity.Attribute, value))
                    {
                        // Storing, marking dirty and calling the hook happen in that order, so
                        // OnAttributeChanged reads the new Attribute from Entity.
                        this.Entity.Attribute = value; this.AddConditionalIsDirty();
                        // Only Attribute, CurrencyId and InvoiceDate run a change hook on the
                        // header. Every other field just stores its value and marks the row dirty.
                        OnAttributeChanged();
                    }
                    // Only Attribute is named here; any other property the hook alters is not
                    // announced by this line.
                    this.RaisePropertyChanged(() => this.Attribute);
                }
            }
        }

        public string BankDetailId
        {
            // String getters pass null through the ?. operator, so a view model with no entity
            // shows empty fields rather than throwing.
            get => this.Entity?.BankDetailId;
            set
            {
                if (this.Entity != null)
                {
                    // For strings object.Equals compares content, and null equals only null.
                    // Changing null to an empty string therefore counts as a change and marks the
                    // header dirty.
                    if (!object.Equals(this.Entity.BankDetailId, value))
                    {
                        this.Entity.BankDetailId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BankDetailId);
                }
            }
        }

        public string CountryId
        {
            get => this.Entity?.CountryId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CountryId);
                }
            }
        }

        public string CurrencyId
        {
            get => this.Entity?.CurrencyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value; this.AddConditionalIsDirty();
                        // The hook runs only after the entity holds the new currency, and only
                        // when the currency actually changed.
                        OnCurrencyIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }

        /// <summary>
        /// The setter stores only the header's own value; nothing in this class copies it to detail
        /// lines or runs a hook for it.
        /// </summary>
        public string DefaultTaxCode
        {
            get => this.Entity?.DefaultTaxCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefaultTaxCode, value))
                    {
                        this.Entity.DefaultTaxCode = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefaultTaxCode);
                }
            }
        }

        public string DepartmentId
        {
            get => this.Entity?.DepartmentId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentId, value))
                    {
                        this.Entity.DepartmentId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        /// <summary>
        /// DestinationCompanyId and DestinationCoyId are separate entity fields; setting one leaves
        /// the other untouched, and nothing here keeps them in step.
        /// </summary>
        public string DestinationCompanyId
        {
            get => this.Entity?.DestinationCompanyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DestinationCompanyId, value))
                    {
                        this.Entity.DestinationCompanyId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DestinationCompanyId);
                }
            }
        }

        public string DestinationCoyId
        {
            get => this.Entity?.DestinationCoyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DestinationCoyId, value))
                    {
                        this.Entity.DestinationCoyId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DestinationCoyId);
                }
            }
        }

        /// <summary>
        /// The detail view model has its own IndId and InvId; this class does not copy the header's
        /// values to it.
        /// </summary>
        public string IndId
        {
            get => this.Entity?.IndId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndId, value))
                    {
                        this.Entity.IndId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IndId);
                }
            }
        }

        public string InvId
        {
            get => this.Entity?.InvId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvId, value))
                    {
                        this.Entity.InvId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvId);
                }
            }
        }

        public string InvoiceAddressPreamble
        {
            get => this.Entity?.InvoiceAddressPreamble;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceAddressPreamble, value))
                    {
                        this.Entity.InvoiceAddressPreamble = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceAddressPreamble);
                }
            }
        }

        public string InvoiceCustomerRefNumber
        {
            get => this.Entity?.InvoiceCustomerRefNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceCustomerRefNumber, value))
                    {
                        this.Entity.InvoiceCustomerRefNumber = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceCustomerRefNumber);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            // A date loaded with the entity is returned as stored, time included; only assignments
            // through this setter are normalised.
            get => this.Entity?.InvoiceDate;
            set
            {
                if (this.Entity != null)
                {
                    // The value is normalised before the comparison. Picking the same day at a
                    // different time then counts as no change: it does not mark the header dirty
                    // or run OnInvoiceDateChanged. The entity only ever receives the normalised
                    // value from this setter.
                    OnInvoiceDateChanging(ref value);

                    // DateTime equality compares ticks and ignores Kind. Example: a stored
                    // midnight of one day and a new value of 09:15 Local on that day both become
                    // the same midnight, so Equals is true and nothing is marked.
                    if (!object.Equals(this.Entity.InvoiceDate, value))
                    {
                        this.Entity.InvoiceDate = value; this.AddConditionalIsDirty();
                        // The hook sees the date already stored with its time removed.
                        OnInvoiceDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceDate);
                }
            }
        }

        public string InvoiceNumber
        {
            get => this.Entity?.InvoiceNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceNumber);
                }
            }
        }

        /// <summary>
        /// Unlike InvoiceDate, this date and TaxPointDate are stored exactly as given, time and
        /// kind included.
        /// </summary>
        public DateTime? IssueDate
        {
            get => this.Entity?.IssueDate;
            set
            {
                if (this.Entity != null)
                {
                    // Because the time is kept, picking the same day at a different time counts as
                    // a change here and marks the header dirty.
                    if (!object.Equals(this.Entity.IssueDate, value))
                    {
                        this.Entity.IssueDate = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IssueDate);
                }
            }
        }

        public string NoteDescription
        {
            get => this.Entity?.NoteDescription;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoteDescription, value))
                    {
                        this.Entity.NoteDescription = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NoteDescription);
                }
            }
        }

        public int PaymentTerm
        {
            // This reads as 0 when no Entity is attached, so a missing entity looks like a term of
            // 0.
            get => this.Entity?.PaymentTerm ?? default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PaymentTerm, value))
                    {
                        this.Entity.PaymentTerm = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PaymentTerm);
                }
            }
        }

        /// <summary>
        /// SourceCompanyId and SourceCoyId are set independently, like the destination pair; a
        /// change to one does not touch the other.
        /// </summary>
        public string SourceCompanyId
        {
            get => this.Entity?.SourceCompanyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceCompanyId, value))
                    {
                        this.Entity.SourceCompanyId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SourceCompanyId);
                }
            }
        }

        public string SourceCoyId
        {
            get => this.Entity?.SourceCoyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceCoyId, value))
                    {
                        this.Entity.SourceCoyId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SourceCoyId);
                }
            }
        }

        public DateTime? TaxPointDate
        {
            get => this.Entity?.TaxPointDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaxPointDate, value))
                    {
                        this.Entity.TaxPointDate = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TaxPointDate);
                }
            }
        }

        public decimal? Total
        {
            get => this.Entity?.Total;
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale, so assigning 25.000 over a stored 25.0
                    // counts as no change and the entity keeps the earlier scale.
                    if (!object.Equals(this.Entity.Total, value))
                    {
                        // Total is stored as given. Nothing in this class recalculates it from the
                        // detail lines.
                        this.Entity.Total = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Total);
                }
            }
        }

        public string Voucher
        {
            get => this.Entity?.Voucher;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Voucher, value))
                    {
                        this.Entity.Voucher = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Voucher);
                }
            }
        }

        /// <summary>
        /// The id and ReversedInvoiceAttribute are set independently; nothing here keeps them in
        /// step, so one can hold a value while the other is null.
        /// </summary>
        public string ReversedInvoiceId
        {
            get => this.Entity?.ReversedInvoiceId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReversedInvoiceId, value))
                    {
                        this.Entity.ReversedInvoiceId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReversedInvoiceId);
                }
            }
        }

        public int? ReversedInvoiceAttribute
        {
            // This stays nullable, unlike Attribute, so an invoice with no reversal can hold null
            // rather than 0.
            get => this.Entity?.ReversedInvoiceAttribute;
            set
            {
                if (this.Entity != null)
                {
                    // A boxed null does not equal a boxed 0, so clearing a stored 0 to null counts
                    // as a change and marks the header dirty.
                    if (!object.Equals(this.Entity.ReversedInvoiceAttribute, value))
                    {
                        this.Entity.ReversedInvoiceAttribute = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReversedInvoiceAttribute);
                }
            }
        }

        public string InvoiceCreditNoteReason
        {
            get => this.Entity?.InvoiceCreditNoteReason;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceCreditNoteReason, value))
                    {
                        this.Entity.InvoiceCreditNoteReason = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceCreditNoteReason);
                }
            }
        }

        /// <summary>
        /// The category id and the reason text are separate fields; nothing in this class checks
        /// that they belong together.
        /// </summary>
        public string InvoiceCreditNoteReasonCategoryId
        {
            get => this.Entity?.InvoiceCreditNoteReasonCategoryId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceCreditNoteReasonCategoryId, value))
                    {
                        this.Entity.InvoiceCreditNoteReasonCategoryId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceCreditNoteReasonCategoryId);
                }
            }
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Null passes through unchanged. Any other value keeps only its calendar date, with the
        /// time set to midnight. The kind is set to Unspecified so that later local or UTC
        /// conversions do not shift the date across a day boundary. Example: 14:30 UTC on a given
        /// day becomes 00:00 Unspecified on that same day.
        /// </summary>
        private void OnInvoiceDateChanging(ref DateTime? value)
        {
            // Null skips normalisation, so clearing the date compares null with the stored value
            // and, if they differ, stores null.
            if (value.HasValue)
            {
                // The Date property keeps the input's kind, and SpecifyKind only relabels it
                // without moving any ticks, so the calendar day stays the one that was picked.
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        #endregion
        /// <summary>
        /// A partial method with no implementing declaration does nothing, so the call in the
        /// Attribute setter then has no effect.
        /// </summary>
        partial void OnAttributeChanged();
        /// <summary>
        /// This shares its name with the detail view model's hook, but the classes are separate, so
        /// a header currency change does not run the detail hook.
        /// </summary>
        partial void OnCurrencyIdChanged();
        /// <summary>
        /// This runs only when the normalised date differs from the stored one, never for a
        /// same-day pick at another time.
        /// </summary>
        partial void OnInvoiceDateChanged();

        /// <summary>
        /// The overloads without the flag pass true for isStartMarkingDirty.
        /// </summary>
        public ConsolidatedVessInvoiceHeaderResponseViewModel(ConsolidatedVessInvoiceHeaderResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity passes false as the third base argument, while the constructor that
        /// creates a new entity passes true. The last argument is true in both.
        /// </summary>
        public ConsolidatedVessInvoiceHeaderResponseViewModel(ConsolidatedVessInvoiceHeaderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Each call builds its own new header entity, so two view models made this way never share
        /// one.
        /// </summary>
        public ConsolidatedVessInvoiceHeaderResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new ConsolidatedVessInvoiceHeaderResponse.
        /// </summary>
        public ConsolidatedVessInvoiceHeaderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ConsolidatedVessInvoiceHeaderResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public ConsolidatedVessInvoiceHeaderResponseViewModel()
        {
        }
    }
}
