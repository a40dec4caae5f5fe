/*
 * Wraps one summary row so that a view can bind to it and edit it. Most properties read and write
 * straight through to Entity: they mark the row dirty only on a real change, and they raise
 * PropertyChanged whenever an entity exists. CoyId, ScheduleDayOfMonth and CompanyLookup are kept
 * in fields instead. The entity and context constructors let the base constructor run first, then
 * call OnInitialised, which builds the company lookup from the customer fields and then registers
 * the validation rules.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    /// <summary>
    /// Wraps an RNRAndHOBSummaryResponse for one customer row. CoyId, ScheduleDayOfMonth and
    /// CompanyLookup live only on this view model. The other properties go through Entity with the
    /// same dirty and notification rules.
    /// </summary>
    public partial class BillInputsSalesInvResponseViewModel : global::EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<global::EvraTo.Framework.Common.Model.Finance.RNRAndHOBSummaryResponse>
    {

        public string CustomerCompanyId
        {
            get => this.Entity?.CustomerCompanyId;
            set
            {
                // With no entity, assignment is silently ignored and no notification is raised.
                // The getter then returns null.
                if (this.Entity != null)
                {
                    // Setting "A" over "A" marks nothing dirty but still raises PropertyChanged,
                    // because the notification sits outside this check.
                    if (!object.Equals(this.Entity.CustomerCompanyId, value))
                    {
                        // CompanyLookup_SelectedItemChanged writes this value and clears it to
                        // null. The customer rule, which is attached to CustomerCmpName, tests it
                        // for blank.
                        this.Entity.CustomerCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CustomerCompanyId);
                }
            }
        }

        public string CustomerCmpName
        {
            get => this.Entity?.CustomerCmpName;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerCmpName, value))
                    {
                        this.Entity.CustomerCmpName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CustomerCmpName);
                }
            }
        }

        public string Errors
        {
            get => this.Entity?.Errors;
            // Only the Errors name is raised here, so a view bound to IsErrorVisible is not told
            // when Errors changes.
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Errors, value))
                    {
                        this.Entity.Errors = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.Errors);
                }
            }
        }

        /// <summary>
        /// True only when Errors holds non-whitespace text. Null, empty and whitespace-only all
        /// read as no errors.
        /// </summary>
        public bool IsErrorVisible
        {
            // The value is recomputed on every read from Errors. For example, "  " gives false and
            // "Missing rate" gives true.
            get
            {
                if (string.IsNullOrWhiteSpace(this.Errors))
                    return false;
                return true;
            }
        }

        public string CustomerType
        {
            get => this.Entity?.CustomerType;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerType, value))
                    {
                        this.Entity.CustomerType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CustomerType);
                }
            }
        }

        public string CustomerCoyId
        {
            get => this.Entity?.CustomerCoyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CustomerCoyId, value))
                    {
                        // The lookup callback fills this with the picked company's
                        // AccountingCompanyId, together with the id and name, and clears all three
                        // together.
                        this.Entity.CustomerCoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CustomerCoyId);
                }
            }
        }

        public string CoyId
        {
            get => this._coyId;
            set
            {
                // Set raises PropertyChanged only when the value actually changes, unlike the
                // entity-backed setters.
                this.Set<string>(() => this.CoyId, ref this._coyId, value);
            }
        }

        public string HbsId
        {
            get => this.Entity?.HbsId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HbsId, value))
                    {
                        this.Entity.HbsId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.HbsId);
                }
            }
        }

        /// <summary>
        /// The setter accepts any value, including out-of-range ones. The 1 to 31 range is enforced
        /// only by the validation rule.
        /// </summary>
        public int? ScheduleDayOfMonth
        {
            get => this._scheduleDayOfMonth;
            set
            {
                // The validation rule reads this value: null gives the blank message, and 0 or 32
                // gives the range message.
                this.Set<int?>(() => this.ScheduleDayOfMonth, ref this._scheduleDayOfMonth, value);
            }
        }

        public global::EvraTo.Framework.Common.Module.ViewModel.Lookups.CompanyLookupControlViewModel CompanyLookup
        {
            get => this._companyLookup;
            set
            {
                // OnInitialised assigns the lookup through this setter, so a view that is already
                // bound is told about the new instance.
                this.Set<global::EvraTo.Framework.Common.Module.ViewModel.Lookups.CompanyLookupControlViewModel>(() => this.CompanyLookup, ref this._companyLookup, value);
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public BillInputsSalesInvResponseViewModel(
            global::EvraTo.Framework.Common.Model.Finance.RNRAndHOBSummaryResponse entity,
            global::EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public BillInputsSalesInvResponseViewModel(
            global::EvraTo.Framework.Common.Model.Finance.RNRAndHOBSummaryResponse entity,
            global::EvraTo.Framework.Common.Services.INavigationContext context,
            bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor, so Entity is set by the time the lookup's
            // initial selection is built from CustomerCompanyId, CustomerCmpName and
            // CustomerCoyId.
            this.OnInitialised();
        }

        public BillInputsSalesInvResponseViewModel(
            global::EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new empty RNRAndHOBSummaryResponse, so the entity-backed setters have an entity
        /// to write to. It differs from the entity constructor only in passing true as the third
        /// base argument.
        /// </summary>
        public BillInputsSalesInvResponseViewModel(
            global::EvraTo.Framework.Common.Services.INavigationContext context,
            bool isStartMarkingDirty)
            : base(new global::EvraTo.Framework.Common.Model.Finance.RNRAndHOBSummaryResponse(), context, true, isStartMarkingDirty, true)
        {
            // As with the entity constructor, the lookup and the validation rules exist only after
            // this call. The parameterless constructor skips it.
            this.OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation. CompanyLookup stays null and no validation rules are registered.
        /// </summary>
        public BillInputsSalesInvResponseViewModel()
        {
        }

    }
}
