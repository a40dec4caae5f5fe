/*
 * Wraps a client's contribution settings for data binding, all read and written through the
 * wrapped Entity. The settings are nullable flags for pension fund and union fees, a pension-fund
 * match flag and a pension-fund contribution limit. Setters write and call AddConditionalIsDirty
 * only on a real change, and they raise notifications while an entity exists. Clearing the
 * pension-fund flag to false resets the match flag and the limit through their own setters. A
 * validation rule requires a limit of at least one while that flag is true.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    
    public partial class ClientContributionDetailsViewModel : BaseEntityWrapper<ClientContributionDetails>
    {
        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        void AddValidationRules()
        {
            // The limit only matters when IsPensionFundApplicable is exactly true; null or false
            // never produce an error. A null limit counts as 0, so true with a null limit or 0.5
            // fails, while true with 1 passes.
            AddPropertyValidation(() => this.PFMaxContributionLimit, () => this.IsPensionFundApplicable == true && this.PFMaxContributionLimit.GetValueOrDefault() < 1 ? "Value must be equal to or greater than one." : null);
        }

        public bool? IsPensionFundApplicable
        {
            get
            {
                return Entity != null ? Entity.IsPensionFundApplicable : default(System.Nullable<bool>);
            }
            set
            {
                
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPensionFundApplicable, value))
                    {
                        Entity.IsPensionFundApplicable = value;
                        AddConditionalIsDirty();
                        // Called only on an actual change and after the new value is stored, so
                        // the reset logic reads the new flag; its resets raise their notifications
                        // before this property's own.
                        OnIsPensionFundApplicableChanged();
                    }
                    RaisePropertyChanged(() => this.IsPensionFundApplicable);
                }
            }
        }

        public bool? IsUnionFeesApplicable
        {
            get
            {
                return Entity != null ? Entity.IsUnionFeesApplicable : default(System.Nullable<bool>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUnionFeesApplicable, value))
                    {
                        Entity.IsUnionFeesApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsUnionFeesApplicable);
                }
            }
        }

        public bool? IsPensionFundMatch
        {
            get
            {
                return Entity != null ? Entity.IsPensionFundMatch : default(System.Nullable<bool>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPensionFundMatch, value))
                    {
                        Entity.IsPensionFundMatch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPensionFundMatch);
                }
            }
        }

        public decimal? PFMaxContributionLimit
        {
            get
            {
                return Entity != null ? Entity.PFMaxContributionLimit : default(System.Nullable<decimal>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PFMaxContributionLimit, value))
                    {
                        Entity.PFMaxContributionLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PFMaxContributionLimit);
                }
            }
        }

        public string ClientId
        {
            get
            {
                return Entity != null ? Entity.ClientId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientId);
                }
            }
        }


        /// <summary>
        /// Chains to the blank-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public ClientContributionDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        public ClientContributionDetailsViewModel(ClientContributionDetails entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
            // Registers the limit rule; of the three constructors, only this one does so.
            AddValidationRules();
        }

        public ClientContributionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ClientContributionDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        
        /// <summary>
        /// Setting the flag to false sets IsPensionFundMatch to false and PFMaxContributionLimit to
        /// 0 through their setters, so each is dirty-marked only if it differed. Null or true
        /// leaves both untouched. Switching from false back to true therefore keeps the limit at 0,
        /// and where the limit rule is registered it reports an error until a value of 1 or more is
        /// entered.
        /// </summary>
        void OnIsPensionFundApplicableChanged()
        {
            if (this.IsPensionFundApplicable == false)
            {
                this.IsPensionFundMatch = false;
                this.PFMaxContributionLimit = 0;
            }
        }
    }
}
