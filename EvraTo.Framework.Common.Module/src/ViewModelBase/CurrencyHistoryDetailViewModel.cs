/*
 * Exposes each field of a CurrencyHistoryDetail entity as a bindable property for the view layer.
 * The constructor builds a fresh, empty entity, hands it to BaseEntityWrapper and then runs
 * OnInitialised. Every property follows one pattern. The getter reads through to Entity. The
 * setter writes to Entity only when the value differs, runs the conditional dirty check and raises
 * change notification. CrhRate is the one property that also calls a partial hook,
 * OnCrhRateChanged, after a real change, so another part of this partial class can react to rate
 * edits.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CurrencyHistoryDetailViewModel : BaseEntityWrapper<CurrencyHistoryDetail>
    {
        /// <summary>
        /// Creates a new CurrencyHistoryDetailViewModel
        /// </summary>
        public CurrencyHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CurrencyHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
            #region We must call this method when ViewModel is created

            // Runs only after the base constructor has finished, so Entity already holds the new
            // CurrencyHistoryDetail when OnInitialised executes; the two literal true flags and
            // isStartMarkingDirty are passed straight to the base and not interpreted here.
            OnInitialised();
            #endregion
        }

        /// <summary>
        /// With no entity the getter yields null and the setter does nothing, not even raise a
        /// notification.
        /// </summary>
        public bool? CrhAuthorised
        {
            get { return this.Entity == null ? default(Nullable<bool>) : this.Entity.CrhAuthorised; }
            set
            {
                // A null Entity discards the assignment without any signal, so a caller cannot
                // tell the write was lost.
                if (this.Entity != null)
                {
                    // object.Equals on boxed nullables treats null and null as equal, so assigning
                    // null over a stored null is not a change and skips the dirty check.
                    if (!object.Equals(this.Entity.CrhAuthorised, value))
                    {
                        this.Entity.CrhAuthorised = value;
                        // Reached only on a real change, so reassigning the current value never
                        // triggers the dirty check.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, because it sits outside the
                    // equality check; a binding that pushes back the same value still gets a
                    // notification.
                    RaisePropertyChanged(() => CrhAuthorised);
                }
            }
        }
        public string CrhAuthorisedBy
        {
            get { return this.Entity == null ? default(String) : this.Entity.CrhAuthorisedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhAuthorisedBy, value))
                    {
                        this.Entity.CrhAuthorisedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhAuthorisedBy);
                }
            }
        }
        public string CrhAuthorisedByRoleIdentifier
        {
            get { return this.Entity == null ? default(String) : this.Entity.CrhAuthorisedByRoleIdentifier; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhAuthorisedByRoleIdentifier, value))
                    {
                        this.Entity.CrhAuthorisedByRoleIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhAuthorisedByRoleIdentifier);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. Assigning a Utc value whose
        /// ticks match a stored Local value is treated as no change, and the entity keeps its old
        /// Kind.
        /// </summary>
        public DateTime? CrhAuthorisedOn
        {
            get { return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.CrhAuthorisedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhAuthorisedOn, value))
                    {
                        this.Entity.CrhAuthorisedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhAuthorisedOn);
                }
            }
        }
        /// <summary>
        /// For this reference type object.Equals uses UserDetail's own Equals, which is reference
        /// identity unless the type overrides it; a different instance with the same data may then
        /// count as a change.
        /// </summary>
        public UserDetail UserDetailCreator
        {
            get { return this.Entity == null ? default(UserDetail) : this.Entity.UserDetailCreator; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserDetailCreator, value))
                    {
                        this.Entity.UserDetailCreator = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDetailCreator);
                }
            }
        }
        public RoleDetail Role_
        {
            get { return this.Entity == null ? default(RoleDetail) : this.Entity.Role_; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Role_, value))
                    {
                        this.Entity.Role_ = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Role_);
                }
            }
        }
        public string CrhCreatedBy
        {
            get { return this.Entity == null ? default(String) : this.Entity.CrhCreatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhCreatedBy, value))
                    {
                        this.Entity.CrhCreatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhCreatedBy);
                }
            }
        }
        public string CrhCreatedByRoleIdentifier
        {
            get { return this.Entity == null ? default(String) : this.Entity.CrhCreatedByRoleIdentifier; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhCreatedByRoleIdentifier, value))
                    {
                        this.Entity.CrhCreatedByRoleIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhCreatedByRoleIdentifier);
                }
            }
        }
        public DateTime? CrhCreatedOn
        {
            get { return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.CrhCreatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhCreatedOn, value))
                    {
                        this.Entity.CrhCreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhCreatedOn);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so without an entity the getter returns DateTime.MinValue rather than
        /// null, and a binding sees that like any real date.
        /// </summary>
        public DateTime CrhDateEffective
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.CrhDateEffective; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhDateEffective, value))
                    {
                        this.Entity.CrhDateEffective = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhDateEffective);
                }
            }
        }
        public string CrhId
        {
            get { return this.Entity == null ? default(String) : this.Entity.CrhId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhId, value))
                    {
                        this.Entity.CrhId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhId);
                }
            }
        }
        public bool? CrhIsClosingEntry
        {
            get { return this.Entity == null ? default(Nullable<bool>) : this.Entity.CrhIsClosingEntry; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhIsClosingEntry, value))
                    {
                        this.Entity.CrhIsClosingEntry = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhIsClosingEntry);
                }
            }
        }
        /// <summary>
        /// Compared through float's Equals after boxing, which treats NaN as equal to NaN, so
        /// assigning NaN over a stored NaN is not a change.
        /// </summary>
        public float? CrhRate
        {
            get { return this.Entity == null ? default(Nullable<float>) : this.Entity.CrhRate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhRate, value))
                    {
                        this.Entity.CrhRate = value;
                        this.AddConditionalIsDirty();
                        // Called after the entity and dirty state are updated but before the
                        // notification below, so an implementation already sees the new rate in
                        // Entity; it runs only when the value actually changed.
                        OnCrhRateChanged();
                    }
                    RaisePropertyChanged(() => CrhRate);
                }
            }
        }
        public string CrhUpdatedBy
        {
            get { return this.Entity == null ? default(String) : this.Entity.CrhUpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhUpdatedBy, value))
                    {
                        this.Entity.CrhUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhUpdatedBy);
                }
            }
        }
        public string CrhUpdatedByRoleIdentifier
        {
            get { return this.Entity == null ? default(String) : this.Entity.CrhUpdatedByRoleIdentifier; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhUpdatedByRoleIdentifier, value))
                    {
                        this.Entity.CrhUpdatedByRoleIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhUpdatedByRoleIdentifier);
                }
            }
        }
        /// <summary>
        /// Like CrhDateEffective this is non-nullable and falls back to DateTime.MinValue when
        /// there is no entity, unlike the nullable CrhCreatedOn.
        /// </summary>
        public DateTime CrhUpdatedOn
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.CrhUpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrhUpdatedOn, value))
                    {
                        this.Entity.CrhUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrhUpdatedOn);
                }
            }
        }
        /// <summary>
        /// String comparison here is ordinal and case-sensitive, so changing only the letter case
        /// of the identifier counts as a change and marks the wrapper.
        /// </summary>
        public string CurId
        {
            get { return this.Entity == null ? default(String) : this.Entity.CurId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        /// <summary>
        /// Declared without a body; a partial void method is implicitly private, and if no other
        /// part of the class implements it the call in the CrhRate setter does nothing.
        /// </summary>
        partial void OnCrhRateChanged();
    }
}
