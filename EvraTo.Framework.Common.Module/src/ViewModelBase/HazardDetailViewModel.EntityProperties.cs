/*
 * Exposes a HazardDetail for editing through two kinds of property. Entity-backed properties read
 * the wrapped entity and, on a real change, write through, mark the wrapper dirty and call that
 * property's Changed hook. Field-backed ones, such as ParentId, the risk colours and the three
 * hazard collections, are kept on the view model through Set and never touch the entity.
 * OnInitialised runs the four risk handlers once after construction, so the derived visibility and
 * colour start from the wrapped entity's values rather than waiting for a property change. Every
 * Changing and Changed hook in the last region has an empty body, so most properties do nothing
 * beyond the write-through.
 */
using System;
using System.ComponentModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a HazardDetail entity for editing. Entity-backed properties write through to the
    /// entity and mark the wrapper dirty on a real change. The likelihood, severity and risk
    /// colours and IsInitialRiskVisible are derived from the risk descriptions and counts.
    /// </summary>
    public partial class HazardDetailViewModel : BaseEntityWrapper<HazardDetail>
    {

        #region Declaration
        #endregion
        #region Wrapping Properties
        public string PrzId
        {
            get
            {
                return Entity != null ? Entity.PrzId : default(string);
            }
            set
            {
                // Writes are ignored while no entity is wrapped, and the getter then returns the
                // type's default (null, 0 or false).
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and may replace it before the
                    // comparison.
                    OnPrzIdChanging(ref value);
                    // Object.Equals compares boxed values, so ints, bools and nullable dates
                    // compare by value and two nulls count as equal. Only a real change marks the
                    // wrapper dirty and runs the Changed hook.
                    if (!Object.Equals(Entity.PrzId, value))
                    {
                        // Stored before AddConditionalIsDirty and OnPrzIdChanged run, so both
                        // already see the new value on the entity; swapping these steps would let
                        // a hook read the old one.
                        Entity.PrzId = value;
                        AddConditionalIsDirty();
                        OnPrzIdChanged();
                    }
                    // Raised even when the value was equal, so the view re-reads the stored value
                    // after any adjustment by the Changing hook. Every entity-backed property
                    // below follows this same pattern.
                    RaisePropertyChanged(() => PrzId);
                }
            }
        }
        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    // Object.Equals on two strings compares ordinally and case-sensitively, as for
                    // every string property here. Changing "abc" to "ABC" counts as a change and
                    // marks the wrapper dirty, and so does replacing null with an empty string,
                    // while assigning "abc" again only raises PropertyChanged.
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// MlaIdSource and SourceId are independent strings; both Changed hooks are empty, so
        /// setting one never updates the other.
        /// </summary>
        public string MlaIdSource
        {
            get
            {
                return Entity != null ? Entity.MlaIdSource : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdSourceChanging(ref value);
                    if (!Object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                        OnMlaIdSourceChanged();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }
        public string SourceId
        {
            get
            {
                return Entity != null ? Entity.SourceId : default(string);
            }
            set
            {
                // With no entity wrapped the whole body is skipped, so neither hook runs and no
                // PropertyChanged is raised; a bound view gets no sign that the write was dropped.
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!Object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        public string RraId
        {
            get
            {
                return Entity != null ? Entity.RraId : default(string);
            }
            set
            {
                // RraId, RghId and RagId are each set on their own; their hooks are empty and read
                // or write no other property.
                if (Entity != null)
                {
                    OnRraIdChanging(ref value);
                    if (!Object.Equals(Entity.RraId, value))
                    {
                        Entity.RraId = value;
                        AddConditionalIsDirty();
                        OnRraIdChanged();
                    }
                    RaisePropertyChanged(() => RraId);
                }
            }
        }
        public string RghId
        {
            get
            {
                return Entity != null ? Entity.RghId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnRghIdChanging(ref value);
                    if (!Object.Equals(Entity.RghId, value))
                    {
                        Entity.RghId = value;
                        AddConditionalIsDirty();
                        OnRghIdChanged();
                    }
                    RaisePropertyChanged(() => RghId);
                }
            }
        }
        public string RagId
        {
            get
            {
                return Entity != null ? Entity.RagId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnRagIdChanging(ref value);
                    if (!Object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                        OnRagIdChanged();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }
        public int HazardNumber
        {
            get
            {
                // Without an entity this reads 0, which looks the same as a wrapped entity whose
                // HazardNumber is 0.
                return Entity != null ? Entity.HazardNumber : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnHazardNumberChanging(ref value);
                    // Example: the entity holds 5 and 5 is assigned, so the boxed values are
                    // equal, nothing is written, the wrapper is not marked dirty and only
                    // PropertyChanged is raised. Assigning 6 stores 6, marks it dirty and runs
                    // OnHazardNumberChanged.
                    if (!Object.Equals(Entity.HazardNumber, value))
                    {
                        Entity.HazardNumber = value;
                        AddConditionalIsDirty();
                        OnHazardNumberChanged();
                    }
                    RaisePropertyChanged(() => HazardNumber);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    // Null, an empty string and whitespace are three different values to this
                    // comparison, so turning null into "" still counts as an edit.
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// Controls and Consequences, like Description, are free text with empty hooks; an edit to
        /// them affects only the entity and the dirty state.
        /// </summary>
        public string Controls
        {
            get
            {
                return Entity != null ? Entity.Controls : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnControlsChanging(ref value);
                    if (!Object.Equals(Entity.Controls, value))
                    {
                        Entity.Controls = value;
                        AddConditionalIsDirty();
                        OnControlsChanged();
                    }
                    RaisePropertyChanged(() => Controls);
                }
            }
        }
        public string Consequences
        {
            get
            {
                return Entity != null ? Entity.Consequences : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnConsequencesChanging(ref value);
                    if (!Object.Equals(Entity.Consequences, value))
                    {
                        Entity.Consequences = value;
                        AddConditionalIsDirty();
                        OnConsequencesChanged();
                    }
                    RaisePropertyChanged(() => Consequences);
                }
            }
        }
        /// <summary>
        /// OnLikelihoodIdChanged is empty, so a new id leaves LikelihoodDescription and
        /// LikelihoodDefinition as they were. A caller that changes the likelihood has to set those
        /// as well, and the same holds for SeverityId and its texts.
        /// </summary>
        public string LikelihoodId
        {
            get
            {
                return Entity != null ? Entity.LikelihoodId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnLikelihoodIdChanging(ref value);
                    if (!Object.Equals(Entity.LikelihoodId, value))
                    {
                        Entity.LikelihoodId = value;
                        AddConditionalIsDirty();
                        OnLikelihoodIdChanged();
                    }
                    RaisePropertyChanged(() => LikelihoodId);
                }
            }
        }
        public string LikelihoodDescription
        {
            get
            {
                return Entity != null ? Entity.LikelihoodDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnLikelihoodDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.LikelihoodDescription, value))
                    {
                        Entity.LikelihoodDescription = value;
                        AddConditionalIsDirty();
                        OnLikelihoodDescriptionChanged();
                    }
                    RaisePropertyChanged(() => LikelihoodDescription);
                }
            }
        }
        public string SeverityId
        {
            get
            {
                return Entity != null ? Entity.SeverityId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSeverityIdChanging(ref value);
                    if (!Object.Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                        OnSeverityIdChanged();
                    }
                    RaisePropertyChanged(() => SeverityId);
                }
            }
        }
        public string SeverityDescription
        {
            get
            {
                return Entity != null ? Entity.SeverityDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSeverityDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.SeverityDescription, value))
                    {
                        Entity.SeverityDescription = value;
                        AddConditionalIsDirty();
                        OnSeverityDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SeverityDescription);
                }
            }
        }
        /// <summary>
        /// The initial likelihood and severity ids are stored apart from the current ones. Setting
        /// LikelihoodId or SeverityId copies nothing into them, and setting these leaves the
        /// current ids alone, since all four Changed hooks are empty.
        /// </summary>
        public string InitialLikelihoodId
        {
            get
            {
                return Entity != null ? Entity.InitialLikelihoodId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnInitialLikelihoodIdChanging(ref value);
                    if (!Object.Equals(Entity.InitialLikelihoodId, value))
                    {
                        Entity.InitialLikelihoodId = value;
                        AddConditionalIsDirty();
                        OnInitialLikelihoodIdChanged();
                    }
                    RaisePropertyChanged(() => InitialLikelihoodId);
                }
            }
        }
        public string InitialLikelihoodDescription
        {
            get
            {
                return Entity != null ? Entity.InitialLikelihoodDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnInitialLikelihoodDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.InitialLikelihoodDescription, value))
                    {
                        Entity.InitialLikelihoodDescription = value;
                        AddConditionalIsDirty();
                        OnInitialLikelihoodDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InitialLikelihoodDescription);
                }
            }
        }
        public string InitialSeverityId
        {
            get
            {
                return Entity != null ? Entity.InitialSeverityId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnInitialSeverityIdChanging(ref value);
                    if (!Object.Equals(Entity.InitialSeverityId, value))
                    {
                        Entity.InitialSeverityId = value;
                        AddConditionalIsDirty();
                        OnInitialSeverityIdChanged();
                    }
                    RaisePropertyChanged(() => InitialSeverityId);
                }
            }
        }
        public string InitialSeverityDescription
        {
            get
            {
                return Entity != null ? Entity.InitialSeverityDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnInitialSeverityDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.InitialSeverityDescription, value))
                    {
                        Entity.InitialSeverityDescription = value;
                        AddConditionalIsDirty();
                        OnInitialSeverityDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InitialSeverityDescription);
                }
            }
        }
        public string RiskFactorDescription
        {
            get
            {
                return Entity != null ? Entity.RiskFactorDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDescriptionChanging(ref value);
                    // Only a real change recomputes IsInitialRiskVisible. Assigning the same text
                    // again skips it, so a value given to IsInitialRiskVisible since the last
                    // change is kept.
                    if (!Object.Equals(Entity.RiskFactorDescription, value))
                    {
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // Recomputes IsInitialRiskVisible by comparing the leading digits of the
                        // initial and current risk descriptions, replacing any result from the
                        // control-measure rule.
                        OnRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }
        public string InitialRiskFactorDescription
        {
            get
            {
                return Entity != null ? Entity.InitialRiskFactorDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnInitialRiskFactorDescriptionChanging(ref value);
                    // As with the current description, equal text skips the recolour, so
                    // re-assigning it does not bring back a colour that a later InitialRiskCount
                    // change replaced.
                    if (!Object.Equals(Entity.InitialRiskFactorDescription, value))
                    {
                        Entity.InitialRiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // Recolours the initial risk from the description's first digit; a blank
                        // description keeps the current colour.
                        OnInitialRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InitialRiskFactorDescription);
                }
            }
        }
        public int RiskCount
        {
            get
            {
                return Entity != null ? Entity.RiskCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskCountChanging(ref value);
                    // Example: RiskCount is 2 and 2 is assigned, so the entity, the dirty state
                    // and IsInitialRiskVisible stay as they are and only PropertyChanged for
                    // RiskCount is raised. Assigning 3 stores it and recomputes the visibility.
                    if (!Object.Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                        // Recomputes IsInitialRiskVisible from the further control measures,
                        // replacing any result from the description comparison.
                        OnRiskCountChanged();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }
        public int InitialRiskCount
        {
            get
            {
                return Entity != null ? Entity.InitialRiskCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    OnInitialRiskCountChanging(ref value);
                    // Equal counts skip OnInitialRiskCountChanged, so re-assigning the current
                    // count does not reset InitialRiskColor after a description change has
                    // coloured it.
                    if (!Object.Equals(Entity.InitialRiskCount, value))
                    {
                        Entity.InitialRiskCount = value;
                        AddConditionalIsDirty();
                        // Recolours the initial risk from the count, replacing any colour taken
                        // from the description.
                        OnInitialRiskCountChanged();
                    }
                    RaisePropertyChanged(() => InitialRiskCount);
                }
            }
        }
        public string SeverityDefinition
        {
            get
            {
                return Entity != null ? Entity.SeverityDefinition : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSeverityDefinitionChanging(ref value);
                    if (!Object.Equals(Entity.SeverityDefinition, value))
                    {
                        Entity.SeverityDefinition = value;
                        AddConditionalIsDirty();
                        OnSeverityDefinitionChanged();
                    }
                    RaisePropertyChanged(() => SeverityDefinition);
                }
            }
        }
        public string LikelihoodDefinition
        {
            get
            {
                return Entity != null ? Entity.LikelihoodDefinition : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnLikelihoodDefinitionChanging(ref value);
                    if (!Object.Equals(Entity.LikelihoodDefinition, value))
                    {
                        Entity.LikelihoodDefinition = value;
                        AddConditionalIsDirty();
                        OnLikelihoodDefinitionChanged();
                    }
                    RaisePropertyChanged(() => LikelihoodDefinition);
                }
            }
        }
        /// <summary>
        /// The three definition texts are plain stored strings with empty Changed hooks, so
        /// changing RiskFactorDefinition does not touch RiskFactorDescription or the derived risk
        /// state.
        /// </summary>
        public string RiskFactorDefinition
        {
            get
            {
                return Entity != null ? Entity.RiskFactorDefinition : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDefinitionChanging(ref value);
                    if (!Object.Equals(Entity.RiskFactorDefinition, value))
                    {
                        Entity.RiskFactorDefinition = value;
                        AddConditionalIsDirty();
                        OnRiskFactorDefinitionChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorDefinition);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                // Reads false when no entity is wrapped, so false here does not by itself mean an
                // inactive hazard. OnIsActiveChanged is empty, so toggling the flag does not move
                // this wrapper between ActiveHazards and DeActiveHazards.
                return Entity != null ? Entity.IsActive : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public bool IsAdditionalHazard
        {
            get
            {
                return Entity != null ? Entity.IsAdditionalHazard : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsAdditionalHazardChanging(ref value);
                    if (!Object.Equals(Entity.IsAdditionalHazard, value))
                    {
                        Entity.IsAdditionalHazard = value;
                        AddConditionalIsDirty();
                        OnIsAdditionalHazardChanged();
                    }
                    RaisePropertyChanged(() => IsAdditionalHazard);
                }
            }
        }
        /// <summary>
        /// Nothing here sets it when other properties change; it holds only what is assigned to it.
        /// </summary>
        public string UpdatedSite
        {
            get
            {
                return Entity != null ? Entity.UpdatedSite : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedSiteChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                        OnUpdatedSiteChanged();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Only the entity's flag changes. OnIsDeletedChanged is empty, so the wrapper
                    // stays in whatever Hazards, ActiveHazards or DeActiveHazards collection holds
                    // it.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// From here on the properties are held in the view model through Set. Their setters do not
        /// check Entity, so they accept values even with no entity, and nothing reaches the
        /// HazardDetail. Example: with no entity, ParentId = "P1" is kept and read back, while
        /// PrzId = "P1" is dropped and reads null.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }
        public string RiskArea
        {
            get { return riskArea; }
            set { Set(() => RiskArea, ref riskArea, value); }
        }
        /// <summary>
        /// Separate from RiskFactorDescription: its setter only calls Set, so changing it does not
        /// recompute IsInitialRiskVisible or any colour.
        /// </summary>
        public string ParentRiskFactorDescription
        {
            get { return _parentRiskFactorDescription; }
            set
            {
                Set(() => ParentRiskFactorDescription, ref _parentRiskFactorDescription, value);
            }
        }
        public KPI ParentRiskColor
        {
            // Set by the caller alone; nothing here derives it from ParentRiskFactorDescription,
            // so the two can disagree until both are assigned.
            get { return _parentRiskColor; }
            set { Set(() => ParentRiskColor, ref _parentRiskColor, value); }
        }
        /// <summary>
        /// Publicly settable, but the initial risk handlers assign it as well, so a value set here
        /// lasts only until InitialRiskCount or InitialRiskFactorDescription next changes.
        /// </summary>
        public KPI InitialRiskColor
        {
            get { return _initialRiskColor; }
            set { Set(() => InitialRiskColor, ref _initialRiskColor, value); }
        }
        /// <summary>
        /// Held as text; the setter stores whatever string it is given.
        /// </summary>
        public string AvgCount
        {
            get { return _avgCount; }
            set { Set(() => AvgCount, ref _avgCount, value); }
        }
        public string SystemAreaDescription
        {
            get { return _systemAreaDescription; }
            set { Set(() => SystemAreaDescription, ref _systemAreaDescription, value); }
        }
        /// <summary>
        /// Kept apart from the entity's HazardNumber; assigning either one never changes the other.
        /// </summary>
        public int RefNum
        {
            get { return _refNum; }
            set { Set(() => RefNum, ref _refNum, value); }
        }
        /// <summary>
        /// SystemAreaId and SystemAreaDescription, like WorkActivityId and WorkActivityDescription,
        /// are set independently; a new id does not look up or clear its description.
        /// </summary>
        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }
        public string WorkActivityId
        {
            get { return _workActivityId; }
            set { Set(() => WorkActivityId, ref _workActivityId, value); }
        }
        public string WorkActivityDescription
        {
            get { return _workActivityDescription; }
            set
            {
                Set(() => WorkActivityDescription, ref _workActivityDescription, value);
            }
        }
        /// <summary>
        /// Holds other HazardDetailViewModel instances. The setter runs only when a whole
        /// collection is assigned, so adding or removing items in the current one raises no change
        /// for this property.
        /// </summary>
        public SpecialisedObservableCollection<HazardDetailViewModel> ActiveHazards
        {
            get { return activeHazards; }
            set { Set(() => ActiveHazards, ref activeHazards, value); }
        }
        public SpecialisedObservableCollection<HazardDetailViewModel> DeActiveHazards
        {
            get { return deactiveHazards; }
            set { Set(() => DeActiveHazards, ref deactiveHazards, value); }
        }
        /// <summary>
        /// ActiveHazards, DeActiveHazards and Hazards are three separate references, and nothing
        /// here keeps them in step when one is replaced.
        /// </summary>
        public SpecialisedObservableCollection<HazardDetailViewModel> Hazards
        {
            get { return hazards; }
            set { Set(() => Hazards, ref hazards, value); }
        }

        /// <summary>
        /// Written by both OnRiskCountChanged and OnRiskFactorDescriptionChanged; whichever ran
        /// last decides the value.
        /// </summary>
        public bool IsInitialRiskVisible
        {
            get { return _isInitialRiskVisible; }
            // Assigning it directly is allowed, but the value holds only until RiskCount or
            // RiskFactorDescription next changes.
            set { Set(() => IsInitialRiskVisible, ref _isInitialRiskVisible, value); }
        }
        /// <summary>
        /// Unlike IsInitialRiskVisible, OnInitialised does not set it, so it keeps the field's
        /// starting value until assigned; the same is true of IsDefaultRiskAssessment.
        /// </summary>
        public bool IsRiskVisible
        {
            get { return _isRiskVisible; }
            set { Set(() => IsRiskVisible, ref _isRiskVisible, value); }
        }
        public bool IsDefaultRiskAssessment
        {
            get { return _isDefaultRiskAssessment; }
            set { Set(() => IsDefaultRiskAssessment, ref _isDefaultRiskAssessment, value); }
        }

        #endregion Wrapping Properties

        #region Associated objects

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public HazardDetailViewModel(HazardDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes markAsSaved: false for an existing entity, unlike the new-entity constructor.
        /// OnInitialised runs after the base constructor, so the derived colour and visibility
        /// reflect the wrapped entity's values from the start.
        /// </summary>
        public HazardDetailViewModel(HazardDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {

            // The only call to OnInitialised on this path: the two-argument constructor chains
            // here and has an empty body, so the derived state is computed once.
            OnInitialised();

        }
        /// <summary>
        /// Creates a new entity with isStartMarkingDirty set to true.
        /// </summary>
        public HazardDetailViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// Wraps a fresh HazardDetail and passes markAsSaved: true. OnCreated runs before
        /// OnInitialised, so anything it sets is seen when the derived values are first computed.
        /// </summary>
        public HazardDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new HazardDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {

            // OnCreated has an empty body, so the derived state below is computed from whatever
            // values new HazardDetail() starts with.
            OnCreated();



            OnInitialised();
        }

        /// <summary>
        /// Runs neither OnCreated nor OnInitialised. IsInitialRiskVisible stays false and
        /// InitialRiskColor keeps its default until one of the risk handlers runs.
        /// </summary>
        public HazardDetailViewModel()
        {
        }


        /// <summary>
        /// Called only by the new-entity constructor; wrapping an existing entity skips it, so
        /// starting values placed here would not apply to loaded hazards.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Order matters because two pairs of handlers write the same property. OnRiskCountChanged
        /// sets IsInitialRiskVisible from FurtherControlMeasure, then
        /// OnRiskFactorDescriptionChanged overwrites it from the descriptions, so the description
        /// rule decides the starting state. In the same way, InitialRiskColor is first taken from
        /// InitialRiskCount. It is then replaced by the first digit of InitialRiskFactorDescription
        /// when that text is not blank.
        /// </summary>
        private void OnInitialised()
        {
            OnRiskCountChanged();
            OnRiskFactorDescriptionChanged();
            OnInitialRiskCountChanged();
            OnInitialRiskFactorDescriptionChanged();
        }

        #endregion Associated objects
        #region PROPERTY CHANGED METHODS

        /// <summary>
        /// Every Changing hook in this region leaves value as given, so the caller's value is what
        /// gets compared and stored. Anything assigned to value in one of them would also decide
        /// whether the property counts as changed.
        /// </summary>
        private void OnPrzIdChanging(ref string value)
        {
        }
        /// <summary>
        /// Every Changed hook in this region is empty, so for these properties a real change only
        /// writes the entity and marks the wrapper dirty.
        /// </summary>
        private void OnPrzIdChanged()
        {
        }
        private void OnVesIdChanging(ref string value)
        {
        }
        private void OnVesIdChanged()
        {
        }
        private void OnMlaIdSourceChanging(ref string value)
        {
        }
        private void OnMlaIdSourceChanged()
        {
        }
        private void OnSourceIdChanging(ref string value)
        {
        }
        private void OnSourceIdChanged()
        {
        }
        private void OnRraIdChanging(ref string value)
        {
        }
        private void OnRraIdChanged()
        {
        }
        private void OnRghIdChanging(ref string value)
        {
        }
        private void OnRghIdChanged()
        {
        }
        private void OnRagIdChanging(ref string value)
        {
        }
        private void OnRagIdChanged()
        {
        }
        /// <summary>
        /// Empty, so nothing checks HazardNumber against other hazards; two wrappers may hold the
        /// same number, and 0 is accepted.
        /// </summary>
        private void OnHazardNumberChanging(ref int value)
        {
        }
        private void OnHazardNumberChanged()
        {
        }
        private void OnDescriptionChanging(ref string value)
        {
        }
        private void OnDescriptionChanged()
        {
        }
        private void OnControlsChanging(ref string value)
        {
        }
        private void OnControlsChanged()
        {
        }
        private void OnConsequencesChanging(ref string value)
        {
        }
        private void OnConsequencesChanged()
        {
        }
        private void OnLikelihoodIdChanging(ref string value)
        {
        }
        private void OnLikelihoodIdChanged()
        {
        }
        private void OnLikelihoodDescriptionChanging(ref string value)
        {
        }
        private void OnSeverityIdChanging(ref string value)
        {
        }
        private void OnSeverityIdChanged()
        {
        }
        private void OnSeverityDescriptionChanging(ref string value)
        {
        }
        private void OnInitialLikelihoodIdChanging(ref string value)
        {
        }
        private void OnInitialLikelihoodIdChanged()
        {
        }
        private void OnInitialLikelihoodDescriptionChanging(ref string value)
        {
        }
        private void OnInitialLikelihoodDescriptionChanged()
        {
        }
        private void OnInitialSeverityIdChanging(ref string value)
        {
        }
        private void OnInitialSeverityIdChanged()
        {
        }
        private void OnInitialSeverityDescriptionChanging(ref string value)
        {
        }
        private void OnInitialSeverityDescriptionChanged()
        {
        }
        /// <summary>
        /// Runs before the comparison, so a value it assigned would decide whether
        /// IsInitialRiskVisible is recomputed at all.
        /// </summary>
        private void OnRiskFactorDescriptionChanging(ref string value)
        {
        }
        private void OnInitialRiskFactorDescriptionChanging(ref string value)
        {
        }
        /// <summary>
        /// Empty, so no range is enforced: any int, 0 or negative included, goes straight to the
        /// entity, and the same holds for InitialRiskCount.
        /// </summary>
        private void OnRiskCountChanging(ref int value)
        {
        }
        private void OnInitialRiskCountChanging(ref int value)
        {
        }
        private void OnSeverityDefinitionChanging(ref string value)
        {
        }
        private void OnSeverityDefinitionChanged()
        {
        }
        private void OnLikelihoodDefinitionChanging(ref string value)
        {
        }
        private void OnLikelihoodDefinitionChanged()
        {
        }
        private void OnRiskFactorDefinitionChanging(ref string value)
        {
        }
        private void OnRiskFactorDefinitionChanged()
        {
        }
        private void OnReportedDateChanging(ref DateTime? value)
        {
        }
        private void OnReportedDateChanged()
        {
        }
        private void OnIsActiveChanging(ref bool value)
        {
        }
        private void OnIsActiveChanged()
        {
        }
        private void OnIsAdditionalHazardChanging(ref bool value)
        {
        }
        private void OnIsAdditionalHazardChanged()
        {
        }
        private void OnUpdatedSiteChanging(ref string value)
        {
        }
        private void OnUpdatedSiteChanged()
        {
        }
        private void OnIsDeletedChanging(ref bool value)
        {
        }
        /// <summary>
        /// Runs only when IsDeleted actually flips between true and false, after the entity holds
        /// the new value and the wrapper has been marked dirty.
        /// </summary>
        private void OnIsDeletedChanged()
        {
        }

        #endregion
        #region PRIVATE FNCATIONS
        #endregion
    }
}
