/*
 * Wraps an InvoiceReasonCategoryResponse entity for binding, covering its id, name, active flag
 * and audit fields, and attaches a required-name validation rule. Every setter ignores the
 * assignment when no entity is wrapped, writes and marks dirty only on a real change, and then
 * raises PropertyChanged. Changes to the name or the active flag also invoke one optional callback
 * held in a private field, after the entity is updated and before the notification. Only the
 * constructor that creates a fresh entity registers the validation rule. The constructors that
 * take an existing entity pass false as the base's third argument and add no rule.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceReasonCategoryResponseViewModel : BaseEntityWrapper<InvoiceReasonCategoryResponse>
    {
        /// <summary>
        /// Shared by name and active-flag changes. When it is null, those changes only mark dirty
        /// and notify.
        /// </summary>
        private Action _reasonCategoryNameChangedAction;

        #region Properties

        public string ReasonCategoryId
        {
            get
            {
                return this.Entity?.ReasonCategoryId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReasonCategoryId, value))
                    {
                        this.Entity.ReasonCategoryId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReasonCategoryId);
                }
            }
        }

        public string ReasonCategoryName
        {
            get
            {
                return this.Entity?.ReasonCategoryName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReasonCategoryName, value))
                    {
                        this.Entity.ReasonCategoryName = value;

                        this.AddConditionalIsDirty();

                        // Runs after the entity holds the new name, so the callback reads the
                        // updated value, but before PropertyChanged is raised.
                        this.OnReasonCategoryNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.ReasonCategoryName);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return this.Entity?.IsActive ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;

                        this.AddConditionalIsDirty();

                        // Runs only when the flag actually flips; assigning the current value
                        // again skips the callback.
                        this.OnIsActiveChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get
            {
                return this.Entity?.CreatedOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    // A nullable date compares null as different from any date, so setting a date
                    // on a null CreatedOn counts as a change.
                    if (!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        public string CreatedBy
        {
            get
            {
                return this.Entity?.CreatedBy;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreatedBy, value))
                    {
                        this.Entity.CreatedBy = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return this.Entity?.UpdatedOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return this.Entity?.UpdatedBy;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Starts from a new, empty InvoiceReasonCategoryResponse. This is the only constructor
        /// that registers the name validation rule.
        /// </summary>
        public InvoiceReasonCategoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceReasonCategoryResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #endregion Constructors

        #region Methods

        private void OnInitialised()
        {
            // Guarded by key so the name rule is registered at most once per rules collection.
            if (!base.ValidationRules.ContainsKey("ReasonCategoryName"))
            {
                // The rule returns an error string, or null when the name is valid. Null or "   "
                // gives the missing message, a 51-character name gives the length message, and
                // "Fees" (4) passes. Length is measured before trimming, so surrounding spaces
                // count toward the 50.
                base.ValidationRules.Add("ReasonCategoryName", () => { return string.IsNullOrWhiteSpace(this.ReasonCategoryName) ? "Category name is missing." : this.ReasonCategoryName.Length > 50 ? "Maximum category name length allowed is 50." : null; });
            }
        }

        /// <summary>
        /// Invokes the optional callback if one is set; with a null callback this does nothing.
        /// </summary>
        private void OnReasonCategoryNameChanged()
        {
            if (this._reasonCategoryNameChangedAction != null)
            {
                this._reasonCategoryNameChangedAction();
            }
        }

        /// <summary>
        /// Uses the same delegate as the name-change path, so one listener hears about both name
        /// and active-flag changes.
        /// </summary>
        private void OnIsActiveChanged()
        {
            if (this._reasonCategoryNameChangedAction != null)
            {
                this._reasonCategoryNameChangedAction();
            }
        }

        #endregion Methods

        /// <summary>
        /// Defaults isStartMarkingDirty to true by chaining to the three-argument overload.
        /// </summary>
        public InvoiceReasonCategoryResponseViewModel(InvoiceReasonCategoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity without adding the name validation rule, since OnInitialised
        /// is not called here.
        /// </summary>
        public InvoiceReasonCategoryResponseViewModel(InvoiceReasonCategoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the (context, true) constructor, so it gets a fresh entity and the validation
        /// rule.
        /// </summary>
        public InvoiceReasonCategoryResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        // important for XAML designer
        public InvoiceReasonCategoryResponseViewModel()
        {
        }
    }
}
