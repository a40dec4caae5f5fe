/*
 * Supplies the commands, travel-column visibility flags and constructors for the operations tab of
 * the mobilisation overview. Each command is built on first read and cached, and most handlers act
 * on SelectedMobilisationCell and do nothing when it is null. They either navigate through
 * VMService.ModuleNavigationService or send a SelectionMessage over the MvvmLight messenger.
 * ShowTravelDetails stores the clicked travel count type in _travelSummarySelectedCountType and
 * calls UpdateTravelFlag so the derived column flags refresh. It then toggles the travel
 * selection, clears the other section flags, builds an export file name and loads details through
 * GetTravelDetails.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Crew.Enums;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;

using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

using System.Windows;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Resource.Custom;


using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Crew;
using Unity;
using CommonServiceLocator;
using EvraTo.Framework.Resource.Helper;
using Telerik.Windows.Controls.Charting;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource.Wrapper;
using Telerik.Windows.Controls.Map;
using System.Windows.Controls;
using EvraTo.Framework.Resource.View.Controls;
using Telerik.Windows.Controls.Input;
using System.ComponentModel;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModel;
#endregion Imports

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    public partial class MobilisationOverviewOperationsViewModel: TabItemViewModel<MobilisationTabRefreshParameter>
    {
        // To "switch" between Current Day, Plus Two Sailing Blocks, Plus One Month and Plus Three Months Filtering.
        private TravelSummaryFilterDays _currentTravelDaysSelected = TravelSummaryFilterDays.Fortnight;

        #region Bindable Public Properties

        /// <summary>
        /// Set from MvvmLight raises PropertyChanged only when the new value differs from the
        /// stored one, so assigning the same dictionary instance again notifies nothing.
        /// </summary>
        public Dictionary<TravelSummaryCountType, List<MoCrewTravelDetails>> TravelCountDetailDictionary
        {
            get => _travelCountDetailDictionary;
            set => Set(() => TravelCountDetailDictionary, ref _travelCountDetailDictionary, value);
        }

        public string TravelSummaryHeader
        {
            get => _travelSummaryHeader;
            set => Set(() => TravelSummaryHeader, ref _travelSummaryHeader, value);
        }

        #region Travel

        /// <summary>
        /// Computed from _travelSummarySelectedCountType with no backing field of its own, so
        /// bindings see a new value only when UpdateTravelFlag raises PropertyChanged for it.
        /// </summary>
        public bool ShowAcceptedColumns
        {
            get => _travelSummarySelectedCountType == TravelSummaryCountType.OnSignerAccepted || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.OffSignerAccepted;
        }

        public bool ShowAwaitingColumns
        {
            get => _travelSummarySelectedCountType == TravelSummaryCountType.OnSignerAwaitingAcceptance || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.OffSignerAwaitingAcceptance;
        }

        /// <summary>
        /// True only for the two Missing types; those types make both of the "or above" flags below
        /// false.
        /// </summary>
        public bool ShowMissingColumns
        {
            get => _travelSummarySelectedCountType == TravelSummaryCountType.OnSignerMissing || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.OffSignerMissing;
        }

        public bool ShowTotalColumns
        {
            get => _travelSummarySelectedCountType == TravelSummaryCountType.TotalOnsigner || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.TotalOffSigner;
        }

        /// <summary>
        /// Cumulative flag: for TotalOnsigner, ShowTotalColumns is true, so this and
        /// ShowAcceptedOrAboveColumns are both true; for OnSignerAwaitingAcceptance only this one
        /// is true; for either Missing type neither is.
        /// </summary>
        public bool ShowAwaitingOrAboveColumns
        {
            get => ShowAwaitingColumns || ShowAcceptedColumns || ShowTotalColumns;
        }

        public bool ShowAcceptedOrAboveColumns
        {
            get => ShowAcceptedColumns || ShowTotalColumns;
        }

        /// <summary>
        /// Covers the four on-signer types while IsOffSigner covers the four off-signer types, so
        /// at most one of the two is true; both are false when the field holds any other value.
        /// </summary>
        public bool IsOnSigner
        {
            get => _travelSummarySelectedCountType == TravelSummaryCountType.OnSignerMissing || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.TotalOnsigner || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.OnSignerAwaitingAcceptance || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.OnSignerAccepted;
        }

        public bool IsOffSigner
        {
            get => _travelSummarySelectedCountType == TravelSummaryCountType.OffSignerMissing || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.TotalOffSigner || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.OffSignerAwaitingAcceptance || 
                   _travelSummarySelectedCountType == TravelSummaryCountType.OffSignerAccepted;
        }

        /// <summary>
        /// The ?? with assignment creates the command once and returns that same instance on every
        /// later read, so every binding shares it; CanShowTrainingBooking returns true, so it is
        /// always executable.
        /// </summary>
        public RelayCommand<EventBookingStatusEnum> ShowTrainingBookingCommand
        {
            get
            {
                return _showTrainingBookingCommand ?? (_showTrainingBookingCommand = new RelayCommand<EventBookingStatusEnum>(ShowTrainingBooking, CanShowTrainingBooking));
            }
        }

        /// <summary>
        /// Takes a MobilisationOverview enum value as the command parameter; with no can-execute
        /// predicate supplied, RelayCommand treats it as always executable.
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview> ShowPlanningSummaryRowDetailsCommand
        {
            get
            {
                return _showPlanningSummaryRowDetailsCommand ?? (_showPlanningSummaryRowDetailsCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(ShowPlanningSummaryRowDetails));
            }
        }

        /// <summary>
        /// Bound to the travel summary counts; the parameter selects which of the eight count types
        /// ShowTravelDetails loads.
        /// </summary>
        public RelayCommand<TravelSummaryCountType> ShowTravelDetailsCommand
        {
            get
            {
                return _showTravelDetailsCommand ?? (_showTravelDetailsCommand = new RelayCommand<TravelSummaryCountType>(ShowTravelDetails));
            }
        }

        /// <summary>
        /// Passes the clicked contact status straight to NavigateToScheduleContacts, which forwards
        /// it inside the navigation arguments.
        /// </summary>
        public RelayCommand<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview> NavigateToScheduleContactsViewCommand
        {
            get
            {
                return _navigateToScheduleContactsViewCommand ?? (_navigateToScheduleContactsViewCommand = new RelayCommand<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview>(NavigateToScheduleContacts));
            }
        }

        /// <summary>
        /// The three parameterless commands below differ only in the messenger token, if any, that
        /// their handlers use to reach a view.
        /// </summary>
        public RelayCommand CrewAwaitingAcceptanceCommand
        {
            get
            {
                return _crewAwaitingAcceptanceCommand ?? (_crewAwaitingAcceptanceCommand = new RelayCommand(NavigateToCrewAwaitingAcceptanceView));
            }
        }

        public RelayCommand CrewApprovedAcceptanceCommand
        {
            get
            {
                return _crewApprovedAcceptanceCommand ?? (_crewApprovedAcceptanceCommand = new RelayCommand(NavigateToCrewApprovedAcceptanceView));
            }
        }

        public RelayCommand ReleasedCrewCommand
        {
            get
            {
                return _releasedCrewCommand ?? (_releasedCrewCommand = new RelayCommand(NavigateToReleasedCrewView));
            }
        }

        /// <summary>
        /// The parameter is a crew id string; NavigateToCrewPersonalDetail looks it up in up to
        /// three collections to find a display name.
        /// </summary>
        public RelayCommand<string> NavigateToCrewPersonalDetailCommand
        {
            get
            {
                return _navigateToCrewPersonalDetailCommand ?? (_navigateToCrewPersonalDetailCommand = new RelayCommand<string>(NavigateToCrewPersonalDetail));
            }
        }

        /// <summary>
        /// Unlike most handlers here, OpenTaskUserNotes needs only a non-blank recipient id, not a
        /// selected cell.
        /// </summary>
        public RelayCommand<string> OpenTaskUserNotesCommand
        {
            get
            {
                return _openUserTaskNotesCommand ?? (_openUserTaskNotesCommand = new RelayCommand<string>(OpenTaskUserNotes));
            }
        }

        public RelayCommand NavigateToDocumentVeficationCommand
        {
            get
            {
                return _navigateToDocumentVeficationCommand ?? (_navigateToDocumentVeficationCommand = new RelayCommand(NavigateToDocumentVefication));
            }
        }

        public RelayCommand ExportTaskDetailsCommand
        {
            get
            {
                return _exportTaskDetailsCommand ?? (_exportTaskDetailsCommand = new RelayCommand(ExportTaskDetails));
            }
        }

        /// <summary>
        /// The parameter is the clicked debriefing preview row, handed to NavigateToEditDebriefing.
        /// </summary>
        public RelayCommand<CrewDebriefingPreviewViewModel> OpenEditDebriefingCommand
        {
            get
            {
                return _openEditDebriefingCommand ?? (_openEditDebriefingCommand = new RelayCommand<CrewDebriefingPreviewViewModel>(NavigateToEditDebriefing));
            }
        }

        #endregion

        #endregion
        #region Constructor

        /// <summary>
        /// Parameterless constructor that passes the design-time navigation context and the
        /// "OPERATIONS" header to the base tab.
        /// </summary>
        public MobilisationOverviewOperationsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "OPERATIONS", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Runtime constructor that receives the navigation context for this tab and passes the
        /// same header to the base tab.
        /// </summary>
        public MobilisationOverviewOperationsViewModel(INavigationContext navigationContext)
         : base(navigationContext, "OPERATIONS", false)
        {
            // Registers this instance as recipient, so a saved acceptance request broadcast
            // anywhere through Messenger.Default reaches AwaitingAcceptanceUpdated.
            Messenger.Default.Register<EntityChangedMessage<SaveMobilisationAcceptanceRequest>>(this, AwaitingAcceptanceUpdated);
            
            // Debriefing detail changes are routed to RefreshDebriefingDetails in the same way.
            Messenger.Default.Register<EntityChangedMessage<CrewDebriefingDetailViewModel>>(this, RefreshDebriefingDetails);
        }

        #endregion

        /// <summary>
        /// Must run after every change to _travelSummarySelectedCountType, because the eight flags
        /// are get-only and would otherwise keep showing the columns of the previous type.
        /// </summary>
        private void UpdateTravelFlag()
        {
            this.RaisePropertyChanged(() => IsOffSigner);
            this.RaisePropertyChanged(() => IsOnSigner);
            this.RaisePropertyChanged(() => ShowAcceptedOrAboveColumns);
            this.RaisePropertyChanged(() => ShowAwaitingOrAboveColumns);
            this.RaisePropertyChanged(() => ShowTotalColumns);
            this.RaisePropertyChanged(() => ShowMissingColumns);
            this.RaisePropertyChanged(() => ShowAwaitingColumns);
            this.RaisePropertyChanged(() => ShowAcceptedColumns);
        }

        #region Training Summary

        private bool CanShowTrainingBooking(EventBookingStatusEnum bookingStatus)
        {
            return true;
        }

        /// <summary>
        /// The enum value is passed to navigation as its integer value, together with the selected
        /// cell's Identifier.
        /// </summary>
        private void ShowTrainingBooking(EventBookingStatusEnum bookingStatus)
        {
            if (SelectedMobilisationCell != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateTrainingBookingStartView(this.SelectedMobilisationCell.Identifier, (int)bookingStatus);
            }
        }
        #endregion

        #region Document Action

        /// <summary>
        /// Opens document verification for the selected cell's Identifier; without a selected cell
        /// nothing happens.
        /// </summary>
        private void NavigateToDocumentVefication()
        {
            if (SelectedMobilisationCell != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateVerifyCrewTaskDocumentsView(SelectedMobilisationCell.Identifier);
            }
        }
        #endregion Document Action

        #region Task

        /// <summary>
        /// Method to open the UserNotes
        /// </summary>
        private void OpenTaskUserNotes(string recipientId)
        {
            // Blank or whitespace ids are ignored, so no dialog opens without a recipient.
            if (!string.IsNullOrWhiteSpace(recipientId))
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateUserNotesDialogView(NavigationContext, recipientId);
            }
        }
        #endregion

          #region CrewDetail
        /// <summary>
        /// Looks the crew id up in one source only. When MobilisationDetails is non-null it alone
        /// is searched, and an id absent from it leads to no navigation, even if the debriefing or
        /// document lists contain it.
        /// </summary>
        private void NavigateToCrewPersonalDetail(string crewId)
        {
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(crewId))
            {
                if (MobilisationDetails != null)
                {
                    // FirstOrDefault returns null when no row matches, which the next check turns
                    // into a silent no-op.
                    MOEmbarkDisembarkDetailViewModel selectedCrew = MobilisationDetails.Where(x => x.CrewId == crewId).FirstOrDefault();
                    if (selectedCrew != null)
                    {
                        CrewWorkingListViewModel crewWorkingListViewModel = new CrewWorkingListViewModel(NavigationContext)
                        {
                            CrewId = crewId,
                            CrewForeName = selectedCrew.FirstName,
                            CrewSurName = selectedCrew.LastName
                        };
                        VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewWorkingListViewModel, crewWorkingListViewModel.CrewId);
                    }
                }
                else if (CrewDebriefingPreview != null && CrewDebriefingPreview.Any(x => x.CrewId == crewId))
                {
                    // First cannot throw here because the Any check in the condition already
                    // proved a matching row exists.
                    CrewDebriefingPreviewViewModel selectedCrew = CrewDebriefingPreview.First(x => x.CrewId == crewId);
                    // Only this branch presets the Crew tab and Summary sub-tab on the crew
                    // summary view model.
                    CrewWorkingListViewModel crewWorkingListViewModel = new CrewWorkingListViewModel(NavigationContext)
                    {
                        CrewId = crewId,
                        CrewForeName = selectedCrew.CrewForeName,
                        CrewSurName = selectedCrew.CrewLastName,
                        TabToBeSelected = CrewBioDataTab.Crew,
                        SubTabToBeSelected = CrewBioDataSubTab.Summary
                    };
                    VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewWorkingListViewModel, crewWorkingListViewModel.CrewId);
                }
                else if (CrewCellDocActionDetailResponseList != null && CrewCellDocActionDetailResponseList.Any(x => Equals(x.CrwId, crewId)))
                {
                    // This source carries a single Name, which is placed in CrewForeName and
                    // leaves CrewSurName unset.
                    CrewWorkingListViewModel crewWorkingListViewModel = new CrewWorkingListViewModel(NavigationContext)
                    {
                        CrewId = crewId,
                        CrewForeName = CrewCellDocActionDetailResponseList.First(x => Equals(x.CrwId, crewId)).Name
                    };
                    VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewWorkingListViewModel, crewWorkingListViewModel.CrewId);
                }
            }
        }
        #endregion


        #region CrewPlacingSummary
        /// <summary>
        /// Requires both a selected cell and a non-blank Identifier before sending anything.
        /// </summary>
        private void NavigateToReleasedCrewView()
        {
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                MobilisationTabRefreshParameter mobilisationTabRefreshParameter = new MobilisationTabRefreshParameter() { MobilisationCell = SelectedMobilisationCell };
                // The sender id is the navigation context ID, or an empty string when there is no
                // context, so listeners can tell which tab sent the message.
                SelectionMessage<MobilisationTabRefreshParameter> selectionMessage = new SelectionMessage<MobilisationTabRefreshParameter>(mobilisationTabRefreshParameter, NavigationContext != null ? NavigationContext.ID : string.Empty);
                // The "CrewReleasedDetailsView" token limits delivery to recipients registered
                // with that same token.
                Messenger.Default.Send(selectionMessage, "CrewReleasedDetailsView");
            }
        }
        private void NavigateToCrewApprovedAcceptanceView()
        {
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                MobilisationTabRefreshParameter mobilisationTabRefreshParameter = new MobilisationTabRefreshParameter() { MobilisationCell = SelectedMobilisationCell };
                SelectionMessage<MobilisationTabRefreshParameter> selectionMessage = new SelectionMessage<MobilisationTabRefreshParameter>(mobilisationTabRefreshParameter, NavigationContext != null ? NavigationContext.ID : string.Empty);
                // Sent without a token, so only recipients registered for this message type
                // without a token receive it.
                Messenger.Default.Send(selectionMessage);
            }
        }

        private void NavigateToCrewApprovedAcceptanceViewForChecklist(string checklistStatus)
        {
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                // Same message as the approved-acceptance view, but also sets
                // IsIncludeApprovedAwaiting and carries the checklist status through to the
                // receiver.
                MobilisationTabRefreshParameter mobilisationTabRefreshParameter = new MobilisationTabRefreshParameter() { MobilisationCell = SelectedMobilisationCell, IsIncludeApprovedAwaiting = true, ChecklistStatus = checklistStatus };
                SelectionMessage<MobilisationTabRefreshParameter> selectionMessage = new SelectionMessage<MobilisationTabRefreshParameter>(mobilisationTabRefreshParameter, NavigationContext != null ? NavigationContext.ID : string.Empty);
                Messenger.Default.Send(selectionMessage);
            }
        }

        private void NavigateToCrewAwaitingAcceptanceView()
        {
            if (SelectedMobilisationCell != null && !string.IsNullOrWhiteSpace(SelectedMobilisationCell.Identifier))
            {
                MobilisationTabRefreshParameter mobilisationTabRefreshParameter = new MobilisationTabRefreshParameter() { MobilisationCell = SelectedMobilisationCell };
                SelectionMessage<MobilisationTabRefreshParameter> selectionMessage = new SelectionMessage<MobilisationTabRefreshParameter>(mobilisationTabRefreshParameter, NavigationContext != null ? NavigationContext.ID : string.Empty);
                // The "CrewAwaitingAcceptanceView" token keeps this apart from the untokened
                // approved-acceptance message of the same type.
                Messenger.Default.Send(selectionMessage, "CrewAwaitingAcceptanceView");
            }
        }

        /// <summary>
        /// Like the other navigation methods, nothing happens when no cell is selected.
        /// </summary>
        private void NavigateToScheduleContacts(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview contactStatus)
        {
            if (SelectedMobilisationCell == null)
            {
                return;
            }
            // The receiving view reads these three keys by name, so renaming a key here breaks
            // that lookup.
            Dictionary<string, object> arguments = new Dictionary<string, object>()
            {
                {"ContactStatus", contactStatus },
                {"MobilisationCell", SelectedMobilisationCell.Identifier },
                {"IsNavigationFromMobilisation", true }
            };
            VMService.ModuleNavigationService.MobilisationOverview.MobilisationOverviewNavigationCrewScheduleActivityView(arguments);
        }

        /// <summary>
        /// An async void command handler. An exception thrown while awaiting GetTravelDetails is
        /// not returned to the command and surfaces on the synchronisation context instead.
        /// </summary>
        private async void ShowTravelDetails(TravelSummaryCountType type)
        {
            // Null when no cell is selected; string concatenation treats null as empty, so the
            // file name then starts at the type part.
            string _mobilisationCellName = SelectedMobilisationCell != null ? SelectedMobilisationCell.Description + "_" : null;
            // A 17-digit local timestamp down to milliseconds; it keeps repeated exports from
            // sharing a name.
            string _timeStamp = "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // The field and its flags are updated before the toggle check, so the column
            // visibility follows the clicked type even when the click deselects it.
            _travelSummarySelectedCountType = type;
            UpdateTravelFlag();
            // Clicking the type that is already selected clears the selection and loads nothing,
            // which works as a toggle.
            if (SelectedTravelSummaryCountTypeFlag == type)
            {
                SelectedTravelSummaryCountTypeFlag = null;
            }
            else
            {

                // Selecting a travel count makes the travel section the only selected one. Every
                // other section flag is cleared, as is the planning detail selection.
                SelectedTravelSummaryCountTypeFlag = type;
                SelectedMobilisationOverviewPlanningDetailFlags = null;
                IsPlanningSectionSelected = false;
                IsMobilisationSectionSelected = false;
                IsDataQualitySectionSelected = false;
                IsBankAccountSelected = false;
                IsTaskSectionSelected = false;
                IsTrainingNeedsSectionSelected = false;
                IsCrewAllotmentSectionSelected = false;
                IsAppraisalsSectionSelected = false;
                IsAppraisalDueOverDueSelectionSelected = false;
                IsPoliciesSectionSelected = false;
                IsTravelSectionSelected = true;
                // Example: cell description "North" and OnSignerMissing give
                // "North_OnSigner_TravelMissing_" plus the timestamp. There is no default case, so
                // a value outside these eight sets no name and loads nothing.
                switch (type)
                {
                    case TravelSummaryCountType.TotalOnsigner:
                        ExportFileName = _mobilisationCellName + "Travel_TotalOnsigner" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                    case TravelSummaryCountType.OnSignerAccepted:
                        ExportFileName = _mobilisationCellName + "OnSigner_Travel" + "Accepted" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                    case TravelSummaryCountType.OnSignerAwaitingAcceptance:
                        ExportFileName = _mobilisationCellName + "OnSigner_Travel" + "AwaitingAcceptance" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                    case TravelSummaryCountType.OnSignerMissing:
                        ExportFileName = _mobilisationCellName + "OnSigner_Travel" + "Missing" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                    case TravelSummaryCountType.TotalOffSigner:
                        ExportFileName = _mobilisationCellName + "Travel_" + "TotalOffSigner" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                    case TravelSummaryCountType.OffSignerAccepted:
                        ExportFileName = _mobilisationCellName + "OffSigner_Travel" + "Accepted" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                    case TravelSummaryCountType.OffSignerAwaitingAcceptance:
                        ExportFileName = _mobilisationCellName + "OffSigner_Travel" + "AwaitingAcceptance" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                    case TravelSummaryCountType.OffSignerMissing:
                        ExportFileName = _mobilisationCellName + "OffSigner_Travel" + "Missing" + _timeStamp;
                        await GetTravelDetails(type);
                        break;
                }
            }
        }

        /// <summary>
        /// Nothing is loaded when no cell is selected, so the details collection stays as it was.
        /// </summary>
        private async Task GetTravelDetails(TravelSummaryCountType type)
        {
            // Returning early leaves TravelDetailsSourceCollection as it was.
            if (SelectedMobilisationCell == null)
            {
                return;
            }
            // Passes the mobilisation flag's description, the cell Identifier, a fixed true and
            // the enum name of the count type as strings to the helper.
            var result = await CrewCellTravelDetailsHelper.GetCrewTravelDetails(NavigationContext, MobilisationFlag.ToDescription(), SelectedMobilisationCell.Identifier, true, type.ToString());
            // The collection is taken from the helper's TravelDetails property once the awaited
            // call has completed.
            TravelDetailsSourceCollection = CrewCellTravelDetailsHelper.TravelDetails;
        }

        #endregion

    }
}
