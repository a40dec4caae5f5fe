/*
 * Shows one hazardous-occurrence report as a set of tabs, chosen by the report's kind and by the
 * user's module security keys. Refresh drives it. It resolves the report from a string or an
 * object, disposes the old tabs and position, and starts three loads at once: the vessel header,
 * the vessel's status statistics and the linked work order history. Those loads fill
 * _isVesselInManagement, _linkedWorkOrderHistoryList and _linkedPmsLibraryIds, which the tab
 * constructors read, so Initialise and tab building only run after all three finish. Refresh then
 * sets the comment labels, the submission hint and, outside vessel view, the page URL. Cleanup
 * releases every child view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Contracts = EvraTo.Contracts.Custom.HazardousOccurrences;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.HazOcs.ViewModel.Start.Actions;
using EvraTo.Framework.HazOcs.ViewModel.Start.Attachments;
using EvraTo.Framework.HazOcs.ViewModel.Start.AuditLog;
using EvraTo.Framework.HazOcs.ViewModel.Start.Causation;
using EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails;
using EvraTo.Framework.HazOcs.ViewModel.Start.Illness.CrewIllness;
using EvraTo.Framework.HazOcs.ViewModel.Start.Illness.PassengerIllness;
using EvraTo.Framework.HazOcs.ViewModel.Start.Illness.ThirdPartyIllness;
using EvraTo.Framework.HazOcs.ViewModel.Start.Links;
using EvraTo.Framework.HazOcs.ViewModel.Start.Notification;
using EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.CrewAccident;
using EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.PassengerAccident;
using EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.ThirdPartyDetail;
using EvraTo.Framework.HazOcs.ViewModel.Start.Summary;
using EvraTo.Framework.HazOcs.ViewModel.Start.VChat;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    /// <summary>
    /// Detail view whose report is IncidentParameter. InitialiseItems supplies the tab collection,
    /// which Refresh reads back through Items after Initialise.
    /// </summary>
    public class StartDetailViewModel : DetailViewModel<HazOccPreviewResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// Copied from the report on each Refresh that has one. When true, SetSelectedTab opens the
        /// Actions tab.
        /// </summary>
        private bool _isFromPendingActions;
        /// <summary>
        /// PMS library ids taken from the linked work order history. Only the passenger, third
        /// party and crew accident branches pass them to the Causation tab. The field is null when
        /// there is no history.
        /// </summary>
        private List<string> _linkedPmsLibraryIds;
        /// <summary>
        /// Filled by GetLinkedWorkOrderHistory only when the report is an accident and has a vessel
        /// id. It is given to the Summary tab in the three accident branches.
        /// </summary>
        private List<WorkOrderHistoryResponse> _linkedWorkOrderHistoryList;
        /// <summary>
        /// Always the sum of the in-review, draft and closed counts. UpdateTotalLegendValue sets
        /// it.
        /// </summary>
        private int _totalLegendValue;
        private int _draftLegendValue;
        private string _draftLegend;
        private int _inReviewLegendValue;
        /// <summary>
        /// Backing field of InReviewLegend.
        /// </summary>
        private string _inReviewLegentd;
        private int _closedLegendValue;
        private string _closedLegend;
        /// <summary>
        /// The report being shown. Methods read it either through this field or through
        /// IncidentParameter, so a null check on either guards the same value.
        /// </summary>
        private HazOccPreviewResponseViewModel _incidentParameter;
        private VesselPostionViewModel _vesselNextPosition;
        private SpecialisedObservableCollection<MenuItem> _reportActions;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isAwaitingCompletionLabelVisible;
        private bool _showReopenComment;
        private bool _isSubmissionCommentVisible;
        private string _submissionComment;
        /// <summary>
        /// Set by SetVesselInManagement after the header detail loads. Almost every tab constructor
        /// receives it, so it must be settled before InitialiseItems runs.
        /// </summary>
        private bool _isVesselInManagement;
        private UserMenuItem _selectedVessel;
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        private RelayCommand _showReopenCommentCommand;
        private RelayCommand _navigateToGuidanceDocumentCommand;
        /// <summary>
        /// True until the first Initialise call, or until a Refresh that finds no report.
        /// </summary>
        private bool _isInitialLoad = true;

        #endregion

        #region Properties

        /// <summary>
        /// Bound flag for the first load. Initialise and Refresh clear it, and nothing sets it back
        /// to true.
        /// </summary>
        public bool IsInitialLoad { get => _isInitialLoad; set => Set(() => IsInitialLoad, ref _isInitialLoad, value); }

        /// <summary>
        /// Total report count shown with the status legends.
        /// </summary>
        public int TotalLegendValue { get => _totalLegendValue; set => Set(() => TotalLegendValue, ref _totalLegendValue, value); }

        public int DraftLegendValue { get => _draftLegendValue; set => Set(() => DraftLegendValue, ref _draftLegendValue, value); }

        public string DraftLegend { get => _draftLegend; set => Set(() => DraftLegend, ref _draftLegend, value); }

        public int InReviewLegendValue { get => _inReviewLegendValue; set => Set(() => InReviewLegendValue, ref _inReviewLegendValue, value); }

        public string InReviewLegend { get => _inReviewLegentd; set => Set(() => InReviewLegend, ref _inReviewLegentd, value); }

        public int ClosedLegendValue { get => _closedLegendValue; set => Set(() => ClosedLegendValue, ref _closedLegendValue, value); }

        public string ClosedLegend { get => _closedLegend; set => Set(() => ClosedLegend, ref _closedLegend, value); }

        /// <summary>
        /// Report being shown. Refresh replaces it when given a non-null parameter, and Cleanup
        /// disposes it.
        /// </summary>
        public HazOccPreviewResponseViewModel IncidentParameter { get => _incidentParameter; set => Set(() => IncidentParameter, ref _incidentParameter, value); }

        public VesselPostionViewModel VesselNextPosition { get => _vesselNextPosition; set => Set(() => VesselNextPosition, ref _vesselNextPosition, value); }

        /// <summary>
        /// Menu of report actions. Each Refresh with a report clears it, and Cleanup disposes it.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ReportActions { get => _reportActions; set => Set(() => ReportActions, ref _reportActions, value); }

        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }

        /// <summary>
        /// Shown for in-review incident, accident or illness reports whose severity is not NA.
        /// </summary>
        public bool IsAwaitingCompletionLabelVisible { get => _isAwaitingCompletionLabelVisible; set => Set(() => IsAwaitingCompletionLabelVisible, ref _isAwaitingCompletionLabelVisible, value); }

        /// <summary>
        /// True when the report was reopened by someone and is not completed.
        /// SetCommentsVisibilities computes it.
        /// </summary>
        public bool ShowReopenComment { get => _showReopenComment; set => Set(() => ShowReopenComment, ref _showReopenComment, value); }

        public bool IsSubmissionCommentVisible { get => _isSubmissionCommentVisible; set => Set(() => IsSubmissionCommentVisible, ref _isSubmissionCommentVisible, value); }

        /// <summary>
        /// One of two fixed hint texts, chosen by SetSubmissionComment.
        /// </summary>
        public string SubmissionComment { get => _submissionComment; set => Set(() => SubmissionComment, ref _submissionComment, value); }

        /// <summary>
        /// Read-only for binding. SetVesselInManagement raises its change notification by hand.
        /// </summary>
        public bool IsVesselInManagement => _isVesselInManagement;

        /// <summary>
        /// Built from the report on Refresh. Identifier takes the report's Identifier and
        /// DisplayText takes its vessel name.
        /// </summary>
        public UserMenuItem SelectedVessel { get => _selectedVessel; set => Set(() => SelectedVessel, ref _selectedVessel, value); }

        /// <summary>
        /// Created on the first use of NavigateToGuidanceDocumentCommand and kept until Cleanup.
        /// </summary>
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail { get => _guidanceDocumentDetail; set => Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }

        #endregion

        #region Commands

        /// <summary>
        /// Built lazily on first access. Cleanup nulls the field, so the next access creates a new
        /// command.
        /// </summary>
        public RelayCommand ShowReopenCommentCommand => _showReopenCommentCommand
            ?? (_showReopenCommentCommand = new RelayCommand(ShowReopenCommentDetail));

        public RelayCommand NavigateToGuidanceDocumentCommand => _navigateToGuidanceDocumentCommand
            ?? (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument));

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves IncidentParameter null. Nothing loads until Refresh is called.
        /// </summary>
        public StartDetailViewModel(INavigationContext context) : base(context) { }

        /// <summary>
        /// Refresh is async void, so this constructor returns before the header, statistics and
        /// history loads finish.
        /// </summary>
        public StartDetailViewModel(INavigationContext context, object filter) : base(context)
        {
            Refresh(filter);
        }

        /// <summary>
        /// Design-time constructor. It loads a sample report only when running in the designer.
        /// </summary>
        public StartDetailViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Sample report with a fixed status and type so the designer has data to render.
                Refresh(new HazOccPreviewResponseViewModel(new Contracts::HazOccPreviewResponse
                {
                    ReportDate = DateTime.Now,
                    Status = "C",
                    Type = "Accident"
                }, NavigationContext));
            }
        }

        #endregion

        #region Methods and Events

        /// <summary>
        /// Returns null when there is no report or no IncidentCommon. Otherwise the first true kind
        /// flag picks the branch, in this order: passenger accident, third party accident, crew
        /// accident, observation, incident, crew illness, third party illness, passenger illness,
        /// then a fallback. Every branch starts with Summary and ends with AuditLog. The VChat tab,
        /// when present, goes just before AuditLog.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (_incidentParameter == null || _incidentParameter.IncidentCommon == null)
                return null;

            // Built once here and shared by whichever branch runs. It is null when the report or
            // the VChat key is missing.
            TabItemViewModel<HazOccPreviewResponseViewModel> hazoccVChat = GetHazoccVChatTab();

            // Passenger accident: the personal details tab needs any one of three keys, and Event
            // Details needs any one of four keys.
            if (IncidentParameter.IncidentCommon.IsPassengerAccident)
            {
                // Only the accident branches give Summary the linked work order history.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement)
                        {
                            LinkedWorkOrderHistoryList = _linkedWorkOrderHistoryList
                        });

                // Any one of these three keys unlocks the passenger personal details tab.
                if (VMService.ModuleService.GetSecurityKey("HazOcs", "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "86E71137-A0CC-47E2-8EF6-4AF823A38B75").Permission
                    || VMService.ModuleService.GetSecurityKey("HazOcs", "576919BC-40CD-4AB2-B0CD-302892D83741").Permission)
                    tabs.Add(new PassengerPersonalDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                // Any one of these four keys unlocks Event Details. The same four-key test appears
                // in every branch that can show that tab.
                if (VMService.ModuleService.GetSecurityKey("HazOcs", "9C2FBF3E-82A1-4752-8598-977B44A52845").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "DADB6826-C70A-4203-B5DC-0B7A0545EBC9").Permission
                   || VMService.ModuleService.GetSecurityKey("HazOcs", "71CDA82E-6255-45E6-8133-ED8C2425F1FC").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "299F2B76-6C85-4BE9-9B24-EA4A7E533442").Permission)
                    tabs.Add(new EventDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                // Causation is added without a permission check and receives the PMS library ids
                // from the work order history.
                tabs.Add(new CausationTabViewModel(NavigationContext, _isVesselInManagement, _linkedPmsLibraryIds));

                // A single key controls the Actions tab. SetSelectedTab can only select Actions
                // when this key passes.
                if (VMService.ModuleService.GetSecurityKey("HazOcs", "2D49C37A-7204-4D88-B735-04B0C2F12276").Permission)
                    tabs.Add(new ActionsTabViewModel(NavigationContext, _isVesselInManagement));

                // Attachments and Notification are always added here, without permission checks.
                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new NotificationTabViewModel(NavigationContext, _isVesselInManagement));

                // The Links tab depends on one key. That key is checked the same way in every
                // branch.
                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                // AuditLog is added in every branch and is always the last tab.
                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else if (IncidentParameter.IncidentCommon.IsThirdPartyAccident)
            {
                // Third party accident: same tab order as the passenger branch, but the personnel
                // tab checks only the first of the three keys.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement)
                        {
                            LinkedWorkOrderHistoryList = _linkedWorkOrderHistoryList
                        });

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission)
                    tabs.Add(new ThirdPartyPersonelDetailTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "9C2FBF3E-82A1-4752-8598-977B44A52845").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "DADB6826-C70A-4203-B5DC-0B7A0545EBC9").Permission
                    || VMService.ModuleService.GetSecurityKey("HazOcs", "71CDA82E-6255-45E6-8133-ED8C2425F1FC").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "299F2B76-6C85-4BE9-9B24-EA4A7E533442").Permission)

                    tabs.Add(new EventDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new CausationTabViewModel(NavigationContext, _isVesselInManagement, _linkedPmsLibraryIds));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "2D49C37A-7204-4D88-B735-04B0C2F12276").Permission)
                    tabs.Add(new ActionsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new NotificationTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else if (IncidentParameter.IncidentCommon.IsCrewAccident)
            {
                // Crew accident: same keys and tab order as the passenger accident branch, with
                // the crew accident tab in second place.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement)
                        {
                            LinkedWorkOrderHistoryList = _linkedWorkOrderHistoryList
                        });

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "86E71137-A0CC-47E2-8EF6-4AF823A38B75").Permission
                    || VMService.ModuleService.GetSecurityKey("HazOcs", "576919BC-40CD-4AB2-B0CD-302892D83741").Permission)
                    tabs.Add(new CrewAccidentTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "9C2FBF3E-82A1-4752-8598-977B44A52845").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "DADB6826-C70A-4203-B5DC-0B7A0545EBC9").Permission
                    || VMService.ModuleService.GetSecurityKey("HazOcs", "71CDA82E-6255-45E6-8133-ED8C2425F1FC").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "299F2B76-6C85-4BE9-9B24-EA4A7E533442").Permission)
                    tabs.Add(new EventDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new CausationTabViewModel(NavigationContext, _isVesselInManagement, _linkedPmsLibraryIds));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "2D49C37A-7204-4D88-B735-04B0C2F12276").Permission)
                    tabs.Add(new ActionsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new NotificationTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else if (IncidentParameter.IncidentCommon.IsObservation)
            {
                // Observation: Summary and Attachments only, plus Links, VChat and AuditLog. There
                // is no Event Details, Causation, Actions or Notification tab.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement),
                        new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else if (IncidentParameter.IncidentCommon.IsIncident)
            {
                // Incident: like the accident branches, but with no personnel tab, and Causation
                // receives null ids.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "9C2FBF3E-82A1-4752-8598-977B44A52845").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "DADB6826-C70A-4203-B5DC-0B7A0545EBC9").Permission
                    || VMService.ModuleService.GetSecurityKey("HazOcs", "71CDA82E-6255-45E6-8133-ED8C2425F1FC").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "299F2B76-6C85-4BE9-9B24-EA4A7E533442").Permission)
                    tabs.Add(new EventDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new CausationTabViewModel(NavigationContext, _isVesselInManagement, null));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "2D49C37A-7204-4D88-B735-04B0C2F12276").Permission)
                    tabs.Add(new ActionsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new NotificationTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else if (IncidentParameter.IncidentCommon.IsCrewIllness)
            {
                // Crew illness: each of the three keys unlocks one tab on its own, instead of any
                // one key unlocking a single combined tab.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission)
                    tabs.Add(new CrewPersonalDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "86E71137-A0CC-47E2-8EF6-4AF823A38B75").Permission)
                    tabs.Add(new CrewTreatmentTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "576919BC-40CD-4AB2-B0CD-302892D83741").Permission)
                    tabs.Add(new CrewDoctorsReportTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new NotificationTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else if (IncidentParameter.IncidentCommon.IsThirdPartyIllness)
            {
                // Third party illness: one details tab behind the first key, then the common tabs.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission)
                    tabs.Add(new ThirdPartyIllnessDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new NotificationTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else if (IncidentParameter.IncidentCommon.IsPassengerIllness)
            {
                // Passenger illness: the same three-key split as crew illness, with passenger tab
                // view models.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "80497341-0396-4AB4-AC53-339CDB6F01E8").Permission)
                    tabs.Add(new PassengerIllnessDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "86E71137-A0CC-47E2-8EF6-4AF823A38B75").Permission)
                    tabs.Add(new PassengerIllnessTreatmentTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "576919BC-40CD-4AB2-B0CD-302892D83741").Permission)
                    tabs.Add(new PassengerIllnessDoctorsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new NotificationTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
            else
            {
                // Fallback for any other kind: like the incident branch but without a Notification
                // tab.
                var tabs = new TabCollectionViewModel(NavigationContext,
                        new SummaryTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "9C2FBF3E-82A1-4752-8598-977B44A52845").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "DADB6826-C70A-4203-B5DC-0B7A0545EBC9").Permission
                    || VMService.ModuleService.GetSecurityKey("HazOcs", "71CDA82E-6255-45E6-8133-ED8C2425F1FC").Permission || VMService.ModuleService.GetSecurityKey("HazOcs", "299F2B76-6C85-4BE9-9B24-EA4A7E533442").Permission)
                    tabs.Add(new EventDetailsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new CausationTabViewModel(NavigationContext, _isVesselInManagement, null));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "2D49C37A-7204-4D88-B735-04B0C2F12276").Permission)
                    tabs.Add(new ActionsTabViewModel(NavigationContext, _isVesselInManagement));

                tabs.Add(new AttachmentsTabViewModel(NavigationContext, _isVesselInManagement));

                if (VMService.ModuleService.GetSecurityKey("HazOcs", "A9656744-5DE1-4AEF-A4A2-6E11F4AEF978").Permission)
                    tabs.Add(new HazoccLinksTabViewModel(NavigationContext, _isVesselInManagement));

                if (hazoccVChat != null)
                    tabs.Add(hazoccVChat);

                tabs.Add(new AuditLogTabViewModel(NavigationContext));

                return tabs;
            }
        }

        /// <summary>
        /// Called only from GetLinkedWorkOrderHistory with the PmsLibraryPjbId of each history
        /// entry. Null ids from entries are kept in the copied list.
        /// </summary>
        private void SetLinkedPmsLibraryPjbIds(List<string> pjbIds)
        {
            // A null or empty list clears the ids from an earlier load. Otherwise the field takes a
            // copy of the list, not the caller's instance.
            if (pjbIds != null && pjbIds.Any())
            {
                if (_linkedPmsLibraryIds == null)
                {
                    _linkedPmsLibraryIds = new List<string>();
                }

                _linkedPmsLibraryIds = pjbIds.ToList();
            }
            else
            {
                _linkedPmsLibraryIds = null;
            }
        }

        /// <summary>
        /// Needs a report and the VChat key. Vessel view gets the vessel variant. Both variants are
        /// keyed by the report Identifier.
        /// </summary>
        private TabItemViewModel<HazOccPreviewResponseViewModel> GetHazoccVChatTab()
        {
            if (_incidentParameter == null || !VMService.ModuleService.GetSecurityKey("HazOcs", "EBE8E7C2-7E57-4677-B55D-7EDB82809747").Permission)
                return null;

            if (IsVesselView)
                return new HazoccVesselVChatTabViewModel(NavigationContext, _incidentParameter.Identifier);
            else
                return new HazoccVChatTabViewModel(NavigationContext, _incidentParameter.Identifier);
        }

        /// <summary>
        /// Tabs are built only when a report exists. Without one, Items stays as it was, and
        /// CleanupItems has already run during Refresh.
        /// </summary>
        public override void Initialise()
        {
            if (IsInitialLoad)
                IsInitialLoad = false;

            if (IncidentParameter != null)
                base.Initialise();
        }

        /// <summary>
        /// Publishes the report as the current page source. The page tags are a four-value tuple:
        /// vessel id, identifier, and the ship reference number and vessel name from Entity. The
        /// navigation params copy the report's key fields.
        /// </summary>
        private void SetURLImplementation()
        {
            // The null fallbacks never apply in practice, because Refresh only calls this method
            // when IncidentParameter is set.
            var tags = ((IncidentParameter != null) ?
                IncidentParameter.VesselId : string.Empty,
                ((IncidentParameter != null) ? IncidentParameter.Identifier : string.Empty),
                ((IncidentParameter != null) ? IncidentParameter.Entity.ShipReferenceNumber : string.Empty),
                ((IncidentParameter != null) ? IncidentParameter.Entity.VesselName : string.Empty));

            // When there is no report the dictionary stays empty. The two show flags are always
            // set to false.
            var param = new Dictionary<string, object>();
            if (IncidentParameter != null)
            {
                param.Add("Identifier", IncidentParameter.Identifier);
                param.Add("VesselName", IncidentParameter.VesselName);
                param.Add("Type", IncidentParameter.Type);
                param.Add("ShipReferenceNumber", IncidentParameter.ShipReferenceNumber);
                param.Add("VesselId", IncidentParameter.VesselId);
                param.Add("StatusId", IncidentParameter.StatusId);
                param.Add("ActualSeverityId", IncidentParameter.ActualSeverityId);
                param.Add("ReopenAuthorisedBy", IncidentParameter.ReopenAuthorisedBy);
                param.Add("CategoryId", IncidentParameter.CategoryId);
                param.Add("IncidentCommon", IncidentParameter.IncidentCommon);
                param.Add("showTags", false);
                param.Add("showUtc", false);
            }

            // The module and view names come from the navigation service, so the URL points back
            // to this start detail view.
            SetURL(new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(tags),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = VMService.ModuleNavigationService.HazOcs.ModuleName,
                    ViewName = VMService.ModuleNavigationService.HazOcs.StartDetailView,
                    Param = param
                }
            });
        }

        /// <summary>
        /// Order matters here. The report must be resolved and the old state disposed before the
        /// loads start, and all three loads must finish before Initialise builds tabs from the
        /// values they set.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // A null parameter keeps the current report, so Refresh(null) reloads the same report.
            if (parameter != null)
            {
                // A string is parsed into a new view model by ContextDataHelper. Any other type is
                // cast with as, so an object of an unexpected type leaves the report null.
                if (parameter is string)
                    IncidentParameter = ContextDataHelper.GetAllSourceParameters(new HazOccPreviewResponseViewModel(), parameter as string) as HazOccPreviewResponseViewModel;
                else
                    IncidentParameter = parameter as HazOccPreviewResponseViewModel;
            }

            // Old tabs and the next-position view model are disposed before the new load.
            CleanupItems();
            CleanupPosition();

            // One slot, holding the report Identifier. It stays a null entry when there is no
            // report.
            var contextParams = new string[1];
            if (IncidentParameter != null)
            {
                _isFromPendingActions = IncidentParameter.IsFromPendingActions;
                contextParams[0] = IncidentParameter.Identifier;
                SelectedVessel = new UserMenuItem
                {
                    Identifier = IncidentParameter.Identifier,
                    DisplayText = IncidentParameter.VesselName
                };
            }

            ContextDataHelper.SetCurrentContextData(contextParams);

            // Cancels the previous load's token before creating a new one. The statistics and work
            // order loads take the token; the header load does not.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Runs the three loads at once. InitialiseItems depends on the vessel-in-management
            // flag, the history list and the library ids that these tasks set.
            await Task.WhenAll(new List<Task>
                        {
                            GetVesselHeaderDetail(),
                            GetStatistics(token),
                            GetLinkedWorkOrderHistory(token),
                        });

            Initialise();

            // Must run after Initialise, because it searches the freshly built Items for the
            // Actions tab.
            SetSelectedTab(Items);

            // With a report, the action menu is emptied. Without one, only the first-load flag is
            // cleared.
            if (IncidentParameter != null)
            {
                if (ReportActions != null)
                    ReportActions.Clear();
            }
            else
                IsInitialLoad = false;

            // SetSubmissionComment reads IsSubmissionCommentVisible, so the visibility flags must
            // be set first.
            SetCommentsVisibilities();

            SetSubmissionComment();

            // The page URL is only set outside vessel view.
            if (IncidentParameter != null && !IsVesselView)
                SetURLImplementation();

            base.Refresh(parameter);
        }

        /// <summary>
        /// Matches the exact ActionsTabViewModel type, so subclasses are not selected. It stops at
        /// the first match, and does nothing when the Actions key hid that tab.
        /// </summary>
        private void SetSelectedTab(INavigationChildCollection items)
        {
            if (_isFromPendingActions && items != null)
                foreach (var item in items)
                    if (item.GetType() == typeof(ActionsTabViewModel))
                    {
                        ((ActionsTabViewModel)item).IsSelected = true;
                        break;
                    }
        }
        /// <summary>
        /// Example: an accident report that is in review, with a severity other than NA, shows the
        /// awaiting-completion label. A draft of the same report instead shows the submission
        /// comment. The reopen flags need a non-blank ReopenAuthorisedBy and a status other than
        /// completed.
        /// </summary>
        private void SetCommentsVisibilities()
        {
            if (IncidentParameter != null)
            {
                var isDraft = IncidentParameter.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Draft);
                var isCompleted = IncidentParameter.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Completed);
                var isStatusSeverityNA = IncidentParameter.ActualSeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.NA);
                var isInReview = IncidentParameter.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.InReview);

                IsAwaitingCompletionLabelVisible = (IsReportIncidentOrAccident() || IsReportIllness()) && isInReview && !isStatusSeverityNA;

                // Keeps IncidentCommon.IsReopened equal to ShowReopenComment, so child views see
                // the same reopen state.
                if (IncidentParameter.IncidentCommon != null)
                    IncidentParameter.IncidentCommon.IsReopened = !isCompleted && !string.IsNullOrWhiteSpace(IncidentParameter.ReopenAuthorisedBy);

                ShowReopenComment = !isCompleted && !string.IsNullOrWhiteSpace(IncidentParameter.ReopenAuthorisedBy);

                // Drafts of the five checked types (incident, accident, illness, near miss and
                // observation) show the submission comment. Other types never do.
                IsSubmissionCommentVisible = isDraft && ((IsReportIncidentOrAccident()
                    || IsReportNearMissOrObservation()) || IsReportIllness());
            }
        }

        /// <summary>
        /// When the comment is hidden, the earlier SubmissionComment text is left unchanged.
        /// Example: a draft whose severity is NoOfficeReview, or whose category is SEC065, gets the
        /// complete-without-review text; any other draft gets the needs-review text.
        /// </summary>
        private void SetSubmissionComment()
        {
            if (IncidentParameter != null && IsSubmissionCommentVisible)
            {
                var isSevirity = (IncidentParameter.ActualSeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.NoOfficeReview));
                var isCategory = (IncidentParameter.CategoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.SEC065));

                SubmissionComment = isSevirity || isCategory ? "Can be set to complete without office review" : "Needs to be submitted for review and completion in office";
            }
        }
        /// <summary>
        /// Each of these type checks compares TypeId with an enum key value, and each returns false
        /// when there is no report.
        /// </summary>
        private bool IsReportIncidentOrAccident()
        {
            return IncidentParameter != null && (IncidentParameter.TypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.Incident)
                    || IncidentParameter.TypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.Accident));
        }
        private bool IsReportIllness()
        {
            return IncidentParameter != null && (IncidentParameter.TypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.Illness));
        }

        private bool IsReportNearMissOrObservation()
        {
            return IncidentParameter != null && (IncidentParameter.TypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.Observation)
                    || IncidentParameter.TypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.NearMiss));
        }

        /// <summary>
        /// Disposes the current tabs but leaves Items assigned.
        /// </summary>
        private void CleanupItems()
        {
            if (Items != null)
                Items.Cleanup();
        }

        /// <summary>
        /// Disposes the position view model and nulls the property, so bindings see it cleared.
        /// </summary>
        private void CleanupPosition()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
        }

        /// <summary>
        /// The header is created once and reused on later refreshes. The SelectedVesselChanged
        /// callback is attached only at creation, while VesselId is updated on every call.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                VesselHeaderDetail.ShowCraftDetails = true;
                if (_incidentParameter != null && _incidentParameter.OnSelectedCraftChanged != null)
                    VesselHeaderDetail.SelectedVesselChanged = _incidentParameter.OnSelectedCraftChanged;
            }
            VesselHeaderDetail.VesselId = _incidentParameter?.VesselId;

            AddIsBusy();
            // SetVesselInManagement runs only after RefreshDetail completes, because it reads the
            // loaded VesselDetail.
            await VesselHeaderDetail.RefreshDetail();
            SetVesselInManagement();
            RemoveIsBusy();
        }

        /// <summary>
        /// Leaves the flag unchanged when no vessel detail was loaded. Examples: with no start and
        /// no end, the vessel is not in management. An end before now makes it false, and so does a
        /// start after now. A start last year with no end gives true. No start with an end next
        /// year also gives true, because comparing a null start with now yields false.
        /// </summary>
        private void SetVesselInManagement()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                if ((VesselHeaderDetail.VesselDetail.MangagementEnd == null && VesselHeaderDetail.VesselDetail.MangagementStart == null)
                    || (VesselHeaderDetail.VesselDetail.MangagementEnd != null && VesselHeaderDetail.VesselDetail.MangagementEnd < DateTime.Now)
                    || (VesselHeaderDetail.VesselDetail.MangagementStart > DateTime.Now))
                {
                    _isVesselInManagement = false;
                }
                else
                {
                    _isVesselInManagement = true;
                }
                RaisePropertyChanged(() => IsVesselInManagement);
            }
        }

        /// <summary>
        /// A cancelled or skipped load leaves statistics null. SetLegends still runs, so the total
        /// is recomputed from the existing counts.
        /// </summary>
        private async Task GetStatistics(CancellationToken token)
        {
            AddIsBusy();
            List<Contracts::HazOccStatistics> statistics = null;
            try
            {
                if (_incidentParameter != null && !string.IsNullOrWhiteSpace(_incidentParameter.VesselId))
                    statistics = await VMService.DataService.VesselHazoccService.GetHazOccStatistics(_incidentParameter.VesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            SetLegends(statistics);
        }
        /// <summary>
        /// A status missing from the list keeps its earlier count and label. Example: on a first
        /// load with InReview 3 and Draft 2 but no Completed entry, the total is 3 + 2 + 0 = 5.
        /// </summary>
        private void SetLegends(List<Contracts::HazOccStatistics> statistics)
        {
            if (statistics != null && statistics.Any())
            {
                if (statistics.Any(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.InReview)))
                {
                    InReviewLegendValue = statistics.FirstOrDefault(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.InReview)).TotalReports;
                    InReviewLegend = statistics.FirstOrDefault(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.InReview)).Status;
                }
                if (statistics.Any(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.Draft)))
                {
                    DraftLegendValue = statistics.FirstOrDefault(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.Draft)).TotalReports;
                    DraftLegend = statistics.FirstOrDefault(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.Draft)).Status;
                }
                if (statistics.Any(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.Completed)))
                {
                    ClosedLegendValue = statistics.FirstOrDefault(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.Completed)).TotalReports;
                    ClosedLegend = statistics.FirstOrDefault(stat => stat.ImsId == EnumsHelper.GetKeyValue(HazOccReportStatus.Completed)).Status;
                }
            }

            UpdateTotalLegendValue();
        }

        private void UpdateTotalLegendValue()
        {
            TotalLegendValue = InReviewLegendValue + DraftLegendValue + ClosedLegendValue;
        }

        /// <summary>
        /// Passes the whole report to the navigation service. It does nothing when there is no
        /// report.
        /// </summary>
        private void ShowReopenCommentDetail()
        {
            if (IncidentParameter != null)
                VMService.ModuleNavigationService.HazOcs.NavigateToShowReopenComment(NavigationContext, IncidentParameter);
        }

        /// <summary>
        /// Only creates the guidance detail view model on the first call, with fixed
        /// safety-document parameters. Later calls change nothing.
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.Documentation,
                    Category = DocumentCategory.Safety,
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.Default),
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Default),
                    EtxId = "GLAS00000129",
                });
            }
        }

        #endregion

        #region WorkOrder Methods and Events

        /// <summary>
        /// Runs only for accident reports. The request names this report as the source of an
        /// accident association with linked modules.
        /// </summary>
        private async Task GetLinkedWorkOrderHistory(CancellationToken token)
        {
            if (IncidentParameter != null && IncidentParameter.IncidentCommon != null && IncidentParameter.IncidentCommon.IsAccident)
            {
                AddIsBusy();
                var request = new LinkedModuleDetailRequest()
                {
                    SourceId = _incidentParameter.Identifier,
                    VesselId = _incidentParameter.VesselId,
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Accident),
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.vesselhazocc),
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.vessellinkedmodule),
                    IsSource = true
                };

                try
                {
                    // The request is never null at this point. A blank VesselId skips the call,
                    // and the earlier list is kept.
                    if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                        _linkedWorkOrderHistoryList = await VMService.DataService.VesselPMSService.GetLinkedWorkOrderHistory(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // The history refreshes the PMS library ids passed to the Causation tabs.
                SetLinkedPmsLibraryPjbIds(_linkedWorkOrderHistoryList?.Select(x => x.PmsLibraryPjbId).ToList());
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Disposes the report and every child view model, then nulls them. After this,
        /// Refresh(null) has no report to reload.
        /// </summary>
        public override void Cleanup()
        {
            if (IncidentParameter != null)
            {
                IncidentParameter.Cleanup();
                IncidentParameter = null;
            }

            CleanupPosition();

            if (_reportActions != null)
            {
                _reportActions.Cleanup();
                _reportActions = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if(_guidanceDocumentDetail != null)
            {
                _guidanceDocumentDetail.Cleanup();
                _guidanceDocumentDetail = null;
            }
            // The lazy command getters rebuild these commands if the view is used again.
            _showReopenCommentCommand = null;
            _navigateToGuidanceDocumentCommand = null;

            // The id and history lists are emptied before being dropped.
            if(_linkedPmsLibraryIds !=null)
            {
                _linkedPmsLibraryIds.Clear();
                _linkedPmsLibraryIds = null;
            }

            if(_linkedWorkOrderHistoryList!=null)
            {
                _linkedWorkOrderHistoryList.Clear();
                _linkedWorkOrderHistoryList = null;
            }

            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }

        #endregion
    }
}
