/*
 * Wraps a DefectReportWorkOrderHSE entity for a view. Most properties write through to the entity,
 * mark the wrapper dirty when the value really changes, and raise change notifications.
 * Construction runs OnInitialised, which builds a rank lookup whose selection callback keeps RnkId
 * and Responsibility in step, then derives the risk level and registers blank checks on rank,
 * likelihood and impact. Changing HSEImpactId or HSELikelihoodId refreshes that field's display
 * name and recomputes RiskLevel, RiskLevelDescription and RiskColor from the pair. Cleanup
 * releases the lookup before the base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class DefectReportWorkOrderHSEViewModel : BaseEntityWrapper<DefectReportWorkOrderHSE>
  {
    /// <summary>
    /// Kept only in the view model and never written to the entity; it is 0 until SetRiskLevel
    /// finds both ids set and matching one of the nine pairs.
    /// </summary>
    private int _riskLevel;
    /// <summary>
    /// Holds the KPI enum's default value until SetRiskLevel first runs with both ids present.
    /// </summary>
    private KPI _riskColor;
    private string _riskLevelDescription;
    private RankLookupControlViewModel _rankLookup;
    /// <summary>
    /// Held only here: PstId is neither stored on the entity nor part of dirty tracking.
    /// </summary>
    private string _pstId;

    /// <summary>
    /// With a null Entity the setter does nothing at all, not even a notification, and the getter
    /// returns null.
    /// </summary>
    public int? HSENumber
    {
      get { return Entity?.HSENumber;  }
      set
      {

        if (Entity != null)
        {
          // The hook runs before the comparison and takes value by ref, so any value it rewrites
          // is the one that is compared and stored.
          OnHSENumberChanging(ref value);

          // object.Equals on two nulls is true, so assigning null over null neither marks dirty
          // nor calls the Changed hook.
          if (!object.Equals(Entity.HSENumber, value))
          {
            Entity.HSENumber = value;
            AddConditionalIsDirty();

            OnHSENumberChanged();
          }
          // Raised even when the value did not change, so bindings still refresh after the
          // Changing hook rewrote the value.
          RaisePropertyChanged(() => HSENumber);
        }
      }
    }

    /// <summary>
    /// Uses the same pattern as HSENumber: the Changing hook may adjust the value, and only a real
    /// change marks dirty and calls the Changed hook.
    /// </summary>
    public DateTime? AssessmentDate
    {
      get { return Entity?.AssessmentDate; }
      set
      {

        if (Entity != null)
        {
          OnAssessmentDateChanging(ref value);

          if (!object.Equals(Entity.AssessmentDate, value))
          {
            Entity.AssessmentDate = value;
            AddConditionalIsDirty();

            OnAssessmentDateChanged();
          }
          RaisePropertyChanged(() => AssessmentDate);
        }
      }
    }

    /// <summary>
    /// Order matters: the rank lookup is built and seeded from the stored rank first, then the risk
    /// level is derived, then validation rules are registered.
    /// </summary>
    private void OnInitialised()
    {
      // The lookup calls selectedRankChanged on each selection, which is the only path here that
      // writes RnkId and Responsibility together.
      RankLookup = new RankLookupControlViewModel(NavigationContext, selectedRankChanged);

      // The selected item is rebuilt from the stored rank id and Responsibility text, so the
      // lookup shows the saved rank without a search.
      if (RankLookup != null && !string.IsNullOrWhiteSpace(RnkId))        
        RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankId = RnkId, RankDescription = Responsibility });

      // Setters only recompute the risk on a real id change, so a loaded entity whose ids were
      // already filled needs this explicit call to show its level.
      SetRiskLevel();
      CreateValidation();
    }

    /// <summary>
    /// A cleared selection, or one without an entity, empties both the rank id and its description
    /// together, so they never disagree.
    /// </summary>
    private void selectedRankChanged(BaseScrollItem<SearchCrewRankResponse> rankChanged)
    {
      // A selection wrapper whose Entity is null counts as cleared, the same as a null selection.
      if (rankChanged != null && rankChanged.Entity != null)
      {
        RnkId = rankChanged.Entity.RankId;
        Responsibility = rankChanged.Entity.RankDescription;
      }
      else
      {
        RnkId = null;
        Responsibility = null;
      }
    }

    /// <summary>
    /// Maps impact × likelihood onto a 1–5 scale, symmetric in both inputs; for example Low impact
    /// with High likelihood and High with Low both give 3.
    /// </summary>
    private void SetRiskLevel()
    {
      // If either input is blank nothing is recalculated, so the previous level, description and
      // colour stay as they were.
      if (!string.IsNullOrWhiteSpace(HSEImpactId) && !string.IsNullOrWhiteSpace(HSELikelihoodId))
      {
        // The nine pairs are tested independently with no else, and each id matches at most one
        // level, so at most one block runs. An id matching none of Low, Medium or High leaves the
        // old level and description, yet RiskColor is still recomputed from that old level. For
        // example, Medium impact with High likelihood reaches the block at 140: level 4, which
        // GetRiskColor maps to AMBER2.
        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
        {
          RiskLevelDescription = "1. Low Risk : Acceptable";
          RiskLevel = 1;
        }

        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
        {
          RiskLevelDescription = "2. Low to Medium : Acceptable - Action should be considered";
          RiskLevel = 2;
        }

        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
        {
          RiskLevelDescription = "3. Medium Risk : Action required";
          RiskLevel = 3;
        }

        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
        {
          RiskLevelDescription = "2. Low to Medium : Acceptable - Action should be considered";
          RiskLevel = 2;
        }

        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
        {
          RiskLevelDescription = "3. Medium Risk : Action required";
          RiskLevel = 3;
        }

        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
        {
          RiskLevelDescription = "4. Medium to High : Action required";
          RiskLevel = 4;
        }

        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
        {
          RiskLevelDescription = "3. Medium Risk : Action required";
          RiskLevel = 3;
        }

        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
        {
          RiskLevelDescription = "4. Medium to High : Action required";
          RiskLevel = 4;
        }

        // High with High is the only pair that gives level 5.
        if (HSEImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && HSELikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
        {
          RiskLevelDescription = "5. High Risk : Unacceptable";
          RiskLevel = 5;
        }

        // The colour is derived from RiskLevel, so it must be set after the level is assigned
        // above.
        RiskColor = GetRiskColor();
      }
    }

    /// <summary>
    /// Reads only RiskLevel, so the colour can never disagree with the level it was computed from.
    /// </summary>
    private KPI GetRiskColor()
    {
      // Levels 3 and 4 share one colour; any level outside 1–5, including an unset 0, falls back
      // to AMBER.
      switch (RiskLevel)
      {
        // Level 1 alone gives ON, and level 5 alone gives ALARM.
        case 1:
          return KPI.ON;
        case 2:
          return KPI.Amber;
        case 3:
          return KPI.AMBER2;
        case 4:
          return KPI.AMBER2;
        case 5:
          return KPI.ALARM;
        default:
          return KPI.Amber;
      }
    }

    private void CreateValidation()
    {
      // Each rule returns an empty string when the field passes and a message when it is null,
      // empty or whitespace.
      AddPropertyValidation(() => RnkId, () => String.IsNullOrWhiteSpace(RnkId) ? "Please enter rank; this field cannot be left blank." : string.Empty);
      AddPropertyValidation(() => HSELikelihoodId, () => string.IsNullOrWhiteSpace(HSELikelihoodId) ? "Likelihood cannot be blank." : string.Empty);
      AddPropertyValidation(() => HSEImpactId, () => string.IsNullOrWhiteSpace(HSEImpactId) ? "Impact cannot be blank." : string.Empty);
    }

    /// <summary>
    /// The name is refreshed only for a non-blank id, so clearing the id keeps the old HSEImpact
    /// name while the level also stays put.
    /// </summary>
    private void OnHSEImpactIdChanged()
    {
      if (!string.IsNullOrWhiteSpace(HSEImpactId))
      {
        // The id is turned back into the enum member name, so HSEImpact stores that name and not
        // the key value.
        HSEImpact = EnumsHelper.GetEnumNameFromKeyValue(typeof(HSEImpactAndLiklihoodType), HSEImpactId);
      }

      // Runs even after the id was cleared. With a blank id SetRiskLevel changes nothing, so the
      // level shown stays as it was.
      SetRiskLevel();
    }

    /// <summary>
    /// Mirrors OnHSEImpactIdChanged: clearing the id keeps the old HSELikelihood name and the old
    /// risk level.
    /// </summary>
    private void OnHSELikelihoodIdChanged()
    {
      if (!string.IsNullOrWhiteSpace(HSELikelihoodId))
      {
        HSELikelihood = EnumsHelper.GetEnumNameFromKeyValue(typeof(HSEImpactAndLiklihoodType), HSELikelihoodId);
      }

      SetRiskLevel();
    }

    /// <summary>
    /// The lookup is cleaned up and released before the base cleanup so its rank callback into this
    /// object no longer fires.
    /// </summary>
    public override void Cleanup()
    {
      // RankLookup is nulled after its cleanup, so a second Cleanup call skips this block.
      if (RankLookup != null)
      {
        RankLookup.Cleanup();
        RankLookup = null;
      }

      base.Cleanup();
    }
      /// <summary>
      /// These are hooks called by the HSENumber and AssessmentDate setters. Under C# rules, calls
      /// to a partial method that has no implementing part are omitted, so the setters work without
      /// them.
      /// </summary>
      partial void OnHSENumberChanging(ref int? value);
      partial void OnHSENumberChanged();
      partial void OnAssessmentDateChanging(ref DateTime? value);
      partial void OnAssessmentDateChanged();

        /// <summary>
        /// Only SetRiskLevel assigns this. The setter always notifies and does not mark the wrapper
        /// dirty, because the level is not stored on the entity.
        /// </summary>
        public int RiskLevel
        {
            get { return _riskLevel; }
            set
            {
                _riskLevel = value;
                RaisePropertyChanged(() => RiskLevel);
            }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        public string RiskLevelDescription
        {
            get { return _riskLevelDescription; }
            set
            {
                _riskLevelDescription = value;
                RaisePropertyChanged(() => RiskLevelDescription);
            }
        }

        /// <summary>
        /// Cleanup sets this to null, which also raises a notification to bindings.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        /// <summary>
        /// Holds the rank description. selectedRankChanged writes it together with RnkId, and
        /// OnInitialised reads it to rebuild the lookup's selection.
        /// </summary>
        public string Responsibility
        {
            get { return Entity != null ? Entity.Responsibility : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Responsibility);
                }
            }
        }

        /// <summary>
        /// Display name of the impact, written by OnHSEImpactIdChanged from the enum. The risk
        /// calculation never reads it.
        /// </summary>
        public string HSEImpact
        {
            get { return Entity != null ? Entity.HSEImpact : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HSEImpact, value))
                    {
                        Entity.HSEImpact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HSEImpact);
                }
            }
        }

        public string HSELikelihood
        {
            get { return Entity != null ? Entity.HSELikelihood : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HSELikelihood, value))
                    {
                        Entity.HSELikelihood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HSELikelihood);
                }
            }
        }

        /// <summary>
        /// Only a real change calls OnHSEImpactIdChanged, and it runs after the entity is updated,
        /// so SetRiskLevel reads the new id.
        /// </summary>
        public string HSEImpactId
        {
            get { return Entity != null ? Entity.HSEImpactId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HSEImpactId, value))
                    {
                        Entity.HSEImpactId = value;
                        AddConditionalIsDirty();
                        OnHSEImpactIdChanged();
                    }
                    RaisePropertyChanged(() => this.HSEImpactId);
                }
            }
        }

        /// <summary>
        /// Works like HSEImpactId: a real change stores the id, marks dirty, then refreshes
        /// HSELikelihood and the risk before notifying.
        /// </summary>
        public string HSELikelihoodId
        {
            get { return Entity != null ? Entity.HSELikelihoodId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HSELikelihoodId, value))
                    {
                        Entity.HSELikelihoodId = value;
                        AddConditionalIsDirty();
                        OnHSELikelihoodIdChanged();
                    }
                    RaisePropertyChanged(() => this.HSELikelihoodId);
                }
            }
        }

        /// <summary>
        /// Checked by the non-blank rule in CreateValidation. Setting it directly does not change
        /// RankLookup's selected item.
        /// </summary>
        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RnkId);
                }
            }
        }
        /// <summary>
        /// OnInitialised runs only after the base constructor has taken the entity and context,
        /// since the lookup needs NavigationContext and the risk needs the entity's ids.
        /// </summary>
        public DefectReportWorkOrderHSEViewModel(DefectReportWorkOrderHSE entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public DefectReportWorkOrderHSEViewModel(DefectReportWorkOrderHSE entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a new, empty assessment.
        /// </summary>
        public DefectReportWorkOrderHSEViewModel(Services.INavigationContext context)
            : this(new DefectReportWorkOrderHSE(), context)
        {
        }

        /// <summary>
        /// Not stored on the entity and does not mark the wrapper dirty.
        /// </summary>
        public string PstId
        {
            get { return _pstId; }
            set { Set(() => PstId, ref _pstId, value); }
        }

        /// <summary>
        /// Unlike the string properties above, this and the setters below raise a notification even
        /// when Entity is null.
        /// </summary>
        public string ControlRequired
        {
            get { return Entity != null ? Entity.ControlRequired : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.ControlRequired, value))
                {
                    Entity.ControlRequired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ControlRequired);
            }
        }

        public string DhrId
        {
            get { return Entity != null ? Entity.DhrId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.DhrId, value))
                {
                    Entity.DhrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DhrId);
            }
        }

        public string DrwId
        {
            get { return Entity != null ? Entity.DrwId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.DrwId, value))
                {
                    Entity.DrwId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DrwId);
            }
        }

        public string HSEHazard
        {
            get { return Entity != null ? Entity.HSEHazard : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.HSEHazard, value))
                {
                    Entity.HSEHazard = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => HSEHazard);
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null && !object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// Setting this only flags the entity and marks the wrapper dirty; nothing in this class
        /// removes or hides the item.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null && !object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
    }
}
