/*
 * Wraps one hazard record for binding and keeps a few derived display values in step with it. Most
 * properties pass straight through to Entity using the write-and-mark-dirty pattern. The four risk
 * properties also call a recalculation that updates IsInitialRiskVisible or InitialRiskColor, and
 * both constructors run all four once so the derived values match the starting record. The three
 * colour properties are not stored; they are computed on each read from the leading digit of a
 * description. An instance can also hold collections of its own type, which
 * GetMaxRiskFactorDescription scans and Cleanup tears down.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCHazardDetailViewModel : BaseEntityWrapper<OfficeMOCHazardDetail>
    {
        #region Constructors
        /// <summary>
        /// Wraps a newly created record. If its fields hold their default values, every
        /// recalculation sees blank descriptions and a blank RghId, so IsInitialRiskVisible ends
        /// false. InitialRiskCount 0 then falls to the default case of GetColorBrush and
        /// InitialRiskColor becomes Green.
        /// </summary>
        public OfficeMOCHazardDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeMOCHazardDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The given record is wrapped as is. Every getter falls back to null, 0 or false when
        /// Entity is null, so a missing Entity just yields those default-derived values. A
        /// non-blank risk description that does not start with a digit makes OnInitialised throw
        /// FormatException.
        /// </summary>
        public OfficeMOCHazardDetailViewModel(OfficeMOCHazardDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Works out the risk visibility and colours from the wrapped entity, as the setters do
        /// when the values change.
        /// </summary>
        private void OnInitialised()
        {
            // Order matters because two pairs of calls write the same property. The
            // description-based visibility check runs after the count-based one and overwrites its
            // result. The initial description's colour, when that text is non-blank, replaces the
            // colour just taken from InitialRiskCount.
            OnRiskCountChanged();
            OnRiskFactorDescriptionChanged();
            OnInitialRiskCountChanged();
            OnInitialRiskFactorDescriptionChanged();
        }
        #endregion

        #region Entity Properties
        /// <summary>
        /// All entity-backed properties follow one pattern: with no Entity the getter returns the
        /// type's default and the setter does nothing; otherwise a changed value is written through
        /// and marks the record dirty, and the change notification is raised even when the value is
        /// unchanged.
        /// </summary>
        public string MohId
        {
            get
            {
                return Entity == null ? null : Entity.MohId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MohId, value))
                    {
                        Entity.MohId = value;
                        // The dirty mark is added only when the value actually differs, so
                        // re-assigning the same value from a binding does not make the record look
                        // edited.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so a binding that pushes an identical
                    // value still gets refreshed.
                    RaisePropertyChanged(() => this.MohId);
                }
            }
        }
        public string ModId
        {
            get
            {
                return Entity == null ? null : Entity.ModId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ModId);
                }
            }
        }
        public string MrkId
        {
            get
            {
                return Entity == null ? null : Entity.MrkId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MrkId, value))
                    {
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MrkId);
                }
            }
        }
        public string RahId
        {
            get
            {
                return Entity == null ? null : Entity.RahId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RahId, value))
                    {
                        Entity.RahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RahId);
                }
            }
        }
        public string RavId
        {
            get
            {
                return Entity == null ? null : Entity.RavId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RavId);
                }
            }
        }
        /// <summary>
        /// OnRiskCountChanged and OnRiskFactorDescriptionChanged both need this to be non-blank,
        /// yet setting it reruns neither. IsInitialRiskVisible only catches up on the next change
        /// to RiskCount or RiskFactorDescription.
        /// </summary>
        public string RghId
        {
            get
            {
                return Entity == null ? null : Entity.RghId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghId, value))
                    {
                        Entity.RghId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghId);
                }
            }
        }
        public string RagId
        {
            get
            {
                return Entity == null ? null : Entity.RagId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RagId);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads as 0, which the screen cannot tell apart from a real hazard
        /// number of 0.
        /// </summary>
        public int HazardNumber
        {
            get
            {
                return Entity == null ? 0 : Entity.HazardNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardNumber, value))
                    {
                        Entity.HazardNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardNumber);
                }
            }
        }
        public string Description
        {

            get
            {
                return Entity == null ? null : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public string ControlMeasures
        {
            get
            {
                return Entity == null ? null : Entity.ControlMeasures;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlMeasures, value))
                    {
                        Entity.ControlMeasures = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ControlMeasures);
                }
            }
        }
        public string Consequences
        {
            get
            {
                return Entity == null ? null : Entity.Consequences;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Consequences, value))
                    {
                        Entity.Consequences = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Consequences);
                }
            }
        }
        /// <summary>
        /// GetMaxRiskFactorDescription skips hazards for which this is false, so switching it off
        /// drops the hazard from the highest-risk result.
        /// </summary>
        public bool HazardActive
        {
            get
            {
                return Entity == null ? false : Entity.HazardActive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardActive, value))
                    {
                        Entity.HazardActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardActive);
                }
            }
        }
        /// <summary>
        /// Neither this id nor SeverityId feeds any colour. LikelihoodColor and SeverityColor are
        /// computed only from the description texts, so changing an id without its description
        /// leaves the colour as it was.
        /// </summary>
        public string LikelihoodId
        {
            
            get
            {
                return Entity == null ? null : Entity.LikelihoodId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LikelihoodId, value))
                    {
                        Entity.LikelihoodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LikelihoodId);
                }
            }
        }
        public string SeverityId
        {
            
            get
            {
                return Entity == null ? null : Entity.SeverityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeverityId);
                }
            }
        }
        public string LikelihoodDescription
        {
            get
            {
                return Entity == null ? null : Entity.LikelihoodDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LikelihoodDescription, value))
                    {
                        Entity.LikelihoodDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LikelihoodDescription);
                }
            }
        }
        /// <summary>
        /// SeverityColor reads this text on each get, but this setter announces only
        /// SeverityDescription, so a bound SeverityColor is not told it changed.
        /// </summary>
        public string SeverityDescription
        {
            get
            {
                return Entity == null ? null : Entity.SeverityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeverityDescription, value))
                    {
                        Entity.SeverityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeverityDescription);
                }
            }
        }
        /// <summary>
        /// The first character of this text is read as the risk level, for example "4 - High" gives
        /// 4, which selects the colour and is compared with the initial assessment.
        /// </summary>
        public string RiskFactorDescription
        {
            get
            {
                return Entity == null ? null : Entity.RiskFactorDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskFactorDescription, value))
                    {
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity holds the new text, so the
                        // comparison reads the new value.
                        OnRiskFactorDescriptionChanged();
                    }
                    // RiskColor is computed from this text but is not announced here, so a binding
                    // on RiskColor keeps its old colour until it reads again.
                    RaisePropertyChanged(() => this.RiskFactorDescription);
                }
            }
        }
        /// <summary>
        /// A change here also recomputes IsInitialRiskVisible by comparing with InitialRiskCount.
        /// </summary>
        public int RiskCount
        {
            get
            {
                return Entity == null ? 0 : Entity.RiskCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                        // Compares only when RghId is set; without it the initial-risk column is
                        // always hidden.
                        OnRiskCountChanged();
                    }
                    RaisePropertyChanged(() => this.RiskCount);
                }
            }
        }
        public bool IsAdditionalHazard
        {
            get
            {
                return Entity == null ? false : Entity.IsAdditionalHazard;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAdditionalHazard, value))
                    {
                        Entity.IsAdditionalHazard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAdditionalHazard);
                }
            }
        }
        /// <summary>
        /// For DateTime? values object.Equals compares by ticks and ignores DateTimeKind. A date
        /// that differs only in Kind is not treated as a change, so Entity keeps the old Kind.
        /// </summary>
        public DateTime? ReportedDate
        {
            get
            {
                return Entity == null ? null : Entity.ReportedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportedDate);
                }
            }
        }
        /// <summary>
        /// These initial ids are only stored. InitialRiskColor comes from InitialRiskCount or
        /// InitialRiskFactorDescription, never from the initial likelihood or severity.
        /// </summary>
        public string InitialLikelihoodId
        {
            
            get
            {
                return Entity == null ? null : Entity.InitialLikelihoodId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialLikelihoodId, value))
                    {
                        Entity.InitialLikelihoodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialLikelihoodId);
                }
            }
        }
        public string InitialSeverityId
        {
            
            get
            {
                return Entity == null ? null : Entity.InitialSeverityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialSeverityId, value))
                    {
                        Entity.InitialSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialSeverityId);
                }
            }
        }
        public string InitialLikelihoodDescription
        {
            get
            {
                return Entity == null ? null : Entity.InitialLikelihoodDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialLikelihoodDescription, value))
                    {
                        Entity.InitialLikelihoodDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialLikelihoodDescription);
                }
            }
        }
        public string InitialSeverityDescription
        {
            get
            {
                return Entity == null ? null : Entity.InitialSeverityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialSeverityDescription, value))
                    {
                        Entity.InitialSeverityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialSeverityDescription);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        /// <summary>
        /// A change here recolours InitialRiskColor, but IsInitialRiskVisible is not recomputed
        /// until RiskCount or RiskFactorDescription changes.
        /// </summary>
        public int InitialRiskCount
        {
            get
            {
                return Entity == null ? 0 : Entity.InitialRiskCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialRiskCount, value))
                    {
                        Entity.InitialRiskCount = value;
                        AddConditionalIsDirty();
                        // This overwrites any colour set by InitialRiskFactorDescription, so
                        // whichever of the two setters ran last decides InitialRiskColor.
                        OnInitialRiskCountChanged();
                    }
                    RaisePropertyChanged(() => this.InitialRiskCount);
                }
            }
        }
        /// <summary>
        /// Like RiskFactorDescription, its first character is the initial risk level and drives
        /// InitialRiskColor.
        /// </summary>
        public string InitialRiskFactorDescription
        {
            get
            {
                return Entity == null ? null : Entity.InitialRiskFactorDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialRiskFactorDescription, value))
                    {
                        Entity.InitialRiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // Only the colour is refreshed. IsInitialRiskVisible, which
                        // OnRiskFactorDescriptionChanged computes from this text, stays as it was
                        // until RiskFactorDescription or RiskCount changes.
                        OnInitialRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.InitialRiskFactorDescription);
                }
            }
        }
        public string SeverityDefinition
        {
            get
            {
                return Entity == null ? null : Entity.SeverityDefinition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeverityDefinition, value))
                    {
                        Entity.SeverityDefinition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeverityDefinition);
                }
            }
        }
        public string LikelihoodDefinition
        {
            get
            {
                return Entity == null ? null : Entity.LikelihoodDefinition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LikelihoodDefinition, value))
                    {
                        Entity.LikelihoodDefinition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LikelihoodDefinition);
                }
            }
        }
        public string RiskFactorDefinition
        {
            get
            {
                return Entity == null ? null : Entity.RiskFactorDefinition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskFactorDefinition, value))
                    {
                        Entity.RiskFactorDefinition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RiskFactorDefinition);
                }
            }
        }
        public string StatusId
        {
            get
            {
                return Entity == null ? null : Entity.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }
        #endregion
        #region Private Properties
        private KPI _likelihoodColor;
        private KPI _severityColor;
        private KPI _riskColor;
        private string _parentId;
        private string riskArea;
        private bool _isInitialRiskVisible;
        private string _systemAreaDescription;
        private DateTime? _nextAssessment;
        private string _parentRiskFactorDescription;
        private KPI _parentRiskColor;
        private KPI _initialRiskColor;
        private string _avgCount;
        /// <summary>
        /// Collections holding other instances of this same type. GetMaxRiskFactorDescription reads
        /// only Hazards, while Cleanup empties and drops all three.
        /// </summary>
        private SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> hazards;
        private SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> activehazards;
        private SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> deactivehazards;
        /// <summary>
        /// _ragId and _mrkId live only on this view model, apart from the Entity-backed RagId and
        /// MrkId properties with nearly the same names. Setting one never changes the other, and
        /// these two never mark the record dirty.
        /// </summary>
        private string _ragId;
        private string _workActivityId;
        private string _workActivityDescription;
        private int _refNum;
        private string _systemAreaId;
        private string _mrkId;
        private bool _isRiskVisible;

        /// <summary>
        /// Shows the initial risk only when both descriptions and RghId are present and their
        /// leading digits differ; for example "2 - Low" against "4 - High" shows it, "4 - Low"
        /// against "4 - High" does not.
        /// </summary>
        private void OnRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription) && !string.IsNullOrWhiteSpace(RiskFactorDescription) && !string.IsNullOrWhiteSpace(RghId))
            {
                // Convert.ToInt32 throws a FormatException when the first character is not a
                // digit, so both descriptions must start with a digit.
                IsInitialRiskVisible = Convert.ToInt32(InitialRiskFactorDescription.Substring(0,1)) == Convert.ToInt32(RiskFactorDescription.Substring(0, 1)) ? false : true;
            }
            else
            {
                // Any blank input hides the initial risk, even when InitialRiskCount and RiskCount
                // differ.
                IsInitialRiskVisible = false;
            }
        }

        /// <summary>
        /// Same visibility rule as above, but comparing the stored counts rather than the
        /// description digits.
        /// </summary>
        private void OnRiskCountChanged()
        {
            // Worked case with RghId set: InitialRiskCount 4 and RiskCount 2 make it visible,
            // while 3 and 3 hide it. With RghId blank, or with Entity null so the getter returns
            // null, it is hidden whatever the counts.
            if (!string.IsNullOrWhiteSpace(RghId))
            {
                
                IsInitialRiskVisible = InitialRiskCount == RiskCount ? false : true;
            }
            else
            {
                IsInitialRiskVisible = false;
            }
        }

        private void OnInitialRiskCountChanged()
        {
            // Runs for any count, including 0, which GetColorBrush maps to Green.
            InitialRiskColor = GetColorBrush(InitialRiskCount);
        }

        /// <summary>
        /// When the description is empty or blank, InitialRiskColor keeps its previous value rather
        /// than resetting.
        /// </summary>
        private void OnInitialRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription))
            {
                // Only the first character is parsed, so a level of 10 or more would read as 1.
                InitialRiskColor = GetColorBrush(Convert.ToInt32(InitialRiskFactorDescription.Substring(0,1)));
            }
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// Computed from LikelihoodDescription on each read; no change notification for it is
        /// raised here when that description changes.
        /// </summary>
        public KPI LikelihoodColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(LikelihoodDescription))
                {
                    // The first character must be a digit or Convert.ToInt16 throws; for example
                    // "3 - Likely" gives 3 and so Red.
                    return GetColorBrush(Convert.ToInt16(LikelihoodDescription.Substring(0, 1)));
                }
                // An empty or missing description falls back to Green.
                return KPI.Green;
            }
        }
        /// <summary>
        /// Same leading-digit rule as LikelihoodColor. A description starting with 5 gives Orange,
        /// one starting with 0 or 7 falls to the default Green, and a first character that is not a
        /// digit throws.
        /// </summary>
        public KPI SeverityColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(SeverityDescription))
                {
                    return GetColorBrush(Convert.ToInt16(SeverityDescription.Substring(0, 1)));
                }
                return KPI.Green;
            }
        }
        /// <summary>
        /// Same leading-digit rule as LikelihoodColor, applied to RiskFactorDescription.
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(RiskFactorDescription))
                {
                    // A single parsed character gives 0 to 9, and only 3 to 6 give a colour other
                    // than Green. For example, a description starting with 6 gives Orange.
                    return GetColorBrush(Convert.ToInt16(RiskFactorDescription.Substring(0, 1)));
                }
                return KPI.Green;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Maps a level to a colour: 1 and 2 give Green, 3 and 4 give Red, 5 and 6 give Orange, and
        /// any other value, including 0 and negatives, gives Green.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Red;
                case 5:
                case 6:
                    return KPI.Orange;
                default:
                    // Reached for 0 and for 7 to 9 from a parsed digit, and for any other integer
                    // passed in, such as a large InitialRiskCount. An unexpected level therefore
                    // shows Green rather than failing.
                    return KPI.Green;
            }

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// maxCount is both the starting threshold and the output; only active hazards whose
        /// leading digit is strictly greater than it are taken, so passing 0 in and getting 4 back
        /// means the highest active level was 4.
        /// </summary>
        public String GetMaxRiskFactorDescription(ref int maxCount)
        {
            // Stays null when Hazards is null or empty, or when no active hazard beats the
            // threshold passed in.
            String riskFactorDescription = null;
            // Hazards is null after Cleanup, so a call then returns null and leaves maxCount
            // untouched.
            if (Hazards != null && Hazards.Any())
            {
                
                // Scans in collection order. Take active "2 - a", inactive "4 - b" and active "3 -
                // c" with maxCount 0: the threshold moves from 0 to 2 to 3, the inactive hazard is
                // skipped, and the method returns "3 - c" with maxCount 3.
                foreach (var h in Hazards)
                {
                    // The strict less-than keeps the first hazard found at the highest level when
                    // several share it.
                    if (h.HazardActive && !string.IsNullOrWhiteSpace(h.RiskFactorDescription) && maxCount < Convert.ToInt32(h.RiskFactorDescription.Substring(0, 1)))
                    {
                        maxCount = Convert.ToInt32(h.RiskFactorDescription.Substring(0, 1));
                        // The full text is kept, not just the digit, so the caller gets the level
                        // through maxCount and the wording through the return value.
                        riskFactorDescription = h.RiskFactorDescription;
                    }
                }
            }
            // Only child hazards are examined; this instance's own RiskFactorDescription and
            // HazardActive play no part.
            return riskFactorDescription;
        }

        /// <summary>
        /// Each collection is reset, cleaned up and dropped before the base cleanup, and each step
        /// checks for null so Cleanup can run on a partly built instance.
        /// </summary>
        public override void Cleanup()
        {
            // Each null assignment goes through the property setter, so bound views receive a
            // change notification and see the collection disappear.
            if (DeActiveHazards != null)
            {
                DeActiveHazards.Reset();
                DeActiveHazards.Cleanup();
                DeActiveHazards = null;
            }
            if (ActiveHazards != null)
            {
                ActiveHazards.Reset();
                ActiveHazards.Cleanup();
                ActiveHazards = null;
            }
            if (Hazards != null)
            {
                Hazards.Reset();
                Hazards.Cleanup();
                Hazards = null;
            }
            // The base cleanup runs last, after the collections added by this class are released.
            base.Cleanup();
        }
        #endregion

        public bool IsInitialRiskVisible
        {
            get { return _isInitialRiskVisible; }
            // There is no equality check, so the notification is raised even for an unchanged
            // value. OnInitialised and each risk recalculation therefore notify every time they
            // run.
            set
            {
                _isInitialRiskVisible = value;
                RaisePropertyChanged(() => IsInitialRiskVisible);
            }
        }

        /// <summary>
        /// Stored rather than computed, unlike RiskColor. In this class only
        /// OnInitialRiskCountChanged and OnInitialRiskFactorDescriptionChanged assign it, apart
        /// from outside callers.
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

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public string RiskArea
        {
            get { return riskArea; }
            set
            {
                riskArea = value;
                RaisePropertyChanged(() => RiskArea);
            }
        }

        public string SystemAreaDescription
        {
            get { return _systemAreaDescription; }
            set
            {
                _systemAreaDescription = value;
                RaisePropertyChanged(() => SystemAreaDescription);
            }
        }

        public DateTime? NextAssessment
        {
            get { return _nextAssessment; }
            set
            {
                _nextAssessment = value;
                RaisePropertyChanged(() => NextAssessment);
            }
        }

        public string ParentriskFactorDescription
        {
            get { return _parentRiskFactorDescription; }
            set
            {
                _parentRiskFactorDescription = value;
                RaisePropertyChanged(() => ParentriskFactorDescription);
            }
        }

        /// <summary>
        /// Set on its own; nothing here derives it from ParentriskFactorDescription, so the two can
        /// disagree.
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
        /// Assigning a new collection only swaps the reference. The previous collection is not
        /// reset or cleaned up here; Cleanup does that only for the current one.
        /// </summary>
        public SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> Hazards
        {
            get { return hazards; }
            set
            {
                hazards = value;
                RaisePropertyChanged(() => Hazards);
            }
        }

        /// <summary>
        /// Nothing in this class fills this collection or DeActiveHazards, or keeps them in step
        /// with Hazards and each hazard's HazardActive.
        /// </summary>
        public SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> ActiveHazards
        {
            get { return activehazards; }
            set
            {
                activehazards = value;
                RaisePropertyChanged(() => ActiveHazards);
            }
        }

        public SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> DeActiveHazards
        {
            get { return deactivehazards; }
            set
            {
                deactivehazards = value;
                RaisePropertyChanged(() => DeActiveHazards);
            }
        }

        public string RAGId
        {
            get { return _ragId; }
            set
            {
                _ragId = value;
                RaisePropertyChanged(() => RAGId);
            }
        }

        public string WorkActivityId
        {
            get { return _workActivityId; }
            set
            {
                _workActivityId = value;
                RaisePropertyChanged(() => WorkActivityId);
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

        /// <summary>
        /// Held on the view model alone and separate from the Entity-backed HazardNumber.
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

        public string MRkId
        {
            get { return _mrkId; }
            set
            {
                _mrkId = value;
                RaisePropertyChanged(() => MRkId);
            }
        }

        /// <summary>
        /// Separate from IsInitialRiskVisible; none of the risk recalculations here set it.
        /// </summary>
        public bool IsRiskVisible
        {
            get { return _isRiskVisible; }
            set
            {
                _isRiskVisible = value;
                RaisePropertyChanged(() => IsRiskVisible);
            }
        }
    }
}
