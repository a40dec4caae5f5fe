/*
 * Wraps one OptimiserVesselDetailResponse entity for binding, exposing its identifiers, berth and
 * crew counts and a set of cost and bonus figures. These all pass through to the entity with
 * default fallbacks and dirty tracking on real changes. On top of the entity it holds three pieces
 * of view state: ManningFactor, IsVesselEnabled and IsVesselSelected. Both three-argument
 * constructors call OnInitialised after the base constructor has the entity, and the two-argument
 * forms reach them by chaining. OnInitialised computes ManningFactor from RecruitmentCount and
 * RelieverCount and sets IsVesselEnabled from PublishDiscardCount. OnIsVesselSelectedChanging
 * reads the enabled field to force a requested selection to false. ChangeSelection writes the
 * selection field directly, and RaiseOnSelected invokes the OnSelected callback.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OptimiserVesselDetailResponseViewModel : BaseEntityWrapper<OptimiserVesselDetailResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserVesselDetailResponseViewModel(OptimiserVesselDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OptimiserVesselDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Callback invoked through RaiseOnSelected; it may be left null since the call is
        /// null-conditional.
        /// </summary>
        public Action OnSelected;
        /// <summary>
        /// Holds the ratio computed once in OnInitialised and stays at 0 until that runs. Only the
        /// ManningFactor setter changes it afterwards.
        /// </summary>
        private double _manningFactor;
        /// <summary>
        /// Vessels start enabled, but OnInitialised overwrites this from PublishDiscardCount.
        /// </summary>
        private bool _isVesselEnabled = true;
        /// <summary>
        /// Written directly by ChangeSelection, which bypasses the enabled check in
        /// OnIsVesselSelectedChanging.
        /// </summary>
        private bool _isVesselSelected;

        /// <summary>
        /// Each property reads a default when no entity is wrapped and ignores writes in that case;
        /// equal values raise a notification without marking the wrapper dirty.
        /// </summary>
        public string PlanningCellId
        {
            get
            {
                // Null here means either that no entity is wrapped or that the entity has no
                // planning cell id.
                return Entity != null ? Entity.PlanningCellId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        // This runs only on the changed branch, after the entity already holds the
                        // new id.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }
        public string PlanningCellDescription
        {
            get
            {
                return Entity != null ? Entity.PlanningCellDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellDescription, value))
                    {
                        Entity.PlanningCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellDescription);
                }
            }
        }
        /// <summary>
        /// Null is stored like any other vessel id, because no validation happens in this setter.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public int UnplannedBerthCount
        {
            get
            {
                // A result of 0 can mean no entity as well as a vessel with no unplanned berths.
                return Entity != null ? Entity.UnplannedBerthCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints are compared by value, so writing 5 over a stored 5 changes
                    // nothing and skips the dirty mark.
                    if (!Equals(Entity.UnplannedBerthCount, value))
                    {
                        Entity.UnplannedBerthCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnplannedBerthCount);
                }
            }
        }
        /// <summary>
        /// SlotCount plays no part in ManningFactor, which uses only RecruitmentCount and
        /// RelieverCount.
        /// </summary>
        public int SlotCount
        {
            get
            {
                return Entity != null ? Entity.SlotCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlotCount, value))
                    {
                        Entity.SlotCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotCount);
                }
            }
        }
        /// <summary>
        /// RelieverCount is the divisor of ManningFactor; when it is 0 the factor is reported as 0.
        /// </summary>
        public int RelieverCount
        {
            get
            {
                return Entity != null ? Entity.RelieverCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverCount, value))
                    {
                        // The new count is not fed back into ManningFactor. For example, moving
                        // RelieverCount from 4 to 8 with 2 recruitments leaves the factor at 0.5,
                        // the value computed at construction, rather than 0.25.
                        Entity.RelieverCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverCount);
                }
            }
        }
        /// <summary>
        /// RecruitmentCount is the numerator of ManningFactor.
        /// </summary>
        public int RecruitmentCount
        {
            get
            {
                return Entity != null ? Entity.RecruitmentCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentCount, value))
                    {
                        // Changing the numerator later likewise leaves ManningFactor as it was.
                        Entity.RecruitmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentCount);
                }
            }
        }
        /// <summary>
        /// Cost values default to decimal zero when no entity is wrapped, so totals and bindings
        /// never see null.
        /// </summary>
        public decimal WageCost
        {
            get
            {
                return Entity != null ? Entity.WageCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal comparison is by value, so 250.0 written over 250 counts as no
                    // change, and the entity keeps its stored scale.
                    if (!Equals(Entity.WageCost, value))
                    {
                        Entity.WageCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageCost);
                }
            }
        }
        public decimal TravelCost
        {
            get
            {
                return Entity != null ? Entity.TravelCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelCost, value))
                    {
                        Entity.TravelCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCost);
                }
            }
        }
        /// <summary>
        /// RecruitmentCost is a separate decimal from RecruitmentCount and does not enter
        /// ManningFactor.
        /// </summary>
        public decimal RecruitmentCost
        {
            get
            {
                return Entity != null ? Entity.RecruitmentCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentCost, value))
                    {
                        Entity.RecruitmentCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentCost);
                }
            }
        }
        public decimal EscalationCost
        {
            get
            {
                return Entity != null ? Entity.EscalationCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EscalationCost, value))
                    {
                        Entity.EscalationCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationCost);
                }
            }
        }
        public decimal PromotionCost
        {
            get
            {
                return Entity != null ? Entity.PromotionCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PromotionCost, value))
                    {
                        Entity.PromotionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionCost);
                }
            }
        }
        /// <summary>
        /// No running total of the cost properties is kept in this class. Each cost is read and
        /// written on its own.
        /// </summary>
        public decimal CoeExtensionCost
        {
            get
            {
                return Entity != null ? Entity.CoeExtensionCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoeExtensionCost, value))
                    {
                        Entity.CoeExtensionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoeExtensionCost);
                }
            }
        }
        public decimal PreferenceFactorBonus
        {
            get
            {
                return Entity != null ? Entity.PreferenceFactorBonus : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreferenceFactorBonus, value))
                    {
                        Entity.PreferenceFactorBonus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreferenceFactorBonus);
                }
            }
        }
        public decimal BudgetedNationalityCost
        {
            get
            {
                return Entity != null ? Entity.BudgetedNationalityCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetedNationalityCost, value))
                    {
                        Entity.BudgetedNationalityCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetedNationalityCost);
                }
            }
        }
        public decimal CrewChangeLocationCost
        {
            get
            {
                return Entity != null ? Entity.CrewChangeLocationCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeLocationCost, value))
                    {
                        Entity.CrewChangeLocationCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeLocationCost);
                }
            }
        }
        public decimal RankExperienceBonus
        {
            get
            {
                return Entity != null ? Entity.RankExperienceBonus : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankExperienceBonus, value))
                    {
                        Entity.RankExperienceBonus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankExperienceBonus);
                }
            }
        }
        public decimal PreviousExperienceBonuses
        {
            get
            {
                return Entity != null ? Entity.PreviousExperienceBonuses : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousExperienceBonuses, value))
                    {
                        Entity.PreviousExperienceBonuses = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousExperienceBonuses);
                }
            }
        }

        /// <summary>
        /// PublishDiscardCount decides whether the vessel is enabled for selection when the view
        /// model is initialised.
        /// </summary>
        public int PublishDiscardCount
        {
            get
            {
                return Entity != null ? Entity.PublishDiscardCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PublishDiscardCount, value))
                    {
                        // The enabled state is not recalculated when this count changes. Raising
                        // it from 0 to 1 leaves a vessel that was built with 0 disabled until
                        // IsVesselEnabled is set directly.
                        Entity.PublishDiscardCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PublishDiscardCount);
                }
            }
        }
        public decimal ObtainableDocumentCost
        {
            get
            {
                return Entity != null ? Entity.ObtainableDocumentCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObtainableDocumentCost, value))
                    {
                        Entity.ObtainableDocumentCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObtainableDocumentCost);
                }
            }
        }
        public decimal AssignedRankCost
        {
            get
            {
                return Entity != null ? Entity.AssignedRankCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssignedRankCost, value))
                    {
                        Entity.AssignedRankCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignedRankCost);
                }
            }
        }
        public decimal SeafarerDesiredCoeCost
        {
            get
            {
                return Entity != null ? Entity.SeafarerDesiredCoeCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeafarerDesiredCoeCost, value))
                    {
                        Entity.SeafarerDesiredCoeCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeafarerDesiredCoeCost);
                }
            }
        }
        /// <summary>
        /// Equals on doubles compares exactly, so any tiny difference in the ratio marks the
        /// wrapper dirty.
        /// </summary>
        public double ComplianceRatio
        {
            get
            {
                return Entity != null ? Entity.ComplianceRatio : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // double.Equals treats NaN as equal to NaN, so writing NaN over a stored NaN
                    // is not a change.
                    if (!Equals(Entity.ComplianceRatio, value))
                    {
                        Entity.ComplianceRatio = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComplianceRatio);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity; the third base argument differs from the parameterless form,
        /// which builds a new entity itself.
        /// </summary>
        public OptimiserVesselDetailResponseViewModel(OptimiserVesselDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has received the entity, so the counts
            // it reads come from that entity rather than from the 0 fallback.
            OnInitialised();
        }
        /// <summary>
        /// Starts from an empty entity, so PublishDiscardCount is 0 and the vessel ends up
        /// disabled.
        /// </summary>
        public OptimiserVesselDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OptimiserVesselDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // The new entity's RelieverCount is also 0, so ManningFactor ends at 0 as well.
            OnInitialised();
        }

        /// <summary>
        /// Runs after the entity is attached so the derived values read real data; they are not
        /// recomputed when the counts change later.
        /// </summary>
        private void OnInitialised()
        {
            // The two initialisation steps read separate counts, so swapping their order would not
            // change either result.
            CalculateManningFactor();
            // A vessel with no publish or discard count is disabled, and disabled vessels cannot
            // become selected.
            IsVesselEnabled = PublishDiscardCount > 0;

        }

        /// <summary>
        /// Ratio of recruitments to relievers, e.g. 2 recruitments over 8 relievers gives 0.25;
        /// zero relievers gives 0 instead of dividing by zero.
        /// </summary>
        private void CalculateManningFactor()
        {
            // The cast to double avoids integer division, which would turn 2 / 8 into 0.
            ManningFactor = RelieverCount == 0 ? 0 : (double)RecruitmentCount / RelieverCount;
        }

        #region Event Handlers

        /// <summary>
        /// Runs before a new selection value is stored and can override it through the ref
        /// parameter.
        /// </summary>
        private void OnIsVesselSelectedChanging(ref bool value)
        {
            //Only if enabled, vessel can be selected
            if (!_isVesselEnabled)
            {
                // Forcing false means an attempt to select a disabled vessel leaves it unselected
                // rather than being rejected.
                value = false;
            }
        }

        //Raise the selected event based on the selection changes
        private void RaiseOnSelected()
        {
            // Does nothing when no handler has been attached.
            OnSelected?.Invoke();
        }

        #endregion
        #region Helper Methods

        //Change in background the behaviours required to change selection
        public void ChangeSelection(bool isSelected)
        {
            // Sets the field directly, so the enabled check is not applied here.
            _isVesselSelected = isSelected;
            // The notification still goes out so bound controls show the new state.
            RaisePropertyChanged(() => IsVesselSelected);
        }

        #endregion

        /// <summary>
        /// Because the setter is public, callers can overwrite the derived ratio. Nothing
        /// recomputes it from the counts afterwards, so a value set to 1.5 stays 1.5.
        /// </summary>
        public double ManningFactor
        {
            get { return _manningFactor; }
            set
            {
                // Only the field is written here. This setter never calls AddConditionalIsDirty
                // and never touches the entity.
                _manningFactor = value;
                RaisePropertyChanged(() => ManningFactor);
            }
        }

        /// <summary>
        /// OnIsVesselSelectedChanging reads the backing field, so a later change here decides how
        /// the next requested selection is filtered. A vessel that is already selected stays
        /// selected when this becomes false.
        /// </summary>
        public bool IsVesselEnabled
        {
            get { return _isVesselEnabled; }
            set
            {
                // Like ManningFactor, this state lives only in the view model and is not saved to
                // the entity or tracked as dirty.
                _isVesselEnabled = value;
                RaisePropertyChanged(() => IsVesselEnabled);
            }
        }

        public bool IsVesselSelected
        {
            get { return _isVesselSelected; }
            set
            {
                // This setter stores the value exactly as given. ChangeSelection writes the same
                // field and raises the same notification, so both paths leave the same observable
                // state.
                _isVesselSelected = value;
                RaisePropertyChanged(() => IsVesselSelected);
            }
        }
    }
}
