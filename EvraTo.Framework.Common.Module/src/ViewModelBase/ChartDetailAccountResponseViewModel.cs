/*
 * Wraps a chart-of-accounts detail record for data binding, exposing each record field as a
 * property that reads and writes the wrapped Entity. Every entity-backed setter follows one
 * pattern: it does nothing when Entity is null, writes and calls AddConditionalIsDirty only when
 * the value differs, then raises the change notification either way. Each constructor hands the
 * entity to the base wrapper and then runs OnInitialised. OnInitialised fills the display-only
 * type description and composes the display name from the account id and description.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    
    public partial class ChartDetailAccountResponseViewModel : BaseEntityWrapper<ChartDetailAccountResponse>
    {
        /// <summary>
        /// Backing store for AccountTypeDescription; this value lives only in the view model and is
        /// never written to the entity.
        /// </summary>
        private string _accountTypeDescription;
        private bool _isSummaryAccount;


        public string Identifier
        {
            get
            {
                // Returns null instead of throwing while no entity is wrapped; the other getters
                // follow the same rule, returning null, a null nullable or false.
                return Entity != null ? Entity.Identifier : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the stored and new values, so reassigning the same value
                    // does not call AddConditionalIsDirty.
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls are refreshed on
                    // every assignment while an entity exists.
                    RaisePropertyChanged(() => this.Identifier);
                }
            }
        }

        public string AccountId
        {
            get
            {
                return Entity != null ? Entity.AccountId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        public string AccountDescription
        {
            get
            {
                return Entity != null ? Entity.AccountDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountDescription);
                }
            }
        }






        public int? AccountSecquence
        {
            get
            {
                // A missing entity yields null rather than zero, the same as an entity whose
                // sequence is unset.
                return Entity != null ? Entity.AccountSecquence : default(System.Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountSecquence, value))
                    {
                        Entity.AccountSecquence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountSecquence);
                }
            }
        }


        public string ParentIdentifier
        {
            get
            {
                return Entity != null ? Entity.ParentIdentifier : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentIdentifier, value))
                    {
                        Entity.ParentIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentIdentifier);
                }
            }
        }

        public int? Level
        {
            get
            {
                return Entity != null ? Entity.Level : default(System.Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level, value))
                    {
                        Entity.Level = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Level);
                }
            }
        }

        

        public string Currency
        {
            get
            {
                return Entity != null ? Entity.Currency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        public string AccountType
        {
            get
            {
                return Entity != null ? Entity.AccountType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountType, value))
                    {
                        Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountType);
                }
            }
        }

       


        /// <summary>
        /// Rebuilt by OnInitialised from AccountId and AccountDescription, overwriting whatever
        /// display name the entity arrived with.
        /// </summary>
        public string AccountDisplayName
        {
            get
            {
                return Entity != null ? Entity.AccountDisplayName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountDisplayName, value))
                    {
                        Entity.AccountDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountDisplayName);
                }
            }
        }


        public ChartDetailAccountResponseViewModel(ChartDetailAccountResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public ChartDetailAccountResponseViewModel(ChartDetailAccountResponse entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a blank entity, marked as new with validation on each property change;
        /// isStartMarkingDirty is passed straight through to the base.
        /// </summary>
        public ChartDetailAccountResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ChartDetailAccountResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        
        /// <summary>
        /// Runs after the base constructor has stored the entity, since both steps read entity
        /// fields. The enum lookup runs only for a non-blank AccountType, so a blank type leaves
        /// AccountTypeDescription null. The display name is assigned through its setter, so
        /// construction reaches AddConditionalIsDirty whenever the composed text differs from the
        /// stored one.
        /// </summary>
        void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(this.AccountType))
            {
                this.AccountTypeDescription = EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailAccountType), this.AccountType);
            }
            // Example: AccountId "1000" and AccountDescription "Cash" give "1000 - Cash"; C#
            // concatenation treats null as empty, so a record with neither value gives " - ".
            AccountDisplayName = AccountId + " - " + AccountDescription;
        }
        

        public string AccountTypeDescription
        {
            get { return _accountTypeDescription; }
            // Unlike the entity-backed setters, this one has no equality check and no dirty
            // marking, so it raises a change on every assignment.
            set
            {
                _accountTypeDescription = value;
                RaisePropertyChanged(() => AccountTypeDescription);
            }
        }
        public bool IsSummaryAccount
        {
            // Reports false while no entity is wrapped.
            get { return Entity == null ? default(bool) : Entity.IsSummaryAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSummaryAccount, value))
                    {
                        Entity.IsSummaryAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSummaryAccount);
                }
            }
        }
    }
}
