/*
 * Exposes one consolidated balance line to bindings by wrapping an
 * AccountBalanceConsDetailResponse and forwarding most of its properties. Setters compare the old
 * and new values with Object.Equals, which gives string and numeric values value comparison but
 * uses the type's own Equals for object-typed members. TotalBudget and ChartDetailType are
 * different: they live in _totalBudget and _chartDetailType, declared in the other part of this
 * partial class, so they never read or write the entity. Constructors either wrap an entity the
 * caller supplies or create a new one, and the shorter overloads set isStartMarkingDirty to true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    using System;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;

    /// <summary>
    /// Wraps one consolidated account balance line. The entity-backed setters follow one rule: no
    /// effect while Entity is null, dirty only on a real change, and PropertyChanged on every
    /// assignment.
    /// </summary>
    public partial class AccountBalanceConsDetailResponseViewModel : BaseEntityWrapper<AccountBalanceConsDetailResponse>
    {

        /// <summary>
        /// The getter yields null when no entity is attached, so bindings see an empty value
        /// instead of an exception.
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.Entity?.AccountID;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare by text here, so assigning "1000" over an existing "1000"
                    // skips AddConditionalIsDirty but still reaches RaisePropertyChanged below.
                    if (!Object.Equals(this.Entity.AccountID, value))
                    {
                        this.Entity.AccountID = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountID);
                }
            }
        }

        public string Description
        {
            get
            {
                return this.Entity?.Description;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }

        public string AccountType
        {
            get
            {
                return this.Entity?.AccountType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountType, value))
                    {
                        this.Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountType);
                }
            }
        }

        public AccountBalanceBudgetDetail BudgetData
        {
            get
            {
                return this.Entity?.BudgetData;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals uses the type's own Equals. Without an override that is
                    // reference identity, so assigning an equal but separate instance still counts
                    // as a change.
                    if (!Object.Equals(this.Entity.BudgetData, value))
                    {
                        this.Entity.BudgetData = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BudgetData);
                }
            }
        }     

        public string CurrencyType
        {
            get
            {
                return this.Entity?.CurrencyType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrencyType, value))
                    {
                        this.Entity.CurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CurrencyType);
                }
            }
        }

        public int ChartDetailSequence
        {
            get
            {
                // The property is non-nullable, so it falls back to 0 when there is no entity.
                return this.Entity?.ChartDetailSequence ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed, and Object.Equals compares them by value, so setting 5
                    // over 5 is not a change. A set made while Entity is null is dropped, and the
                    // getter keeps returning 0.
                    if (!Object.Equals(this.Entity.ChartDetailSequence, value))
                    {
                        this.Entity.ChartDetailSequence = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ChartDetailSequence);
                }
            }
        }

        /// <summary>
        /// CurrencyId and CurrencyType are two independent strings; setting one neither changes nor
        /// announces the other.
        /// </summary>
        public string CurrencyId
        {
            get
            {
                return this.Entity?.CurrencyId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public ApplicableAccountAuxiliaries ApplicableAccountAuxiliaries
        {
            get
            {
                return this.Entity?.ApplicableAccountAuxiliaries;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ApplicableAccountAuxiliaries, value))
                    {
                        this.Entity.ApplicableAccountAuxiliaries = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ApplicableAccountAuxiliaries);
                }
            }
        }

        /// <summary>
        /// The value is held in _totalBudget on the view model, not on the entity, so it works even
        /// when Entity is null and is not written into the wrapped response.
        /// </summary>
        public decimal TotalBudget
        {
            get
            {
                return _totalBudget;
            }
            set
            {
                // Set notifies only when the value changes. Unlike the entity-backed properties,
                // it does not call AddConditionalIsDirty.
                this.Set(() => TotalBudget, ref _totalBudget, value);                
            }
        }

        /// <summary>
        /// Backed by _chartDetailType. Only the two-argument entity constructor in the other part
        /// fills it from the entity's AccountType; every other constructor leaves it null.
        /// </summary>
        public string ChartDetailType
        {
            get
            {
                return _chartDetailType;
            }
            set
            {
                Set(() => ChartDetailType, ref _chartDetailType, value);
            }
        }

        /// <summary>
        /// Passes false to the base because the entity comes from the caller. The context-only
        /// overload passes true along with a new entity.
        /// </summary>
        public AccountBalanceConsDetailResponseViewModel(AccountBalanceConsDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Chains to the overload below with isStartMarkingDirty true, and that overload creates a
        /// new response.
        /// </summary>
        public AccountBalanceConsDetailResponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Each call builds its own new response object, so two view models created this way never
        /// share an entity.
        /// </summary>
        public AccountBalanceConsDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccountBalanceConsDetailResponse(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Runs only the base parameterless constructor and assigns nothing here; no context or
        /// entity is given to the base from this code.
        /// </summary>
        public AccountBalanceConsDetailResponseViewModel()
        {
        }
    }
}
