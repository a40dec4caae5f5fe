/*
 * Wraps a finance-model chase settings entity so a view can bind to and edit its nine nullable day
 * counts. Each property reads straight through to the wrapped Entity and writes back to it. A
 * write marks the wrapper dirty only when the stored value actually changes, then raises a change
 * notification. The "at least 1" rules and the Enquiry From/To ordering check are added to the
 * base class's validation only when CreateValidationRule is called. A separate Action property
 * holds a callback with its own change notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ProcurementMaintenance
{
    /// <summary>
    /// Reminder settings. The Days values are repeat periods and the From values are offsets in
    /// days. Enquiry is the only kind with a From–To range.
    /// </summary>
    public class ChaseSettingsListResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.ChaseSettingsListResponse>
    {
        /// <summary>
        /// Backing store for the Action property; nothing else in this class assigns it.
        /// </summary>
        private Action _action;
        #region Property Changes
        /// <summary>
        /// All nine properties below follow this same pattern, so the notes on this one apply to
        /// each of them.
        /// </summary>
        public int? ChsEnquiryDays
        {
            // Returns null both when the stored value is null and when no Entity is wrapped, so a
            // binding cannot tell those two cases apart.
            get => this.Entity?.ChsEnquiryDays;
            set
            {
                // With no Entity, the assignment is dropped without notice: nothing is stored,
                // nothing is marked dirty and no notification is raised.
                if (this.Entity != null)
                {
                    // Equals boxes both nullable values, so two nulls or two equal numbers count
                    // as unchanged; for example, setting 7 over a stored 7 skips the dirty mark.
                    if (!Equals(this.Entity.ChsEnquiryDays, value))
                    {
                        this.Entity.ChsEnquiryDays = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so bindings are notified after
                    // every set that reaches an Entity.
                    this.RaisePropertyChanged(() => this.ChsEnquiryDays);
                }
            }
        }

        public int? ChsFreightDays
        {
            get => this.Entity?.ChsFreightDays;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsFreightDays, value))
                    {
                        this.Entity.ChsFreightDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsFreightDays);
                }
            }
        }

        public int? ChsOrderDays
        {
            get => this.Entity?.ChsOrderDays;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsOrderDays, value))
                    {
                        this.Entity.ChsOrderDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsOrderDays);
                }
            }
        }

        public int? ChsInvoiceDays
        {
            get => this.Entity?.ChsInvoiceDays;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsInvoiceDays, value))
                    {
                        this.Entity.ChsInvoiceDays = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsInvoiceDays);
                }
            }
        }

        public int? ChsOrderFrom
        {
            get => this.Entity?.ChsOrderFrom;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsOrderFrom, value))
                    {
                        this.Entity.ChsOrderFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsOrderFrom);
                }
            }
        }

        public int? ChsInvoiceFrom
        {
            get => this.Entity?.ChsInvoiceFrom;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsInvoiceFrom, value))
                    {
                        this.Entity.ChsInvoiceFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsInvoiceFrom);
                }
            }
        }

        public int? ChsFreightFrom
        {
            get => this.Entity?.ChsFreightFrom;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsFreightFrom, value))
                    {
                        this.Entity.ChsFreightFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsFreightFrom);
                }
            }
        }

        public int? ChsEnquiryFrom
        {
            get => this.Entity?.ChsEnquiryFrom;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsEnquiryFrom, value))
                    {
                        this.Entity.ChsEnquiryFrom = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsEnquiryFrom);
                }
            }
        }

        public int? ChsEnquiryTo
        {
            get => this.Entity?.ChsEnquiryTo;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ChsEnquiryTo, value))
                    {
                        this.Entity.ChsEnquiryTo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChsEnquiryTo);
                }
            }
        }
        #endregion

        /// <summary>
        /// Register the rules once per instance. Each rule reads the current property values when
        /// it is evaluated, so it sees the latest edits.
        /// </summary>
        public void CreateValidationRule()
        {
            // Each registration pairs a property selector with a function that returns the message
            // to show, or null when the value passes.
            this.AddPropertyValidation(() => this.ChsEnquiryDays,
                () =>
                {
                    // A null value is not reported: a lifted comparison with null is false, so an
                    // empty field passes. Only 0 and negatives are rejected.
                    return (this.ChsEnquiryDays < 1) ? "Enquiry Repeat Period (Days) should be greater than 0." : null;
                });
            // This rule and the next five repeat the enquiry-days test for their own property,
            // with only the message text changed.
            this.AddPropertyValidation(() => this.ChsFreightDays,
                () =>
                {
                    return (this.ChsFreightDays < 1) ? "Freight Repeat Period (Days) should be greater than 0." : null;
                });
            this.AddPropertyValidation(() => this.ChsOrderDays,
                () =>
                {
                    return (this.ChsOrderDays < 1) ? "Order Repeat Period (Days) should be greater than 0." : null;
                });
            this.AddPropertyValidation(() => this.ChsInvoiceDays,
                () =>
                {
                    return (this.ChsInvoiceDays < 1) ? "Invoice Repeat Period (Days) should be greater than 0." : null;
                });
            // The From offsets use the same lower bound of 1 as the repeat periods, and no upper
            // bound is checked for any of them.
            this.AddPropertyValidation(() => this.ChsOrderFrom,
                () =>
                {
                    return (this.ChsOrderFrom < 1) ? "Order Post - Order Delivery Date (Days) should be greater than 0." : null;
                });
            this.AddPropertyValidation(() => this.ChsInvoiceFrom,
                () =>
                {
                    return (this.ChsInvoiceFrom < 1) ? "Invoice Post - Order Supplier Delivered Date (Days) should be greater than 0." : null;
                });
            this.AddPropertyValidation(() => this.ChsFreightFrom,
                () =>
                {
                    return (this.ChsFreightFrom < 1) ? "Freight Post - Order Date (Days) should be greater than 0." : null;
                });
            this.AddPropertyValidation(() => this.ChsEnquiryFrom,
                () =>
                {
                    // The "greater than 0" rule is checked before the range rule, so a value of 0
                    // shows only the first message.
                    if (this.ChsEnquiryFrom < 1)
                    {
                        // An offset of 0 or any negative stops here, so the range comparison below
                        // is never reached for those values.
                        return "Enquiry From Post - Enquiry Sent Date (Days) should be greater than 0.";
                    }
                    else if (this.ChsEnquiryFrom != null && this.ChsEnquiryTo != null && this.ChsEnquiryTo < this.ChsEnquiryFrom)
                    {
                        // Reached only when From is at least 1 and both ends are set. Equal ends
                        // pass, so From 5 with To 5 is valid, while From 10 with To 5 fails here.
                        return "Enquiry From Post - Enquiry Sent Date (Days) should not be greater than To Post - Enquiry Sent Date (Days).";
                    }
                    else
                    {
                        // Also returned when either end is null, so a half-filled range is not
                        // reported.
                        return null;
                    }

                });
            // This mirrors the ChsEnquiryFrom rule so the error shows on whichever field is bound.
            // Editing one end does not by itself re-check the other end's rule.
            this.AddPropertyValidation(() => this.ChsEnquiryTo,
                () =>
                {
                    // Checked even when From is empty, so a To of 0 fails here whatever From
                    // holds.
                    if (this.ChsEnquiryTo < 1)
                    {
                        return "Enquiry To Post - Enquiry Sent Date (Days) should be greater than 0.";
                    }
                    else if (this.ChsEnquiryFrom != null && this.ChsEnquiryTo != null && this.ChsEnquiryTo < this.ChsEnquiryFrom)
                    {
                        // Uses the same comparison as the From rule, so From 10 with To 5 puts an
                        // error on both fields, each worded from its own side.
                        return "Enquiry To Post - Enquiry Sent Date (Days) should not be smaller than From Post - Enquiry Sent Date (Days).";
                    }
                    else
                    {
                        // A null To, or a null From with To at least 1, ends here as valid.
                        return null;
                    }
                });
        }

        /// <summary>
        /// Holds a callback; nothing in this class invokes it.
        /// </summary>
        public Action Action
        {
            get { return _action; }
            set
            {
                _action = value;
                // Notifies on every assignment, including reassigning the same delegate, because
                // unlike the entity properties there is no equality check.
                RaisePropertyChanged(() => Action);
            }
        }
    }

}
