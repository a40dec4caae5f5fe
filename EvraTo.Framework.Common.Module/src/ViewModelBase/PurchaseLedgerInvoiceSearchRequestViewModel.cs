/*
 * Holds the filter criteria of a PurchaseLedgerInvoiceSearchRequest as bindable properties over
 * Entity: date ranges, invoice total bounds, a due date and two status categories. Each setter
 * ignores the assignment when there is no Entity. It stores a changed value and reports it via
 * AddConditionalIsDirty, and raises change notification on each assignment that reaches the
 * entity. No setter compares a From bound with its To bound, or InvTotalFrom with InvTotalTo; each
 * value is stored independently.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PurchaseLedgerInvoiceSearchRequestViewModel : BaseEntityWrapper<PurchaseLedgerInvoiceSearchRequest>
    {
        #region Properties
        /// <summary>
        /// FromEffectiveDate and ToEffectiveDate are set one at a time, and each setter stores its
        /// value without looking at the other, so the pair can be inverted between two assignments.
        /// </summary>
        public DateTime? FromEffectiveDate
        {
            get { return (this.Entity != null) ? this.Entity.FromEffectiveDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FromEffectiveDate, value))
                    {
                        this.Entity.FromEffectiveDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromEffectiveDate);
                }
            }
        }

        public DateTime? ToEffectiveDate
        {
            get { return (this.Entity != null) ? this.Entity.ToEffectiveDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ToEffectiveDate, value))
                    {
                        this.Entity.ToEffectiveDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToEffectiveDate);
                }
            }
        }

        /// <summary>
        /// StatusCategory has no getter, so it can only be written through the wrapper; its current
        /// value is readable only as Entity.StatusCategory.
        /// </summary>
        public InvoiceStatusViewCategory StatusCategory
        {
            set
            {
                if (this.Entity != null)
                {
                    // The enum values are boxed and compared by underlying value, so reassigning
                    // the current category leaves the dirty state alone but still raises
                    // notification.
                    if (!object.Equals(this.Entity.StatusCategory, value))
                    {
                        this.Entity.StatusCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    // Uses the nameof string overload of RaisePropertyChanged, so renaming the
                    // property keeps the raised name in step with it.
                    this.RaisePropertyChanged(nameof(this.StatusCategory));
                }
            }
        }

        /// <summary>
        /// AsAtDate is a single date rather than a range, and like the range bounds it is compared
        /// on ticks only, ignoring Kind.
        /// </summary>
        public DateTime? AsAtDate
        {
            get { return (this.Entity != null) ? this.Entity.AsAtDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AsAtDate, value))
                    {
                        this.Entity.AsAtDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AsAtDate);
                }
            }
        }

        /// <summary>
        /// AgentStatusCategory follows the same write-only pattern as StatusCategory with its own
        /// enum type; the two categories are stored separately and neither setter touches the
        /// other.
        /// </summary>
        public AgentInvoiceStatusViewCategory AgentStatusCategory
        {
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgentStatusCategory, value))
                    {
                        this.Entity.AgentStatusCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(nameof(this.AgentStatusCategory));
                }
            }
        }

        /// <summary>
        /// Total bounds are decimal?, so 100 and 100.00 compare equal, and a reassignment that
        /// changes only the scale is not written.
        /// </summary>
        public decimal? InvTotalFrom
        {
            get { return (this.Entity != null) ? this.Entity.InvTotalFrom : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvTotalFrom, value))
                    {
                        this.Entity.InvTotalFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvTotalFrom);
                }
            }
        }

        public decimal? InvTotalTo
        {
            get { return (this.Entity != null) ? this.Entity.InvTotalTo : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvTotalTo, value))
                    {
                        this.Entity.InvTotalTo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvTotalTo);
                }
            }
        }

        /// <summary>
        /// InvoiceFromDate and InvoiceToDate form a second date range, stored separately from the
        /// effective-date pair and likewise unchecked against each other.
        /// </summary>
        public DateTime? InvoiceFromDate
        {
            get { return (this.Entity != null) ? this.Entity.InvoiceFromDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceFromDate, value))
                    {
                        this.Entity.InvoiceFromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceFromDate);
                }
            }
        }

        public DateTime? InvoiceToDate
        {
            get { return (this.Entity != null) ? this.Entity.InvoiceToDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceToDate, value))
                    {
                        this.Entity.InvoiceToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceToDate);
                }
            }
        }

        /// <summary>
        /// InvPayDueDate stores the DateTime exactly as given, time part included; nothing here
        /// truncates it to the day.
        /// </summary>
        public DateTime? InvPayDueDate
        {
            get { return (this.Entity != null) ? this.Entity.InvPayDueDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvPayDueDate, value))
                    {
                        this.Entity.InvPayDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvPayDueDate);
                }
            }
        }
        #endregion
    }
}
