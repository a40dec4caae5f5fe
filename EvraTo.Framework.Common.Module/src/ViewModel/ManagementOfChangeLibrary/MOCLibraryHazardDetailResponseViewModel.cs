/*
 * Wraps a hazard record from the change-management library so that a view can bind to it and edit
 * it. Most public properties read and write the wrapped entity and record changes. A second group
 * keeps view-only values such as parent and work-activity data, plus three collections of child
 * hazards of this same type. The colour and visibility values come from the leading digit of the
 * risk, likelihood and severity descriptions and from the risk counts, through partial change
 * hooks that setters fire only on a real change. Both constructors call OnInitialised to work out
 * these values once from the starting data. Cleanup releases the child collections before the base
 * class cleans up.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary
{
    public partial class MOCLibraryHazardDetailResponseViewModel : BaseEntityWrapper<MOCLibraryHazardDetailResponse>
    {
        /// <summary>
        /// Colour properties below are computed on every read from the current description. They
        /// are not cached.
        /// </summary>
        private KPI _likelihoodColor;
        /// <summary>
        /// The description comes from the entity, so with no Entity the description is null and
        /// this returns KPI_Nocolor. The description's setter raises PropertyChanged only for
        /// LikelihoodDescription, so a binding to this colour does not refresh from that setter.
        /// </summary>
        public KPI LikelihoodColor
        {
            // A description that starts with a space, such as " 4 Likely", passes the blank check,
            // but its first character is " ", so the conversion throws and no colour is returned.
            get
            {
                // A null or whitespace description gives no colour rather than failing on
                // Substring.
                if (!string.IsNullOrWhiteSpace(LikelihoodDescription))
                {
                    // The rating is the first character of the description read as a number. For
                    // example, "4 Likely" gives 4, which is yellow. That character must be a digit
                    // or Convert throws a FormatException. Only one character is read, so "10…" is
                    // treated as 1.
                    return GetColorBrush(Convert.ToInt16(this.LikelihoodDescription.Substring(0, 1)));
                }
                else
                    return KPI.KPI_Nocolor;
            }
        }

        private KPI _severityColor;
        /// <summary>
        /// Severity is coloured on the same scale as likelihood. For example, "3 Moderate" gives
        /// yellow and "2 Minor" gives no colour. A first character of 7, 8, 9 or 0 also gives no
        /// colour, because GetColorBrush only colours 3 to 6.
        /// </summary>
        public KPI SeverityColor
        {
            get
            {
                // A null, empty or all-whitespace SeverityDescription, including one that is null
                // because Entity is null, returns no colour before Substring is called.
                if (!string.IsNullOrWhiteSpace(SeverityDescription))
                {
                    // The severity rating is the first character of the description read as a
                    // number, as with likelihood. A non-digit first character throws.
                    return GetColorBrush(Convert.ToInt16(this.SeverityDescription.Substring(0, 1)));
                }
                else
                    return KPI.KPI_Nocolor;
            }
        }

        private KPI _riskColor;
        /// <summary>
        /// Reads the current RiskFactorDescription. This differs from InitialRiskColor, which is a
        /// stored field that the initial-risk hooks overwrite, and from ParentRiskColor, which only
        /// a caller assigns.
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                // For example, "2 Low" gives no colour and "4 Medium" gives yellow, while a blank
                // value stops the lookup before Substring is called.
                if (!string.IsNullOrWhiteSpace(RiskFactorDescription))
                {
                    // The risk rating is the first character of the description read as a number.
                    // For example, "5 High" gives red.
                    return GetColorBrush(Convert.ToInt16(this.RiskFactorDescription.Substring(0, 1)));
                }
                else
                    return KPI.KPI_Nocolor;
            }
        }
        private string _parentId;
        /// <summary>
        /// Kept in a view-model field through the base Set helper, not in the entity, so the
        /// entity-backed setter pattern and its hooks do not apply.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                Set(() => this.ParentId, ref _parentId, value);
            }
        }

        private string riskArea;
        /// <summary>
        /// Held only on the view model beside the entity data. No hook here reads it.
        /// </summary>
        public string RiskArea
        {
            get { return riskArea; }
            set
            {
                Set(() => this.RiskArea, ref riskArea, value);
            }
        }
        /// <summary>
        /// Derived by the risk change hooks. Any value assigned directly is overwritten the next
        /// time RiskCount or RiskFactorDescription changes.
        /// </summary>
        private bool _isInitialRiskVisible;
        /// <summary>
        /// Written by OnRiskCountChanged and OnRiskFactorDescriptionChanged, and set once at
        /// construction by OnInitialised.
        /// </summary>
        public bool IsInitialRiskVisible
        {
            get { return _isInitialRiskVisible; }
            set
            {
                Set(() => this.IsInitialRiskVisible, ref _isInitialRiskVisible, value);
            }
        }
        private string _systemAreaDescription;
        /// <summary>
        /// A description kept on the view model. Setting it does not change SystemAreaId, and
        /// setting SystemAreaId does not change it, so callers keep the two in step.
        /// </summary>
        public string SystemAreaDescription
        {
            get { return _systemAreaDescription; }
            set
            {
                Set(() => this.SystemAreaDescription, ref _systemAreaDescription, value);
            }
        }
        private DateTime? _nextAssessment;
        /// <summary>
        /// Nullable, so null means no next-assessment date is held. Unlike ReportedDate, this value
        /// is not stored on the entity.
        /// </summary>
        public DateTime? NextAssessment
        {
            get { return _nextAssessment; }
            set
            {
                Set(() => this.NextAssessment, ref _nextAssessment, value);
            }
        }
        private string _parentRiskFactorDescription;
        /// <summary>
        /// The property name has a lower-case "r" after "Parent". The Set expression names
        /// ParentriskFactorDescription, so bindings and change listeners must use that exact
        /// spelling.
        /// </summary>
        public string ParentriskFactorDescription
        {
            get { return _parentRiskFactorDescription; }
            set
            {
                Set(() => this.ParentriskFactorDescription, ref _parentRiskFactorDescription, value);
            }
        }
        /// <summary>
        /// The parent's colour is assigned by the caller. It is not derived here.
        /// </summary>
        private KPI _parentRiskColor;
        /// <summary>
        /// Nothing here derives it from ParentriskFactorDescription, so the two can disagree unless
        /// the caller sets both.
        /// </summary>
        public KPI ParentRiskColor
        {
            get { return _parentRiskColor; }
            set
            {
                Set(() => this.ParentRiskColor, ref _parentRiskColor, value);
            }
        }

        /// <summary>
        /// Set by OnInitialRiskCountChanged and OnInitialRiskFactorDescriptionChanged. It is not
        /// normally assigned directly.
        /// </summary>
        private KPI _initialRiskColor;
        /// <summary>
        /// Set from InitialRiskCount first. If InitialRiskFactorDescription is not blank, its
        /// leading digit then replaces that colour. Both steps run at construction and again
        /// whenever either source value changes.
        /// </summary>
        public KPI InitialRiskColor
        {
            get { return _initialRiskColor; }
            set
            {
                Set(() => this.InitialRiskColor, ref _initialRiskColor, value);
            }
        }
        private string _avgCount;
        /// <summary>
        /// Stored as a string, so it is shown as given and no sum or average is worked out here.
        /// </summary>
        public string AvgCount
        {
            get { return _avgCount; }
            set
            {
                Set(() => this.AvgCount, ref _avgCount, value);
            }
        }

        /// <summary>
        /// Child hazards of this hazard. Cleanup resets and disposes all three collections.
        /// </summary>
        private SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> hazards;
        /// <summary>
        /// Uses the same view-model type as its items, so hazards can nest to any depth. Each child
        /// holds its own collections, which its own Cleanup releases.
        /// </summary>
        public SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> Hazards
        {
            get { return hazards; }
            set
            {
                Set(() => this.Hazards, ref hazards, value);
            }
        }
        private SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> activehazards;
        /// <summary>
        /// Cleanup releases this collection after DeActiveHazards and before Hazards.
        /// </summary>
        public SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> ActiveHazards
        {
            get { return activehazards; }
            set
            {
                Set(() => this.ActiveHazards, ref activehazards, value);
            }
        }
        private SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> deactivehazards;
        /// <summary>
        /// Cleanup releases this collection first, before ActiveHazards and Hazards.
        /// </summary>
        public SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> DeActiveHazards
        {
            get { return deactivehazards; }
            set
            {
                Set(() => this.DeActiveHazards, ref deactivehazards, value);
            }
        }

        /// <summary>
        /// Backing field for the view-only RAGId. Its name differs from the entity's RagId only by
        /// letter case, so check which one a binding uses.
        /// </summary>
        private string _ragId;
        /// <summary>
        /// This RAGId is kept on the view model, separate from the entity-backed RagId. Setting it
        /// does not mark the record dirty.
        /// </summary>
        public string RAGId
        {
            get { return _ragId; }
            set
            {
                Set(() => this.RAGId, ref _ragId, value);
            }
        }

        private string _workActivityId;
        /// <summary>
        /// A view-only identifier kept through Set. The entity does not store it.
        /// </summary>
        public string WorkActivityId
        {
            get { return _workActivityId; }
            set
            {
                Set(() => this.WorkActivityId, ref _workActivityId, value);
            }
        }

        private string _workActivityDescription;
        /// <summary>
        /// A display text set by the caller. It is not looked up from WorkActivityId.
        /// </summary>
        public string WorkActivityDescription
        {
            get { return _workActivityDescription; }
            set
            {
                Set(() => this.WorkActivityDescription, ref _workActivityDescription, value);
            }
        }

        private int _refNum;
        /// <summary>
        /// Defaults to 0 until it is assigned. It is separate from HazardNumber, which lives on the
        /// entity.
        /// </summary>
        public int RefNum
        {
            get { return _refNum; }
            set
            {
                Set(() => this.RefNum, ref _refNum, value);
            }
        }
        private string _systemAreaId;
        /// <summary>
        /// Stored only on the view model, through the same Set helper as the other view-only
        /// fields.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => this.SystemAreaId, ref _systemAreaId, value);
            }
        }

        /// <summary>
        /// Backing field for the view-only MRkId. Its name differs from the entity-backed MrkId
        /// only by letter case.
        /// </summary>
        private string _mrkId;

        /// <summary>
        /// This MRkId is held only in this view model, separate from the entity-backed MrkId.
        /// Setting it never marks the record dirty.
        /// </summary>
        public string MRkId
        {
            get { return _mrkId; }
            set
            {
                Set(() => this.MRkId, ref _mrkId, value);
            }
        }

        private bool _isRiskVisible;
        /// <summary>
        /// Unlike IsInitialRiskVisible, none of the hooks in this class write this flag, so it
        /// holds whatever a caller last assigned and is false by default.
        /// </summary>
        public bool IsRiskVisible
        {
            get { return _isRiskVisible; }
            set
            {
                Set(() => this.IsRiskVisible, ref _isRiskVisible, value);
            }
        }


        #region Model Properties



        /// <summary>
        /// Entity-backed properties all follow the same pattern. The Changing hook may rewrite the
        /// value before it is compared. Only a real change updates the entity, marks the wrapper
        /// dirty and runs the Changed hook. PropertyChanged is raised even when the value is equal.
        /// With a null Entity, the setter does nothing and the getter returns the default.
        /// </summary>
        public String MohId
        {
            get
            {
                return Entity != null ? Entity.MohId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    // The hook gets the value by reference, so whatever it leaves in value is what
                    // gets compared and stored.
                    OnMohIdChanging(ref value);
                    // The static object.Equals treats two nulls as equal, so null to null is not a
                    // change. String comparison is ordinal and case-sensitive, so "abc" to "ABC"
                    // counts as a change.
                    if (!Equals(Entity.MohId, value))
                    {
                        Entity.MohId = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs after the entity holds the new value, so a hook
                        // that reads MohId sees the updated value.
                        OnMohIdChanged();
                    }
                    // Raised after the Changed hook, so any properties the hook sets send their
                    // own notifications before this one.
                    RaisePropertyChanged(() => MohId);
                }
            }
        }

        partial void OnMohIdChanged();

        partial void OnMohIdChanging(ref string value);


        public String ModId
        {
            get
            {
                return Entity != null ? Entity.ModId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnModIdChanging(ref value);
                    if (!Equals(Entity.ModId, value))
                    {
                        // Stored on the entity before the dirty flag and hook run, the same as
                        // every entity-backed setter.
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        partial void OnModIdChanged();

        partial void OnModIdChanging(ref string value);


        /// <summary>
        /// This is the entity-backed MrkId. The view-only MRkId above uses a separate field, and
        /// setting one does not change the other.
        /// </summary>
        public String MrkId
        {
            get
            {
                return Entity != null ? Entity.MrkId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnMrkIdChanging(ref value);
                    if (!Equals(Entity.MrkId, value))
                    {
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                        OnMrkIdChanged();
                    }
                    RaisePropertyChanged(() => MrkId);
                }
            }
        }

        partial void OnMrkIdChanged();

        partial void OnMrkIdChanging(ref string value);


        public String RahId
        {
            get
            {
                return Entity != null ? Entity.RahId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnRahIdChanging(ref value);
                    // For example, changing RahId from null to "" counts as a change, because an
                    // empty string does not equal null.
                    if (!Equals(Entity.RahId, value))
                    {
                        Entity.RahId = value;
                        AddConditionalIsDirty();
                        OnRahIdChanged();
                    }
                    RaisePropertyChanged(() => RahId);
                }
            }
        }

        partial void OnRahIdChanged();

        partial void OnRahIdChanging(ref string value);


        public String RavId
        {
            get
            {
                return Entity != null ? Entity.RavId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnRavIdChanging(ref value);
                    if (!Equals(Entity.RavId, value))
                    {
                        // Stored on the entity as given, with no trimming or format check here.
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                        OnRavIdChanged();
                    }
                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        partial void OnRavIdChanged();

        partial void OnRavIdChanging(ref string value);


        /// <summary>
        /// Changing RghId does not re-run the visibility checks. IsInitialRiskVisible updates only
        /// when the counts or risk descriptions next change.
        /// </summary>
        public String RghId
        {
            get
            {
                return Entity != null ? Entity.RghId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnRghIdChanging(ref value);
                    // This value goes into the blank checks in both visibility hooks, but changing
                    // it re-runs neither of them.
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

        partial void OnRghIdChanged();

        partial void OnRghIdChanging(ref string value);


        /// <summary>
        /// The entity-backed RagId. It is distinct from the view-only RAGId, which uses its own
        /// field and bypasses the entity.
        /// </summary>
        public String RagId
        {
            get
            {
                return Entity != null ? Entity.RagId : default(String);
            }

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

        partial void OnRagIdChanged();

        partial void OnRagIdChanging(ref string value);


        public Int32 HazardNumber
        {
            get
            {
                return Entity != null ? Entity.HazardNumber : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    OnHazardNumberChanging(ref value);
                    // Int32 values are boxed and compared by value, so setting 5 over 5 does not
                    // mark the record dirty, but PropertyChanged still fires.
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

        partial void OnHazardNumberChanged();

        partial void OnHazardNumberChanging(ref Int32 value);


        public String Description
        {
            get
            {
                return Entity != null ? Entity.Description : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    // Replacing null with "" or "" with null counts as a change and marks the
                    // record dirty, because Equals treats an empty string and null as different.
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

        partial void OnDescriptionChanged();

        partial void OnDescriptionChanging(ref string value);


        public String ControlMeasures
        {
            get
            {
                return Entity != null ? Entity.ControlMeasures : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnControlMeasuresChanging(ref value);
                    if (!Equals(Entity.ControlMeasures, value))
                    {
                        // Kept as one free-text string. It is separate from the
                        // FurtherControlMeasure list below.
                        Entity.ControlMeasures = value;
                        AddConditionalIsDirty();
                        OnControlMeasuresChanged();
                    }
                    RaisePropertyChanged(() => ControlMeasures);
                }
            }
        }

        partial void OnControlMeasuresChanged();

        partial void OnControlMeasuresChanging(ref string value);


        public String Consequences
        {
            get
            {
                return Entity != null ? Entity.Consequences : default(String);
            }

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

        partial void OnConsequencesChanged();

        partial void OnConsequencesChanging(ref string value);


        /// <summary>
        /// A bool is only ever true or false, so each assignment either flips it and runs the hook
        /// or just raises PropertyChanged.
        /// </summary>
        public Boolean HazardActive
        {
            get
            {
                return Entity != null ? Entity.HazardActive : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    OnHazardActiveChanging(ref value);
                    // Setting the same value, such as true over true, skips the entity write and
                    // the dirty mark but still notifies.
                    if (!Equals(Entity.HazardActive, value))
                    {
                        Entity.HazardActive = value;
                        AddConditionalIsDirty();
                        OnHazardActiveChanged();
                    }
                    RaisePropertyChanged(() => HazardActive);
                }
            }
        }

        partial void OnHazardActiveChanged();

        partial void OnHazardActiveChanging(ref Boolean value);


        public String LikelihoodId
        {
            get
            {
                return Entity != null ? Entity.LikelihoodId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnLikelihoodIdChanging(ref value);
                    if (!Equals(Entity.LikelihoodId, value))
                    {
                        // Holds only the identifier. LikelihoodColor is worked out from
                        // LikelihoodDescription instead, so changing this identifier on its own
                        // does not change the colour.
                        Entity.LikelihoodId = value;
                        AddConditionalIsDirty();
                        OnLikelihoodIdChanged();
                    }
                    RaisePropertyChanged(() => LikelihoodId);
                }
            }
        }

        partial void OnLikelihoodIdChanged();

        partial void OnLikelihoodIdChanging(ref string value);


        public String SeverityId
        {
            get
            {
                return Entity != null ? Entity.SeverityId : default(String);
            }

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

        partial void OnSeverityIdChanged();

        partial void OnSeverityIdChanging(ref string value);


        /// <summary>
        /// This description drives LikelihoodColor through its first character, so values shown to
        /// users should start with a digit from 1 to 6.
        /// </summary>
        public String LikelihoodDescription
        {
            get
            {
                return Entity != null ? Entity.LikelihoodDescription : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnLikelihoodDescriptionChanging(ref value);
                    if (!Equals(Entity.LikelihoodDescription, value))
                    {
                        // Once stored, the next read of LikelihoodColor parses the new first
                        // character. No colour is kept to be cleared.
                        Entity.LikelihoodDescription = value;
                        AddConditionalIsDirty();
                        OnLikelihoodDescriptionChanged();
                    }
                    RaisePropertyChanged(() => LikelihoodDescription);
                }
            }
        }

        partial void OnLikelihoodDescriptionChanged();

        partial void OnLikelihoodDescriptionChanging(ref string value);


        public String SeverityDescription
        {
            get
            {
                return Entity != null ? Entity.SeverityDescription : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnSeverityDescriptionChanging(ref value);
                    if (!Equals(Entity.SeverityDescription, value))
                    {
                        // The next read of SeverityColor parses this value. A first character that
                        // is not a digit makes that getter throw.
                        Entity.SeverityDescription = value;
                        AddConditionalIsDirty();
                        OnSeverityDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SeverityDescription);
                }
            }
        }

        partial void OnSeverityDescriptionChanged();

        partial void OnSeverityDescriptionChanging(ref string value);


        /// <summary>
        /// Setting a different description runs OnRiskFactorDescriptionChanged. It does not re-run
        /// the count-based check.
        /// </summary>
        public String RiskFactorDescription
        {
            get
            {
                return Entity != null ? Entity.RiskFactorDescription : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDescriptionChanging(ref value);
                    if (!Equals(Entity.RiskFactorDescription, value))
                    {
                        // The entity is updated and marked dirty before the hook parses this
                        // value. If the hook throws on a leading non-digit, the new value stays
                        // stored, but RaisePropertyChanged below is never reached.
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // The hook compares against InitialRiskFactorDescription, so the order of
                        // assignment matters. Set the initial description first, or the comparison
                        // runs against the old initial value.
                        OnRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }

        partial void OnRiskFactorDescriptionChanged();

        partial void OnRiskFactorDescriptionChanging(ref string value);


        /// <summary>
        /// Setting a different count runs OnRiskCountChanged, which recalculates
        /// IsInitialRiskVisible.
        /// </summary>
        public Int32 RiskCount
        {
            get
            {
                return Entity != null ? Entity.RiskCount : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    OnRiskCountChanging(ref value);
                    if (!Equals(Entity.RiskCount, value))
                    {
                        // The new count is stored before the hook runs, so OnRiskCountChanged
                        // compares InitialRiskCount against this new value.
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                        // IsInitialRiskVisible is updated and notified here, before RiskCount's
                        // own PropertyChanged below.
                        OnRiskCountChanged();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }

        partial void OnRiskCountChanged();

        partial void OnRiskCountChanging(ref Int32 value);


        /// <summary>
        /// Equals on a List compares references, so adding to or removing from the same list does
        /// not mark the record dirty. Only assigning a different list instance does.
        /// </summary>
        public List<MOCLibraryBookmarkDetailResponse> MOCHazardBookmarkDetail
        {
            get
            {
                return Entity != null ? Entity.MOCHazardBookmarkDetail : default(List<MOCLibraryBookmarkDetailResponse>);
            }

            set
            {
                if (Entity != null)
                {
                    OnMOCHazardBookmarkDetailChanging(ref value);
                    // The bookmark list is passed through as given, so the view model and entity
                    // share one list instance.
                    if (!Equals(Entity.MOCHazardBookmarkDetail, value))
                    {
                        Entity.MOCHazardBookmarkDetail = value;
                        AddConditionalIsDirty();
                        OnMOCHazardBookmarkDetailChanged();
                    }
                    RaisePropertyChanged(() => MOCHazardBookmarkDetail);
                }
            }
        }

        partial void OnMOCHazardBookmarkDetailChanged();

        partial void OnMOCHazardBookmarkDetailChanging(ref List<MOCLibraryBookmarkDetailResponse> value);


        /// <summary>
        /// As with the bookmark list, only assigning a new list instance counts as a change.
        /// Editing the current list in place does not.
        /// </summary>
        public List<MOCLibraryFurtherControlMeasureResponse> FurtherControlMeasure
        {
            get
            {
                return Entity != null ? Entity.FurtherControlMeasure : default(List<MOCLibraryFurtherControlMeasureResponse>);
            }

            set
            {
                if (Entity != null)
                {
                    OnFurtherControlMeasureChanging(ref value);
                    // Comparison is by reference, so two separate lists with the same items still
                    // count as a change.
                    if (!Equals(Entity.FurtherControlMeasure, value))
                    {
                        Entity.FurtherControlMeasure = value;
                        AddConditionalIsDirty();
                        OnFurtherControlMeasureChanged();
                    }
                    RaisePropertyChanged(() => FurtherControlMeasure);
                }
            }
        }

        partial void OnFurtherControlMeasureChanged();

        partial void OnFurtherControlMeasureChanging(ref List<MOCLibraryFurtherControlMeasureResponse> value);


        public Boolean IsAdditionalHazard
        {
            get
            {
                return Entity != null ? Entity.IsAdditionalHazard : default(Boolean);
            }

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

        partial void OnIsAdditionalHazardChanged();

        partial void OnIsAdditionalHazardChanging(ref Boolean value);


        /// <summary>
        /// A nullable date, where null stands for no reported date.
        /// </summary>
        public DateTime? ReportedDate
        {
            get
            {
                return Entity != null ? Entity.ReportedDate : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    OnReportedDateChanging(ref value);
                    // DateTime equality compares only ticks, so two values with the same ticks but
                    // a different Kind count as equal and do not mark the record dirty. Null to
                    // null is also no change.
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

        partial void OnReportedDateChanged();

        partial void OnReportedDateChanging(ref DateTime? value);


        public String InitialLikelihoodId
        {
            get
            {
                return Entity != null ? Entity.InitialLikelihoodId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnInitialLikelihoodIdChanging(ref value);
                    // Only the identifier is stored. Nothing here derives InitialRiskColor or
                    // visibility from it.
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

        partial void OnInitialLikelihoodIdChanged();

        partial void OnInitialLikelihoodIdChanging(ref string value);


        public String InitialSeverityId
        {
            get
            {
                return Entity != null ? Entity.InitialSeverityId : default(String);
            }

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

        partial void OnInitialSeverityIdChanged();

        partial void OnInitialSeverityIdChanging(ref string value);


        public String InitialLikelihoodDescription
        {
            get
            {
                return Entity != null ? Entity.InitialLikelihoodDescription : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnInitialLikelihoodDescriptionChanging(ref value);
                    if (!Equals(Entity.InitialLikelihoodDescription, value))
                    {
                        // Stored as given. Unlike LikelihoodDescription, no colour property here
                        // reads it.
                        Entity.InitialLikelihoodDescription = value;
                        AddConditionalIsDirty();
                        OnInitialLikelihoodDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InitialLikelihoodDescription);
                }
            }
        }

        partial void OnInitialLikelihoodDescriptionChanged();

        partial void OnInitialLikelihoodDescriptionChanging(ref string value);


        public String InitialSeverityDescription
        {
            get
            {
                return Entity != null ? Entity.InitialSeverityDescription : default(String);
            }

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

        partial void OnInitialSeverityDescriptionChanged();

        partial void OnInitialSeverityDescriptionChanging(ref string value);


        /// <summary>
        /// Setting this only updates the entity. The hazard stays in whatever collection holds it.
        /// </summary>
        public Boolean IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(Boolean);
            }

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

        partial void OnIsDeletedChanged();

        partial void OnIsDeletedChanging(ref Boolean value);


        /// <summary>
        /// A changed value recolours InitialRiskColor from the count. The colour is replaced even
        /// if a description had set it earlier.
        /// </summary>
        public Int32 InitialRiskCount
        {
            get
            {
                return Entity != null ? Entity.InitialRiskCount : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    OnInitialRiskCountChanging(ref value);
                    if (!Equals(Entity.InitialRiskCount, value))
                    {
                        // Changing this count does not re-run the visibility check, even though
                        // OnRiskCountChanged reads it. IsInitialRiskVisible stays as it was until
                        // RiskCount or RiskFactorDescription changes.
                        Entity.InitialRiskCount = value;
                        AddConditionalIsDirty();
                        // For example, setting 5 makes InitialRiskColor red, even if a description
                        // of "2 …" had left it with no colour before.
                        OnInitialRiskCountChanged();
                    }
                    RaisePropertyChanged(() => InitialRiskCount);
                }
            }
        }

        partial void OnInitialRiskCountChanged();

        partial void OnInitialRiskCountChanging(ref Int32 value);


        /// <summary>
        /// A changed, non-blank value recolours InitialRiskColor from its leading digit.
        /// </summary>
        public String InitialRiskFactorDescription
        {
            get
            {
                return Entity != null ? Entity.InitialRiskFactorDescription : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnInitialRiskFactorDescriptionChanging(ref value);
                    if (!Equals(Entity.InitialRiskFactorDescription, value))
                    {
                        // Changing this does not re-run OnRiskFactorDescriptionChanged, so
                        // IsInitialRiskVisible keeps its previous result until
                        // RiskFactorDescription or RiskCount changes.
                        Entity.InitialRiskFactorDescription = value;
                        AddConditionalIsDirty();
                        // A non-blank value whose first character is not a digit throws in this
                        // hook after the entity is already updated, so PropertyChanged for this
                        // property is skipped.
                        OnInitialRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => InitialRiskFactorDescription);
                }
            }
        }

        partial void OnInitialRiskFactorDescriptionChanged();

        partial void OnInitialRiskFactorDescriptionChanging(ref string value);


        public String SeverityDefinition
        {
            get
            {
                return Entity != null ? Entity.SeverityDefinition : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnSeverityDefinitionChanging(ref value);
                    if (!Equals(Entity.SeverityDefinition, value))
                    {
                        // A definition text only. Colours read the description properties, never
                        // the definition properties.
                        Entity.SeverityDefinition = value;
                        AddConditionalIsDirty();
                        OnSeverityDefinitionChanged();
                    }
                    RaisePropertyChanged(() => SeverityDefinition);
                }
            }
        }

        partial void OnSeverityDefinitionChanged();

        partial void OnSeverityDefinitionChanging(ref string value);


        public String LikelihoodDefinition
        {
            get
            {
                return Entity != null ? Entity.LikelihoodDefinition : default(String);
            }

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

        partial void OnLikelihoodDefinitionChanged();

        partial void OnLikelihoodDefinitionChanging(ref string value);


        public String RiskFactorDefinition
        {
            get
            {
                return Entity != null ? Entity.RiskFactorDefinition : default(String);
            }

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

        partial void OnRiskFactorDefinitionChanged();

        partial void OnRiskFactorDefinitionChanging(ref string value);


        /// <summary>
        /// A plain identifier passed through to the entity. No colour or visibility logic reads it.
        /// </summary>
        public String StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        partial void OnStatusIdChanged();

        partial void OnStatusIdChanging(ref string value);
        #endregion


        #region Constructors

        /// <summary>
        /// Wraps an entity that already exists, for example one loaded from a response, so its
        /// current values must be turned into the derived flags straight away.
        /// </summary>
        public MOCLibraryHazardDetailResponseViewModel(MOCLibraryHazardDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has set up Entity, so the hooks read the loaded
            // values. With a null entity, every getter returns its default, leaving no colour and
            // the initial risk hidden.
            OnInitialised();
        }

        /// <summary>
        /// Always wraps a newly created entity. Callers fill in values through the setters
        /// afterwards, which is what triggers dirty tracking and the change hooks.
        /// </summary>
        public MOCLibraryHazardDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOCLibraryHazardDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so any defaults it places on the new entity are seen by
            // OnInitialised. A fresh entity with a count of 0 and blank descriptions gives no
            // colour and a hidden initial risk.
            OnCreated();
            // Runs the same derivation as the other constructor, so both paths leave the derived
            // values in the same state.
            OnInitialised();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Shows the initial risk only when the hazard has an RghId and the initial and current
        /// counts differ. For example, an initial count of 4 and a current count of 2 gives true,
        /// while 3 and 3 gives false. With no RghId it is always hidden.
        /// </summary>
        partial void OnRiskCountChanged()
        {
            // A whitespace-only RghId counts as missing, so for example "  " hides the initial
            // risk.
            if (!string.IsNullOrWhiteSpace(RghId))
            {
                // The counts are compared as whole integers, not by leading digit, so 12 and 1
                // count as different.
                IsInitialRiskVisible = InitialRiskCount != RiskCount ? true : false;
            }
            else
            {
                // Clearing RghId does not call this method by itself. It takes effect only when a
                // count or risk description next triggers a recalculation.
                IsInitialRiskVisible = false;
            }           
        }

        /// <summary>
        /// Compares only the leading digit of the initial and current risk descriptions. For
        /// example, "4 …" against "2 …" shows the initial risk, and "3 …" against "3 …" hides it.
        /// If either description or RghId is blank, it is hidden. Both first characters must be
        /// digits or Convert throws.
        /// </summary>
        partial void OnRiskFactorDescriptionChanged()
        {
            // This writes the same flag as OnRiskCountChanged, so whichever of the two ran last
            // decides its value.
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription) && !string.IsNullOrWhiteSpace(RiskFactorDescription) && !string.IsNullOrWhiteSpace(RghId))
            {
                // Only the first characters are compared, so "3 Medium" against "3 High" hides the
                // initial risk even though the wording differs, and "10 …" against "1 …" also
                // hides it.
                IsInitialRiskVisible = Convert.ToInt32(this.InitialRiskFactorDescription.Substring(0, 1)) == Convert.ToInt32(this.RiskFactorDescription.Substring(0, 1)) ? false : true;
            }
            else
            {
                // Covers a missing RghId too. A blank RghId always hides the initial risk here,
                // whatever the descriptions hold.
                IsInitialRiskVisible = false;
            }
        }

        partial void OnInitialRiskCountChanged()
        {
            // The count is used directly as the rating. For example, 4 gives yellow, while 0, the
            // default for a new entity, or 7 gives no colour.
            this.InitialRiskColor = GetColorBrush(InitialRiskCount);
        }

        /// <summary>
        /// A blank description leaves InitialRiskColor as it was, normally the value derived from
        /// InitialRiskCount. It is not reset to no colour.
        /// </summary>
        partial void OnInitialRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription))
            {
                // When the description is present, its leading digit overrides the colour taken
                // from InitialRiskCount.
                this.InitialRiskColor = GetColorBrush(Convert.ToInt32(this.InitialRiskFactorDescription.Substring(0, 1)));
            }
        }

        /// <summary>
        /// Derives the visibility flag and the initial colour from whatever the new entity holds,
        /// because the change hooks only fire on later property sets. The order matters here. The
        /// description-based checks run after the count-based ones, so they win whenever their
        /// inputs are present.
        /// </summary>
        private void OnInitialised()
        {
            // Only the count comparison runs here. The description check on the next line replaces
            // its result whenever RghId and both descriptions are present.
            OnRiskCountChanged();
            OnRiskFactorDescriptionChanged();
            // The colour is set from the count first, so that the description step after it can
            // override it, or leave it in place if the description is blank.
            OnInitialRiskCountChanged();
            // If InitialRiskFactorDescription starts with a non-digit, this throws and the
            // constructor fails.
            OnInitialRiskFactorDescriptionChanged();
        }

        /// <summary>
        /// Maps a 1–6 rating to a KPI colour: 1–2 get no colour, 3–4 yellow and 5–6 red. Any other
        /// value (0, negatives, 7 and above) also gets no colour, so an unset count of 0 shows as
        /// uncoloured.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            // Every colour in this class goes through this mapping, both from counts and from
            // leading digits.
            switch (count)
            {
                // Ratings 1 and 2 get the same result as the default branch, and are listed only
                // to show the full scale.
                case 1:
                case 2:
                    return KPI.KPI_Nocolor;
                case 3:
                case 4:
                    return KPI.KPIYellow;
                case 5:
                case 6:
                    return KPI.KPI_Red;
                default:
                    return KPI.KPI_Nocolor;
            }
        }
        #endregion
        /// <summary>
        /// Each child collection is reset and cleaned before its reference is dropped, and
        /// base.Cleanup runs last, after the children are released. Collections that are already
        /// null are skipped, so calling this again does no harm.
        /// </summary>
        public override void Cleanup()
        {
            // A collection that is null is skipped, so calling Cleanup twice does not fail.
            if (DeActiveHazards != null)
            {
                // Reset is called before Cleanup on each collection, and the order is the same for
                // all three.
                DeActiveHazards.Reset();
                DeActiveHazards.Cleanup();
                // Assigning null goes through the property setter and its Set helper, not straight
                // to the field.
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
                // Hazards is released last of the three collections, after ActiveHazards and
                // DeActiveHazards.
                Hazards = null;
            }
            // Called only after all three child collections are released and set to null, so the
            // base cleanup runs with no child collections left.
            base.Cleanup();
        }
    }
}
