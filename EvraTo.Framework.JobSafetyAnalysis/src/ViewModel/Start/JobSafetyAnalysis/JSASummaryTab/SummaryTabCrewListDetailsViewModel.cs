/*
 * Backs the crew section of a job safety analysis summary tab, splitting the job's crew records
 * into identified crew and other attendees and driving the add, acknowledge and delete actions on
 * them. Most actions navigate to another view or dialog. Results come back either through an
 * OnSaveAction callback or through Messenger messages whose tokens are built from this view
 * model's ID. Each change ends in SaveCrewList, which saves new or dirty crew rows, reloads the
 * job's crew from the service, rebuilds both lists and the selected JSA entity's crew list, and
 * then invokes UpdateDetailsSection. Cleanup must be called to drop the three Messenger
 * registrations made in the constructor.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Telerik.Windows.Documents.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.DTO.Request;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;


namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Summary Tab - Sub ViewModel (Crew List Detail)
    /// </summary>
    public class SummaryTabCrewListDetailsViewModel : BaseViewModel
    {

        #region Private members

        /// <summary>
        /// Both ids are read once in the constructor and passed on every navigation. An empty
        /// _jobId makes saving and reloading do nothing.
        /// </summary>
        private string _vesselId, _jobId;
        /// <summary>
        /// Supplies the vessel id and the JSA status string that IsToolBarVisible compares against.
        /// </summary>
        private JsaJobDetailResponseViewModel _parameter;
        /// <summary>
        /// Both lists hold the same item type. Where a record goes depends only on whether it
        /// carries CrewId or CRW_ID_TP, and the lists stay null if no selected JSA details were
        /// given to the constructor.
        /// </summary>
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _crewItems, _otherAttendees;
        private JSAJobDetailViewModel _selectedJSADetails;
        private string _meetingGuidelines;
        private bool _isToolBarVisible;
        /// <summary>
        /// Of these flags, only EnableUpdateAcknowledge is assigned in this class, by
        /// SetResponsibleUserAckDetails.
        /// </summary>
        private bool _showResponsibilityUserAcknowledgement, _showCrewAcknowledgement, _enableUpdateAcknowledge;
        private DateTime? _responsibleUserAckDate;
        /// <summary>
        /// Invoked after every save-and-reload run finishes, whether or not it was cancelled, so
        /// the owner can refresh its own section. Cleared in Cleanup.
        /// </summary>
        public Action UpdateDetailsSection;
        /// <summary>
        /// Commands are created lazily by their properties, so these fields stay null until the
        /// view first reads each command.
        /// </summary>
        private RelayCommand _addOtherAttendeesCommand, _addCrewCommand, _acknowledgeCommand, _deleteCommand, _responsibilityUserAcknowledgeCommand;

        #endregion

        #region Public properties


        public SpecialisedObservableCollection<JSACrewDetailViewModel> CrewItems
        {
            get { return _crewItems; }
            set { Set(() => CrewItems, ref _crewItems, value); }
        }

        public SpecialisedObservableCollection<JSACrewDetailViewModel> OtherAttendees
        {
            get { return _otherAttendees; }
            set { Set(() => OtherAttendees, ref _otherAttendees, value); }
        }


        public JSAJobDetailViewModel SelectedJSADetails
        {
            get { return _selectedJSADetails; }
            set { Set(() => SelectedJSADetails, ref _selectedJSADetails, value); }
        }


        public string MeetingGuidelines
        {
            get { return _meetingGuidelines; }
            set { Set(() => MeetingGuidelines, ref _meetingGuidelines, value); }
        }


        /// <summary>
        /// Toolbar (Add Other Attendees / Add Crew / Delete / Acknowledge), available only with update permission and an editable JSA status
        /// </summary>
        public bool IsToolBarVisible
        {
            get
            {
                // Recomputed on every read, and the result is only notified once, from the
                // constructor. The status string is compared with the descriptions of OnGoing,
                // ReOpened and Concluded. For example, status ReOpened with the permission granted
                // gives true, while any other status or a null _parameter gives false.
                return _isToolBarVisible =
                    _parameter != null
                    && VMService.ModuleService.GetSecurityKey("JobSafetyAnalysis", "89AEDB72-D44F-4F5E-94AE-710E8C9D9892").Permission
                    && (_parameter.Status == EnumsHelper.GetDescription<JSAStatus>(JSAStatus.OnGoing) ||
                        _parameter.Status == EnumsHelper.GetDescription<JSAStatus>(JSAStatus.ReOpened) ||
                        _parameter.Status == EnumsHelper.GetDescription<JSAStatus>(JSAStatus.Concluded));
            }
        }


        /// <summary>
        /// Should show responsible user acknowledgement
        /// </summary>
        public bool ShowResponsibilityUserAcknowledgement
        {
            get { return _showResponsibilityUserAcknowledgement; }
            set { Set(() => ShowResponsibilityUserAcknowledgement, ref _showResponsibilityUserAcknowledgement, value); }
        }

        /// <summary>
        /// Should show crew acknowledgement link
        /// </summary>
        public bool ShowCrewAcknowledgement
        {
            get { return _showCrewAcknowledgement; }
            set { Set(() => ShowCrewAcknowledgement, ref _showCrewAcknowledgement, value); }
        }

        /// <summary>
        /// Can update acknowledgement to responsibility user ?
        /// </summary>
        public bool EnableUpdateAcknowledge
        {
            get { return _enableUpdateAcknowledge; }
            set { Set(() => EnableUpdateAcknowledge, ref _enableUpdateAcknowledge, value); }
        }

        /// <summary>
        /// Responsible User CrewAcknowledged Date
        /// </summary>
        public DateTime? ResponsibleUserAckDate
        {
            get { return _responsibleUserAckDate; }
            set { Set(() => ResponsibleUserAckDate, ref _responsibleUserAckDate, value); }
        }

        public RelayCommand AddOtherAttendeesCommand
        {
            get
            {
                // The can-execute predicates run only when RaiseCanExecuteChanged is called.
                // RaiseCommandChanges does this for Acknowledge and Delete on selection changes,
                // but not for the two add commands.
                return _addOtherAttendeesCommand
                    ?? (_addOtherAttendeesCommand = new RelayCommand(AddOtherAttendees, CanAddOtherAttendees));
            }
        }

        public RelayCommand AddCrewCommand
        {
            get
            {
                return _addCrewCommand
                    ?? (_addCrewCommand = new RelayCommand(AddCrew, CanAddCrew));
            }
        }

        public RelayCommand AcknowledgeCommand
        {
            get
            {
                return _acknowledgeCommand
                    ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand
                    ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        public RelayCommand ResponsibilityUserAcknowledgeCommand
        {
            get
            {
                // Has no can-execute predicate, so the command itself never disables; it does
                // nothing only when no request can be built.
                return _responsibilityUserAcknowledgeCommand
                    ?? (_responsibilityUserAcknowledgeCommand = new RelayCommand(ResponsibilityUserAcknowledge));
            }
        }



        #endregion

        #region Constructor

        /// <summary>
        /// responsibleUserAckLog may be null, in which case the acknowledgement date and update
        /// flag keep their defaults.
        /// </summary>
        public SummaryTabCrewListDetailsViewModel(INavigationContext navigationContext,
                                                    JSAJobDetailViewModel selectedJSADetails,
                                                    JsaJobDetailResponseViewModel parameter,
                                                    string meetingGuidelines,
                                                    JsaAuditLogDetail responsibleUserAckLog)
            : base(navigationContext)
        {


            // Register message for added crew
            // CrewAdded method will get triggered when a new crew is added
            Messenger.Default.Register<SpecialisedObservableCollection<JSACrewDetailViewModel>>(this, ID + "SelectedCrewMembers",
                CrewAdded);

            // Register message for already added crew
            // NavigateToAlreadyAddedCrew method will get triggered when user accesses "select only already added crew" from add crew view
            Messenger.Default.Register<SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel>>(this, ID + "AlreadySelectedCrewMembers",
                NavigateToAlreadyAddedCrew);

            // Acknowledgement dialogs opened with ParentId = ID reply on the bare ID token. The
            // two suffixed tokens above keep the three channels apart.
            Messenger.Default.Register<AcknowledgeCrewDetailRequest>(this, this.ID, AcknowledgeCrewDetails);

            // _parameter must be set before IsToolBarVisible is raised at the end of the
            // constructor.
            _parameter = parameter;
            _vesselId = _parameter?.VesselId;
            SelectedJSADetails = selectedJSADetails;
            // Reads the backing field that the SelectedJSADetails setter on the line before has
            // just filled.
            _jobId = _selectedJSADetails?.JobId;
            MeetingGuidelines = meetingGuidelines;

            if (_selectedJSADetails != null)
            {
                // Clears both selections whenever the crew list visibility changes, which in turn
                // disables Acknowledge and Delete.
                _selectedJSADetails.OnIsCrewListVisibleChanged = () => NullifySelectedItems();
                // Records are sorted by first name before being split. If selectedJSADetails is
                // null, SetCrewList is never called and both collections stay null, which is why
                // later code checks them for null.
                if (_selectedJSADetails.Entity != null && _selectedJSADetails.Entity.CrewList != null && _selectedJSADetails.Entity.CrewList.Any())
                    SetCrewList(_selectedJSADetails.Entity.CrewList.OrderBy(x => x.FirstName).ToList());
                else
                    SetCrewList(null);
            }
            // Must run after SelectedJSADetails is set, because it compares the log's crew id with
            // the responsible user's crew id.
            SetResponsibleUserAckDetails(responsibleUserAckLog);
            // Needed because IsToolBarVisible has no setter that would raise the change.
            RaisePropertyChanged(() => IsToolBarVisible);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Filling crew list and other attendees section
        /// </summary>
        /// <param name="crewList"></param>
        private void SetCrewList(List<JSACrewDetail> crewList)
        {
            // Existing collections are cleaned up and emptied rather than replaced, so the view's
            // bindings and the OnSelectedItemChanged hook stay in place.
            if (CrewItems != null && CrewItems.Any())
            {
                CrewItems.CleanupItems();
                CrewItems.Clear();
            }

            if (OtherAttendees != null && OtherAttendees.Any())
            {
                OtherAttendees.CleanupItems();
                OtherAttendees.Clear();
            }

            // Each collection is created only once. Its selection callback re-queries Acknowledge
            // and Delete so their enabled state follows the selected row.
            if (CrewItems == null)
                CrewItems = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext) { OnSelectedItemChanged = (x) => RaiseCommandChanges(x) };
            if (OtherAttendees == null)
                OtherAttendees = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext) { OnSelectedItemChanged = (x) => RaiseCommandChanges(x) };

            if (crewList != null && crewList.Any())
            {
                // Deleted records are skipped. A record with blank CrewId but a non-blank
                // CRW_ID_TP still counts as crew; only when both are blank does it become an other
                // attendee.
                foreach (var crew in crewList.Where(x => !x.IsDeleted))
                {
                    if (!string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP))
                    {
                        CrewItems.Add(new JSACrewDetailViewModel(crew, NavigationContext));
                    }
                    else
                    {
                        OtherAttendees.Add(new JSACrewDetailViewModel(crew, NavigationContext));
                    }
                }
            }
        }


        /// <summary>
        /// Set responsible user acknowledgement date & permission to update
        /// </summary>
        /// <param name="responsibleUserAckLog"></param>
        private void SetResponsibleUserAckDetails(JsaAuditLogDetail responsibleUserAckLog)
        {
            // A null log or a blank crew id leaves EnableUpdateAcknowledge false and
            // ResponsibleUserAckDate null. The crew id match uses string Equals, which is ordinal
            // and case-sensitive.
            if (responsibleUserAckLog != null && !string.IsNullOrWhiteSpace(responsibleUserAckLog.CrewId))
            {
                EnableUpdateAcknowledge = responsibleUserAckLog.CrewId.Equals(SelectedJSADetails.CrewId);
                ResponsibleUserAckDate = responsibleUserAckLog.CrewAcknowledgedOn;
            }
        }

        /// <summary>
        /// Method to raise command changes of acknowledge and delete
        /// </summary>
        /// <param name="model"></param>
        private void RaiseCommandChanges(JSACrewDetailViewModel model)
        {
            // Checks the backing fields so a selection change never creates commands that the view
            // has not asked for yet.
            if (_acknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        #region Other Attendees

        /// <summary>
        /// OtherAttendees - Add Command can execute
        /// </summary>
        /// <returns></returns>
        private bool CanAddOtherAttendees()
        {
            return IsToolBarVisible;
        }

        /// <summary>
        /// Navigate to Jsa Edit view with param to add other attendees
        /// </summary>
        private void AddOtherAttendees()
        {
            // Other attendees are edited in the edit JSA view rather than here. OnSaveAction runs
            // save-and-reload when that view saves.
            var parameter = new JSANavigationParameter()
            {
                JobId = _jobId,
                vesselId = _vesselId,
                OnSaveAction = () => SaveCrewList()
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateEditJobSafetyAnalysis(NavigationContext, parameter);
        }

        #endregion

        #region Add Crew

        /// <summary>
        /// Add Crew - Add Command can execute
        /// </summary>
        /// <returns></returns>
        private bool CanAddCrew()
        {
            return IsToolBarVisible;
        }

        /// <summary>
        /// Navigate to Jsa Add view in crew search mode for adding new crew
        /// </summary>
        private void AddCrew()
        {
            // ParentId lets the add crew view answer on ID + "SelectedCrewMembers". The current
            // crew is passed so they can be shown as already chosen, or null when the list is
            // empty.
            var parameter = new JSANavigationParameter()
            {
                vesselId = _vesselId,
                ParentId = this.ID,
                sharedObject = CrewItems != null && CrewItems.Any() ? CrewItems : null
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateAddCrew(NavigationContext, parameter);
        }

        #endregion

        #region Acknowledge
        /// <summary>
        /// Acknowledge Command can execute
        /// </summary>
        /// <returns></returns>
        private bool CanAcknowledge()
        {
            // Enabled when either list has a selection. Both lists are null-checked because they
            // may never have been created.
            return IsToolBarVisible && ((CrewItems != null && CrewItems.SelectedItem != null) || (OtherAttendees != null && OtherAttendees.SelectedItem != null));
        }

        private void Acknowledge()
        {
            // If both lists have a selection, the crew list wins and the other attendee selection
            // is ignored.
            if (CrewItems != null && CrewItems.SelectedItem != null)
            {
                var crewRequest = GetAcknowledgeCrewDetailRequest();
                if (crewRequest != null)
                {
                    var parameter = new JSANavigationParameter()
                    {
                        SelectedCrew = crewRequest,
                        ParentId = this.ID,
                        vesselId = _vesselId,
                    };
                    // The dialog returns the filled request on the ID token, which routes it to
                    // AcknowledgeCrewDetails.
                    VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToAcknowledgeCrewDetailsViewDialog(NavigationContext, parameter);
                }
            }
            else if (OtherAttendees != null && OtherAttendees.SelectedItem != null)
            {
                // Other attendees have no crew id to log in with, so they are acknowledged through
                // the edit JSA view. The request carries only the job's start and end dates.
                var parameter = new JSANavigationParameter()
                {
                    JobId = _jobId,
                    vesselId = _vesselId,
                    OnSaveAction = () => SaveCrewList(),
                    SelectedCrew = new AcknowledgeCrewDetailRequest()
                    {

                        ProposedStartDate = SelectedJSADetails.StartDateTime,
                        EstimatedEndDate = SelectedJSADetails.EndDateTime
                    }
                };
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateEditJobSafetyAnalysis(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Invokes NavigateToAcknowledgeToolBoxTalkLoginDialogView for responsible user acknowledgement
        /// </summary>
        private void ResponsibilityUserAcknowledge()
        {
            // Builds the request from the responsible user on the JSA details. When
            // SelectedJSADetails is null, nothing is opened.
            var crewRequest = GetResponsibilityUserAcknowledgeCrewDetailRequest();
            if (crewRequest != null)
            {
                var parameter = new JSANavigationParameter()
                {
                    SelectedCrew = crewRequest,
                    ParentId = this.ID,
                    vesselId = _vesselId,
                };
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToAcknowledgeToolBoxTalkLoginDialogView(NavigationContext, parameter);
            }
        }


        /// <summary>
        /// Unlike the crew row request below, this one also carries the JobId.
        /// </summary>
        private AcknowledgeCrewDetailRequest GetResponsibilityUserAcknowledgeCrewDetailRequest()
        {
            if (SelectedJSADetails != null)
            {
                var crewRequest = new AcknowledgeCrewDetailRequest()
                {
                    CrewId = SelectedJSADetails.CrewId,
                    CrewIdTp = SelectedJSADetails.CrwIdTp,
                    CrewFirstName = SelectedJSADetails.CrewForeName,
                    CrewLastName = SelectedJSADetails.CrewLastName,
                    CrewRankId = SelectedJSADetails.RankId,
                    CrewRank = SelectedJSADetails.Rank,
                    JobId = SelectedJSADetails.JobId,
                    ProposedStartDate = SelectedJSADetails.StartDateTime,
                    EstimatedEndDate = SelectedJSADetails.EndDateTime
                };
                return crewRequest;
            }

            return null;
        }

        /// <summary>
        /// Copies identity and rank from the selected crew row and the dates from the JSA details.
        /// Returns null when no crew row is selected.
        /// </summary>
        private AcknowledgeCrewDetailRequest GetAcknowledgeCrewDetailRequest()
        {
            if (CrewItems != null && CrewItems.SelectedItem != null)
            {
                var crewRequest = new AcknowledgeCrewDetailRequest()
                {
                    CrewId = CrewItems.SelectedItem.CrewId,
                    CrewIdTp = CrewItems.SelectedItem.CRW_ID_TP,
                    CrewFirstName = CrewItems.SelectedItem.FirstName,
                    CrewLastName = CrewItems.SelectedItem.LastName,
                    CrewRankId = CrewItems.SelectedItem.RankId,
                    CrewRank = CrewItems.SelectedItem.Rank,
                    ProposedStartDate = SelectedJSADetails.StartDateTime,
                    EstimatedEndDate = SelectedJSADetails.EndDateTime
                };
                return crewRequest;
            }

            return null;
        }

        #endregion

        #region Delete Crew

        /// <summary>
        /// Delete Command can execute
        /// </summary>
        /// <returns></returns>
        private bool CanDelete()
        {
            // A selected row can be deleted only while at least one of its three acknowledgement
            // answers is missing. For example, meeting attended true, precaution false and
            // instructions null leaves one answer missing, so the row is deletable.
            return IsToolBarVisible && ((CrewItems != null && CrewItems.SelectedItem != null && CheckAcknowledgeStatus(CrewItems.SelectedItem)) || (OtherAttendees != null && OtherAttendees.SelectedItem != null && CheckAcknowledgeStatus(OtherAttendees.SelectedItem)));
        }

        /// <summary>
        /// Checks that the crew has not completed all acknowledgement details
        /// </summary>
        /// <param name="crew"></param>
        /// <returns></returns>
        private bool CheckAcknowledgeStatus(JSACrewDetailViewModel crew)
        {
            if (crew != null)
            {
                // Uses HasValue, so an answer of false counts as given just like true.
                return !(crew.HasMeetingAttended.HasValue && crew.HasSatisfiedWithPrecaution.HasValue && crew.HasWorkInstructionUnderstood.HasValue);
            }
            // A null crew is treated as deletable, though CanDelete only passes non-null
            // selections.
            return true;
        }

        /// <summary>
        /// Method to delete JSA crew
        /// </summary>
        private void Delete()
        {
            if (CrewItems != null && CrewItems.SelectedItem != null)
            {
                // The callback runs after the user answers. A null or false result leaves the list
                // unchanged.
                VMService.DialogService.Confirm(
                    "Are you sure to remove the selected crew ?",
                    (confirmed) =>
                    {
                        if (confirmed != null && confirmed.Value)
                        {
                            if (CrewItems != null)
                            {
                                // Count is read when the user confirms, so the last remaining crew
                                // member is refused with an error instead of being removed.
                                if (CrewItems.Count == 1)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "There should be at least one crew assigned for the job");
                                }
                                else
                                {
                                    // The row is flagged IsDeleted instead of being removed from
                                    // the list. The reload that follows drops it because both
                                    // loaders skip deleted records.
                                    CrewItems.SelectedItem.IsDeleted = true;
                                    SaveCrewList();
                                    // Shown as soon as the save is started; the save itself is not
                                    // awaited.
                                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew deleted successfully.");
                                }
                            }
                        }
                    });
            }
            else if (OtherAttendees != null && OtherAttendees.SelectedItem != null)
            {
                // Other attendees are removed in the edit JSA view, which calls back to save and
                // reload.
                var parameter = new JSANavigationParameter()
                {
                    JobId = _jobId,
                    vesselId = _vesselId,
                    OnSaveAction = () => SaveCrewList()
                };

                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateEditJobSafetyAnalysis(NavigationContext, parameter);
            }
        }
        #endregion

        #region Crew Save 

        /// <summary>
        /// method to Save JSA Crew List and refresh
        /// </summary>
        private void SaveCrewList()
        {
            // The task is discarded, so callers return before the save and reload complete.
            _ = SaveAndRefreshAsync();
        }


        private async Task SaveAndRefreshAsync()
        {
            // A new token is created for each run, and the same token is passed to both the save
            // and the reload that follow.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Saving first means the reload returns the stored state, including rows just added,
            // acknowledged or flagged deleted.
            await SaveCrewListAsync(token);
            await GetCrewDetailsAsync(token);

            // Runs even when either step was cancelled, since both swallow
            // OperationCanceledException.
            UpdateDetailsSection?.Invoke();
        }

        /// <summary>
        /// Save JSA crew list
        /// </summary>
        private async Task SaveCrewListAsync(CancellationToken token)
        {
            // CrewDetails is null when _jobId is blank and empty when nothing needs saving. In
            // both cases no service call is made.
            var request = GetSaveCrewRequest();

            AddIsBusy();
            try
            {
                if (request != null && request.CrewDetails != null && request.CrewDetails.Any())
                {
                    // The response is not used; the lists are refreshed by the reload, and
                    // RefetchAfterSave is false.
                    var response = await VMService.DataService.VesselJSAService.SaveJsaCrewDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // fail silently
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private SaveJsaCrewDetailRequest GetSaveCrewRequest()
        {
            return new SaveJsaCrewDetailRequest()
            {
                CrewDetails = GetCrewListForSave(),
                RefetchAfterSave = false
            };
        }

        private List<JSACrewDetail> GetCrewListForSave()
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                var crewList = new List<JSACrewDetail>();

                // Only crew rows that are dirty or have no JclId (not yet stored) are sent, and
                // other attendees are never included. For example, with three crew of which one is
                // dirty and one new, two entities are sent.
                if (CrewItems != null && CrewItems.Any(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)))
                    crewList.AddRange(CrewItems.Where(x => x.IsDirty || string.IsNullOrWhiteSpace(x.JclId)).Select(x => x.Entity));

                if (crewList != null && crewList.Any())
                {
                    // Stamps the job id onto the entity objects themselves, so the view models'
                    // entities carry it too.
                    crewList.ForEach(x => x.JobId = _jobId);
                }

                return crewList;
            }

            return null;
        }

        #endregion

        #region Messenger related methods

        /// <summary>
        /// Message Available to refresh Crew list (UI)
        /// </summary>
        /// <param name="selectedCrew"></param>
        private void CrewAdded(SpecialisedObservableCollection<JSACrewDetailViewModel> selectedCrew)
        {
            // Newly picked crew have no JclId yet, so GetCrewListForSave includes them in the
            // save. The message is ignored if CrewItems was never created.
            if (CrewItems != null && selectedCrew != null && selectedCrew.Any())
            {
                CrewItems.AddRange(selectedCrew);
                SaveCrewList();
            }
        }

        /// <summary>
        /// Navigates to add crew with already added crew selected
        /// </summary>
        private void NavigateToAlreadyAddedCrew(SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel> selectedCrews)
        {
            // Reopens the add crew view with the given crew preselected, replying on the same
            // ID-based token.
            var parameter = new JSANavigationParameter()
            {
                vesselId = _vesselId,
                ParentId = this.ID,
                sharedObject = selectedCrews
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateAddCrew(NavigationContext, parameter);
        }

        /// <summary>
        /// Acknowledges crew with acknowledge details provided after successful login
        /// </summary>
        /// <param name="crew"></param>
        private void AcknowledgeCrewDetails(AcknowledgeCrewDetailRequest crew)
        {
            if (crew != null)
            {
                // Matches by CrewId or CrewIdTp, skipping blank ids on the request so that two
                // blank values never match. A request matching no row is ignored.
                if (CrewItems != null && CrewItems.Any(x => (!string.IsNullOrWhiteSpace(crew.CrewId) && x.CrewId == crew.CrewId) || (!string.IsNullOrWhiteSpace(crew.CrewIdTp) && x.CRW_ID_TP == crew.CrewIdTp)))
                {
                    var crewToUpdate = CrewItems.FirstOrDefault(x => (!string.IsNullOrWhiteSpace(crew.CrewId) && x.CrewId == crew.CrewId) || (!string.IsNullOrWhiteSpace(crew.CrewIdTp) && x.CRW_ID_TP == crew.CrewIdTp));
                    if (crewToUpdate != null)
                    {
                        // Applies the dialog's answers to the matching row and then saves and
                        // reloads the list.
                        crewToUpdate.UpdateAcknowledgeDetails(crew);
                        SaveCrewList();
                    }
                }
            }
        }

        #endregion

        #region Get JSA Crew Details

        /// <summary>
        /// method to Get JSA Crew Details and refresh
        /// </summary>
        private async Task GetCrewDetailsAsync(CancellationToken token)
        {
            // With a blank job id nothing is cleared or fetched.
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                if (CrewItems != null && CrewItems.Any())
                {
                    CrewItems.CleanupItems();
                    CrewItems.Clear();
                }
                if (OtherAttendees != null && OtherAttendees.Any())
                {
                    OtherAttendees.CleanupItems();
                    OtherAttendees.Clear();
                }

                if (_selectedJSADetails != null && _selectedJSADetails.Entity != null && _selectedJSADetails.Entity.CrewList != null && _selectedJSADetails.Entity.CrewList.Any())
                {
                    // The entity's crew list is emptied here and rebuilt below from the service
                    // result, so anything else reading SelectedJSADetails sees the same records.
                    _selectedJSADetails.Entity.CrewList.Clear();
                }

                AddIsBusy();
                List<JSACrewDetail> crewList = null;
                try
                {
                    // If the call is cancelled, crewList stays null and both lists remain empty
                    // after the clearing above.
                    crewList = await VMService.DataService.VesselJSAService.GetJSACrewDetail(_jobId, token);
                }
                catch (OperationCanceledException)
                {
                    // fail silently
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (crewList != null && crewList.Any(x => !x.IsDeleted))
                {
                    foreach (var crew in crewList.Where(x => !x.IsDeleted))
                    {
                        // Uses the same split rule as SetCrewList, but other attendees are built
                        // here with an extra false argument that SetCrewList does not pass.
                        if ((!string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP)) && CrewItems != null)
                        {
                            CrewItems.Add(new JSACrewDetailViewModel(crew, NavigationContext));
                        }
                        else if (OtherAttendees != null)
                        {
                            OtherAttendees.Add(new JSACrewDetailViewModel(crew, NavigationContext, false));
                        }

                        // Only non-deleted records are added back, so deleted ones disappear from
                        // the entity's crew list after a reload.
                        if (_selectedJSADetails != null && _selectedJSADetails.Entity != null && _selectedJSADetails.Entity.CrewList != null)
                            _selectedJSADetails.Entity.CrewList.Add(crew);
                    }
                }
            }
        }

        /// <summary>
        /// Clears selected items in both crew list and other attendees section for updating their details
        /// </summary>
        private void NullifySelectedItems()
        {
            // Setting SelectedItem to null triggers the collections' selection callback, so
            // Acknowledge and Delete re-evaluate.
            if (CrewItems != null && CrewItems.SelectedItem != null)
            {
                CrewItems.SelectedItem = null;
            }
            if (OtherAttendees != null && OtherAttendees.SelectedItem != null)
            {
                OtherAttendees.SelectedItem = null;
            }
        }

        #endregion

        #endregion
        /// <summary>
        /// Unregisters the same three tokens used in the constructor, so later replies from dialogs
        /// no longer reach this instance. It also cleans up the SelectedJSADetails passed in, and
        /// clears the commands so they would be rebuilt if read again.
        /// </summary>
        public override void Cleanup()
        {
            // unsubscribe
            Messenger.Default.Unregister<SpecialisedObservableCollection<JSACrewDetailViewModel>>(this, ID + "SelectedCrewMembers", CrewAdded);
            Messenger.Default.Unregister<SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
            Messenger.Default.Unregister<AcknowledgeCrewDetailRequest>(this, this.ID, AcknowledgeCrewDetails);

            if (SelectedJSADetails != null)
            {
                SelectedJSADetails.Cleanup();
                SelectedJSADetails = null;
            }

            if (CrewItems != null)
            {
                CrewItems.Cleanup();
                CrewItems = null;
            }

            if (OtherAttendees != null)
            {
                OtherAttendees.Cleanup();
                OtherAttendees = null;
            }

            // Drops the owner's callback so a save still running cannot call back into it.
            UpdateDetailsSection = null;
            _addCrewCommand = null;
            _addOtherAttendeesCommand = null;
            _acknowledgeCommand = null;
            _deleteCommand = null;
            _responsibilityUserAcknowledgeCommand = null;

            base.Cleanup();
        }
    }
}
