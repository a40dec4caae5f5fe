/*
 * Holds the bindable state and the commands of one crew list row that wraps a CrewListDetail
 * entity. Most properties pass through to a backing field via Set, which raises PropertyChanged
 * only when the value really changes. A few properties are computed from other members (reliever
 * info visibility, formatted travel times, the sort key, PMOS expiry), and some input setters
 * raise the dependent notification by hand. Commands are built on first read and cached, so every
 * binding gets the same instance. The constructor shown chains to the two-argument constructor,
 * stores a selection callback and subscribes to contract detail refresh messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {
        #region --- Properties ---

        /// <summary>
        /// Assigning a new list notifies the view, but adding to or removing from the current List
        /// does not, because List&lt;T&gt; raises no collection events. A view refresh therefore
        /// needs a new list assigned. The same holds for the other List-typed properties in this
        /// class.
        /// </summary>
        public List<UserTaskDetailsViewModel> CrewTasksList
        {
            get
            {
                return _crewTasksList;
            }
            set
            {
                Set(() => CrewTasksList, ref _crewTasksList, value);
            }
        }

        public string RequirementStatus
        {
            get
            {
                return _requirementStatus;
            }
            set
            {
                Set(() => RequirementStatus, ref _requirementStatus, value);
            }
        }

        public string RequirementStatusShortCode
        {
            get
            {
                return _requirementStatusShortCode;
            }
            set
            {
                Set(() => RequirementStatusShortCode, ref _requirementStatusShortCode, value);
            }
        }

        public KPI PlanningSearchTypeBackground
        {
            get
            {
                return _planningSearchTypeBackground;
            }
            set
            {
                Set(() => PlanningSearchTypeBackground, ref _planningSearchTypeBackground, value);
            }
        }

        public string PlanningSearchTypeShortCode
        {
            get
            {
                return _planningSearchTypeShortCode;
            }
            set
            {
                Set(() => PlanningSearchTypeShortCode, ref _planningSearchTypeShortCode, value);
            }
        }

        public string PlanningSearchTypeDescription
        {
            get
            {
                return _planningSearchTypeDescription;
            }
            set
            {
                Set(() => PlanningSearchTypeDescription, ref _planningSearchTypeDescription, value);
            }
        }

        public bool IsSubStatusRequired
        {
            get
            {
                return _isSubStatusRequired;
            }
            set
            {
                Set(() => IsSubStatusRequired, ref _isSubStatusRequired, value);
            }
        }

        public Lookup CrewContractStatus
        {
            get
            {
                return _crewContractStatus;
            }
            set
            {
                Set(() => CrewContractStatus, ref _crewContractStatus, value);
            }
        }

        public KPI CrewMobileDetailsIconForegroundColor
        {
            get
            {
                return _crewMobileDetailsIconForegroundColor;
            }
            set
            {
                Set(() => CrewMobileDetailsIconForegroundColor, ref _crewMobileDetailsIconForegroundColor, value);
            }
        }

        /// <summary>
        /// Whether forward planning applies to this berth, as the list row carries it; passed on
        /// to the propose screen.
        /// </summary>
        public bool IsFowardPlanningApplicable
        {
            // False both when no entity is wrapped and when the entity's nullable flag is null.
            // The value is read live from the entity and no PropertyChanged is raised for it here,
            // so a binding sees the entity value as it was when last read.
            get { return Entity != null && Entity.IsForwardPlanning.GetValueOrDefault(); }
        }

        public CrewMobileDetailViewModel CrewMobileDetails
        {
            get
            {
                return _crewMobileDetails;
            }
            set
            {
                Set(() => CrewMobileDetails, ref _crewMobileDetails, value);
            }
        }

        public string NationaityTypeBudgeted
        {
            get
            {
                return _nationaityTypeBudgeted;
            }
            set
            {
                Set(() => NationaityTypeBudgeted, ref _nationaityTypeBudgeted, value);
            }
        }

        public string NationalitySubTypeBudgeted
        {
            get
            {
                return _nationalitySubTypeBudgeted;
            }
            set
            {
                Set(() => NationalitySubTypeBudgeted, ref _nationalitySubTypeBudgeted, value);
            }
        }

        /// <summary>
        /// Read-only. There is no setter, so the value is whatever the backing field holds, and
        /// this property raises no PropertyChanged of its own. The same holds for the other
        /// getter-only visibility flags below.
        /// </summary>
        public bool IsPlanningDetialsVisible
        {
            get
            {
                return _isPlanningDetailsVisible;
            }
        }

        public bool IsPlanningStatusShortCodeVisible
        {
            get
            {
                return _isPlanningStatusShortCodeVisible;
            }
            set
            {
                Set(() => IsPlanningStatusShortCodeVisible, ref _isPlanningStatusShortCodeVisible, value);
            }
        }

        public bool IsPlanningSearchTypeShortCodeVisible
        {
            get
            {
                return _isPlanningSearchTypeShortCodeVisible;
            }
            set
            {
                Set(() => IsPlanningSearchTypeShortCodeVisible, ref _isPlanningSearchTypeShortCodeVisible, value);
            }
        }

        public bool IsOverlapStatusVisible
        {
            get
            {
                return _isOverlapStatusVisible;
            }
        }

        public bool IsRecruitmentStatusVisible
        {
            get { return _isRecruitmentStatusVisible; }
        }

        /// <summary>
        /// Also an input to IsRelieverInfoVisible, where a true value alone makes the reliever info
        /// visible.
        /// </summary>
        public bool IsRelieverNameVisible
        {
            get
            {
                return _isRelieverNameVisible;
            }
        }

        public bool IsRelieverSeperatorVisible
        {
            get { return _isRelieverSeperatorVisible; }
        }

        public bool IsCrewOnboardLockVisible
        {
            get
            {
                return _isCrewOnboardLockVisible;
            }
            set
            {
                Set(() => IsCrewOnboardLockVisible, ref _isCrewOnboardLockVisible, value);
            }
        }

        public bool IsCrewRelieverLockVisible
        {
            get
            {
                return _isCrewRelieverLockVisible;
            }
            set
            {
                Set(() => IsCrewRelieverLockVisible, ref _isCrewRelieverLockVisible, value);
            }
        }

        public bool IsEndorsedRecruitmentStatusVisible
        {
            get { return _isEndorsedRecruitmentStatusVisible; }
            set { Set(() => IsEndorsedRecruitmentStatusVisible, ref _isEndorsedRecruitmentStatusVisible, value); }
        }

        /// <summary>
        /// Each entry pairs two nullable dates with an int. Replacing the list is the only change
        /// that notifies.
        /// </summary>
        public List<Tuple<DateTime?, DateTime?, int>> PreviouslyOnboardDates
        {
            get { return _previouslyOnboardDates; }
            set { Set(() => PreviouslyOnboardDates, ref _previouslyOnboardDates, value); }
        }

        /// <summary>
        /// Kept separately from PreviouslyOnboardDates. Setting either one leaves the other
        /// unchanged, so the count is not derived from the list in this code.
        /// </summary>
        public int PreviouslyOnboardCount
        {
            get { return _previouslyOnboardCount; }
            set { Set(() => PreviouslyOnboardCount, ref _previouslyOnboardCount, value); }
        }

        public bool IsShowSuggestedRecruitment
        {
            get { return _isShowSuggestedRecruitment; }
            set { Set(() => IsShowSuggestedRecruitment, ref _isShowSuggestedRecruitment, value); }
        }

        public string Office
        {
            get { return _office; }
            set { Set(() => Office, ref _office, value); }
        }

        public string TBASlotName
        {
            get { return _tbaSlotName; }
            set
            {
                // Set returns true only on a real change, so the extra notification is skipped
                // when the same slot name is assigned again.
                if (Set(() => TBASlotName, ref _tbaSlotName, value))
                {
                    // Needed because the IsRelieverInfoVisible getter reads TBASlotName and has no
                    // setter that could notify for itself.
                    RaisePropertyChanged(() => IsRelieverInfoVisible);
                }
            }
        }

        public bool IsAllPolicySigned
        {
            get { return _isAllPolicySigned; }
            set { Set(() => IsAllPolicySigned, ref _isAllPolicySigned, value); }
        }

        public bool IsOpenPlanningDetails
        {
            get { return _isOpenPlanningDetails; }
            set { Set(() => IsOpenPlanningDetails, ref _isOpenPlanningDetails, value); }
        }

        public bool IsOpenEndorsedCandidates
        {
            get { return _isOpenEndorsedCandidates; }
            set { Set(() => IsOpenEndorsedCandidates, ref _isOpenEndorsedCandidates, value); }
        }

        public string RecruitmentStatusColor
        {
            get { return _recruitmentStatusColor; }
            set { Set(() => RecruitmentStatusColor, ref _recruitmentStatusColor, value); }
        }

        public bool IsRelieverInfoVisible
        {
            get
            {
                // Reduces to IsRelieverNotRequired or a non-blank TBASlotName or
                // IsRelieverNameVisible. Example: a reliever is required, the slot name is "  "
                // and the name is hidden, so every term is false and the result is false. Giving
                // the slot a non-blank name makes it true. Of its inputs, only the TBASlotName
                // setter raises a notification for it in this code.
                return !(!IsRelieverNotRequired && string.IsNullOrWhiteSpace(TBASlotName)) || IsRelieverNameVisible;
            }
        }

        /// <summary>
        /// Static, so a single list is shared by every row instance, and assigning it from one row
        /// affects all of them.
        /// </summary>
        public static List<CrewStatusColorDetail> RecruitmentStatusColorCodeList { get; set; }

        public bool ShowOnboardCrewTPAIcon
        {
            get { return _showOnboadCrewTPAIcon; }
            set { Set(() => ShowOnboardCrewTPAIcon, ref _showOnboadCrewTPAIcon, value); }
        }

        public bool ShowRelieverCrewTPAIcon
        {
            get { return _showRelieverCrewTPAIcon; }
            set { Set(() => ShowRelieverCrewTPAIcon, ref _showRelieverCrewTPAIcon, value); }
        }

        public string OnboardCrewTPAName
        {
            get { return _onboardCrewTPAName; }
            set { Set(() => OnboardCrewTPAName, ref _onboardCrewTPAName, value); }
        }

        public string RelieverCrewTPAName
        {
            get { return _relieverCrewTPAName; }
            set { Set(() => RelieverCrewTPAName, ref _relieverCrewTPAName, value); }
        }

        public string TpaIcon
        {
            get { return _tpaIcon; }
            set { Set(() => TpaIcon, ref _tpaIcon, value); }
        }

        public string CrewFullNameForExport
        {
            get { return _crewFullNameForExport; }
            set { Set(() => CrewFullNameForExport, ref _crewFullNameForExport, value); }
        }

        public string RelieverFullNameForExport
        {
            get { return _relieverFullNameForExport; }
            set { Set(() => RelieverFullNameForExport, ref _relieverFullNameForExport, value); }
        }

        public List<CrewCloudDocumentForLineupDetailViewModel> CrewCloudDocumentForLineupDetails
        {
            get { return _crewCloudDocumentForLineupDetails; }
            set { Set(() => CrewCloudDocumentForLineupDetails, ref _crewCloudDocumentForLineupDetails, value); }
        }

        public bool IsCrewLineupAttachmentPopupOpen
        {
            get { return _isCrewLineupAttachmentPopupOpen; }
            set
            {
                // Runs only on a real change, in either direction. Opening sets CanDragRow to
                // false and closing sets it back to true. Listeners
                // receive the new open state.
                if (Set(() => IsCrewLineupAttachmentPopupOpen, ref _isCrewLineupAttachmentPopupOpen, value))
                {
                    // Runs before the event is raised, so handlers already see the updated drag
                    // state when they are called.
                    CanDragRow = !value;

                    // The null-conditional call makes the change safe to apply when no handler is
                    // attached.
                    IsCrewLineupAttachmentPopupOpenChanged?.Invoke(this, value);
                }
            }
        }

        /// <summary>
        /// Also written by the attachment popup setter, which sets it to the inverse of the new
        /// open state. A direct assignment here can differ from that, and the most recent write
        /// from either route wins.
        /// </summary>
        public bool CanDragRow
        {
            get { return _canDragRow; }
            set { Set(() => CanDragRow, ref _canDragRow, value); }
        }

        public bool IsPreviouslyOnboardVisible
        {
            get { return _isPreviouslyOnboardVisible; }
            set { Set(() => IsPreviouslyOnboardVisible, ref _isPreviouslyOnboardVisible, value); }
        }

        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningPreviewList
        {
            get { return _crewPlanningPreviewList; }
            set { Set(() => CrewPlanningPreviewList, ref _crewPlanningPreviewList, value); }
        }

        /// <summary>
        /// Builds a fixed-width string so that ordinal string sorting puts officers first ("0")
        /// ahead of everyone else ("1", which includes IsOfficer being null), then orders by rank.
        /// Example: an officer with rank sequence 42 gives "0" plus "0000000000042", which is
        /// "00000000000042". A non-officer with rank 7 gives "10000000000007", which sorts after
        /// it.
        /// </summary>
        public string SortByIsOfficeAndRankSequenceNumber => $"{(IsOfficer == true ? "0" : "1")}{RankSequenceNumber:000000000000#}";

        public List<TorvalixJobApproverDetailsViewModel> TorvalixJobApprovers
        {
            get
            {
                return _torvalixJobApprovers;
            }
            set
            {
                Set(() => TorvalixJobApprovers, ref _torvalixJobApprovers, value);
            }
        }

        public bool IsPMOSDocExpiredOrMissing
        {
            get
            {
                // True when PmosDate is missing. A missing end date is treated as tomorrow, so it
                // never counts as expired. Otherwise it is true only when the end date falls
                // strictly before today: an end date of yesterday gives true, and an end date of
                // today gives false. Time of day is ignored on both sides.
                return PmosDate == null || (PmosEndDate ?? DateTime.Now.AddDays(1)).Date < DateTime.Now.Date;
            }
        }

        /// <summary>
        /// Six separate travel flags, three for the onboard crew and three for the reliever. No
        /// flag is derived from another anywhere in this code.
        /// </summary>
        public bool CanShowOnboardTravelStatus
        {
            get { return _canShowOnboardTravelStatus; }
            set { Set(() => CanShowOnboardTravelStatus, ref _canShowOnboardTravelStatus, value); }
        }

        public bool CanShowOnboardTravelConfirmed
        {
            get { return _canShowOnboardTravelConfirmed; }
            set { Set(() => CanShowOnboardTravelConfirmed, ref _canShowOnboardTravelConfirmed, value); }
        }

        public bool CanShowOnboardTravelCancelled
        {
            get { return _canShowOnboardTravelCancelled; }
            set { Set(() => CanShowOnboardTravelCancelled, ref _canShowOnboardTravelCancelled, value); }
        }

        public bool CanShowRelieverTravelStatus
        {
            get { return _canShowRelieverTravelStatus; }
            set { Set(() => CanShowRelieverTravelStatus, ref _canShowRelieverTravelStatus, value); }
        }

        public bool CanShowRelieverTravelConfirmed
        {
            get { return _canShowRelieverTravelConfirmed; }
            set { Set(() => CanShowRelieverTravelConfirmed, ref _canShowRelieverTravelConfirmed, value); }
        }

        public bool CanShowRelieverTravelCancelled
        {
            get { return _canShowRelieverTravelCancelled; }
            set { Set(() => CanShowRelieverTravelCancelled, ref _canShowRelieverTravelCancelled, value); }
        }

        public string OnboardTravelTimeFormatted
        {
            get
            {
                // Hours come from TotalHours truncated to an int, so they are not wrapped at 24,
                // and minutes are the 0 to 59 component. Both are zero-padded to at least two
                // digits. Example: 1 day 2 hours 5 minutes gives 26.08 total hours, which prints
                // as "26:05". Values over 99 hours print with three digits. A null travel time
                // gives null.
                return OnboardTravelTime != null ? $"{((int)OnboardTravelTime.Value.TotalHours).ToString("0#")}:{OnboardTravelTime.Value.Minutes.ToString("0#")}" : null;
            }
        }

        public string RelieverTravelTimeFormatted
        {
            get
            {
                // Same hours:minutes formatting as the onboard value, applied to
                // RelieverTravelTime.
                return RelieverTravelTime != null ? $"{((int)RelieverTravelTime.Value.TotalHours).ToString("0#")}:{RelieverTravelTime.Value.Minutes.ToString("0#")}" : null;
            }
        }

        public TimeSpan? OnboardTravelTime
        {
            get { return _onboardTravelTime; }
            set
            {
                // The formatted text is a computed property with no setter, so the raw setter must
                // announce it or bound text would stay stale.
                if (Set(() => OnboardTravelTime, ref _onboardTravelTime, value))
                {
                    RaisePropertyChanged(() => OnboardTravelTimeFormatted);
                }
            }
        }

        public TimeSpan? RelieverTravelTime
        {
            get { return _relieverTravelTime; }
            set
            {
                // Keeps RelieverTravelTimeFormatted in step with the raw value, only when it
                // actually changes.
                if (Set(() => RelieverTravelTime, ref _relieverTravelTime, value))
                {
                    RaisePropertyChanged(() => RelieverTravelTimeFormatted);
                }
            }
        }

        public string OnboardAirportCodes
        {
            get { return _onboardAirportCodes; }
            set { Set(() => OnboardAirportCodes, ref _onboardAirportCodes, value); }
        }

        public string OnboardAirportCodesDesc
        {
            get { return _onboardAirportCodesDesc; }
            set { Set(() => OnboardAirportCodesDesc, ref _onboardAirportCodesDesc, value); }
        }

        public string RelieverAirportCodes
        {
            get { return _relieverAirportCodes; }
            set { Set(() => RelieverAirportCodes, ref _relieverAirportCodes, value); }
        }

        public string RelieverAirportCodesDesc
        {
            get { return _relieverAirportCodesDesc; }
            set { Set(() => RelieverAirportCodesDesc, ref _relieverAirportCodesDesc, value); }
        }

        public string OnboardFlightDetailsByAPI
        {
            get { return _onboardFlightDetailsByAPI; }
            set { Set(() => OnboardFlightDetailsByAPI, ref _onboardFlightDetailsByAPI, value); }
        }

        public string RelieverFlightDetailsByAPI
        {
            get { return _relieverFlightDetailsByAPI; }
            set { Set(() => RelieverFlightDetailsByAPI, ref _relieverFlightDetailsByAPI, value); }
        }

        /// <summary>
        /// The onboard crew and the reliever each have their own icon, color and description.
        /// Setting one of the three leaves the other two as they were.
        /// </summary>
        public string OnboardCrewEmploymentIcon
        {
            get { return _onboardCrewEmployementIcon; }
            set { Set(() => OnboardCrewEmploymentIcon, ref _onboardCrewEmployementIcon, value); }
        }

        public string RelieverEmploymentIcon
        {
            get { return _relieverEmployementIcon; }
            set { Set(() => RelieverEmploymentIcon, ref _relieverEmployementIcon, value); }
        }

        public KPI OnboardCrewEmploymentIconColor
        {
            get { return _onboardCrewEmploymentIconColor; }
            set { Set(() => OnboardCrewEmploymentIconColor, ref _onboardCrewEmploymentIconColor, value); }
        }

        public KPI RelieverEmploymentIconColor
        {
            get { return _relieverEmploymentIconColor; }
            set { Set(() => RelieverEmploymentIconColor, ref _relieverEmploymentIconColor, value); }
        }

        public string OnboardCrewEmploymentIconDescription
        {
            get { return _onboardCrewEmployementIconDescription; }
            set { Set(() => OnboardCrewEmploymentIconDescription, ref _onboardCrewEmployementIconDescription, value); }
        }

        public string RelieverEmploymentIconDescription
        {
            get { return _relieverEmployementIconDescription; }
            set { Set(() => RelieverEmploymentIconDescription, ref _relieverEmployementIconDescription, value); }
        }

        /// <summary>
        /// Two independent flags. Nothing here stops both from being true at once.
        /// </summary>
        public bool IsCrewVaccinated
        {
            get { return _isCrewVaccinated; }
            set { Set(() => IsCrewVaccinated, ref _isCrewVaccinated, value); }
        }

        public bool IsCrewPartiallyVaccinated
        {
            get { return _isCrewPartiallyVaccinated; }
            set { Set(() => IsCrewPartiallyVaccinated, ref _isCrewPartiallyVaccinated, value); }
        }

        /// <summary>
        /// Plain auto-property, so unlike its neighbours it raises no PropertyChanged when
        /// assigned.
        /// </summary>
        public TravelType? CrewTravelType { get; set; }

        public string NotToBeReEmployedIcon
        {
            get { return _notToBeReEmployedIcon; }
            set { Set(() => NotToBeReEmployedIcon, ref _notToBeReEmployedIcon, value); }
        }

        /// <summary>
        /// Nullable, so it carries three states. Null stays distinct from false, and bindings must
        /// handle it separately.
        /// </summary>
        public bool? IsProcessSucceeded
        {
            get { return _isProcessSucceeded; }
            set { Set(() => IsProcessSucceeded, ref _isProcessSucceeded, value); }
        }

        public ProcessedExperienceResponse CrewProcessedExperience
        {
            // Lazily filled. Each read while the field is still null calls
            // ShowCrewProcessedExperience again.
            get
            {
                if (_crewProcessedExperience == null)
                {
                    ShowCrewProcessedExperience();
                }

                // Returns whatever the field holds once that call has returned. This can still be
                // null if the call did not assign it by then, and the getter itself raises no
                // notification.
                return _crewProcessedExperience;
            }
        }

        public bool IsCrewExperienceLoading
        {
            get { return _isCrewExperienceLoading; }
            set { Set(() => IsCrewExperienceLoading, ref _isCrewExperienceLoading, value); }
        }

        /// <summary>
        /// Needs all three ids to be non-blank. A null, empty or whitespace-only CrewId, VesselId
        /// or RankId makes it false.
        /// </summary>
        public bool CanShowCrewProcessedExperience => !String.IsNullOrWhiteSpace(CrewId) && !String.IsNullOrWhiteSpace(VesselId) && !String.IsNullOrWhiteSpace(RankId);

        #endregion

        #region --- Commands ---
        /// <summary>
        /// Created once on first read and then cached, so repeated bindings share one instance. All
        /// the command properties below follow this pattern. The string command parameter is passed
        /// straight to ShowPlannedRecords.
        /// </summary>
        public RelayCommand<string> ShowPlannedRecordsCommand
        {
            get
            {
                if (_showPlannedRecordsCommand == null)
                    _showPlannedRecordsCommand = new RelayCommand<string>(ShowPlannedRecords);

                return _showPlannedRecordsCommand;
            }
        }
        public RelayCommand<string> ShowCrewRequirementDetails
        {
            get
            {
                if (_showCrewRequirementDetails == null)
                    _showCrewRequirementDetails = new RelayCommand<string>(ShowCrewRequirementData);

                return _showCrewRequirementDetails;
            }
        }

        /// <summary>
        /// No can-execute predicate, so this command is always enabled.
        /// </summary>
        public RelayCommand NavigateToContractCommand
        {
            get
            {
                if (_navigateToContractCommand == null)
                    _navigateToContractCommand = new RelayCommand(NavigateToContract);

                return _navigateToContractCommand;
            }
        }

        /// <summary>
        /// The bool command parameter goes to GetCrewTasksList. CanShowCrewTasksList decides
        /// whether the command is enabled.
        /// </summary>
        public RelayCommand<bool> ShowCrewTasksCommand
        {
            get
            {
                if (_showCrewTasksCommand == null)
                    _showCrewTasksCommand = new RelayCommand<bool>(GetCrewTasksList, CanShowCrewTasksList);

                return _showCrewTasksCommand;
            }
        }

        public RelayCommand CreateWagesContractCommand
        {
            get
            {
                if (_createWagesContractCommand == null)
                    _createWagesContractCommand = new RelayCommand(CreateWagesContract);

                return _createWagesContractCommand;
            }
        }

        public RelayCommand NavigateToPolicyAssigmentTabCommand
        {
            get
            {
                if (_navigateToPolicyAssigmentTabCommand == null)
                    _navigateToPolicyAssigmentTabCommand = new RelayCommand(NavigateToPolicyAssigmentTab);

                return _navigateToPolicyAssigmentTabCommand;
            }
        }

        public RelayCommand ClosePlanningDetailCommand
        {
            get
            {
                if (_closePlanningDetailCommand == null)
                    _closePlanningDetailCommand = new RelayCommand(ClosePlanningDetail);

                return _closePlanningDetailCommand;
            }
        }

        public RelayCommand CloseEndorsedDetailsCommand
        {
            get
            {
                if (_closeEndorsedDetailsCommand == null)
                    _closeEndorsedDetailsCommand = new RelayCommand(CloseEndorsedDetails);

                return _closeEndorsedDetailsCommand;
            }
        }

        public RelayCommand PlanRelieverCommand
        {
            get
            {
                if (_planRelieverCommand == null)
                    _planRelieverCommand = new RelayCommand(PlanReliever);

                return _planRelieverCommand;
            }
        }

        /// <summary>
        /// Enabled only while CanShowLineupAttachment returns true for this row.
        /// </summary>
        public RelayCommand ShowLineupAttachmentCommand
        {
            get
            {
                if (_showLineupAttachmentCommand == null)
                    _showLineupAttachmentCommand = new RelayCommand(ShowLineupAttachment, CanShowLineupAttachment);

                return _showLineupAttachmentCommand;
            }
        }

        public RelayCommand<string> GetPlanningStatusCommand
        {
            get
            {
                if (_getPlanningStatusCommand == null)
                    _getPlanningStatusCommand = new RelayCommand<string>(GetPlanningStatus);

                return _getPlanningStatusCommand;
            }
        }

        /// <summary>
        /// Builds its command into _showTorvalixApproverDetailsCommand despite the property's name.
        /// CanShowApproverDetails decides whether it is enabled.
        /// </summary>
        public RelayCommand ShowApproverDetailsCommand
        {
            get
            {
                if (_showTorvalixApproverDetailsCommand == null)
                    _showTorvalixApproverDetailsCommand = new RelayCommand(ShowApproverDetails, CanShowApproverDetails);
                return _showTorvalixApproverDetailsCommand;
            }
        }


        /// <summary>
        /// Enabled through CanShowRelieverTravelStatusCmd, a method distinct from the
        /// CanShowRelieverTravelStatus flag property, though it may read that flag.
        /// </summary>
        public RelayCommand ShowRelieverTravelStatusCommand
        {
            get
            {
                if (_showRelieverTravelStatusCommand == null)
                    _showRelieverTravelStatusCommand = new RelayCommand(ShowRelieverTravelStatus, CanShowRelieverTravelStatusCmd);

                return _showRelieverTravelStatusCommand;
            }
        }

        /// <summary>
        /// Enabled through CanShowOnboardTravelStatusCmd, paired with the onboard flag in the same
        /// way as the reliever command.
        /// </summary>
        public RelayCommand ShowOnboardTravelStatusCommand
        {
            get
            {
                if (_showOnboardTravelStatusCommand == null)
                    _showOnboardTravelStatusCommand = new RelayCommand(ShowOnboardTravelStatus, CanShowOnboardTravelStatusCmd);

                return _showOnboardTravelStatusCommand;
            }
        }
        public RelayCommand NavigateToLineupTabCommand
        {
            get
            {
                if (_navigateToLineupTabCommand == null)
                    _navigateToLineupTabCommand = new RelayCommand(NavigateToLineupTab);

                return _navigateToLineupTabCommand;
            }
        }
        #endregion

        #region --- Constructors ---

        /// <summary>
        /// Runs the two-argument constructor first, so the wrapper and navigation setup are
        /// complete before the callback is stored and the message subscription is added.
        /// </summary>
        public CrewListDetailViewModel(CrewListDetail entity, INavigationContext navigationContext, Action onIsCrewSelectedChanged)
            : this(entity, navigationContext)
        {
            // Kept for later use, and may be null if the caller passes none.
            _onIsCrewSelectedChanged = onIsCrewSelectedChanged;
            // Delivery happens only for CrewContractDetailMain messages sent through
            // Messenger.Default with exactly this token string. A different token or a plain send
            // without one does not reach OnLineUpCrewContractDetailsUpdated. The row itself is the
            // registered recipient.
            Messenger.Default.Register<CrewContractDetailMain>(this, "LineupCrewContractDetailsRefeshToken", OnLineUpCrewContractDetailsUpdated);
        }

        #endregion
    }
}
