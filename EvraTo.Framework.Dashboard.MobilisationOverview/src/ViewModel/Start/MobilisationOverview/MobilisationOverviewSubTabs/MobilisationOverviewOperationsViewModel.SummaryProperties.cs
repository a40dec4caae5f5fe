/*
 * Holds the bindable state of the operations sub-tab in the mobilisation overview dashboard:
 * summary objects, detail lists and collections, counts, header strings and section-selection
 * flags. Every setter goes through the MvvmLight Set helper, which stores the value and raises
 * PropertyChanged only when the new value differs from the stored one. The section flags act as a
 * loose radio group: setting one to true writes false into a fixed list of other flags, and
 * because a false write never cascades, each selection causes only one round of clearing. The 30,
 * 60 and 90 day travel filters share the single field _currentTravelDaysSelected and pass every
 * selection to OnSelectedTravelSummaryDaysFilterChanged.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper.Generated;
using EvraTo.Framework.Resource;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using Telerik.Windows.Controls.Chart;
using Unity;
using static System.Collections.Specialized.BitVector32;
using System.Windows.Documents;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    /// <summary>
    /// The Mobilisation OverView Operation ViewModel. 
    /// </summary>
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {

        /// <summary>
        /// A bound view sees changes only when a new list is assigned here. Adding to or removing
        /// from the current List&lt;T&gt; in place raises no event, because List&lt;T&gt; sends no
        /// collection-change notifications.
        /// </summary>
        public List<CrewChecklistSummaryDetailViewModel> CrewChecklistSummaryDetails
        {
            get { return _crewChecklistSummaryDetails; }
            // Set compares values with EqualityComparer<T>.Default, which for List<T> is reference
            // equality. Assigning the same list instance again therefore raises nothing, even if
            // its contents have changed.
            set { Set(() => CrewChecklistSummaryDetails, ref _crewChecklistSummaryDetails, value); }
        }

        /// <summary>
        /// Follows the same List&lt;T&gt; rule: only assigning a different list instance refreshes
        /// bindings.
        /// </summary>
        public List<CrewDebriefingPreviewViewModel> CrewDebriefingPreview
        {
            get { return _crewDebriefingPreview; }
            set { Set(() => CrewDebriefingPreview, ref _crewDebriefingPreview, value); }
        }

        public List<CrewMoDispensationDetailViewModel> CrewMoDispensationDetailList
        {
            get { return _crewMoDispensationDetailList; }
            set { Set(() => CrewMoDispensationDetailList, ref _crewMoDispensationDetailList, value); }
        }

        /// <summary>
        /// Stores the summary object as given. The three overdue percentages below are separate
        /// properties, so assigning a new summary does not update them, and each must be set on its
        /// own.
        /// </summary>
        public MOOverdueContractSummary OverdueContractSummary
        {
            get { return _overdueContractSummary; }
            set { Set(() => OverdueContractSummary, ref _overdueContractSummary, value); }
        }

        /// <summary>
        /// Decimals are compared by value. Assigning 12.50m while 12.5m is stored counts as equal,
        /// so no notification is raised.
        /// </summary>
        public decimal CriticalOverduePercentage
        {
            get { return _criticalOverduePercentage; }
            set { Set(() => CriticalOverduePercentage, ref _criticalOverduePercentage, value); }
        }

        public decimal WarningOverduePercentage
        {
            get { return _warningOverduePercentage; }
            set { Set(() => WarningOverduePercentage, ref _warningOverduePercentage, value); }
        }

        public decimal OneDayOverduePercentage
        {
            get { return _oneDayOverduePercentage; }
            set { Set(() => OneDayOverduePercentage, ref _oneDayOverduePercentage, value); }
        }

        /// <summary>
        /// Held as a string rather than a number, so the setter does no arithmetic or range check.
        /// Any text, null included, is stored as given.
        /// </summary>
        public string OverdueContractHeaderCount
        {
            get { return _overdueContractHeaderCount; }
            set { Set(() => OverdueContractHeaderCount, ref _overdueContractHeaderCount, value); }
        }

        /// <summary>
        /// Bindings refresh when a different collection instance is assigned. Assigning the same
        /// instance again is treated as no change.
        /// </summary>
        public SpecialisedObservableCollection<MOOverdueContractDetailsViewModel> OverdueContractDetails
        {
            get { return _overdueContractDetails; }
            set { Set(() => OverdueContractDetails, ref _overdueContractDetails, value); }
        }

        /// <summary>
        /// Selecting the APS validation section writes false into ten other section flags, Planning
        /// among them. The training needs, travel and appraisals flags are not touched, so they can
        /// stay true alongside it.
        /// </summary>
        public bool IsAPSValidationSectionSelected
        {
            get
            {
                return _isAPSValidationSectionSelected;
            }

            set
            {
                // Set notifies only on change, but the flag check below runs either way. Assigning
                // true to a flag that is already true still clears the others.
                Set(() => IsAPSValidationSectionSelected, ref _isAPSValidationSectionSelected, value);

                // Reads the property rather than value, which is the same after Set. Each cleared
                // flag runs its own setter with false; that setter notifies if the flag was true
                // but stops at its own check. For example, Task true followed by APS true makes
                // APS write false to Task, and Task's setter does no further clearing, so the
                // writes cannot loop.
                if (IsAPSValidationSectionSelected)
                {
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsDataQualitySectionSelected = false;
                    IsBankAccountSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsPlanningSectionSelected = false;
                }
            }
        }

        /// <summary>
        /// Clears the same flags as the APS setter, with APS in place of Planning. Training needs,
        /// travel and appraisals are left as they are.
        /// </summary>
        public bool IsPlanningSectionSelected
        {
            get
            {
                return _isPlanningSectionSelected;
            }

            set
            {
                Set(() => IsPlanningSectionSelected, ref _isPlanningSectionSelected, value);

                if (IsPlanningSectionSelected)
                {
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsDataQualitySectionSelected = false;
                    IsBankAccountSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }

        /// <summary>
        /// Clears Planning, APS and the other eight flags named below. Training needs, travel and
        /// appraisals are left as they are.
        /// </summary>
        public bool IsTaskSectionSelected
        {
            get
            {
                return _isTaskSectionSelected;
            }

            set
            {
                Set(() => IsTaskSectionSelected, ref _isTaskSectionSelected, value);

                if (IsTaskSectionSelected)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsDataQualitySectionSelected = false;
                    IsBankAccountSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }

        public MOTasksSummary MOTaskSummary
        {
            get { return _moTasksSummary; }
            set { Set(() => MOTaskSummary, ref _moTasksSummary, value); }
        }

        public SpecialisedObservableCollection<UserTaskDetailsViewModel> TaskDetailsList
        {
            get { return _taskDetailsList; }
            set { Set(() => TaskDetailsList, ref _taskDetailsList, value); }
        }

        public MOTrainingNeedsSummary TrainingNeedsSummaryCount
        {
            get { return _trainingNeedsSummaryCount; }
            set { Set(() => TrainingNeedsSummaryCount, ref _trainingNeedsSummaryCount, value); }
        }

        /// <summary>
        /// The day filter setters below do not reassign this summary. They only change
        /// _currentTravelDaysSelected and call OnSelectedTravelSummaryDaysFilterChanged.
        /// </summary>
        public TravelDetailsSummary
            TravelDetailsSummary
        {
            get { return _travelDetailsSummary; }
            set { Set(() => TravelDetailsSummary, ref _travelDetailsSummary, value); }
        }

        /// <summary>
        /// The 30, 60 and 90 day flags are views over the single field _currentTravelDaysSelected,
        /// so at most one of them reads true at a time. None reads true if the field holds any
        /// other TravelSummaryFilterDays value.
        /// </summary>
        public bool IsTravel30DaysSelected
        {
            get
            {
                return _currentTravelDaysSelected == TravelSummaryFilterDays.FilterDays30;
            }
            set
            {
                // Writing false is ignored, so a filter is left only by choosing another one. This
                // setter raises no PropertyChanged itself.
                // OnSelectedTravelSummaryDaysFilterChanged is called even when the 30 day filter
                // was already selected.
                if (value)
                {
                    _currentTravelDaysSelected = TravelSummaryFilterDays.FilterDays30;

                    OnSelectedTravelSummaryDaysFilterChanged();
                }
            }
        }

        /// <summary>
        /// Works as the 30 day flag does. True switches the shared field to FilterDays60 and calls
        /// the change handler, and false is ignored.
        /// </summary>
        public bool IsTravel60DaysSelected
        {
            get
            {
                return _currentTravelDaysSelected == TravelSummaryFilterDays.FilterDays60;
            }
            set
            {
                if (value)
                {
                    _currentTravelDaysSelected = TravelSummaryFilterDays.FilterDays60;

                    OnSelectedTravelSummaryDaysFilterChanged();
                }
            }
        }

        /// <summary>
        /// Works as the 30 day flag does. True switches the shared field to FilterDays90 and calls
        /// the change handler, and false is ignored.
        /// </summary>
        public bool IsTravel90DaysSelected
        {
            get
            {
                return _currentTravelDaysSelected == TravelSummaryFilterDays.FilterDays90;
            }
            set
            {
                if (value)
                {
                    _currentTravelDaysSelected = TravelSummaryFilterDays.FilterDays90;

                    OnSelectedTravelSummaryDaysFilterChanged();
                }
            }
        }

        /// <summary>
        /// Stored as given with no range check. Values are not limited to 0 to 100 here.
        /// </summary>
        public double DigitalPresencePercent
        {
            get { return _digitalPresencePercent; }
            set { Set(() => DigitalPresencePercent, ref _digitalPresencePercent, value); }
        }

        public CrewMOPoliciesSummaryDetails CrewMOPoliciesSummary
        {
            get { return _crewMOPoliciesSummary; }
            set { Set(() => CrewMOPoliciesSummary, ref _crewMOPoliciesSummary, value); }
        }

        /// <summary>
        /// Active and inactive crew use the same summary type but separate backing fields.
        /// Assigning one never changes the other.
        /// </summary>
        public CrewMODataQualitySummaryViewModel ActiveCrewDataQualitySummary
        {
            get { return _activeCrewDataQualitySummary; }
            set { Set(() => ActiveCrewDataQualitySummary, ref _activeCrewDataQualitySummary, value); }
        }

        public CrewMODataQualitySummaryViewModel InactiveCrewDataQualitySummary
        {
            get { return _inActiveCrewDataQualitySummary; }
            set { Set(() => InactiveCrewDataQualitySummary, ref _inActiveCrewDataQualitySummary, value); }
        }

        /// <summary>
        /// Clears ten flags, BankAccount included. Training needs, travel and appraisals are not
        /// touched.
        /// </summary>
        public bool IsDataQualitySectionSelected
        {
            get
            {
                return _isDataQualitySectionSelected;
            }

            set
            {
                Set(() => IsDataQualitySectionSelected, ref _isDataQualitySectionSelected, value);

                // Tests value rather than the property; after Set they are equal, so this behaves
                // like the APS setter's check.
                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                    IsBankAccountSelected = false;
                }
            }
        }

        /// <summary>
        /// Clears ten flags, DataQuality included, so bank account and data quality exclude each
        /// other. Training needs, travel and appraisals are not touched.
        /// </summary>
        public bool IsBankAccountSelected
        {
            get
            {
                return _isBankAccountSelected;
            }

            set
            {
                Set(() => IsBankAccountSelected, ref _isBankAccountSelected, value);

                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                    IsDataQualitySectionSelected = false;
                }
            }
        }

        /// <summary>
        /// Bindings refresh only when a different collection instance is assigned.
        /// </summary>
        public SpecialisedObservableCollection<CrewMOMissingNOKCrewDetailsViewModel> DataQualityMissingNOKCrewDetails
        {
            get { return _dataQualityMissingNOKCrewDetails; }
            set { Set(() => DataQualityMissingNOKCrewDetails, ref _dataQualityMissingNOKCrewDetails, value); }
        }

        /// <summary>
        /// Stored as given, with no clamping: zero or negative values pass through unchanged.
        /// </summary>
        public int MaxValueActualPlannedGraph
        {
            get { return _maxValueActualPlannedGraph; }
            set { Set(() => MaxValueActualPlannedGraph, ref _maxValueActualPlannedGraph, value); }
        }

        /// <summary>
        /// Assigning a new verification summary does not touch the five action counts below. They
        /// are kept in their own fields.
        /// </summary>
        public MODocVerificationSummaryViewModel DocVerificationSummary
        {
            get { return _docVerificationSummary; }
            set { Set(() => DocVerificationSummary, ref _docVerificationSummary, value); }


        }
        /// <summary>
        /// The five action counts are independent integers with no bounds check. Setting one
        /// changes neither the others nor DocVerificationSummary.
        /// </summary>
        public int ActionPEMECount
        {
            get { return _actionPEMECount; }
            set { Set(() => ActionPEMECount, ref _actionPEMECount, value); }
        }
        public int ActionCRACount
        {
            get { return _actionCRACount; }
            set { Set(() => ActionCRACount, ref _actionCRACount, value); }

        }
        public int ActionDCECount
        {
            get { return _actionDCECount; }
            set { Set(() => ActionDCECount, ref _actionDCECount, value); }

        }
        public int ActionTravelDocsCount
        {
            get { return _actionTravelDocsCount; }
            set { Set(() => ActionTravelDocsCount, ref _actionTravelDocsCount, value); }

        }
        public int ActionCOCCount
        {
            get { return _actionCOCCount; }
            set { Set(() => ActionCOCCount, ref _actionCOCCount, value); }

        }

        /// <summary>
        /// Set notifies only when a different summary instance is assigned.
        /// </summary>
        public MOScheduledContactSummary ScheduleContactsCountSummary
        {
            get
            {
                return _scheduleContactsCountSummary;
            }
            set
            {
                Set(() => ScheduleContactsCountSummary, ref _scheduleContactsCountSummary, value);
            }
        }


        /// <summary>
        /// Debriefing, dispensation and training booking summaries are independent properties. Each
        /// must be assigned on its own.
        /// </summary>
        public CrewDebriefingSummary DebriefingSummary
        {
            get { return _debriefingSummary; }
            set { Set(() => DebriefingSummary, ref _debriefingSummary, value); }
        }

        public CrewDispensationsSummary DispensationsSummary
        {
            get { return _dispensationsSummary; }
            set { Set(() => DispensationsSummary, ref _dispensationsSummary, value); }
        }

        public TrainingBookingsSummary TrainingBookingsSummary
        {
            get { return _trainingBookingsSummary; }
            set { Set(() => TrainingBookingsSummary, ref _trainingBookingsSummary, value); }
        }

        /// <summary>
        /// Clears eight flags. APS validation, data quality, bank account, travel and appraisals
        /// are not touched, so any of them can stay true alongside training needs.
        /// </summary>
        public bool IsTrainingNeedsSectionSelected
        {
            get
            {
                return _isTrainingNeedsSectionSelected;
            }

            set
            {
                Set(() => IsTrainingNeedsSectionSelected, ref _isTrainingNeedsSectionSelected, value);

                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                }
            }
        }

        /// <summary>
        /// A plain flag: setting it true clears nothing. It is unrelated to the 30, 60 and 90 day
        /// filters, and only the appraisals, appraisal due/overdue and policies setters write false
        /// to it.
        /// </summary>
        public bool IsTravelSectionSelected
        {
            get
            {
                return _isTravelSectionSelected;
            }

            set
            {
                Set(() => IsTravelSectionSelected, ref _isTravelSectionSelected, value);
            }
        }

        /// <summary>
        /// Clears ten flags, training needs and travel among them. APS validation, data quality and
        /// bank account are not touched.
        /// </summary>
        public bool IsAppraisalsSectionSelected
        {
            get
            {
                return _isAppraisalsSectionSelected;
            }

            set
            {
                Set(() => IsAppraisalsSectionSelected, ref _isAppraisalsSectionSelected, value);

                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsTrainingNeedsSectionSelected = false;
                    IsTravelSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                }
            }
        }

        /// <summary>
        /// Clears eleven flags, the widest list here, appraisals and APS validation included. Only
        /// data quality and bank account are left as they are.
        /// </summary>
        public bool IsAppraisalDueOverDueSelectionSelected
        {
            get
            {
                return _isAppraisalDueOverDueSelectionSelected;
            }

            set
            {
                Set(() => IsAppraisalDueOverDueSelectionSelected, ref _isAppraisalDueOverDueSelectionSelected, value);

                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsTrainingNeedsSectionSelected = false;
                    IsTravelSectionSelected = false;
                    IsAppraisalsSectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }
        /// <summary>
        /// Clears ten flags. The onboard missing checklist, data quality and bank account flags are
        /// not touched. IsOnboardPoliciesSelected is a separate flag that no section setter writes.
        /// </summary>
        public bool IsPoliciesSectionSelected
        {
            get
            {
                return _isPoliciesSectionSelected;
            }

            set
            {
                Set(() => IsPoliciesSectionSelected, ref _isPoliciesSectionSelected, value);

                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsCrewAllotmentSectionSelected = false;
                    IsTrainingNeedsSectionSelected = false;
                    IsTravelSectionSelected = false;
                    IsAppraisalsSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }

        /// <summary>
        /// Bindings refresh only when a different collection instance is assigned.
        /// </summary>
        public SpecialisedObservableCollection<CrewMOTrainingNeedsDetailsViewModel> TrainingNeedsDetailsList
        {
            get { return _trainingNeedsDetailsList; }
            set { Set(() => TrainingNeedsDetailsList, ref _trainingNeedsDetailsList, value); }
        }

        /// <summary>
        /// Kept apart from CrewPendingApprovalAllotmentDetails: assigning the list does not update
        /// this count, so both must be set together to match.
        /// </summary>
        public int CrewPendingApprovalsAllotmentsCount
        {
            get { return _crewPendingApprovalsAllotmentsCount; }
            set { Set(() => CrewPendingApprovalsAllotmentsCount, ref _crewPendingApprovalsAllotmentsCount, value); }
        }

        public List<CrewMOPendingApprovalAllotmentResponseViewModel> CrewPendingApprovalAllotmentDetails
        {
            get { return _crewPendingApprovalAllotmentDetails; }
            set { Set(() => CrewPendingApprovalAllotmentDetails, ref _crewPendingApprovalAllotmentDetails, value); }
        }

        /// <summary>
        /// Clears eight flags. Data quality, bank account, training needs, travel and appraisals
        /// are not touched.
        /// </summary>
        public bool IsCrewAllotmentSectionSelected
        {
            get
            {
                return _isCrewAllotmentSectionSelected;
            }

            set
            {
                Set(() => IsCrewAllotmentSectionSelected, ref _isCrewAllotmentSectionSelected, value);

                if (value)
                {
                    IsPlanningSectionSelected = false;
                    IsMobilisationSectionSelected = false;
                    IsMobilisationChecklistSectionSelected = false;
                    IsOnboardMissingChecklistSectionSelected = false;
                    IsTaskSectionSelected = false;
                    IsAppraisalDueOverDueSelectionSelected = false;
                    IsPoliciesSectionSelected = false;
                    IsAPSValidationSectionSelected = false;
                }
            }
        }

        /// <summary>
        /// Stored as given; the setter does no formatting with it.
        /// </summary>
        public string CrewAllotmentDetailsHeaderStringFormate
        {
            get { return _crewAllotmentDetailsHeaderStringFormate; }
            set { Set(() => CrewAllotmentDetailsHeaderStringFormate, ref _crewAllotmentDetailsHeaderStringFormate, value); }
        }

        /// <summary>
        /// Gets or sets the Appraisal Count Summary.
        /// </summary>
        public CrewAppraisalsCount CrewAppraisalsCount
        {
            get { return _crewAppraisalsCount; }
            set { Set(() => CrewAppraisalsCount, ref _crewAppraisalsCount, value); }
        }

        /// <summary>
        /// Gets or sets the Checklist Summary Callout heading.
        /// </summary>
        public string ChecklistSummaryCallOutHeader
        {
            get { return _checklistSummaryCallOutHeader; }
            set { Set(() => ChecklistSummaryCallOutHeader, ref _checklistSummaryCallOutHeader, value); }
        }

        /// <summary>
        /// Gets or sets the Appraisal Summary Title.
        /// </summary>
        public string AppraisalSummaryHeader
        {
            get { return _appraisalSummaryHeader; }
            set { Set(() => AppraisalSummaryHeader, ref _appraisalSummaryHeader, value); }
        }

        /// <summary>
        /// Gets or sets the Policies Summary Title.
        /// </summary>
        public string PoliciesSummaryHeader
        {
            get { return _policiesSummaryHeader; }
            set { Set(() => PoliciesSummaryHeader, ref _policiesSummaryHeader, value); }
        }

        /// <summary>
        /// Gets or sets the Crew Appraisal missing details.
        /// </summary>
        public List<CrewAppraisalMissingDetailViewModel> CrewAppraisalMissingDetail
        {
            get { return _crewAppraisalMissingDetail; }
            set { Set(() => CrewAppraisalMissingDetail, ref _crewAppraisalMissingDetail, value); }
        }

        /// <summary>
        /// Gets or sets a flag telling if Debriefing details are busy being loaed.
        /// </summary>
        public bool IsBusyDebriefingDetails
        {
            get { return _isBusyDebriefingDetails; }
            set { Set(() => IsBusyDebriefingDetails, ref _isBusyDebriefingDetails, value); }
        }

        public List<AppraisalDueOverDueDetailsViewModel> AppraisalDetails
        {
            get { return _appraisalDetails; }
            set { Set(() => AppraisalDetails, ref _appraisalDetails, value); }
        }

        public List<CrewMOPoliciesDetailsViewModel> PoliciesDetails
        {
            get { return _policiesDetails; }
            set { Set(() => PoliciesDetails, ref _policiesDetails, value); }
        }

        /// <summary>
        /// A plain flag outside the section group: setting it true clears nothing, and no section
        /// setter clears it.
        /// </summary>
        public bool IsOnboardPoliciesSelected
        {
            get { return _isOnboardPoliciesSelected; }
            set { Set(() => IsOnboardPoliciesSelected, ref _isOnboardPoliciesSelected, value); }
        }

        /// <summary>
        /// Kept apart from the CrewMoAPSValidationDetail collection below. Assigning the collection
        /// does not update this count.
        /// </summary>
        public int CrewMoAPSValidationDetailCount
        {
            get { return _crewMoAPSValidationDetailCount; }
            set { Set(() => CrewMoAPSValidationDetailCount, ref _crewMoAPSValidationDetailCount, value); }
        }

        public SpecialisedObservableCollection<CrewMoAPSValidationDetailViewModel> CrewMoAPSValidationDetail
        {
            get { return _crewMoAPSValidationDetail; }
            set { Set(() => CrewMoAPSValidationDetail, ref _crewMoAPSValidationDetail, value); }
        }

        /// <summary>
        /// A plain flag: setting it clears nothing else and is not tied to
        /// IsAPSValidationSectionSelected.
        /// </summary>
        public bool IsOpenValidationErrorCallOut
        {
            get { return _isOpenValidationErrorCallOut; }
            set { Set(() => IsOpenValidationErrorCallOut, ref _isOpenValidationErrorCallOut, value); }
        }

        /// <summary>
        /// The travel day filter setters above do not reassign this list. Like the other
        /// List&lt;T&gt; properties, only assigning a new instance refreshes bindings.
        /// </summary>
        public List<MoCrewTravelDetailsViewModel> TravelCountDetailList
        {
            get { return _travelCountDetailList; }
            set { Set(() => TravelCountDetailList, ref _travelCountDetailList, value); }
        }
      
    }
}
