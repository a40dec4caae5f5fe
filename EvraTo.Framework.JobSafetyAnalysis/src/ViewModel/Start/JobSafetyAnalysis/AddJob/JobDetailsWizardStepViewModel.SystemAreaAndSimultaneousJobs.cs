/*
 * Keeps the job-details step of the job safety analysis wizard in step with the shared job data
 * (SharedData): the chosen crew, the work-authorising crew, the three job dates, the system area,
 * the attached components and the list of simultaneous jobs. Crew lookups, the system-area dialog
 * and the component dialog report back through callbacks, which copy the result into SharedData or
 * the component lists and then refresh command states. Changing the start or end date triggers a
 * background search for simultaneous jobs, whose result enables the dialogs that show them.
 * Data-service calls share one current cancellation token and pair AddIsBusy with RemoveIsBusy in
 * finally blocks, so a cancelled call still clears the busy state.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Common.Constant;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// Provides logic and manages data related to the job details step of the wizard
    /// </summary>
    public partial class JobDetailsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        #region Commands

        /// <summary>
        /// Runs when a selected crew is changed, resets the selected item from work authorised chrew lookup
        /// </summary>
        /// <param name="selectedCrew"></param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // Only SharedData is updated here; when it is null the selection is dropped, but
            // command states are still refreshed at the end.
            if (SharedData != null)
            {
                if (selectedCrew != null && selectedCrew.Entity != null)
                {

                    SharedData.CrewId = selectedCrew.Entity.CrewId;
                    SharedData.CrewForeName = selectedCrew.Entity.FirstName;
                    SharedData.CrewLastName = selectedCrew.Entity.LastName;
                    // Responsibility is built as forename, comma, surname; for example "Chris" and
                    // "Example" give "Chris, Example".
                    SharedData.Responsibility = SharedData.CrewForeName + ", " + SharedData.CrewLastName;
                    SharedData.RankId = selectedCrew.Entity.RankId;
                    SharedData.CrwIdTp = selectedCrew.Entity.CrewTempId;
                }
                else
                {
                    SharedData.CrewId = null;
                    SharedData.CrewForeName = null;
                    SharedData.CrewLastName = null;
                    SharedData.Responsibility = null;
                    SharedData.RankId = null;
                    SharedData.CrwIdTp = null;
                }
                if (WorkAuthorisedCrewLookup != null)
                {
                    // When the responsible person is also the work authority, the same crew item
                    // is mirrored into the work-authorised lookup, so both lookups show one
                    // person.
                    if (SharedData.IsWorkAuthorityResponsiblePersonYes)
                    {
                        WorkAuthorisedCrewLookup.SelectedItem = selectedCrew;
                    }
                }
            }
            // Runs on both the set and the clear path, so commands that depend on a chosen crew
            // are re-evaluated either way.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Runs when a selected work authorised crew changes, resets the added details of the appropriate properties
        /// </summary>
        /// <param name="selectedWorkAuthorisedCrew"></param>
        private void SelectedWorkAuthorisedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedWorkAuthorisedCrew)
        {
            if (SharedData != null)
            {
                if (selectedWorkAuthorisedCrew != null && selectedWorkAuthorisedCrew.Entity != null)
                {
                    SharedData.WorkAuthorityCrewId = selectedWorkAuthorisedCrew.Entity.CrewId;
                    SharedData.WorkAuthorityCrewTempId = selectedWorkAuthorisedCrew.Entity.CrewTempId;
                    SharedData.WorkAuthorityCrewForeName = selectedWorkAuthorisedCrew.Entity.FirstName;
                    SharedData.WorkAuthorityCrewLastName = selectedWorkAuthorisedCrew.Entity.LastName;
                    SharedData.WorkAuthorityRankId = selectedWorkAuthorisedCrew.Entity.RankId;
                    // Built the same way as Responsibility in SelectedCrewChanged, forename then
                    // ", " then surname.
                    SharedData.WorkAuthorityResponsiblePerson = SharedData.WorkAuthorityCrewForeName + ", " + SharedData.WorkAuthorityCrewLastName;
                }
                else
                {
                    SharedData.WorkAuthorityCrewId = null;
                    SharedData.WorkAuthorityCrewTempId = null;
                    SharedData.WorkAuthorityCrewForeName = null;
                    SharedData.WorkAuthorityCrewLastName = null;
                    SharedData.WorkAuthorityRankId = null;
                    SharedData.WorkAuthorityResponsiblePerson = null;
                }
            }
            // Command states are refreshed even when SharedData is null.
            RaiseCommandChanges();
        }

        #endregion

        #region 'Methods'

        /// <summary>
        /// Method for adding the property validations for date times
        /// </summary>
        private void CreateValidations()
        {
            // Each date's old rule is removed before a new one is added, so that calling this
            // method again replaces the rules rather than stacking them. Every rule below is a
            // right-nested conditional: the first failing test returns its message, and
            // string.Empty means the date is valid.
            RemovePropertyValidation(() => EstimatedEndDate);
            // In the end-date rule below, a blank end date is reported first, then a start later
            // than the end. The last test passes only when a meeting date exists and is no later
            // than the end date, so a missing meeting date also yields the meeting-date message.
            // Example: start 10:00 and end 09:00 fail on the start test.
            RemovePropertyValidation(() => CrewMeetingDate);
            // The meeting-date rule below fails when the meeting is after the start, then passes
            // only when the meeting is on or before a present end date. The start-date rule fails
            // when the start is after the end, then passes only when the start is on or after a
            // present meeting date. For example, meeting 08:00, start 09:00 and end 17:00 pass all
            // three rules.
            RemovePropertyValidation(() => ProposedStartDate);
            //EstimatedEndDate
            //Estimated end date should be after or equal to proposed start date and crew meeting date
            //If blank proper message should be shown


            AddPropertyValidation(() => EstimatedEndDate,
                () => EstimatedEndDate == null ? "The Estimated end date time cannot be blank." :
                ProposedStartDate != null && ProposedStartDate > EstimatedEndDate ? "The Estimated end date time cannot be lesser than proposed start date time." :
                CrewMeetingDate != null && EstimatedEndDate != null && CrewMeetingDate.Value.CompareTo(EstimatedEndDate.Value) <= 0 ? string.Empty : "The Estimated end date cannot be lesser than crew meeting date.");

            //Crew Meeting Date
            // Crew meeting date should be before or equal to proposed start date
            //It should be before or equal to End date
            //If blank proper message should be shown

            AddPropertyValidation(() => CrewMeetingDate,
                () => CrewMeetingDate == null ? "The Crew meeting date cannot be blank." :
                ProposedStartDate != null && CrewMeetingDate != null && System.DateTime.Compare(ProposedStartDate.Value, CrewMeetingDate.Value) < 0 ? "The Crew Meeting Date cannot be greater than Proposed Start Date Time." :
                CrewMeetingDate != null && EstimatedEndDate != null && CrewMeetingDate.Value.CompareTo(EstimatedEndDate.Value) <= 0 ? string.Empty : "The Crew Meeting Date cannot be greater than Estimated End Date Time.");


            //ProposedStartDate Validations
            //Proposed start date should be less than or equal to estimated end date and greater than or equal to crew meeting date
            //If blank, proper message should be shown

            AddPropertyValidation(() => ProposedStartDate,
                () => ProposedStartDate == null ? "The Proposed start date time cannot be blank." :
                ProposedStartDate != null && EstimatedEndDate != null && ProposedStartDate > EstimatedEndDate ? "The Proposed Start Date Time cannot be greater than Estimated End Date Time." :
                ProposedStartDate != null && CrewMeetingDate != null && System.DateTime.Compare(ProposedStartDate.Value, CrewMeetingDate.Value) >= 0 ? string.Empty : "The Proposed Start Date Time cannot be lesser than Crew Meeting Date.");
        }

        /// <summary>
        /// Method for refreshing the validations for dates
        /// </summary>
        private void RefreshPropertyValidations()
        {
            // Each date's rule reads the other two dates, so all three are notified together so
            // that their validation messages are re-evaluated.
            RaisePropertyChanged(() => ProposedStartDate);
            RaisePropertyChanged(() => EstimatedEndDate);
            RaisePropertyChanged(() => CrewMeetingDate);
        }


        /// <summary>
        /// Checks if the selected component can be removed or not
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveComponent()
        {
            // Guards RemoveComponentCommand; RemoveComponent reads SelectedComponent, so there
            // must be one.
            return SelectedComponent != null;
        }


        #region System Area
        /// <summary>
        /// Method used to navigate system area dialog
        /// </summary>
        private void GetSystemArea()
        {
            //Get Data
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateSystemArea(NavigationContext, SharedData.VesselId, SharedData.VesselName);
            // The dialog's result comes back as a messenger message under the Constant.SystemArea
            // token and is handled by getSystemAreaId.
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, Constant.SystemArea, getSystemAreaId);
        }

        #endregion


        #region Simultaneous Job
        /// <summary>
        /// Method for getting the Simultaneous Jobs
        /// </summary>
        /// <returns></returns>
        private async Task GetSimultaneousJobsAsync()
        {
            // The busy marker is added before the request is built, and the finally block removes
            // it on success, on cancellation and on any other exception.
            AddIsBusy();
            JSASimultaneousJobRequest request = GetSimultaneousJobRequest();
            try
            {
                if (request != null)
                {
                    // When no request can be built, the earlier result is kept. The call uses the
                    // shared current token that getSystemAreaId replaces.
                    _simultaneousJobs = await VMService.DataService.VesselJSAService.GetJsaSimultaneousJobs(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // A cancelled search leaves _simultaneousJobs unchanged, and the two calls below
                // still run, so the proceed flag and commands reflect whichever list is held.
                RemoveIsBusy();
            }
            UpdateIsProceed();
            RaiseCommandChange();
        }

        /// <summary>
        /// Creates a simultaneous job request
        /// </summary>
        /// <returns></returns>
        private JSASimultaneousJobRequest GetSimultaneousJobRequest()
        {
            // Without a vessel id no request is made; the dates are passed as they stand, and may
            // be null.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                return new JSASimultaneousJobRequest()
                {
                    VesselId = _vesselId,
                    JobId = SharedData.JobId,
                    StartDate = ProposedStartDate,
                    EndDate = EstimatedEndDate
                };
            }
            return null;
        }

        /// <summary>
        /// Runs when there is a change to start date or end date
        /// </summary>
        private void GetSimultaneousJobs()
        {
            // The search only runs when AreDatesFilled allows it; otherwise the old list is
            // dropped, so CanSimultaneousJobs turns false straight away.
            if (AreDatesFilled())
            {
                // The returned task is discarded, so the caller does not wait for the search; the
                // result arrives later through _simultaneousJobs.
                _ = GetSimultaneousJobsAsync();
            }
            else
            {
                _simultaneousJobs = null;
                RaiseCommandChange();
            }
        }

        /// <summary>
        /// Checks if the dates are filled
        /// </summary>
        /// <returns></returns>
        private bool AreDatesFilled()
        {
            // Both date properties must be set. When they differ, the check passes whatever their
            // order: start on the 12th and end on the 10th still counts as filled. When they are
            // equal, the comparison of the _proposedStartDate and _estimatedEndDate fields
            // decides, and a null field makes that comparison false.
            return ProposedStartDate != null && EstimatedEndDate != null && (ProposedStartDate != EstimatedEndDate || _proposedStartDate <= _estimatedEndDate);
        }

        /// <summary>
        /// Checks if the simultaneous jobs has a list and is greater than 0
        /// </summary>
        /// <returns></returns>
        private bool CanSimultaneousJobs()
        {
            // An empty list is treated like no list, so the simultaneous-jobs command stays
            // disabled until at least one job is found.
            return _simultaneousJobs != null && _simultaneousJobs.Any();
        }

        /// <summary>
        /// Open simultaneous jobs dialog
        /// </summary>
        public void OpenSimultaneousJobs()
        {
            // Shows the list without the proceed option.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateWizardSimultaneousJobsDialog(NavigationContext, GetSimultaneousJobsParameters(false));
        }

        /// <summary>
        /// Method for opening Warning Simultaneous Jobs
        /// </summary>
        public void OpenWarningSimultaneousJobs()
        {
            // Same dialog as OpenSimultaneousJobs, but with the proceed option visible.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateWizardSimultaneousJobsDialog(NavigationContext, GetSimultaneousJobsParameters(true));
        }

        /// <summary>
        /// Creates a dictionary with necessary parameters to open Simultanoeus Jobs Dialog
        /// </summary>
        /// <param name="isProceedVisible"></param>
        /// <returns></returns>
        private Dictionary<string, object> GetSimultaneousJobsParameters(bool isProceedVisible)
        {
            // The dialog reads these entries by their string keys, so the key names must match
            // what the dialog expects; the list is passed as held and may be null.
            return new Dictionary<string, object>()
            {
                {"VesselId", _vesselId},
                {"ParentId", ID},
                {"IsProceedVisible", isProceedVisible},
                {"SimultaneousJobsList" , _simultaneousJobs }
            };
        }

        #endregion

        #region Components

        /// <summary>
        /// runs when the confirmation aprrove event occur, removes component
        /// </summary>
        private void RemoveComponent()
        {
            VMService.DialogService.Confirm("Are you sure to remove the selected component ?"
                , (obj) =>
                {
                    // The confirmation result is compared with true, so any other answer leaves
                    // both lists untouched.
                    if (obj == true)
                    {
                        // Component to be removed as part of Save
                        JSAComponentDetailViewModel component = new JSAComponentDetailViewModel(NavigationContext);
                        // The saved entry is found by PtrId, which ComponentAdded sets from the
                        // displayed component's ComponentId; the new instance made on the line
                        // before is replaced by this lookup.
                        component = ComponentCollectionList.Where(x => x.PtrId == SelectedComponent.ComponentId).FirstOrDefault();
                        // Removing from both collections keeps the save entries and the displayed
                        // list in step, as ComponentAdded adds to both.
                        ComponentCollectionList.Remove(component);
                        ComponentList.Remove(SelectedComponent);
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Component deleted successfully.");
                    }
                });
        }
        #endregion

        #region System Area
        /// <summary>
        /// Messenger handler registered in GetSystemArea; it is async void, so the path lookup it
        /// starts is not awaited by the sender.
        /// </summary>
        private async void getSystemAreaId(ComponentCategoryTreeResponseViewModel systemArea)
        {
            if (systemArea != null)
            {
                // Takes the first non-null of CategoryId, TopLevelSystemAreaId and
                // TopLevelParentId; for example, with CategoryId null and TopLevelSystemAreaId
                // set, the top-level system area id is used.
                SharedData.SystemAreaId = systemArea.CategoryId != null ? systemArea.CategoryId : systemArea.TopLevelSystemAreaId != null ? systemArea.TopLevelSystemAreaId : systemArea.TopLevelParentId != null ? systemArea.TopLevelParentId : null;
                if (SharedData.SystemAreaId != null)
                {
                    // The current token is replaced before the path request;
                    // GetSimultaneousJobsAsync reads the same current token, so both kinds of
                    // request share it.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    await GetSystemAreaPath(cancelToken);
                }
                else
                {
                    // With none of the three ids present, the area's own SyaId and Name are used
                    // directly and no hierarchy request is made.
                    SharedData.SystemAreaId = systemArea.SyaId;
                    SharedData.SystemAreaPath = systemArea.Name;
                }
            }
        }

        /// <summary>
        /// Method for getting the SystemAreaPath
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            // A blank id skips the request and leaves SystemAreaPath as it was.
            if (!string.IsNullOrWhiteSpace(SharedData.SystemAreaId))
            {
                AddIsBusy();
                // Starting from an empty list means a cancelled request skips the path update
                // below instead of clearing the path.
                List<EvraTo.Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse> areaPathList = new List<EvraTo.Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse>();
                try
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(SharedData.SystemAreaId, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                if (areaPathList != null && areaPathList.Any())
                {
                    // Entries are ordered by Index from high to low and joined with " > "; for
                    // example, Index 2 "Machinery", 1 "Engine Room" and 0 "Pump" give "Machinery >
                    // Engine Room > Pump".
                    SharedData.SystemAreaPath = String.Join(" > ", areaPathList.OrderByDescending(x => x.Index).Select(x => x.SystemArea));
                }
            }
        }


        private async Task GetSystemAreaDetails(CancellationToken token, string vesselId)
        {
            AddIsBusy();
            try
            {
                // SystemAreaList is replaced by a new collection rather than refilled; a cancelled
                // call keeps the previous list.
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(vesselId, token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }


        #endregion

        #region Contact
        /// <summary>
        /// Method for assigning the current logged in user to crew list when the job is yet to be saved
        /// </summary>
        /// <param name="token"></param>
        private async Task GetLoggedInUser(CancellationToken token)
        {
            // Starts as null so that a cancelled lookup skips the CreatedBy assignment below.
            User reportedBy = null;
            AddIsBusy();
            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // CreatedBy is only filled for a job that is not in edit mode, and only with a
            // non-blank display name, so an existing job keeps its stored creator.
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName) && !SharedData.IsInEditMode)
            {
                SharedData.CreatedBy = reportedBy.UserDisplayName;
            }

            // Runs whether or not CreatedBy was set, so this automatic assignment does not leave
            // the step marked as changed.
            ClearIsDirty();
        }
        #endregion

        #region Dummy Data
        /// <summary>
        /// Gets dummy data for design mode
        /// </summary>
        void GetDummyData()
        {
            // With no SharedData a new job detail is built from sample values; otherwise the same
            // values overwrite the existing object's fields.
            if (SharedData == null)
                SharedData = new JSAJobDetailViewModel(
                    new JSAJobDetail
                    {
                        JobName = "Replace fall cable on davit-fall lifeboat no. 1. The fall cable on one of the lifeboats is chafed and needs to be replaced.",
                        Reason = "Launching,retrieving and maintaining a lifeboat can be a high- risk activity leading to injury and death,particularly while at sea. As a high risk activity, a formal JSA should be conducted.",
                        Details = "The fall cable on one of the lifeboats is chafed and needs to be replaced.",
                        MeetingDate = DateTime.Today,
                        CreatedBy = "Sample, Alex",
                        StartDateTime = DateTime.Today,
                        EndDateTime = DateTime.Today
                    }, NavigationContext);
            else
            {
                SharedData.JobName = "Replace fall cable on davit-fall lifeboat no. 1. The fall cable on one of the lifeboats is chafed and needs to be replaced.";
                SharedData.Reason = "Launching,retrieving and maintaining a lifeboat can be a high- risk activity leading to injury and death,particularly while at sea. As a high risk activity, a formal JSA should be conducted.";
                SharedData.Details = "The fall cable on one of the lifeboats is chafed and needs to be replaced.";
                SharedData.MeetingDate = DateTime.Today;
                SharedData.CreatedBy = "Sample, Alex";
                SharedData.StartDateTime = DateTime.Today;
                SharedData.EndDateTime = DateTime.Today;
            }
            // The lookups are given the change handlers of this class, so a selection made in them
            // flows into SharedData through SelectedCrewChanged and
            // SelectedWorkAuthorisedCrewChanged.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true)
            {
                SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse
                {
                    LastName = "Example",
                    FirstName = "Chris",
                    CrewId = "CREW00000001"
                }, NavigationContext))
            };
            // Both lookups start with the same sample crew member.
            WorkAuthorisedCrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedWorkAuthorisedCrewChanged, true)
            {
                SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse
                {
                    LastName = "Example",
                    FirstName = "Chris",
                    CrewId = "CREW00000001"
                }, NavigationContext))
            };
            // Sample components are only set in design mode, and they are set directly on the
            // underlying entity's list.
            if (IsInDesignMode)
            {
                //Components
                SharedData.Entity.ComponentList = new List<JSAComponentDetail>
                {
                    new JSAComponentDetail
                    {
                        ComponentName="ME Angle Encoder",
                        ClassCode="LR",
                        Model="7S60MC-C7",
                        Maker="Hyundai Heavy Industries CO.",
                        Position="ME",
                        IsCritical=true
                    },
                    new JSAComponentDetail
                    {
                        ComponentName="ME Bedplate",
                        Maker="Hyundai Heavy Industries CO.",
                        Position="ME",
                        ClassCode="LR",
                        Model="7S60MC-C7",
                        IsCritical=false
                    }
                };
            }
        }

        #endregion

        #region Components

        /// <summary>
        /// Runs when there are changes on added component (when a component is added and saved)
        /// Selects the latest added component
        /// </summary>
        /// <param name="componentList"></param>
        private void ComponentAdded(ComponentDetailsScrollCollectionViewModel componentList)
        {
            // Nothing is added when SharedData or the incoming list is null, but the context menu
            // below is still rebuilt.
            if (SharedData != null)
            {
                if (componentList != null)
                {
                    foreach (SearchJobMapComponentResponseViewModel component in componentList)
                    {
                        // Only new ids are added, to the displayed list and to the save entries
                        // alike, so the two stay in step.
                        if (!ComponentList.Any(x => x.ComponentId == component.ComponentId))
                        {
                            ComponentList.Add(component);
                            JSAComponentDetailViewModel cmp = new JSAComponentDetailViewModel(NavigationContext);
                            cmp.PtrId = component.ComponentId;
                            ComponentCollectionList.Add(cmp);
                        }
                    }
                    // The first entry of ComponentList is selected, whatever its position relative
                    // to the items just added.
                    SelectedComponent = ComponentList.FirstOrDefault();
                }
            }
            // The menu is rebuilt on every call; its one entry is bound to RemoveComponentCommand,
            // which CanRemoveComponent guards.
            MasterContextMenu = new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label="Remove Component",
                    Command= RemoveComponentCommand,
                    Icon=new ResourceIcon("RemoveGeometry")
                }
            };
        }

        #endregion

        /// <summary>
        /// Runs when the sharedData Property Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventOccurred"></param>
        private void SharedData_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            // Every SharedData property change re-evaluates command states, whichever property
            // changed.
            RaiseCommandChanges();
        }
        #endregion
    }
}
