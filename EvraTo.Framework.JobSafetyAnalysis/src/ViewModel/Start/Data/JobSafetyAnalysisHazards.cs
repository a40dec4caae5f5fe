/*
 * Holds one record of a job safety analysis hazard, its risk assessment and the related crew and
 * review details as bindable properties for the user interface. Nearly every property stores its
 * value through the inherited Set helper, which raises a change notification. Three colour
 * properties are computed on each read: they take the leading digit of a description string and
 * map it to a KPI band through GetColorBrush. Two setters also broadcast on the shared MvvmLight
 * messenger: ticking IsChecked sends the whole object, and toggling IsCrewRemoveCheck sends the
 * new flag value. Other view models can pick up those selection changes without holding a
 * reference to this instance.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    /// <summary>
    /// Gets the Set helper from BaseViewModel. The IsChecked and IsCrewRemoveCheck setters test its
    /// boolean result, so it returns true only when the stored value actually changed.
    /// </summary>
    public class JobSafetyAnalysisHazards : BaseViewModel
    {
        #region Property

        #region Properties
        /// <summary>
        /// A plain auto-property, so it raises no change notification, unlike the Set-backed
        /// properties further down.
        /// </summary>
        public string HazardDescription { get; set; }
        /// <summary>
        /// Computed on every read, never stored. It takes the first character of
        /// HazardLikelihoodDescription, converts it with Convert.ToInt16 and maps it through
        /// GetColorBrush. For example, "4 - Likely" gives '4', which maps to Yellow. A null
        /// description, an empty string or a non-digit first character throws instead of returning
        /// a colour.
        /// </summary>
        public KPI LikelihoodColor
        {
            get { return this.GetColorBrush(Convert.ToInt16(HazardLikelihoodDescription.Substring(0, 1))); }
        }
        /// <summary>
        /// Must start with a digit for LikelihoodColor to work. As an auto-property it sends no
        /// notification, so a binding to LikelihoodColor is not told when this text changes.
        /// </summary>
        public string HazardLikelihoodDescription { get; set; }

        /// <summary>
        /// Uses the same leading-digit path as LikelihoodColor, reading HazardSeverityDescription.
        /// For example, "6 - Catastrophic" gives 6, which maps to Red, and "2 - Minor" maps to
        /// Green.
        /// </summary>
        public KPI SeverityColor
        {
            get { return this.GetColorBrush(Convert.ToInt16(HazardSeverityDescription.Substring(0, 1))); }
        }
        /// <summary>
        /// Feeds SeverityColor, so its first character has to be a digit. Like the other
        /// description strings, it raises no change notification.
        /// </summary>
        public string HazardSeverityDescription { get; set; }
        /// <summary>
        /// Reads the first digit of HazardRiskFactorDescription. A leading '0' or '7' to '9' falls
        /// into the default case of GetColorBrush and comes back as Green, the same as 1 or 2.
        /// </summary>
        public KPI RiskFactorColor
        {
            get { return this.GetColorBrush(Convert.ToInt16(HazardRiskFactorDescription.Substring(0, 1))); }
        }
        /// <summary>
        /// Only this description drives RiskFactorColor. The separate HazardRiskFactor string
        /// further down does not.
        /// </summary>
        public string HazardRiskFactorDescription { get; set; }
        #endregion

        #region Risk Properties
        private RiskAssessmentDetails _risk;
        /// <summary>
        /// Holds the full risk assessment details object, replaced as a whole through Set.
        /// </summary>
        public RiskAssessmentDetails Risk
        {
            get { return _risk; }
            set
            {
                Set(() => Risk, ref _risk, value);
            }
        }
        #endregion

        private SpecialisedObservableCollection<DummyEntityForPrototype> _riskAssessmentCategories;
        /// <summary>
        /// Assigning a new collection object goes through Set, so bindings switch to that instance.
        /// Adding or removing items inside the collection does not pass through this setter.
        /// </summary>
        public SpecialisedObservableCollection<DummyEntityForPrototype> RiskAssessmentCategories
        {
            get { return _riskAssessmentCategories; }
            set { Set(() => RiskAssessmentCategories, ref _riskAssessmentCategories, value); }
        }

        private string _categoryName;
        public string CategoryName
        {
            get { return _categoryName; }
            set { Set(() => CategoryName, ref _categoryName, value); }
        }
        private int _categoryValue;
        public int CategoryValue
        {
            get { return _categoryValue; }
            set { Set(() => CategoryValue, ref _categoryValue, value); }
        }
        private string _categoryId;
        public string CategoryId
        {
            get { return _categoryId; }
            set { Set(() => CategoryId, ref _categoryId, value); }
        }

        private string _raNumber;
        public string RANumber
        {
            get { return _raNumber; }
            set { Set(() => RANumber, ref _raNumber, value); }
        }

        private string _residualRiskDetail;
        public string ResidualRiskDetail
        {
            get { return _residualRiskDetail; }
            set { Set(() => ResidualRiskDetail, ref _residualRiskDetail, value); }
        }

        private string _mainWorkActivity;
        public string MainWorkActivity
        {
            get { return _mainWorkActivity; }
            set { Set(() => MainWorkActivity, ref _mainWorkActivity, value); }
        }

        /// <summary>
        /// A non-nullable DateTime, so it reads as DateTime.MinValue until something assigns it.
        /// This class does not relate it to LastReviewDate or IsOverdue.
        /// </summary>
        private DateTime _nextReviewDate;
        public DateTime NextReviewDate
        {
            get { return _nextReviewDate; }
            set { Set(() => NextReviewDate, ref _nextReviewDate, value); }
        }

        private DateTime _lastReviewDate;
        public DateTime LastReviewDate
        {
            get { return _lastReviewDate; }
            set { Set(() => LastReviewDate, ref _lastReviewDate, value); }
        }
        private bool _isSelected;
        /// <summary>
        /// A plain selection flag. Unlike IsChecked, changing it sends no messenger notification.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        private int _latestCreated;
        public int LatestCreated
        {
            get { return _latestCreated; }
            set { Set(() => LatestCreated, ref _latestCreated, value); }
        }

        private bool _showArrow;
        public bool ShowArrow
        {
            get { return _showArrow; }
            set { Set(() => ShowArrow, ref _showArrow, value); }
        }

        private string _department;
        public string Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }
        private string _rank;
        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }
        private string _crewName;
        public string CrewName
        {
            get { return _crewName; }
            set { Set(() => CrewName, ref _crewName, value); }
        }
        /// <summary>
        /// A stored colour set by callers, with notification. It is not derived from any
        /// description text, unlike the three computed colour properties above.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }
        private KPI _riskColor;

        /// <summary>
        /// RiskArea, MaxRiskFactor and MaxRiskDescription are plain auto-properties, so bindings
        /// are not notified when they are reassigned.
        /// </summary>
        public string RiskArea { get; set; }
        public KPI MaxRiskFactor { get; set; }

        public string MaxRiskDescription { get; set; }

        private string _addedFurtherControlMeasureId;
        /// <summary>
        /// Stored as a string identifier. Nothing in this class checks it against
        /// FurtherControlMeasuresList.
        /// </summary>
        public string AddedFurtherControlMeasureId
        {
            get
            {
                return _addedFurtherControlMeasureId;
            }

            set
            {
                Set(() => AddedFurtherControlMeasureId, ref _addedFurtherControlMeasureId, value);
            }
        }

        private string _hazardConsequences;

        public string HazardConsequences
        {
            get
            {
                return _hazardConsequences;
            }

            set
            {
                Set(() => HazardConsequences, ref _hazardConsequences, value);
            }
        }

        private string _hazardControls;
        public string HazardControls
        {
            get
            {
                return _hazardControls;
            }

            set
            {
                Set(() => HazardControls, ref _hazardControls, value);
            }
        }

        private string _hazardRiskFactor;

        /// <summary>
        /// A free-text value kept apart from HazardRiskFactorDescription. Only the description
        /// string takes part in the colour mapping.
        /// </summary>
        public string HazardRiskFactor
        {
            get
            {
                return _hazardRiskFactor;
            }

            set
            {
                Set(() => HazardRiskFactor, ref _hazardRiskFactor, value);
            }
        }

        private DateTime _reportedDate;
        /// <summary>
        /// Like the other non-nullable dates here, it defaults to DateTime.MinValue when never set.
        /// </summary>
        public DateTime ReportedDate
        {
            get
            {
                return _reportedDate;
            }
            set
            {
                Set(() => ReportedDate, ref _reportedDate, value);
            }
        }

        private SafetyCardsCollectionViewModel _safetyCardsList;
        /// <summary>
        /// Child view model for safety cards, replaced as a whole through Set. The selected cards
        /// are kept separately in SelectedSafetyCards.
        /// </summary>
        public SafetyCardsCollectionViewModel SafetyCardsList
        {
            get
            {
                return _safetyCardsList;
            }

            set
            {
                Set(() => SafetyCardsList, ref _safetyCardsList, value);
            }
        }

        private OperationalManualsCollectionViewModel _operationalManualsList;
        public OperationalManualsCollectionViewModel OperationalManualsList
        {
            get
            {
                return _operationalManualsList;
            }

            set
            {
                Set(() => OperationalManualsList, ref _operationalManualsList, value);
            }
        }

        private FurtherControlMeasureCollectionViewModel _furtherControlMeasuresList;
        /// <summary>
        /// Child view model for further control measures. This class only stores the reference and
        /// does no work on its contents.
        /// </summary>
        public FurtherControlMeasureCollectionViewModel FurtherControlMeasuresList
        {
            get
            {
                return _furtherControlMeasuresList;
            }

            set
            {
                Set(() => FurtherControlMeasuresList, ref _furtherControlMeasuresList, value);
            }
        }
        private SpecialisedObservableCollection<BookmarkDetailViewModel> _selectedOperationalManuals;

        /// <summary>
        /// Kept independently of OperationalManualsList. This class does not keep the two in step,
        /// so callers fill or clear both themselves.
        /// </summary>
        public SpecialisedObservableCollection<BookmarkDetailViewModel> SelectedOperationalManuals
        {
            get
            {
                return _selectedOperationalManuals;
            }

            set
            {
                Set(() => SelectedOperationalManuals, ref _selectedOperationalManuals, value);
            }
        }
        private SpecialisedObservableCollection<BookmarkDetailViewModel> _selectedSafetyCards;
        public SpecialisedObservableCollection<BookmarkDetailViewModel> SelectedSafetyCards
        {
            get
            {
                return _selectedSafetyCards;
            }

            set
            {
                Set(() => SelectedSafetyCards, ref _selectedSafetyCards, value);
            }
        }
        #region New Properties

        private string _parentId;
        /// <summary>
        /// Stored as a string so it can hold whatever key format the caller uses. It has no
        /// type-level link to another record.
        /// </summary>
        public string ParentId
        {
            get
            {
                return _parentId;
            }

            set
            {
                Set(() => ParentId, ref _parentId, value);
            }
        }

        private string _vesselName;
        public string VesselName
        {
            get
            {
                return _vesselName;
            }

            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        private int _totalRA;
        /// <summary>
        /// TotalRA and OverDueRA are plain counters that start at zero. No code in this class
        /// computes them from other properties, so callers must assign them.
        /// </summary>
        public int TotalRA
        {
            get
            {
                return _totalRA;
            }

            set
            {
                Set(() => TotalRA, ref _totalRA, value);
            }
        }

        private int _overDueRA;
        public int OverDueRA
        {
            get
            {
                return _overDueRA;
            }

            set
            {
                Set(() => OverDueRA, ref _overDueRA, value);
            }
        }

        private string _type;
        public string Type
        {
            get
            {
                return _type;
            }

            set
            {
                Set(() => Type, ref _type, value);
            }
        }

        private string _vesselId;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        private string _recNumber;
        public string RecNumber
        {
            get
            {
                return _recNumber;
            }

            set
            {
                Set(() => RecNumber, ref _recNumber, value);
            }
        }

        private string _workActivity;
        public string WorkActivity
        {
            get
            {
                return _workActivity;
            }

            set
            {
                Set(() => WorkActivity, ref _workActivity, value);
            }
        }

        private string _systemArea;
        public string SystemArea
        {
            get
            {
                return _systemArea;
            }

            set
            {
                Set(() => SystemArea, ref _systemArea, value);
            }
        }

        private DateTime _lastReviewDeadline;
        /// <summary>
        /// A non-nullable deadline, unlike the nullable ChecklistPlannedDate and MeetingDate, so an
        /// unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LastReviewDeadline
        {
            get
            {
                return _lastReviewDeadline;
            }

            set
            {
                Set(() => LastReviewDeadline, ref _lastReviewDeadline, value);
            }
        }

        private int _overdueRisks;
        public int OverdueRisks
        {
            get
            {
                return _overdueRisks;
            }

            set
            {
                Set(() => OverdueRisks, ref _overdueRisks, value);
            }
        }

        private bool _isReviewed;
        public bool IsReviewed
        {
            get
            {
                return _isReviewed;
            }

            set
            {
                Set(() => IsReviewed, ref _isReviewed, value);
            }
        }

        private int _void;
        /// <summary>
        /// An integer count stored like the other counters and set from outside.
        /// </summary>
        public int Void
        {
            get
            {
                return _void;
            }

            set
            {
                Set(() => Void, ref _void, value);
            }
        }

        private int _total;
        public int Total
        {
            get
            {
                return _total;
            }

            set
            {
                Set(() => Total, ref _total, value);
            }
        }

        private int _averageResidualRisk;
        /// <summary>
        /// Stored as an int, so any average a caller computes is truncated or rounded before it is
        /// assigned here.
        /// </summary>
        public int AverageResidualRisk
        {
            get
            {
                return _averageResidualRisk;
            }

            set
            {
                Set(() => AverageResidualRisk, ref _averageResidualRisk, value);
            }
        }

        private int _mediumAndAboveResidualRisk;
        public int MediumAndAboveResidualRisk
        {
            get
            {
                return _mediumAndAboveResidualRisk;
            }

            set
            {
                Set(() => MediumAndAboveResidualRisk, ref _mediumAndAboveResidualRisk, value);
            }
        }

        private int _additionalControlsResidualRisk;
        public int AdditionalControlsResidualRisk
        {
            get
            {
                return _additionalControlsResidualRisk;
            }

            set
            {
                Set(() => AdditionalControlsResidualRisk, ref _additionalControlsResidualRisk, value);
            }
        }

        private string _vesselType;
        public string VesselType
        {
            get
            {
                return _vesselType;
            }

            set
            {
                Set(() => VesselType, ref _vesselType, value);
            }
        }

        private int _vesselAge;
        public int VesselAge
        {
            get
            {
                return _vesselAge;
            }

            set
            {
                Set(() => VesselAge, ref _vesselAge, value);
            }
        }

        private bool _isOverdue;
        /// <summary>
        /// IsOverdue and IsRisky are stored flags. They are not computed from the review dates or
        /// risk values in this class, so they show whatever the caller last assigned.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                return _isOverdue;
            }

            set
            {
                Set(() => IsOverdue, ref _isOverdue, value);
            }
        }

        private bool _isRisky;
        public bool IsRisky
        {
            get
            {
                return _isRisky;
            }

            set
            {
                Set(() => IsRisky, ref _isRisky, value);
            }
        }
        #endregion //New Properties
        private string _title;

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                Set(() => Title, ref _title, value);
            }
        }
        private bool _isChecked;

        /// <summary>
        /// Ticking or unticking this flag can notify other view models through the messenger.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                // The message is sent only when Set reports a real change, so assigning the value
                // it already holds sends nothing.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // Crew selection can be switched off per item. When IsCrewSelectionEnable is
                    // false, the flag still changes and binds, but no selection message is sent.
                    if (this.IsCrewSelectionEnable)
                    {
                        // Sends this whole object with the "SelectionChanged" token. Only
                        // recipients registered for JobSafetyAnalysisHazards with that exact token
                        // receive it, and they can read the new IsChecked value from the object
                        // itself.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<JobSafetyAnalysisHazards>(this, "SelectionChanged");
                    }
                }
            }
        }

        private string _document;

        public string Document
        {
            get
            {
                return _document;
            }

            set
            {
                Set(() => Document, ref _document, value);
            }
        }

        private string _sEPNumber;

        public string SEPNumber
        {
            get
            {
                return _sEPNumber;
            }

            set
            {
                Set(() => SEPNumber, ref _sEPNumber, value);
            }
        }

        //hazard serial number
        private string _hazardSerialNumber;

        public string HazardSerialNumber
        {
            get
            {
                return _hazardSerialNumber;
            }

            set
            {
                Set(() => HazardSerialNumber, ref _hazardSerialNumber, value);
            }
        }
        /// <summary>
        /// Starts as true, so IsChecked changes broadcast by default until a caller turns this off.
        /// </summary>
        private bool _isCrewSelectionEnable = true;
        public bool IsCrewSelectionEnable
        {
            get
            {
                return _isCrewSelectionEnable;
            }

            set
            {
                Set(() => IsCrewSelectionEnable, ref _isCrewSelectionEnable, value);
            }
        }
        //SEP crew selection
        private bool _isCrewMemberVisible;

        public bool IsCrewMemberVisible
        {
            get
            {
                return _isCrewMemberVisible;
            }

            set
            {
                Set(() => IsCrewMemberVisible, ref _isCrewMemberVisible, value);
            }
        }
        private bool _isCrewRemoveCheck;

        /// <summary>
        /// Its messages are not gated by IsCrewSelectionEnable, unlike IsChecked.
        /// </summary>
        public bool IsCrewRemoveCheck
        {
            get
            {
                return _isCrewRemoveCheck;
            }

            set
            {
                if (Set(() => IsCrewRemoveCheck, ref _isCrewRemoveCheck, value))
                {
                    // Sends the new bool value, not this object, with the "RemoveCrewSelection"
                    // token. Recipients must register for bool messages with that token, and they
                    // cannot tell which item sent it.
                    Messenger.Default.Send(IsCrewRemoveCheck, "RemoveCrewSelection");
                }
            }
        }
        private bool _hasMeetingAttended;

        /// <summary>
        /// HasMeetingAttended, HasWorkInstructionUnderstood and HasSatisfiedWithPrecaution are
        /// three independent flags. Nothing in this class combines them or checks that they agree.
        /// </summary>
        public bool HasMeetingAttended
        {
            get
            {
                return _hasMeetingAttended;
            }

            set
            {
                Set(() => HasMeetingAttended, ref _hasMeetingAttended, value);
            }
        }

        private bool _hasWorkInstructionUnderstood;

        public bool HasWorkInstructionUnderstood
        {
            get
            {
                return _hasWorkInstructionUnderstood;
            }

            set
            {
                Set(() => HasWorkInstructionUnderstood, ref _hasWorkInstructionUnderstood, value);
            }
        }

        private bool _hasSatisfiedWithPrecaution;

        public bool HasSatisfiedWithPrecaution
        {
            get
            {
                return _hasSatisfiedWithPrecaution;
            }

            set
            {
                Set(() => HasSatisfiedWithPrecaution, ref _hasSatisfiedWithPrecaution, value);
            }
        }

        private DateTime? _checklistPlannedDate;

        /// <summary>
        /// Nullable, so "no planned date" is null rather than DateTime.MinValue. Bound views and
        /// callers must handle null here and in MeetingDate.
        /// </summary>
        public DateTime? ChecklistPlannedDate
        {
            get
            {
                return _checklistPlannedDate;
            }

            set
            {
                Set(() => ChecklistPlannedDate, ref _checklistPlannedDate, value);
            }
        }

        private DateTime? _meetingDate;

        public DateTime? MeetingDate
        {
            get
            {
                return _meetingDate;
            }

            set
            {
                Set(() => MeetingDate, ref _meetingDate, value);
            }
        }

        private string _status;

        public string Status
        {
            get
            {
                return _status;
            }

            set
            {
                Set(() => Status, ref _status, value);
            }
        }
        private string _remarks;
        public string Remarks
        {
            get
            {
                return _remarks;
            }

            set
            {
                Set(() => Remarks, ref _remarks, value);
            }
        }
        private bool? _extended;
        /// <summary>
        /// A nullable bool, so it has three states: true, false, and null for not set. Code reading
        /// it must treat null separately from false.
        /// </summary>
        public bool? Extended
        {
            get
            {
                return _extended;
            }
            set
            {
                Set(() => Extended, ref _extended, value);
            }
        }
        private string _originator;
        public string Originator
        {
            get
            {
                return _originator;
            }

            set
            {
                Set(() => Originator, ref _originator, value);
            }
        }
        private string _refNo;
        public string RefNo
        {
            get
            {
                return _refNo;
            }

            set
            {
                Set(() => RefNo, ref _refNo, value);
            }
        }
        private string _jobName;
        public string JobName
        {
            get
            {
                return _jobName;
            }

            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }
        private string _workArea;
        public string WorkArea
        {
            get
            {
                return _workArea;
            }

            set
            {
                Set(() => WorkArea, ref _workArea, value);
            }
        }
        private string _createdByName;
        public string CreatedByName
        {
            get
            {
                return _createdByName;
            }

            set
            {
                Set(() => CreatedByName, ref _createdByName, value);
            }
        }
        private string _reason;
        public string Reason
        {
            get
            {
                return _reason;
            }

            set
            {
                Set(() => Reason, ref _reason, value);
            }
        }
        private string _details;
        public string Details
        {
            get
            {
                return _details;
            }

            set
            {
                Set(() => Details, ref _details, value);
            }
        }
        #endregion

        #region DataBinding
        /// <summary>
        /// Maps a score to a traffic-light KPI band: 1 or 2 give Green, 3 or 4 give Yellow, and 5
        /// or 6 give Red. The three computed colour properties pass in the leading digit of their
        /// description here.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            // For example, a value of 5 matches the case 5 label and falls through to the shared
            // return, giving Red.
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Yellow;
                case 5:
                case 6:
                    return KPI.Red;
                // Any value outside 1 to 6, including 0 and negative numbers, is shown as Green
                // rather than rejected.
                default:
                    return KPI.Green;
            }

        }
        #endregion
    }
}
