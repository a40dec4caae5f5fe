/*
 * Wraps one MaintainerHazardDetail entity for binding. Its properties write through to the entity
 * and add a dirty mark only when a value really changes. Four risk properties also drive derived
 * display state: the risk and initial-risk descriptions and counts become KPI colours through
 * GetColorBrush, and they set the IsInitialRiskVisible flag. OnInitialised seeds that derived
 * state once, in a fixed order, after construction, and later setter calls keep it current.
 * View-only values such as parent, area and activity details live in plain fields. Three
 * collections of child view models of this same type are cleaned up before the base wrapper in
 * Cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMaintainerRA
{
    public partial class MaintainerHazardDetailViewModel : BaseEntityWrapper<MaintainerHazardDetail>
    {
        #region Constructor
        /// <summary>
        /// Wraps an existing entity with dirty marking on, exactly as if true were passed to the
        /// next constructor.
        /// </summary>
        public MaintainerHazardDetailViewModel(MaintainerHazardDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, unlike the new-entity constructors, and skips
        /// OnCreated. Derived colours and visibility therefore come straight from the loaded
        /// entity's values.
        /// </summary>
        public MaintainerHazardDetailViewModel(MaintainerHazardDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after base construction, so Entity is already set when the risk values are
            // read. Without this call, RiskColor, InitialRiskColor and IsInitialRiskVisible would
            // keep their field defaults until a risk property next changed.
            OnInitialised();
        }

        /// <summary>
        /// Builds a new entity with dirty marking on, the same as passing true to the constructor
        /// below.
        /// </summary>
        public MaintainerHazardDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Always wraps a new MaintainerHazardDetail. OnCreated runs before OnInitialised, so the
        /// risk flags and colours are computed from whatever OnCreated leaves on the entity.
        /// </summary>
        public MaintainerHazardDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MaintainerHazardDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Propeties

        /// <summary>
        /// Backs ParentId, which stores the value only in this view model. Setting it never touches
        /// the entity and never calls AddConditionalIsDirty.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// All setters share one pattern. They are ignored while Entity is null, the Changing hook
        /// may alter the value, and dirty marking and the Changed hook happen only on a real
        /// change. PropertyChanged is always raised.
        /// </summary>
        public string MrhId
        {
            // Reads fall back to null while no entity is wrapped, matching the setter, which
            // ignores writes in that state.
            get => Entity != null ? Entity.MrhId : default(string);
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the equality test. A hook that rewrites the value to
                    // the current one turns the set into a no-op apart from the notification.
                    OnMrhIdChanging(ref value);
                    // The static Equals compares by value and treats two nulls as equal, so
                    // setting null over null changes nothing and adds no dirty mark.
                    if (!Equals(Entity.MrhId, value))
                    {
                        Entity.MrhId = value;
                        // Reached only on a real change, so re-pushing identical text from a bound
                        // control adds no dirty mark.
                        AddConditionalIsDirty();
                        OnMrhIdChanged();
                    }
                    // Raised even when nothing changed, so a binding that pushed the value reads
                    // it back, including any rewrite made by the Changing hook.
                    RaisePropertyChanged(() => MrhId);
                }
            }
        }

        public string VlkIdSource
        {
            get => Entity != null ? Entity.VlkIdSource : default(string);
            set
            {
                if (Entity != null)
                {
                    OnVlkIdSourceChanging(ref value);
                    if (!Equals(Entity.VlkIdSource, value))
                    {
                        Entity.VlkIdSource = value;
                        AddConditionalIsDirty();
                        OnVlkIdSourceChanged();
                    }
                    RaisePropertyChanged(() => VlkIdSource);
                }
            }
        }

        public string SourceId
        {
            get => Entity != null ? Entity.SourceId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string MraId
        {
            get => Entity != null ? Entity.MraId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnMraIdChanging(ref value);
                    if (!Equals(Entity.MraId, value))
                    {
                        Entity.MraId = value;
                        AddConditionalIsDirty();
                        OnMraIdChanged();
                    }
                    RaisePropertyChanged(() => MraId);
                }
            }
        }

        public string RghId
        {
            get => Entity != null ? Entity.RghId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnRghIdChanging(ref value);
                    if (!Equals(Entity.RghId, value))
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
            get => Entity != null ? Entity.RagId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnRagIdChanging(ref value);
                    if (!Equals(Entity.RagId, value))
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
            // Returns 0 while no entity is wrapped, which cannot be told apart from a stored
            // hazard number of 0.
            get => Entity != null ? Entity.HazardNumber : default(int);
            set
            {
                if (Entity != null)
                {
                    OnHazardNumberChanging(ref value);
                    // Both ints are compared by value, so setting 3 over 3 skips the entity write,
                    // the dirty mark and the Changed hook.
                    if (!Equals(Entity.HazardNumber, value))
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
            get => Entity != null ? Entity.Description : default(string);
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!Equals(Entity.Description, value))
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
        /// A plain pass-through text field. Nothing in this class reads it for the risk
        /// calculation.
        /// </summary>
        public string Controls
        {
            get => Entity != null ? Entity.Controls : default(string);
            set
            {
                if (Entity != null)
                {
                    OnControlsChanging(ref value);
                    if (!Equals(Entity.Controls, value))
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
            get => Entity != null ? Entity.Consequences : default(string);
            set
            {
                if (Entity != null)
                {
                    OnConsequencesChanging(ref value);
                    if (!Equals(Entity.Consequences, value))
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
        /// The id and the description are separate entity fields. Setting one here does not update
        /// the other, so both need setting to stay in step.
        /// </summary>
        public string LikelihoodId
        {
            get => Entity != null ? Entity.LikelihoodId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnLikelihoodIdChanging(ref value);
                    if (!Equals(Entity.LikelihoodId, value))
                    {
                        Entity.LikelihoodId = value;
                        AddConditionalIsDirty();
                        OnLikelihoodIdChanged();
                    }
                    RaisePropertyChanged(() => LikelihoodId);
                }
            }
        }

        /// <summary>
        /// Not part of the colour logic. Only the first digit of RiskFactorDescription and
        /// InitialRiskFactorDescription, or InitialRiskCount, feeds GetColorBrush.
        /// </summary>
        public string LikelihoodDescription
        {
            get => Entity != null ? Entity.LikelihoodDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    OnLikelihoodDescriptionChanging(ref value);
                    if (!Equals(Entity.LikelihoodDescription, value))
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
            get => Entity != null ? Entity.SeverityId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnSeverityIdChanging(ref value);
                    if (!Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                        OnSeverityIdChanged();
                    }
                    RaisePropertyChanged(() => SeverityId);
                }
            }
        }

        /// <summary>
        /// Like the likelihood pair, this is stored independently of SeverityId and nothing here
        /// derives one from the other.
        /// </summary>
        public string SeverityDescription
        {
            get => Entity != null ? Entity.SeverityDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    OnSeverityDescriptionChanging(ref value);
                    if (!Equals(Entity.SeverityDescription, value))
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
        /// The initial fields are independent of the current ones. Nothing in this class copies
        /// current likelihood or severity values into them.
        /// </summary>
        public string InitialLikelihoodId
        {
            get => Entity != null ? Entity.InitialLikelihoodId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnInitialLikelihoodIdChanging(ref value);
                    if (!Equals(Entity.InitialLikelihoodId, value))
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
            get => Entity != null ? Entity.InitialLikelihoodDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    OnInitialLikelihoodDescriptionChanging(ref value);
                    if (!Equals(Entity.InitialLikelihoodDescription, value))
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
            get => Entity != null ? Entity.InitialSeverityId : default(string);
            set
            {
                if (Entity != null)
                {
                    OnInitialSeverityIdChanging(ref value);
                    if (!Equals(Entity.InitialSeverityId, value))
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
            get => Entity != null ? Entity.InitialSeverityDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    OnInitialSeverityDescriptionChanging(ref value);
                    if (!Equals(Entity.InitialSeverityDescription, value))
                    {
                        Entity.InitialSeverityDescription = value;
                        AddConditionalIsDirty();
                        OnInitialSeverityDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InitialSeverityDescription);
                }
            }
        }

        /// <summary>
        /// Only the first character is read, as the risk level digit. For example, "5 - High" gives
        /// 5. A non-digit first character makes Convert throw a FormatException.
        /// </summary>
        public string RiskFactorDescription
        {
            // Returns the raw stored text. The digit parse happens only in
            // OnRiskFactorDescriptionChanged.
            get => Entity != null ? Entity.RiskFactorDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDescriptionChanging(ref value);
                    if (!Equals(Entity.RiskFactorDescription, value))
                    {
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // This calls the private method below, not a partial hook, so a change
                        // recolours RiskColor and recomputes IsInitialRiskVisible. A value
                        // starting with a non-digit throws from here after the entity field and
                        // dirty mark are already updated.
                        OnRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }

        public string InitialRiskFactorDescription
        {
            // Returns the raw stored text. Its first digit is parsed only when the initial colour
            // or the visibility comparison is computed.
            get => Entity != null ? Entity.InitialRiskFactorDescription : default(string);
            set
            {
                if (Entity != null)
                {
                    OnInitialRiskFactorDescriptionChanging(ref value);
                    if (!Equals(Entity.InitialRiskFactorDescription, value))
                    {
                        Entity.InitialRiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // Only recolours InitialRiskColor; IsInitialRiskVisible is not recomputed.
                        // For example, with "3…" on both sides the flag is false, and setting this
                        // to "5…" gives KPI.Warning but leaves the flag false until
                        // RiskFactorDescription or RiskCount changes.
                        OnInitialRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InitialRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Changing this re-runs OnRiskCountChanged, which recomputes IsInitialRiskVisible from
        /// FurtherControlMeasure. That replaces any value set from the risk descriptions.
        /// </summary>
        public int RiskCount
        {
            get => Entity != null ? Entity.RiskCount : default(int);
            set
            {
                if (Entity != null)
                {
                    OnRiskCountChanging(ref value);
                    if (!Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                        // The new RiskCount value itself is never read. Only the entity's
                        // FurtherControlMeasure count matters, so with one measure present any
                        // change sets IsInitialRiskVisible true, even if both descriptions start
                        // with 3.
                        OnRiskCountChanged();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }

        /// <summary>
        /// Setting this recolours InitialRiskColor through GetColorBrush. For example, 4 gives
        /// KPI.Info.
        /// </summary>
        public int InitialRiskCount
        {
            get => Entity != null ? Entity.InitialRiskCount : default(int);
            set
            {
                if (Entity != null)
                {
                    OnInitialRiskCountChanging(ref value);
                    if (!Equals(Entity.InitialRiskCount, value))
                    {
                        Entity.InitialRiskCount = value;
                        AddConditionalIsDirty();
                        // Replaces whatever colour the initial description gave. For example, "5…"
                        // gives KPI.Warning, then setting this to 2 gives KPI.Default, and the
                        // colour stays so until the description changes again.
                        OnInitialRiskCountChanged();
                    }
                    RaisePropertyChanged(() => InitialRiskCount);
                }
            }
        }

        public string SeverityDefinition
        {
            get => Entity != null ? Entity.SeverityDefinition : default(string);
            set
            {
                if (Entity != null)
                {
                    OnSeverityDefinitionChanging(ref value);
                    if (!Equals(Entity.SeverityDefinition, value))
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
            get => Entity != null ? Entity.LikelihoodDefinition : default(string);
            set
            {
                if (Entity != null)
                {
                    OnLikelihoodDefinitionChanging(ref value);
                    if (!Equals(Entity.LikelihoodDefinition, value))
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
        /// Not parsed and not linked to RiskColor, even though RiskFactorDescription with the same
        /// prefix is.
        /// </summary>
        public string RiskFactorDefinition
        {
            get => Entity != null ? Entity.RiskFactorDefinition : default(string);
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDefinitionChanging(ref value);
                    if (!Equals(Entity.RiskFactorDefinition, value))
                    {
                        Entity.RiskFactorDefinition = value;
                        AddConditionalIsDirty();
                        OnRiskFactorDefinitionChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorDefinition);
                }
            }
        }

        /// <summary>
        /// Separate from the ActiveHazards and DeActiveHazards collections. Setting it does not
        /// move this view model between them anywhere in this class.
        /// </summary>
        public bool IsActive
        {
            get => Entity != null ? Entity.IsActive : default(bool);
            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);
                    if (!Equals(Entity.IsActive, value))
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
            get => Entity != null ? Entity.IsAdditionalHazard : default(bool);
            set
            {
                if (Entity != null)
                {
                    OnIsAdditionalHazardChanging(ref value);
                    if (!Equals(Entity.IsAdditionalHazard, value))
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
        /// Writes only the entity flag. Nothing here removes the item from Hazards or the other
        /// collections.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : default(bool);
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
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
        /// DateTime values compare by ticks, so the same day at a different time counts as a
        /// change. A null and any date are also treated as different.
        /// </summary>
        public DateTime? ReportedDate
        {
            get => Entity != null ? Entity.ReportedDate : default(DateTime?);
            set
            {
                if (Entity != null)
                {
                    OnReportedDateChanging(ref value);
                    if (!Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                        OnReportedDateChanged();
                    }
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        /// <summary>
        /// Display-only, like the other plain fields that follow. None of them is read by
        /// GetColorBrush or the visibility logic.
        /// </summary>
        private string riskArea;

        /// <summary>
        /// Stored as given and never run through GetColorBrush, so ParentRiskColor does not follow
        /// it and must be set separately.
        /// </summary>
        private string _parentRiskFactorDescription;

        private KPI _parentRiskColor;

        /// <summary>
        /// The colour is worked out from the first digit of RiskFactorDescription whenever the
        /// description changes. For example, "6…" gives KPI.Warning. A blank description gives
        /// KPI.Default. A value written by the setter is kept until the description next changes.
        /// </summary>
        public KPI RiskColor
        {
            // Returns the stored colour rather than recalculating. It reflects the last
            // description change or the last direct write, whichever came later.
            get => _riskColor;
            // Uses the base Set helper. The plain properties at the end of the class assign their
            // field and raise PropertyChanged on every write instead.
            set => Set(() => RiskColor, ref _riskColor, value);
        }

        private string _workActivityDescription;

        /// <summary>
        /// Held as text and never parsed in this class.
        /// </summary>
        private string _avgCount;

        private string _systemAreaDescription;

        /// <summary>
        /// Written from two sources: InitialRiskCount through OnInitialRiskCountChanged, and the
        /// initial description digit. The later write wins.
        /// </summary>
        private KPI _initialRiskColor;

        private KPI _riskColor;

        /// <summary>
        /// A view-only number, separate from the entity's HazardNumber. Neither value updates the
        /// other.
        /// </summary>
        private int _refNum;

        private string _systemAreaId;

        private string _workActivityId;


        /// <summary>
        /// Written by OnRiskCountChanged from the further-control-measure count and by
        /// OnRiskFactorDescriptionChanged from the two description digits. Whichever of them ran
        /// last decides the value.
        /// </summary>
        private bool _isInitialRiskVisible;

        private bool _isRiskVisible;


        #endregion Propeties
        #region Method Implementation

        /// <summary>
        /// These hold child view models of this same type. Cleanup calls each collection's Cleanup
        /// and then drops the reference.
        /// </summary>
        private SpecialisedObservableCollection<MaintainerHazardDetailViewModel> _activeHazards;
        private SpecialisedObservableCollection<MaintainerHazardDetailViewModel> _deactiveHazards;
        private SpecialisedObservableCollection<MaintainerHazardDetailViewModel> _hazards;

        /// <summary>
        /// Order matters. OnRiskCountChanged runs before OnRiskFactorDescriptionChanged, so after
        /// initialisation IsInitialRiskVisible reflects the description comparison, not the
        /// FurtherControlMeasure count. Likewise, the initial colour from the description digit
        /// overrides the one from InitialRiskCount whenever the description is not blank.
        /// </summary>
        private void OnInitialised()
        {
            OnRiskCountChanged();
            OnRiskFactorDescriptionChanged();

            OnInitialRiskCountChanged();
            OnInitialRiskFactorDescriptionChanged();
        }

        /// <summary>
        /// Shows the initial risk only when both descriptions exist and their leading digits
        /// differ. For example, "5…" then "3…" gives true, and "3…" then "3…" gives false.
        /// </summary>
        private void OnRiskFactorDescriptionChanged()
        {
            // For example, "3 - Medium" reads "3", Convert.ToInt16 gives 3 and GetColorBrush gives
            // KPI.Info. A description made only of spaces counts as blank and gives KPI.Default.
            RiskColor = !string.IsNullOrWhiteSpace(RiskFactorDescription) ? GetColorBrush(Convert.ToInt16(RiskFactorDescription.Substring(0, 1))) : KPI.Default;
            // Both sides must be non-blank before either is parsed, so Substring is never called
            // on a null or empty string here.
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription) && !string.IsNullOrWhiteSpace(RiskFactorDescription))
            {
                // Both descriptions must start with a digit, or Convert.ToInt32 throws a
                // FormatException.
                IsInitialRiskVisible = Convert.ToInt32(InitialRiskFactorDescription.Substring(0, 1)) != Convert.ToInt32(RiskFactorDescription.Substring(0, 1));
            }
            else
            {
                // A missing description on either side hides the initial risk.
                IsInitialRiskVisible = false;
            }
        }

        /// <summary>
        /// A blank initial description leaves InitialRiskColor unchanged and does not reset it.
        /// </summary>
        private void OnInitialRiskFactorDescriptionChanged()
        {
            // A description made only of spaces also skips recolouring. That leaves the colour
            // from InitialRiskCount or from an earlier description.
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription))
            {
                // For example, "7…" parses to 7, which is outside 1–6, so the colour becomes
                // KPI.Default rather than keeping the previous one.
                InitialRiskColor = GetColorBrush(Convert.ToInt32(InitialRiskFactorDescription.Substring(0, 1)));
            }
        }

        /// <summary>
        /// Visible only when the entity has at least one further control measure. A null or empty
        /// collection hides it.
        /// </summary>
        private void OnRiskCountChanged()
        {
            // Each check guards the next access. With no entity or no collection the flag becomes
            // false rather than throwing.
            IsInitialRiskVisible = Entity != null && Entity.FurtherControlMeasure != null && Entity.FurtherControlMeasure.Count > 0;
        }

        /// <summary>
        /// Uses the count directly as the risk level. Values outside 1–6, such as 0, fall to
        /// KPI.Default.
        /// </summary>
        private void OnInitialRiskCountChanged()
        {
            // Reads the property, which returns 0 when no entity is wrapped, so that case also
            // yields KPI.Default.
            InitialRiskColor = GetColorBrush(InitialRiskCount);
        }

        /// <summary>
        /// Maps risk level to colour: 1–2 gives Default, 3–4 gives Info, 5–6 gives Warning. Any
        /// other value, including 0 or a negative number, also gives Default.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            // Levels 1 and 2 share KPI.Default with every out-of-range value. The colour alone
            // cannot tell a low risk from a missing or invalid one.
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Default;

                case 3:
                case 4:
                    return KPI.Info;

                case 5:
                case 6:
                    return KPI.Warning;

                // Reached for 0, for digits 7 to 9 parsed from descriptions, and for any count
                // above 6 or below 1.
                default:
                    return KPI.Default;
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Each collection is cleaned up and then nulled, so a second Cleanup call skips it. Base
        /// cleanup runs last, after the child collections.
        /// </summary>
        public override void Cleanup()
        {
            // Order is Hazards, then DeActiveHazards, then ActiveHazards. After each is nulled,
            // its public property returns null until a new collection is assigned.
            if (_hazards != null)
            {
                _hazards.Cleanup();
                _hazards = null;
            }

            if (_deactiveHazards != null)
            {
                _deactiveHazards.Cleanup();
                _deactiveHazards = null;
            }

            if (_activeHazards != null)
            {
                _activeHazards.Cleanup();
                _activeHazards = null;
            }

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// A hook that no part of the class implements does nothing when called, so every setter
        /// works unchanged without it.
        /// </summary>
        partial void OnMrhIdChanging(ref string value);
        partial void OnMrhIdChanged();
        partial void OnVlkIdSourceChanging(ref string value);
        partial void OnVlkIdSourceChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnMraIdChanging(ref string value);
        partial void OnMraIdChanged();
        partial void OnRghIdChanging(ref string value);
        partial void OnRghIdChanged();
        partial void OnRagIdChanging(ref string value);
        partial void OnRagIdChanged();
        partial void OnHazardNumberChanging(ref int value);
        partial void OnHazardNumberChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnControlsChanging(ref string value);
        partial void OnControlsChanged();
        partial void OnConsequencesChanging(ref string value);
        partial void OnConsequencesChanged();
        partial void OnLikelihoodIdChanging(ref string value);
        partial void OnLikelihoodIdChanged();
        partial void OnLikelihoodDescriptionChanging(ref string value);
        partial void OnLikelihoodDescriptionChanged();
        partial void OnSeverityIdChanging(ref string value);
        partial void OnSeverityIdChanged();
        partial void OnSeverityDescriptionChanging(ref string value);
        partial void OnSeverityDescriptionChanged();
        partial void OnInitialLikelihoodIdChanging(ref string value);
        partial void OnInitialLikelihoodIdChanged();
        partial void OnInitialLikelihoodDescriptionChanging(ref string value);
        partial void OnInitialLikelihoodDescriptionChanged();
        partial void OnInitialSeverityIdChanging(ref string value);
        partial void OnInitialSeverityIdChanged();
        partial void OnInitialSeverityDescriptionChanging(ref string value);
        partial void OnInitialSeverityDescriptionChanged();
        /// <summary>
        /// Only Changing hooks exist for the four risk properties. Their setters call the private
        /// OnRiskFactorDescriptionChanged, OnInitialRiskFactorDescriptionChanged,
        /// OnRiskCountChanged and OnInitialRiskCountChanged instead, which recompute colours and
        /// visibility.
        /// </summary>
        partial void OnRiskFactorDescriptionChanging(ref string value);
        partial void OnInitialRiskFactorDescriptionChanging(ref string value);
        partial void OnRiskCountChanging(ref int value);
        partial void OnInitialRiskCountChanging(ref int value);
        partial void OnSeverityDefinitionChanging(ref string value);
        partial void OnSeverityDefinitionChanged();
        partial void OnLikelihoodDefinitionChanging(ref string value);
        partial void OnLikelihoodDefinitionChanged();
        partial void OnRiskFactorDefinitionChanging(ref string value);
        partial void OnRiskFactorDefinitionChanged();
        partial void OnIsActiveChanging(ref bool value);
        partial void OnIsActiveChanged();
        partial void OnIsAdditionalHazardChanging(ref bool value);
        partial void OnIsAdditionalHazardChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        /// <summary>
        /// An implementation may swap a date for null or the reverse before the comparison runs.
        /// </summary>
        partial void OnReportedDateChanging(ref DateTime? value);
        partial void OnReportedDateChanged();

        /// <summary>
        /// A direct write lasts only until InitialRiskCount or InitialRiskFactorDescription next
        /// changes. PropertyChanged is raised even when the colour is the same.
        /// </summary>
        public KPI InitialRiskColor
        {
            get { return _initialRiskColor; }
            set
            {
                _initialRiskColor = value;
                RaisePropertyChanged(() => InitialRiskColor);
            }
        }

        /// <summary>
        /// A direct write is overwritten as soon as RiskCount or RiskFactorDescription next
        /// changes, or when OnInitialised runs.
        /// </summary>
        public bool IsInitialRiskVisible
        {
            get { return _isInitialRiskVisible; }
            set
            {
                _isInitialRiskVisible = value;
                RaisePropertyChanged(() => IsInitialRiskVisible);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Like every plain property from here down, it lives only in this view model, adds no
        /// dirty mark and feeds no risk calculation.
        /// </summary>
        public string RiskArea
        {
            get { return riskArea; }
            set
            {
                riskArea = value;
                RaisePropertyChanged(() => RiskArea);
            }
        }

        public string ParentRiskFactorDescription
        {
            get { return _parentRiskFactorDescription; }
            set
            {
                _parentRiskFactorDescription = value;
                RaisePropertyChanged(() => ParentRiskFactorDescription);
            }
        }

        /// <summary>
        /// Not derived from ParentRiskFactorDescription. Whatever colour is assigned here is shown
        /// as is.
        /// </summary>
        public KPI ParentRiskColor
        {
            get { return _parentRiskColor; }
            set
            {
                _parentRiskColor = value;
                RaisePropertyChanged(() => ParentRiskColor);
            }
        }

        public string WorkActivityDescription
        {
            get { return _workActivityDescription; }
            set
            {
                _workActivityDescription = value;
                RaisePropertyChanged(() => WorkActivityDescription);
            }
        }

        public string AvgCount
        {
            get { return _avgCount; }
            set
            {
                _avgCount = value;
                RaisePropertyChanged(() => AvgCount);
            }
        }

        /// <summary>
        /// Stored independently of SystemAreaId. Setting one leaves the other as it was.
        /// </summary>
        public string SystemAreaDescription
        {
            get { return _systemAreaDescription; }
            set
            {
                _systemAreaDescription = value;
                RaisePropertyChanged(() => SystemAreaDescription);
            }
        }

        /// <summary>
        /// Kept apart from HazardNumber. Each has to be set on its own.
        /// </summary>
        public int RefNum
        {
            get { return _refNum; }
            set
            {
                _refNum = value;
                RaisePropertyChanged(() => RefNum);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// Stored independently of WorkActivityDescription, just as the system area pair is.
        /// </summary>
        public string WorkActivityId
        {
            get { return _workActivityId; }
            set
            {
                _workActivityId = value;
                RaisePropertyChanged(() => WorkActivityId);
            }
        }

        public bool IsRiskVisible
        {
            get { return _isRiskVisible; }
            set
            {
                _isRiskVisible = value;
                RaisePropertyChanged(() => IsRiskVisible);
            }
        }

        /// <summary>
        /// Assigning replaces the reference without cleaning the previous collection. Only the
        /// collection held when Cleanup runs is cleaned.
        /// </summary>
        public SpecialisedObservableCollection<MaintainerHazardDetailViewModel> ActiveHazards
        {
            get { return _activeHazards; }
            set
            {
                _activeHazards = value;
                RaisePropertyChanged(() => ActiveHazards);
            }
        }

        /// <summary>
        /// Backed by _deactiveHazards, which Cleanup handles second, between Hazards and
        /// ActiveHazards.
        /// </summary>
        public SpecialisedObservableCollection<MaintainerHazardDetailViewModel> DeActiveHazards
        {
            get { return _deactiveHazards; }
            set
            {
                _deactiveHazards = value;
                RaisePropertyChanged(() => DeActiveHazards);
            }
        }

        /// <summary>
        /// Cleaned first by Cleanup. A collection swapped out earlier by this setter is not cleaned
        /// here.
        /// </summary>
        public SpecialisedObservableCollection<MaintainerHazardDetailViewModel> Hazards
        {
            get { return _hazards; }
            set
            {
                _hazards = value;
                RaisePropertyChanged(() => Hazards);
            }
        }
    }
}
