/*
 * Exposes an OtherCrewCostDetailResponse for editing: ids, a nullable assumption cost, remarks,
 * deletion and new-splitup flags, descriptions and an effective-from date. The only constructor
 * builds a fresh entity for the wrapper rather than taking one, then registers a single validation
 * rule requiring a scope. Every property setter follows the same path. It skips when there is no
 * entity, writes and calls AddConditionalIsDirty only when the value differs, then raises the
 * change notification.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OtherCrewCostDetailResponseViewModel : BaseEntityWrapper<OtherCrewCostDetailResponse>
    {
        #region Properties

        public String OtherCrewCostDetailId
        {
            get { return Entity?.OtherCrewCostDetailId; }
            set
            {
                if (Entity != null)
                {
                    // Equal strings, including two nulls, skip the dirty call; going from null to
                    // an empty string counts as a change.
                    if (!Object.Equals(Entity.OtherCrewCostDetailId, value))
                    {
                        Entity.OtherCrewCostDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherCrewCostDetailId);
                }
            }
        }

        public String HeaderId
        {
            get { return Entity?.HeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }

        public String CostSplitupId
        {
            get { return Entity?.CostSplitupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CostSplitupId, value))
                    {
                        Entity.CostSplitupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostSplitupId);
                }
            }
        }

        public String ScopeId
        {
            get { return Entity?.ScopeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ScopeId, value))
                    {
                        Entity.ScopeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScopeId);
                }
            }
        }

        /// <summary>
        /// Nullable, so an absent cost stays distinct from zero: null to 0 is a change, while 5.0
        /// to 5.00 is not.
        /// </summary>
        public Decimal? AssumptionCost
        {
            get { return Entity?.AssumptionCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssumptionCost, value))
                    {
                        Entity.AssumptionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssumptionCost);
                }
            }
        }

        public String OtherCrewCostRemarks
        {
            get { return Entity?.OtherCrewCostRemarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtherCrewCostRemarks, value))
                    {
                        Entity.OtherCrewCostRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherCrewCostRemarks);
                }
            }
        }

        /// <summary>
        /// Setting IsDeleted only writes the flag on the entity; nothing here removes the row or
        /// alters other properties.
        /// </summary>
        public Boolean IsDeleted
        {
            // Reads false when there is no entity, the same as a row that is not deleted.
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public String CostSplitupDescription
        {
            get { return Entity?.CostSplitupDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CostSplitupDescription, value))
                    {
                        Entity.CostSplitupDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostSplitupDescription);
                }
            }
        }

        public String ScopeDescription
        {
            get { return Entity?.ScopeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ScopeDescription, value))
                    {
                        Entity.ScopeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScopeDescription);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so changing just the Kind of an otherwise equal
        /// date is not treated as a change.
        /// </summary>
        public DateTime? EffectiveFrom
        {
            get { return Entity?.EffectiveFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EffectiveFrom, value))
                    {
                        Entity.EffectiveFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EffectiveFrom);
                }
            }
        }

        public Boolean IsNewSplitup
        {
            get { return Entity == null ? false : Entity.IsNewSplitup; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsNewSplitup, value))
                    {
                        Entity.IsNewSplitup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNewSplitup);
                }
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Passes a newly created entity, with true as the third base argument, then registers
        /// validation once the base constructor has run.
        /// </summary>
        public OtherCrewCostDetailResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new OtherCrewCostDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Registers the ScopeId rule only; a missing HeaderId or a null AssumptionCost, for
        /// example, produces no message from this class.
        /// </summary>
        private void OnInitialised()
        {
            // Null and empty ScopeId both yield "Scope is mandatory."; any other value, including
            // whitespace such as " ", yields String.Empty.
            AddPropertyValidation(() => ScopeId, () => ScopeId == null || String.IsNullOrEmpty(ScopeId) ? "Scope is mandatory." : String.Empty);
        }

        #endregion Methods
    }
}
