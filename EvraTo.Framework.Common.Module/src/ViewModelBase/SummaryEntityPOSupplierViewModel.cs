/*
 * Wraps a SummaryEntityPOSupplier contract so that supplier purchase-order details can be bound.
 * These details are the supplier reference, authorisation date and person, company details,
 * confirmation date, purchase order id and the chase dates for the order and its invoice. Every
 * property reads the wrapped Entity and returns null when there is none, and drops writes when
 * there is none. A value that differs under Object.Equals is stored and AddConditionalIsDirty is
 * called, and a change notification follows every write that reaches an Entity.
 */
using System;
using CompanyDetailsContract = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;
using SummaryEntityPOSupplierContract = EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryEntityPOSupplier;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All state lives in the wrapped contract; this class adds no fields of its own.
    /// </summary>
    public class SummaryEntityPOSupplierViewModel : BaseEntityWrapper<SummaryEntityPOSupplierContract>
    {
        public string SupplierReference
        {
            get { return (this.Entity != null) ? this.Entity.SupplierReference : null; }
            set
            {
                if (this.Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so "ab12" replacing "AB12"
                    // is stored and reported to AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.SupplierReference, value))
                    {
                        this.Entity.SupplierReference = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierReference);
                }
            }
        }

        public DateTime? DateAuthorised
        {
            get { return (this.Entity != null) ? this.Entity.DateAuthorised : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals on DateTime compares ticks only, so a value differing just in
                    // DateTimeKind counts as unchanged and is not written.
                    if (!Object.Equals(this.Entity.DateAuthorised, value))
                    {
                        this.Entity.DateAuthorised = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateAuthorised);
                }
            }
        }

        public string AuthorisedBy
        {
            get { return (this.Entity != null) ? this.Entity.AuthorisedBy : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AuthorisedBy, value))
                    {
                        this.Entity.AuthorisedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthorisedBy);
                }
            }
        }

        /// <summary>
        /// A whole CompanyDetails object rather than a scalar. Only replacing it through this
        /// setter reaches AddConditionalIsDirty; changing fields on the object already held does
        /// not pass through here and raises no notification for CompanyDetails.
        /// </summary>
        public CompanyDetailsContract CompanyDetails
        {
            get { return (this.Entity != null) ? this.Entity.CompanyDetails : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison uses the CompanyDetails type's own Equals. Whether a
                    // different instance holding the same data counts as a change therefore
                    // depends on that type.
                    if (!Object.Equals(this.Entity.CompanyDetails, value))
                    {
                        this.Entity.CompanyDetails = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyDetails);
                }
            }
        }

        public DateTime? ConfirmationDate
        {
            get { return (this.Entity != null) ? this.Entity.ConfirmationDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ConfirmationDate, value))
                    {
                        this.Entity.ConfirmationDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConfirmationDate);
                }
            }
        }

        public string PurchaseOrderId
        {
            get { return (this.Entity != null) ? this.Entity.PurchaseOrderId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PurchaseOrderId, value))
                    {
                        this.Entity.PurchaseOrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchaseOrderId);
                }
            }
        }

        /// <summary>
        /// Like the other dates here, null is a valid stored value, and writing null over a date
        /// counts as a change.
        /// </summary>
        public DateTime? PurchaseOrderChasedDate
        {
            get { return (this.Entity != null) ? this.Entity.PurchaseOrderChasedDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PurchaseOrderChasedDate, value))
                    {
                        this.Entity.PurchaseOrderChasedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchaseOrderChasedDate);
                }
            }
        }

        /// <summary>
        /// Same pattern as PurchaseOrderChasedDate; the two chase dates are independent, and
        /// setting one does not touch the other.
        /// </summary>
        public DateTime? InvoiceChasedDate
        {
            get { return (this.Entity != null) ? this.Entity.InvoiceChasedDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InvoiceChasedDate, value))
                    {
                        this.Entity.InvoiceChasedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceChasedDate);
                }
            }
        }
    }
}
