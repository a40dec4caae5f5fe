/*
 * Lets a view edit a CopyInvoiceRateScheduleRequest through properties that write into the wrapped
 * entity, mark it dirty on real changes and raise change notification. One group of constructors
 * creates a fresh request, passing true as the base's third argument, and then calls
 * OnInitialised. The other group wraps a supplied request and passes false instead. The shorter
 * overloads default isStartMarkingDirty to true. A private rule requiring a non-blank schedule
 * name is also defined.
 */
using System.Runtime.CompilerServices;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CopyInvoiceRateScheduleRequestViewModel : BaseEntityWrapper<CopyInvoiceRateScheduleRequest>
    {
        /// <summary>
        /// SourceInvoiceScheduleRateId and CoyId carry no validation here; only InvoiceScheduleName
        /// has a rule.
        /// </summary>
        public string SourceInvoiceScheduleRateId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SourceInvoiceScheduleRateId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceInvoiceScheduleRateId, value))
                    {
                        this.Entity.SourceInvoiceScheduleRateId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SourceInvoiceScheduleRateId);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CoyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }        

        public string InvoiceScheduleName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.InvoiceScheduleName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceScheduleName, value))
                    {
                        this.Entity.InvoiceScheduleName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceScheduleName);
                }
            }
        }

        public bool IsOverwrite
        {
            get
            {
                // Both option flags read false when no entity is wrapped, which looks the same as
                // an unset option.
                return this.Entity == null ? false : this.Entity.IsOverwrite;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOverwrite, value))
                    {
                        this.Entity.IsOverwrite = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOverwrite);
                }
            }
        }

        public bool IsCopyIndirect
        {
            get
            {
                return this.Entity == null ? false : this.Entity.IsCopyIndirect;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCopyIndirect, value))
                    {
                        this.Entity.IsCopyIndirect = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCopyIndirect);
                }
            }
        }        

        /// <summary>
        /// Builds a new empty request. OnInitialised runs only after the base constructor has
        /// received it.
        /// </summary>
        public CopyInvoiceRateScheduleRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new CopyInvoiceRateScheduleRequest(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Adds the rule only when none is registered under that key, so a second call keeps the
        /// existing rule instead of adding it again.
        /// </summary>
        private void AddValidationRules()
        {
            if (!this.ValidationRules.ContainsKey("InvoiceScheduleName"))
            {
                this.ValidationRules.Add("InvoiceScheduleName", () =>
                {
                    // Null, empty and whitespace-only names all fail; for example, "  " returns
                    // the message. A null return means the name passes.
                    if (string.IsNullOrWhiteSpace(this.InvoiceScheduleName))
                    {
                        return "Schedule name is missing.";
                    }
                    return null;
                });
            }
        }

        /// <summary>
        /// Wraps an existing request with isStartMarkingDirty set to true.
        /// </summary>
        public CopyInvoiceRateScheduleRequestViewModel(CopyInvoiceRateScheduleRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, unlike the constructor that creates a new
        /// request, and does not call OnInitialised.
        /// </summary>
        public CopyInvoiceRateScheduleRequestViewModel(CopyInvoiceRateScheduleRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty true, so a new request
        /// is created and OnInitialised runs.
        /// </summary>
        public CopyInvoiceRateScheduleRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        // important for XAML designer
        public CopyInvoiceRateScheduleRequestViewModel()
        {
        }
    }
}
