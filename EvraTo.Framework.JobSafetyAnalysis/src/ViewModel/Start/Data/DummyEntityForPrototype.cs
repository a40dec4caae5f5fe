/*
 * Holds one flat, bindable record whose properties cover job, component, crew, vessel,
 * risk-assessment, hazard and change-log values, and it can also hold a collection of its own type
 * as child rows. All properties except IsCritical and OtherTaskName store into a private field
 * through the base class's Set, which raises property-change notification for bindings. Fourteen
 * precaution flags share one piece of state: each time one of them actually changes,
 * PrecautionCount moves up or down by one. Two selection flags also publish on the MVVM Light
 * default Messenger: IsChecked sends with the token "SelectionChanged", but only while
 * IsCrewSelectionEnable is true, and IsCrewRemoveCheck sends with the token "RemoveCrewSelection".
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Model;

using System.ComponentModel;
using EvraTo.Framework.Resource.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    /// <summary>
    /// Derives from BaseViewModel, so every instance needs an INavigationContext for its base. The
    /// class adds no commands or methods of its own, only state plus the side effects in the
    /// setters of the precaution flags, IsChecked and IsCrewRemoveCheck.
    /// </summary>
    public class DummyEntityForPrototype : BaseViewModel
    {
        #region Constructor        
        /// <summary>
        /// Lets the type be created without arguments, for example by XAML or a new() call. It
        /// fills the base context from NavigationContext.DesignContext() instead of taking one from
        /// a caller.
        /// </summary>
        public DummyEntityForPrototype()
            : base(NavigationContext.DesignContext())
        {


        }

        /// <summary>
        /// Passes the caller's context straight to BaseViewModel and assigns nothing else. Every
        /// value therefore starts at its type default (null, 0, false, DateTime.MinValue, or null
        /// for nullable types), apart from _isCrewSelectionEnable, which has its own initializer.
        /// </summary>
        public DummyEntityForPrototype(INavigationContext context)
            : base(context)
        {        
        }
        #endregion

        #region Fields
        /// <summary>
        /// Backing fields for job and component text. They stay null until a setter assigns them,
        /// so bindings and callers see null rather than an empty string at first.
        /// </summary>
        private string _jobType;
        private string _componentName;
        private string _componentPosition;
        private string _componentMaker;
        private string _componentModel;
        private string _componentCritical;
        private string _componentClassCode;
        private string _systemAreaPath;
        /// <summary>
        /// No constructor creates this collection view model, so ComponentCollectionList is null
        /// until a caller assigns one.
        /// </summary>
        private ComponentCollectionViewModel _componentCollectionList;
        private string _jobName;
        private string _systemAreaId;
        private string _workArea;
        private string _createdByName;
        private string _reason;
        private string _details;
        /// <summary>
        /// Null until assigned, the same as _componentCollectionList; nothing in this type builds
        /// the crew lookup.
        /// </summary>
        private CrewLookupControlViewModel _crewLookup;
        private string _crewId;
        /// <summary>
        /// Starts at 0, which matches all fourteen flags below starting false. Nothing here resets
        /// or recomputes it from the flags; only the flag setters move it, and a direct assignment
        /// to PrecautionCount is also possible.
        /// </summary>
        private int _precautionCount;
        /// <summary>
        /// Each of these fourteen flags is tied to _precautionCount through its property setter,
        /// not through any shared list.
        /// </summary>
        private bool _hasFaceProtection;
        private bool _hasArrestHarness;
        private bool _hasFirewatch;
        private bool _hasGloves;
        private bool _hasGoggles;
        private bool _hasHardHat;
        private bool _hasHearingProtection;
        private bool _hasHotWorkPermit;
        private bool _hasProtectiveClothing;
        private bool _hasRespirator;
        private bool _hasSafetyShoes;
        private bool _hasScaffolding;
        private bool _hasTankHazard;
        private bool _hasTypePFD;

        /// <summary>
        /// Backing fields for vessel-level totals and identity. The ints start at 0 and nothing
        /// here relates them to each other.
        /// </summary>
        private string _vesselName;
        private int _totalRA;
        private int _overDueRA;
        private string _type;
        private string _vesselId;

        private string _riskAssessmentNumber;
        private string _recNumber;
        private string _workActivity;
        private string _systemArea;
        /// <summary>
        /// A non-nullable DateTime, so before it is set it reads as DateTime.MinValue rather than
        /// null, unlike the DateTime? fields further down.
        /// </summary>
        private DateTime _lastReviewDeadline;
        private int _overdueRisks;
        private bool _isReviewed;
        private int _void;
        private int _total;

        private int _averageResidualRisk;
        private int _mediumAndAboveResidualRisk;
        private int _additionalControlsResidualRisk;

        private string _vesselType;
        private int _vesselAge;
        private bool _isOverdue;
        private bool _isRisky;
        /// <summary>
        /// A collection of this same type, so one instance can act as a parent whose children use
        /// the CategoryName, CategoryValue and CategoryId fields. It starts null.
        /// </summary>
        private SpecialisedObservableCollection<DummyEntityForPrototype> _riskAssessmentCategories;
        private string _categoryName;
        private int _categoryValue;
        private string _categoryId;

        private string _raNumber;
        private string _residualRiskDetail;
        private string _mainWorkActivity;
        private DateTime _nextReviewDate;
        private DateTime _lastReviewDate;

        private bool _isSelected;
        /// <summary>
        /// Starts true, so IsChecked changes publish "SelectionChanged" by default until a caller
        /// turns this off.
        /// </summary>
        private bool _isCrewSelectionEnable = true;

        private int _latestCreated;
        private bool _showArrow;
        private string _department;
        private string _rank;
        private string _crewName;
        private string _document;
        private string _sEPNumber;
        private string _title;

        private bool _isChecked;
        private string _serialNumber;
        private bool _isCrewMemberVisible;

        /// <summary>
        /// Crew checklist state. Only _isCrewRemoveCheck has a side effect in its setter; the three
        /// Has* answers here do not touch _precautionCount.
        /// </summary>
        private bool _isCrewRemoveCheck;
        private bool _hasMeetingAttended;
        private bool _hasWorkInstructionUnderstood;
        private bool _hasSatisfiedWithPrecaution;
        /// <summary>
        /// Nullable dates start null, so "no date chosen" can be told apart from a real date
        /// without using DateTime.MinValue as a marker.
        /// </summary>
        private DateTime? _checklistPlannedDate;
        private DateTime? _meetingDate;
        private string _status;
        private string _remarks;
        /// <summary>
        /// A bool? with three distinct states: null, true and false.
        /// </summary>
        private bool? _extended;

        private string _originator;
        private string _refNo;

        /// <summary>
        /// The schedule dates for the job and for each special task are all nullable and
        /// independent. Nothing here checks that an end date comes after a start date.
        /// </summary>
        private DateTime? _crewMeetingDate;
        private DateTime? _proposedStartDate;
        private DateTime? _estimatedEndDate;
        private DateTime? _hotWorksDate;
        private DateTime? _divingDate;
        private DateTime? _fireWatchDate;
        private DateTime? _scaffoldingDate;
        private DateTime? _otherDate;

        private string _responsibility;
        private string _createdBy;
        /// <summary>
        /// Non-nullable, unlike the nullable _proposedStartDate and _estimatedEndDate, so these
        /// read as DateTime.MinValue until set.
        /// </summary>
        private DateTime _estimatedStartDate;
        private DateTime _crewStartDate;

        /// <summary>
        /// Child list view models that start null and are only replaced as whole objects through
        /// their property setters.
        /// </summary>
        private SafetyCardsCollectionViewModel _safetyCardsList;
        private OperationalManualsCollectionViewModel _operationalManualsList;
        private FurtherControlMeasureCollectionViewModel _furtherControlMeasuresList;
        private DateTime _reportedDate;
        private string _hazardDescription;
        private string _hazardRiskFactor;
        private string _hazardControls;
        private string _hazardConsequences;

        private string _addedFurtherControlMeasureId;
        private string _riskAssessmentDescription;
        private string _maxRisk;
        /// <summary>
        /// Stored independently of _maxRisk; no code here derives the colour from the risk text.
        /// </summary>
        private KPI _riskColor;

        private DateTime? _dueDate;
        private int _riskCount;
        /// <summary>
        /// Starts null. The separate _riskCount field is not derived from this list's size.
        /// </summary>
        private SpecialisedObservableCollection<HazardsDetailViewModel> _hazardList;
        private string _action;
        private string _updatedBy;
        /// <summary>
        /// Change-log fields (action, who, when, old and new value), each set independently by the
        /// caller.
        /// </summary>
        private DateTime? _updatedDate;
        private string _description;
        private string _newValue;
        private string _oldValue;
        #endregion

        #region Properties

        public string JobType
        {
            get { return _jobType; }
            set { Set(() => JobType, ref _jobType, value); }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        public string ComponentPosition
        {
            get { return _componentPosition; }
            set { Set(() => ComponentPosition, ref _componentPosition, value); }
        }

        public string ComponentMaker
        {
            get { return _componentMaker; }
            set { Set(() => ComponentMaker, ref _componentMaker, value); }
        }

        public string ComponentModel
        {
            get { return _componentModel; }
            set { Set(() => ComponentModel, ref _componentModel, value); }
        }

        public string ComponentCritical
        {
            get { return _componentCritical; }
            set { Set(() => ComponentCritical, ref _componentCritical, value); }
        }

        public string ComponentClassCode
        {
            get { return _componentClassCode; }
            set { Set(() => ComponentClassCode, ref _componentClassCode, value); }
        }
        /// <summary>
        /// An auto-property, so changing it raises no property-change notification and a binding
        /// does not refresh after a later change made in code. It is separate from the string
        /// ComponentCritical, and nothing keeps the two in step.
        /// </summary>
        public bool IsCritical { get; set; }
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        public ComponentCollectionViewModel ComponentCollectionList
        {
            get { return _componentCollectionList; }
            set { Set(() => ComponentCollectionList, ref _componentCollectionList, value); }
        }

        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        public string WorkArea
        {
            get { return _workArea; }
            set { Set(() => WorkArea, ref _workArea, value); }
        }

        public string CreatedByName
        {
            get { return _createdByName; }
            set { Set(() => CreatedByName, ref _createdByName, value); }
        }

        public string Reason
        {
            get { return _reason; }
            set { Set(() => Reason, ref _reason, value); }
        }

        public string Details
        {
            get { return _details; }
            set { Set(() => Details, ref _details, value); }
        }

        public CrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }
        public int PrecautionCount
        {
            get { return _precautionCount; }
            set { Set(() => PrecautionCount, ref _precautionCount, value); }
        }
        /// <summary>
        /// Each precaution flag follows the same counter rule: a real false-to-true change adds one
        /// to PrecautionCount, and a real true-to-false change subtracts one. Because each step
        /// goes through the PrecautionCount setter, the count raises its own change notification
        /// too.
        /// </summary>
        public bool HasFaceProtection
        {
            get { return _hasFaceProtection; }
            set
            {
                // The counter moves only when Set returns true, which is how the code decides
                // whether the stored value actually changed. For example, start at 0:
                // HasFaceProtection true gives 1, HasGloves true gives 2, and HasFaceProtection
                // false gives 1. Assigning HasFaceProtection false again is not a change, so the
                // count stays 1.
                if (Set(() => HasFaceProtection, ref _hasFaceProtection, value))
                {
                    // By this point Set has already stored the new value, so the getter reads the
                    // new state and chooses the direction of the step.
                    if (HasFaceProtection)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        // This branch is reached only after a real true-to-false change. The count
                        // therefore cannot drop below zero while it starts at 0 and only these
                        // fourteen setters move it.
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasArrestHarness
        {
            get { return _hasArrestHarness; }
            set
            {
                if (Set(() => HasArrestHarness, ref _hasArrestHarness, value))
                {
                    if (HasArrestHarness)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasFirewatch
        {
            get { return _hasFirewatch; }
            set
            {
                if (Set(() => HasFirewatch, ref _hasFirewatch, value))
                {
                    if (HasFirewatch)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasGloves
        {
            get { return _hasGloves; }
            set
            {
                if (Set(() => HasGloves, ref _hasGloves, value))
                {
                    if (HasGloves)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasGoggles
        {
            get { return _hasGoggles; }
            set
            {
                if (Set(() => HasGoggles, ref _hasGoggles, value))
                {
                    if (HasGoggles)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }

            }
        }
        public bool HasHardHat
        {
            get { return _hasHardHat; }
            set
            {
                if (Set(() => HasHardHat, ref _hasHardHat, value))
                {
                    if (HasHardHat)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasHearingProtection
        {
            get { return _hasHearingProtection; }
            set
            {
                if (Set(() => HasHearingProtection, ref _hasHearingProtection, value))
                {
                    if (HasHearingProtection)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasHotWorkPermit
        {
            get { return _hasHotWorkPermit; }
            set
            {
                if (Set(() => HasHotWorkPermit, ref _hasHotWorkPermit, value))
                {
                    if (HasHotWorkPermit)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasProtectiveClothing
        {
            get { return _hasProtectiveClothing; }
            set
            {
                if (Set(() => HasProtectiveClothing, ref _hasProtectiveClothing, value))
                {
                    if (HasProtectiveClothing)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasRespirator
        {
            get { return _hasRespirator; }
            set
            {
                if (Set(() => HasRespirator, ref _hasRespirator, value))
                {
                    if (HasRespirator)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasSafetyShoes
        {
            get { return _hasSafetyShoes; }
            set
            {
                if (Set(() => HasSafetyShoes, ref _hasSafetyShoes, value))
                {
                    if (HasSafetyShoes)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasScaffolding
        {
            get { return _hasScaffolding; }
            set
            {
                if (Set(() => HasScaffolding, ref _hasScaffolding, value))
                {
                    if (HasScaffolding)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        public bool HasTankHazard
        {
            get { return _hasTankHazard; }
            set
            {
                if (Set(() => HasTankHazard, ref _hasTankHazard, value))
                {
                    if (HasTankHazard)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        /// <summary>
        /// This is the last of the fourteen precaution flags. With all of them true and
        /// PrecautionCount never assigned directly, the count reaches 14.
        /// </summary>
        public bool HasTypePFD
        {
            get { return _hasTypePFD; }
            set
            {
                if (Set(() => HasTypePFD, ref _hasTypePFD, value))
                {
                    if (HasTypePFD)
                    {
                        PrecautionCount++;
                    }
                    else
                    {
                        PrecautionCount--;
                    }
                }
            }
        }
        /// <summary>
        /// Vessel summary values. These are plain notifying properties with no cross-checks between
        /// them.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public int TotalRA
        {
            get { return _totalRA; }
            set { Set(() => TotalRA, ref _totalRA, value); }
        }

        /// <summary>
        /// Nothing here ties OverDueRA to TotalRA or requires it to be no larger; callers supply
        /// both values.
        /// </summary>
        public int OverDueRA
        {
            get { return _overDueRA; }
            set { Set(() => OverDueRA, ref _overDueRA, value); }
        }

        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
	    public string RiskAssessmentNumber
        {
            get { return _riskAssessmentNumber; }
            set { Set(() => RiskAssessmentNumber, ref _riskAssessmentNumber, value); }
        }
        public string RecNumber
        {
            get { return _recNumber; }
            set { Set(() => RecNumber, ref _recNumber, value); }
        }
        public string WorkActivity
        {
            get { return _workActivity; }
            set { Set(() => WorkActivity, ref _workActivity, value); }
        }
        public string SystemArea
        {
            get { return _systemArea; }
            set { Set(() => SystemArea, ref _systemArea, value); }
        }
        /// <summary>
        /// Reads DateTime.MinValue until assigned, because the property is non-nullable.
        /// </summary>
        public DateTime LastReviewDeadline
        {
            get { return _lastReviewDeadline; }
            set { Set(() => LastReviewDeadline, ref _lastReviewDeadline, value); }
        }
        public int OverdueRisks
        {
            get { return _overdueRisks; }
            set { Set(() => OverdueRisks, ref _overdueRisks, value); }
        }
        public bool IsReviewed
        {
            get { return _isReviewed; }
            set { Set(() => IsReviewed, ref _isReviewed, value); }
        }
        /// <summary>
        /// A plain int counter kept beside Total. Nothing here keeps it at or below Total, or
        /// derives either value from the other.
        /// </summary>
        public int Void
        {
            get { return _void; }
            set { Set(() => Void, ref _void, value); }
        }
        public int Total
        {
            get { return _total; }
            set { Set(() => Total, ref _total, value); }
        }

        /// <summary>
        /// Three residual-risk figures stored as ints. Any averaging or rounding happens in whoever
        /// sets them, not here.
        /// </summary>
        public int AverageResidualRisk
        {
            get { return _averageResidualRisk; }
            set { Set(() => AverageResidualRisk, ref _averageResidualRisk, value); }
        }
        public int MediumAndAboveResidualRisk
        {
            get { return _mediumAndAboveResidualRisk; }
            set { Set(() => MediumAndAboveResidualRisk, ref _mediumAndAboveResidualRisk, value); }
        }
        public int AdditionalControlsResidualRisk
        {
            get { return _additionalControlsResidualRisk; }
            set { Set(() => AdditionalControlsResidualRisk, ref _additionalControlsResidualRisk, value); }
        }

        public string VesselType
        {
            get { return _vesselType; }
            set { Set(() => VesselType, ref _vesselType, value); }
        }
        public int VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }
        public bool IsOverdue
        {
            get { return _isOverdue; }
            set { Set(() => IsOverdue, ref _isOverdue, value); }
        }

        public bool IsRisky
        {
            get { return _isRisky; }
            set { Set(() => IsRisky, ref _isRisky, value); }
        }

        /// <summary>
        /// Assigning a new collection raises notification for this property only. No code here
        /// fills it, clears it or watches its items.
        /// </summary>
        public SpecialisedObservableCollection<DummyEntityForPrototype> RiskAssessmentCategories
        {
            get { return _riskAssessmentCategories; }
            set { Set(() => RiskAssessmentCategories, ref _riskAssessmentCategories, value); }
        }
        /// <summary>
        /// Per-row values used when an instance is a child in another instance's
        /// RiskAssessmentCategories.
        /// </summary>
        public string CategoryName
        {
            get { return _categoryName; }
            set { Set(() => CategoryName, ref _categoryName, value); }
        }
        public int CategoryValue
        {
            get { return _categoryValue; }
            set { Set(() => CategoryValue, ref _categoryValue, value); }
        }
        public string CategoryId
        {
            get { return _categoryId; }
            set { Set(() => CategoryId, ref _categoryId, value); }
        }
        /// <summary>
        /// Stored separately from RiskAssessmentNumber, and nothing here keeps the two in step.
        /// </summary>
        public string RANumber
        {
            get { return _raNumber; }
            set { Set(() => RANumber, ref _raNumber, value); }
        }

        public string ResidualRiskDetail
        {
            get { return _residualRiskDetail; }
            set { Set(() => ResidualRiskDetail, ref _residualRiskDetail, value); }
        }
        public string MainWorkActivity
        {
            get { return _mainWorkActivity; }
            set { Set(() => MainWorkActivity, ref _mainWorkActivity, value); }
        }
        /// <summary>
        /// Both review dates are non-nullable and independent. Nothing here checks that
        /// NextReviewDate falls after LastReviewDate.
        /// </summary>
        public DateTime NextReviewDate
        {
            get { return _nextReviewDate; }
            set { Set(() => NextReviewDate, ref _nextReviewDate, value); }
        }
        public DateTime LastReviewDate
        {
            get { return _lastReviewDate; }
            set { Set(() => LastReviewDate, ref _lastReviewDate, value); }
        }
        /// <summary>
        /// A plain selection flag with no messaging, unlike IsChecked. Setting it informs only
        /// property-change listeners.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }
        public int LatestCreated
        {
            get { return _latestCreated; }
            set { Set(() => LatestCreated, ref _latestCreated, value); }
        }
        public bool ShowArrow
        {
            get { return _showArrow; }
            set { Set(() => ShowArrow, ref _showArrow, value); }
        }
        public string Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }
        
       
        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }
        public string CrewName
        {
            get { return _crewName; }
            set { Set(() => CrewName, ref _crewName, value); }
        }
        
        
        public string Document
        {
            get { return _document; }
            set { Set(() => Document, ref _document, value); }
        }
        public string SEPNumber
        {
            get { return _sEPNumber; }
            set { Set(() => SEPNumber, ref _sEPNumber, value); }
        }
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }
        /// <summary>
        /// When the value really changes, and only while IsCrewSelectionEnable is true, it sends
        /// this whole instance on the MVVM Light default Messenger with the token
        /// "SelectionChanged". Registered handlers run inside Send, before this setter returns.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // To change IsChecked without notifying anyone, set IsCrewSelectionEnable to
                    // false first, then change IsChecked, then restore it. Doing it in the reverse
                    // order still publishes.
                    if (IsCrewSelectionEnable)
                    {
                        // Because the message carries this instance, recipients registered for
                        // this type with the same token can read its other properties, such as
                        // CrewId or CrewName.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(this, "SelectionChanged");
                    }
                }
            }
        }
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }

        /// <summary>
        /// Toggling this flag sends nothing by itself and does not replay a message for the current
        /// IsChecked value; it only controls future IsChecked changes.
        /// </summary>
        public bool IsCrewSelectionEnable
        {
            get { return _isCrewSelectionEnable; }
            set { Set(() => IsCrewSelectionEnable, ref _isCrewSelectionEnable, value); }
        }


        public bool IsCrewMemberVisible
        {
            get { return _isCrewMemberVisible; }
            set { Set(() => IsCrewMemberVisible, ref _isCrewMemberVisible, value); }
        }
        /// <summary>
        /// Unlike IsChecked, no enable flag guards this one: every real change sends a message with
        /// the token "RemoveCrewSelection". The payload is only the new bool value, not this
        /// instance.
        /// </summary>
        public bool IsCrewRemoveCheck
        {
            get { return _isCrewRemoveCheck; }
            set 
            {
                if (Set(() => IsCrewRemoveCheck, ref _isCrewRemoveCheck, value))
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(IsCrewRemoveCheck, "RemoveCrewSelection");
                }
            }
        }
        /// <summary>
        /// Plain checklist answers. Changing them has no side effects and does not affect
        /// PrecautionCount.
        /// </summary>
        public bool HasMeetingAttended
        {
            get { return _hasMeetingAttended; }
            set { Set(() => HasMeetingAttended, ref _hasMeetingAttended, value); }
        }
        public bool HasWorkInstructionUnderstood
        {
            get { return _hasWorkInstructionUnderstood; }
            set { Set(() => HasWorkInstructionUnderstood, ref _hasWorkInstructionUnderstood, value); }
        }
        public bool HasSatisfiedWithPrecaution
        {
            get { return _hasSatisfiedWithPrecaution; }
            set { Set(() => HasSatisfiedWithPrecaution, ref _hasSatisfiedWithPrecaution, value); }
        }
        /// <summary>
        /// Nullable, so it can be cleared back to null; Set treats a change from a date to null as
        /// a real change.
        /// </summary>
        public DateTime? ChecklistPlannedDate
        {
            get { return _checklistPlannedDate; }
            set { Set(() => ChecklistPlannedDate, ref _checklistPlannedDate, value); }
        }
        public DateTime? MeetingDate
        {
            get { return _meetingDate; }
            set { Set(() => MeetingDate, ref _meetingDate, value); }
        }
        public string Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }
        public string Remarks
        {
            get { return _remarks; }
            set { Set(() => Remarks, ref _remarks, value); }
        }
        /// <summary>
        /// A change from null to false counts as a change for Set and raises notification, even
        /// though both states may look the same on screen.
        /// </summary>
        public bool? Extended
        {
            get { return _extended; }
            set { Set(() => Extended, ref _extended, value); }
        }
        public string Originator
        {
            get { return _originator; }
            set { Set(() => Originator, ref _originator, value); }
        }
        public string RefNo
        {
            get { return _refNo; }
            set { Set(() => RefNo, ref _refNo, value); }
        }

        /// <summary>
        /// Each task date is independent and nullable. Nothing here links HotWorksDate to
        /// HasHotWorkPermit, FireWatchDate to HasFirewatch, or ScaffoldingDate to HasScaffolding.
        /// </summary>
        public DateTime? CrewMeetingDate
        {
            get { return _crewMeetingDate; }
            set { Set(() => CrewMeetingDate, ref _crewMeetingDate, value); }
        }
        public DateTime? ProposedStartDate
        {
            get { return _proposedStartDate; }
            set { Set(() => ProposedStartDate, ref _proposedStartDate, value); }
        }
        public DateTime? EstimatedEndDate
        {
            get { return _estimatedEndDate; }
            set { Set(() => EstimatedEndDate, ref _estimatedEndDate, value); }
        }
        public DateTime? HotWorksDate
        {
            get { return _hotWorksDate; }
            set { Set(() => HotWorksDate, ref _hotWorksDate, value); }
        }
        public DateTime? DivingDate
        {
            get { return _divingDate; }
            set { Set(() => DivingDate, ref _divingDate, value); }
        }
        public DateTime? FireWatchDate
        {
            get { return _fireWatchDate; }
            set { Set(() => FireWatchDate, ref _fireWatchDate, value); }
        }
        public DateTime? ScaffoldingDate
        {
            get { return _scaffoldingDate; }
            set { Set(() => ScaffoldingDate, ref _scaffoldingDate, value); }
        }
        public DateTime? OtherDate
        {
            get { return _otherDate; }
            set { Set(() => OtherDate, ref _otherDate, value); }
        }
        /// <summary>
        /// An auto-property, so unlike OtherDate it raises no change notification when assigned.
        /// </summary>
        public string OtherTaskName
        {
            get;
            set;
        }
        public string Responsibility
        {
            get { return _responsibility; }
            set { Set(() => Responsibility, ref _responsibility, value); }
        }
        public string CreatedBy
        {
            get { return _createdBy; }
            set { Set(() => CreatedBy, ref _createdBy, value); }
        }
        /// <summary>
        /// Non-nullable, unlike ProposedStartDate and EstimatedEndDate, so it reads as
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime EstimatedStartDate
        {
            get { return _estimatedStartDate; }
            set { Set(() => EstimatedStartDate, ref _estimatedStartDate, value); }
        }
        public DateTime CrewStartDate
        {
            get { return _crewStartDate; }
            set { Set(() => CrewStartDate, ref _crewStartDate, value); }
        }

        /// <summary>
        /// Each list property swaps the whole child view model. A swap notifies bindings of this
        /// property only, not of changes inside the list.
        /// </summary>
        public SafetyCardsCollectionViewModel SafetyCardsList
        {
            get { return _safetyCardsList; }
            set { Set(() => SafetyCardsList, ref _safetyCardsList, value); }
        }
        public OperationalManualsCollectionViewModel OperationalManualsList
        {
            get { return _operationalManualsList; }
            set { Set(() => OperationalManualsList, ref _operationalManualsList, value); }
        }
        public FurtherControlMeasureCollectionViewModel FurtherControlMeasuresList
        {
            get { return _furtherControlMeasuresList; }
            set { Set(() => FurtherControlMeasuresList, ref _furtherControlMeasuresList, value); }
        }

        /// <summary>
        /// Non-nullable, so it defaults to DateTime.MinValue before assignment.
        /// </summary>
        public DateTime ReportedDate
        {
            get { return _reportedDate; }
            set { Set(() => ReportedDate, ref _reportedDate, value); }
        }

        /// <summary>
        /// Four independent hazard text fields, each stored as given, with no trimming or
        /// validation.
        /// </summary>
        public string HazardDescription
        {
            get { return _hazardDescription; }
            set { Set(() => HazardDescription, ref _hazardDescription, value); }
        }
        public string HazardRiskFactor
        {
            get { return _hazardRiskFactor; }
            set { Set(() => HazardRiskFactor, ref _hazardRiskFactor, value); }
        }
        public string HazardControls
        {
            get { return _hazardControls; }
            set { Set(() => HazardControls, ref _hazardControls, value); }
        }
        public string HazardConsequences
        {
            get { return _hazardConsequences; }
            set { Set(() => HazardConsequences, ref _hazardConsequences, value); }
        }

        /// <summary>
        /// Holds an id as text only. Nothing here checks that it matches an entry in
        /// FurtherControlMeasuresList.
        /// </summary>
        public string AddedFurtherControlMeasureId
        {
            get { return _addedFurtherControlMeasureId; }
            set { Set(() => AddedFurtherControlMeasureId, ref _addedFurtherControlMeasureId, value); }
        }

        public string RiskAssessmentDescription
        {
            get { return _riskAssessmentDescription; }
            set { Set(() => RiskAssessmentDescription, ref _riskAssessmentDescription, value); }
        }
        /// <summary>
        /// MaxRisk and RiskColor are set independently, so a caller that changes one must set the
        /// other itself if they are meant to agree.
        /// </summary>
        public string MaxRisk
        {
            get { return _maxRisk; }
            set { Set(() => MaxRisk, ref _maxRisk, value); }
        }
        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }
        /// <summary>
        /// Nullable, so a missing due date stays null.
        /// </summary>
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { Set(() => DueDate, ref _dueDate, value); }
        }
        /// <summary>
        /// A stored number that is not computed from HazardList; changes to the list leave it as it
        /// is.
        /// </summary>
        public int RiskCount
        {
            get { return _riskCount; }
            set { Set(() => RiskCount, ref _riskCount, value); }
        }
        public SpecialisedObservableCollection<HazardsDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }
        /// <summary>
        /// Change-log values. Action, UpdatedBy and UpdatedDate are each set on their own, and
        /// nothing here stamps UpdatedDate automatically.
        /// </summary>
        public string Action
        {
            get { return _action; }
            set { Set(() => Action, ref _action, value); }
        }
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { Set(() => UpdatedBy, ref _updatedBy, value); }
        }
        public DateTime? UpdatedDate
        {
            get { return _updatedDate; }
            set { Set(() => UpdatedDate, ref _updatedDate, value); }
        }
        
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }
        /// <summary>
        /// The new and old values are kept as strings whatever their source type. Nothing here
        /// compares them or skips a row where they are equal.
        /// </summary>
        public string NewValue
        {
            get { return _newValue; }
            set { Set(() => NewValue, ref _newValue, value); }
        }
        public string OldValue
        {
            get { return _oldValue; }
            set { Set(() => OldValue, ref _oldValue, value); }
        }
        #endregion
    }
}
