/*
 * Exposes each field of a VesselCashAccountResponse as a bindable string property that reads from
 * and writes to the wrapped Entity, so the view model keeps no copy of those values. Each setter
 * compares the incoming value with the entity's current one. It writes and calls
 * AddConditionalIsDirty only when they differ, then raises PropertyChanged for that property. The
 * constructors pass the entity, navigation context and flags to the base wrapper. Two of them then
 * call OnInitialised once the base constructor has finished, which is where Period is set.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    /// <summary>
    /// Wraps a VesselCashAccountResponse for display. Every property except Period reads and writes
    /// straight through to Entity, so the entity holds the values.
    /// </summary>
    public partial class VesselCashAccountResponseViewModel : global::EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<global::EvraTo.Framework.Common.Model.Finance.VesselCashAccountResponse>
    {
        public string VesselId
        {
            // Null-conditional read: with no Entity this returns null rather than throwing, so a
            // binding shows an empty value.
            get => this.Entity?.VesselId;
            // Setter pattern shared by every entity-backed property here. With no Entity the value
            // is dropped and no change is raised. A different value is written and marks the
            // wrapper dirty. An equal value skips the dirty mark but still raises PropertyChanged,
            // so bindings refresh either way.
            set
            {
                // Guards every access below; without it a wrapper with no Entity would throw on
                // the comparison.
                if (this.Entity != null)
                {
                    // object.Equals on two strings compares them ordinally and case-sensitively,
                    // and treats null and "" as different, so changing "abc" to "ABC" or null to
                    // "" counts as an edit.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        // Runs after the entity already holds the new value, so anything it
                        // inspects on Entity sees the edit.
                        this.AddConditionalIsDirty();
                    }
                    // The expression overload turns the lambda into the property name, so handlers
                    // receive "VesselId" and a rename of the property carries into the raised
                    // name.
                    this.RaisePropertyChanged<string>(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Stored separately from VesselId; setting one never changes or re-notifies the other.
        /// </summary>
        public string VesselName
        {
            get => this.Entity?.VesselName;
            set
            {
                if (this.Entity != null)
                {
                    // Example: with VesselName "Alpha", setting "Alpha" skips the write and dirty
                    // mark but still notifies; setting "alpha" writes and marks dirty.
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.VesselName);
                }
            }
        }

        public string MonthDesc
        {
            get => this.Entity?.MonthDesc;
            // Held as display text, not a number; the setter does no range or format check, so any
            // string, including null, is stored.
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MonthDesc, value))
                    {
                        this.Entity.MonthDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.MonthDesc);
                }
            }
        }

        public string YearDesc
        {
            get => this.Entity?.YearDesc;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.YearDesc, value))
                    {
                        this.Entity.YearDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    // Only YearDesc is named here; bindings on Period get no notification from
                    // this setter.
                    this.RaisePropertyChanged<string>(() => this.YearDesc);
                }
            }
        }

        /// <summary>
        /// Status held as free text; the setter accepts any string, with no list of allowed values
        /// checked.
        /// </summary>
        public string AccountStatus
        {
            get => this.Entity?.AccountStatus;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountStatus, value))
                    {
                        this.Entity.AccountStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.AccountStatus);
                }
            }
        }

        /// <summary>
        /// Separate from AccountStatus; an update to one leaves the other as it was.
        /// </summary>
        public string PayrollStatus
        {
            get => this.Entity?.PayrollStatus;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayrollStatus, value))
                    {
                        this.Entity.PayrollStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.PayrollStatus);
                }
            }
        }

        /// <summary>
        /// Kept as one string, not a collection; the setter stores it as given and does not split
        /// or check its contents.
        /// </summary>
        public string CurrencyList
        {
            get => this.Entity?.CurrencyList;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyList, value))
                    {
                        this.Entity.CurrencyList = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CurrencyList);
                }
            }
        }

        /// <summary>
        /// Identifier held as a string, so comparison is textual: "007" and "7" differ and would
        /// mark the wrapper dirty.
        /// </summary>
        public string PayId
        {
            get => this.Entity?.PayId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayId, value))
                    {
                        this.Entity.PayId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.PayId);
                }
            }
        }

        /// <summary>
        /// Not backed by the entity and raises no change notification. It is assigned only in
        /// OnInitialised, so later edits to MonthDesc or YearDesc do not update it.
        /// </summary>
        public string Period { get; set; }

        /// <summary>
        /// Independent of CurrencyList; setting either does not update the other.
        /// </summary>
        public string CurrencyDescription
        {
            get => this.Entity?.CurrencyDescription;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyDescription, value))
                    {
                        this.Entity.CurrencyDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CurrencyDescription);
                }
            }
        }

        /// <summary>
        /// Identifier kept as text; setting it does not look up or load the header it names.
        /// </summary>
        public string AccountHeaderId
        {
            get => this.Entity?.AccountHeaderId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountHeaderId, value))
                    {
                        this.Entity.AccountHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.AccountHeaderId);
                }
            }
        }

        /// <summary>
        /// The setter stores the value as given, with no trimming, so " V1" and "V1" are different
        /// voucher numbers.
        /// </summary>
        public string VoucherNumber
        {
            get => this.Entity?.VoucherNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.VoucherNumber);
                }
            }
        }

        /// <summary>
        /// ApprovalStatusId and ApprovalStatusDesc are written independently; nothing here keeps
        /// the description matching the id.
        /// </summary>
        public string ApprovalStatusId
        {
            get => this.Entity?.ApprovalStatusId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovalStatusId, value))
                    {
                        this.Entity.ApprovalStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ApprovalStatusId);
                }
            }
        }

        public string ApprovalStatusDesc
        {
            get => this.Entity?.ApprovalStatusDesc;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovalStatusDesc, value))
                    {
                        this.Entity.ApprovalStatusDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ApprovalStatusDesc);
                }
            }
        }

        /// <summary>
        /// Plain string with no link to the approval status fields; setting it does not change
        /// them.
        /// </summary>
        public string AccountApprovedBy
        {
            get => this.Entity?.AccountApprovedBy;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountApprovedBy, value))
                    {
                        this.Entity.AccountApprovedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.AccountApprovedBy);
                }
            }
        }

        /// <summary>
        /// As with every setter here, assigning null is allowed and counts as a change when the
        /// current value is not null.
        /// </summary>
        public string AccountingCompanyId
        {
            get => this.Entity?.AccountingCompanyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// AccountType and AccountTypeDesc are stored separately, so a new type code leaves the old
        /// description in place until it is also set.
        /// </summary>
        public string AccountType
        {
            get => this.Entity?.AccountType;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountType, value))
                    {
                        this.Entity.AccountType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.AccountType);
                }
            }
        }

        public string AccountTypeDesc
        {
            // Returns null when no Entity is set, the same as an entity whose description is null;
            // a binding cannot tell the two cases apart.
            get => this.Entity?.AccountTypeDesc;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountTypeDesc, value))
                    {
                        this.Entity.AccountTypeDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.AccountTypeDesc);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking on from the start.
        /// </summary>
        public VesselCashAccountResponseViewModel(
            global::EvraTo.Framework.Common.Model.Finance.VesselCashAccountResponse entity,
            global::EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false where the new-entity constructor passes true; the other flags match. Period
        /// is derived from the month and year the supplied entity holds at this point.
        /// </summary>
        public VesselCashAccountResponseViewModel(
            global::EvraTo.Framework.Common.Model.Finance.VesselCashAccountResponse entity,
            global::EvraTo.Framework.Common.Services.INavigationContext context,
            bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs once per construction; no setter in this class recomputes Period afterwards.
            this.OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true, so the wrapper starts from a new
        /// VesselCashAccountResponse with dirty marking on.
        /// </summary>
        public VesselCashAccountResponseViewModel(
            global::EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates its own entity instead of taking one in, then derives Period from it.
        /// </summary>
        public VesselCashAccountResponseViewModel(
            global::EvraTo.Framework.Common.Services.INavigationContext context,
            bool isStartMarkingDirty)
            : base(new global::EvraTo.Framework.Common.Model.Finance.VesselCashAccountResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the new entity, so its fields are
            // whatever a new VesselCashAccountResponse starts with.
            this.OnInitialised();
        }

        /// <summary>
        /// Does not run OnInitialised, so Period stays null.
        /// </summary>
        public VesselCashAccountResponseViewModel()
        {
        }
    }
}
