/*
 * Wraps an EntityInvoiceSearchRequest as bindable invoice search criteria, with validation for the
 * supplier invoice date range and the amount range. Every property reads through to the wrapped
 * Entity and yields the type's default when there is none. It writes back only while an Entity is
 * present. A write calls AddConditionalIsDirty only when the stored value actually differs, but it
 * raises a change notification for every write that reaches an Entity. The four checks are
 * registered only through AddValidationRules, and each date and amount check reads both bounds of
 * its pair, so each pair is validated against itself rather than field by field.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The Entitity Invoice search request wrapper only.
    /// </summary>
    public class EntityInvoiceSearchRequestViewModel : BaseEntityWrapper<EntityInvoiceSearchRequest>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the VoucherNumber value.
        /// </summary>
        public string VoucherNumber
        {
            get
            {
                // With no Entity the getter returns null, which is the default of every property
                // type in this class because all of them are strings or nullable values, so a
                // reader gets an empty value rather than an exception.
                return Entity == null ? default(string) : Entity.VoucherNumber;
            }
            set
            {
                // Without an Entity the write is dropped silently: nothing is stored,
                // AddConditionalIsDirty is not called and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares by value and accepts null on either side, so writing
                    // the same string, or null over null, stores nothing and skips
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners hear about every
                    // write that reaches an Entity.
                    RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SupplierReferenceNumber value.
        /// </summary>
        public string SupplierReferenceNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.SupplierReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierReferenceNumber, value))
                    {
                        Entity.SupplierReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InvoiceStatusCodeId value.
        /// </summary>
        public short? InvoiceStatusCodeId
        {
            get
            {
                return Entity == null ? default(short?) : Entity.InvoiceStatusCodeId;
            }
            set
            {
                if (Entity != null)
                {
                    // short? boxes to a short or to null, so 3 written over 3 counts as equal,
                    // while null written over 3 counts as a change.
                    if (!object.Equals(Entity.InvoiceStatusCodeId, value))
                    {
                        Entity.InvoiceStatusCodeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceStatusCodeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselId value.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SupplierId value.
        /// </summary>
        public string SupplierId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SupplierId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierId);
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
        /// Gets or sets the OrderNumber value.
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
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SupplierInvoiceDateFrom value.
        /// </summary>
        public DateTime? SupplierInvoiceDateFrom
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.SupplierInvoiceDateFrom;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierInvoiceDateFrom, value))
                    {
                        // The full DateTime is stored with its time of day; only the validation
                        // rules cut it down to the date part.
                        Entity.SupplierInvoiceDateFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierInvoiceDateFrom);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SupplierInvoiceDateTo value.
        /// </summary>
        public DateTime? SupplierInvoiceDateTo
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.SupplierInvoiceDateTo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierInvoiceDateTo, value))
                    {
                        Entity.SupplierInvoiceDateTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierInvoiceDateTo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromAmount value.
        /// </summary>
        public decimal? FromAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.FromAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromAmount, value))
                    {
                        // The amount is stored unrounded, and the two-place rounding happens only
                        // inside the amount rules. Decimal equality ignores scale, so writing 5.00
                        // over 5.0 counts as unchanged and the stored value keeps its old scale.
                        Entity.FromAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToAmount value.
        /// </summary>
        public decimal? ToAmount
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ToAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToAmount, value))
                    {
                        Entity.ToAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ProjectNo value.
        /// </summary>
        public string ProjectNo
        {
            get
            {
                return Entity == null ? default(string) : Entity.ProjectNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectNo, value))
                    {
                        Entity.ProjectNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectNo);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        public void AddValidationRules()
        {
            // Rule for the To date. A blank To date is an error on its own. When both bounds are
            // set, only the date parts are compared, so the time of day never matters: a From of
            // 23:00 and a To of 01:00 on the same day pass.
            AddPropertyValidation(() => SupplierInvoiceDateTo, () =>
            {
                if (!SupplierInvoiceDateTo.HasValue)
                {
                    return "To date cannot be blank.";
                }
                else if (SupplierInvoiceDateFrom.HasValue && SupplierInvoiceDateTo.HasValue)
                {
                    if (SupplierInvoiceDateFrom.Value.Date > SupplierInvoiceDateTo.Value.Date)
                    {
                        return "To date cannot be less than From date.";
                    }
                    else if ((SupplierInvoiceDateTo.Value.Date - SupplierInvoiceDateFrom.Value.Date).TotalDays > 730)
                    {
                        return string.Format("From and To date range cannot be greater than {0} year(s).", 2);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            });

            // Mirror rule for the From date, with its own messages. When both dates are blank,
            // each field reports its own blank error.
            AddPropertyValidation(() => SupplierInvoiceDateFrom, () =>
            {
                if (!SupplierInvoiceDateFrom.HasValue)
                {
                    return "From date cannot be blank.";
                }
                else if (SupplierInvoiceDateFrom.HasValue && SupplierInvoiceDateTo.HasValue)
                {
                    if (SupplierInvoiceDateFrom.Value.Date > SupplierInvoiceDateTo.Value.Date)
                    {
                        return "From date cannot be greater than to date.";
                    }
                    else if ((SupplierInvoiceDateTo.Value.Date - SupplierInvoiceDateFrom.Value.Date).TotalDays > 730)
                    {
                        return string.Format("From and To date range cannot be greater than {0} year(s).", 2);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Reached when the To date is blank. The From date gets no range error here, and
                // the blank To date is reported by the To rule.
                return null;
            });

            // Both amounts are rounded to two places before they are compared. From 10.004 and To
            // 10.001 both become 10.00 and pass, while From 10.006 rounds to 10.01 and fails.
            // Math.Round defaults to round-half-to-even, so 10.005 becomes 10.00. If either amount
            // is blank the rule returns null, so a one-sided range is accepted.
            AddPropertyValidation(() => ToAmount,
                () => FromAmount.HasValue && ToAmount.HasValue && Math.Round(FromAmount.Value, 2) > Math.Round(ToAmount.Value, 2) ? "To Amount cannot be lesser than From Amount." : null);

            // The same comparison from the From side: the rounded To less than the rounded From is
            // equivalent to the To rule's test, so an inverted range puts a separate message on
            // both fields.
            AddPropertyValidation(() => FromAmount,
        () => FromAmount.HasValue && ToAmount.HasValue && Math.Round(ToAmount.Value, 2) < Math.Round(FromAmount.Value, 2) ? "From Amount cannot be greater than To Amount." : null);

        }
        #endregion
    }
}
