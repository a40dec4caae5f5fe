/*
 * Runs the "Details" step of a wizard that edits a job's shared data, a crew split and hazard
 * answers. The constructor starts an unawaited load, but only when shared data with a vessel id is
 * given. That load fills the lookups and the two crew lists, then, for existing jobs, copies saved
 * crew and their saved answer ids into the assigned list. Every crew row is built by
 * GetTorvalixCrewDetailVM, which subscribes it to answer-change events. Those events push each
 * crew's choice into the hazards of the risk assessment step passed in. GoNext fills descriptions
 * from ids, SetSharedDataForSave rebuilds the entity's crew list, and Cleanup unhooks what the
 * constructor and load hooked.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Helper;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    /// <summary>
    /// The generic argument is the shared job view model that this step edits. The base constructor
    /// receives the step title "Details", the command-refresh callback and the step number.
    /// </summary>
    public class TORVALIXSafetyDetailsWizardStepViewModel : WizardStepViewModel<TorvalixJobDetailViewModel>
    {
        #region GoNextStep action call using in Add risk view
        public Action GoNextStep;
        #endregion

        #region Constructor
        /// <summary>
        /// The sibling step whose WorkActivityList hazards are updated when crew are unassigned or
        /// a crew answer changes. It is also handed to the unassigned crew view. It is null in the
        /// design-time constructor, so every use checks it first.
        /// </summary>
        private TORVALIXRiskAssessmentWizardStepViewModel _riskAssessmentDetailStep = null;
        /// <summary>
        /// Holds every generic hazard answer type from the last FetchAnswerTypesAsync. It is reset
        /// to null before each fetch, so it stays null if that fetch is cancelled.
        /// UpdateCrewListDetailsFromCrewHazardAnswerDetails uses it to map an RhtId to its RhtType.
        /// </summary>
        private List<Contracts.Custom.Risk_Assessment.GenericHazardAnswerType> _answerTypes = null;

        /// <summary>
        /// Nothing is set up or loaded unless sharedData is non-null and has a non-blank VesselId.
        /// Otherwise both crew collections, the port lookup and all lists stay null.
        /// </summary>
        public TORVALIXSafetyDetailsWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, TorvalixJobDetailViewModel sharedData, int stepNumber, TORVALIXRiskAssessmentWizardStepViewModel riskAssessmentDetailStep)
            : base(navigationContext, "Details", raiseCommandChanges, sharedData, stepNumber)
        {
            _riskAssessmentDetailStep = riskAssessmentDetailStep;
            if (sharedData != null)
            {
                if (!string.IsNullOrWhiteSpace(sharedData.VesselId))
                {
                    BindLookUps();
                    // Both collections must exist before the load starts, because the async
                    // loaders add straight into them. Their change handlers keep the enabled state
                    // of the commands current.
                    UnassignedCrewDetailsList = new SpecialisedObservableCollection<TorvalixCrewDetailViewModel>(navigationContext);
                    UnassignedCrewDetailsList.CollectionChanged += OnUnassignedCrewDetailsListCollectionChanged;
                    // Replaces any crew list the shared data already had with an empty one.
                    // Assigned crew therefore come only from the unassigned-crew response or from
                    // the completion callback below.
                    SharedData.CrewDetailsList = new SpecialisedObservableCollection<TorvalixCrewDetailViewModel>();
                    SharedData.CrewDetailsList.CollectionChanged += OnAssignedCrewDetailsListCollectionChanged;
                    SharedData.CrewDetailsList.OnSelectedItemsChanged = OnAssignedCrewDetailsListSelectedItemsChanged;
                    // The task is not awaited, so the constructor returns while loading continues.
                    // The callback runs after every loader has finished, and before the shared
                    // data's PropertyChanged is hooked.
                    Task task = FetchJobDetailsAsync(() =>
                    {
                        // Only existing jobs with saved crew enter here. The saved crew become the
                        // assigned list, and then each crew's answer ids are read back from the
                        // saved hazard answers. That second step needs _answerTypes, which both
                        // load paths finish before the callback runs.
                        if (!SharedData.IsNew && SharedData.Entity != null && SharedData.Entity.CrewList != null && SharedData.Entity.CrewList.Any())
                        {
                            SharedData.CrewDetailsList.AddRange(SharedData.Entity.CrewList.Select(x => GetTorvalixCrewDetailVM(x)));
                            UpdateCrewListDetailsFromCrewHazardAnswerDetails();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Design-time constructor: it only supplies sample shared data when IsInDesignMode is
        /// true. It creates no collections and starts no loading.
        /// </summary>
        public TORVALIXSafetyDetailsWizardStepViewModel()
        {
            _riskAssessmentDetailStep = null;
            _answerTypes = null;
            if (IsInDesignMode)
            {
                SharedData = new TorvalixJobDetailViewModel(new Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobDetail { VesselName = "Ami" }, Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        #endregion

        private bool CanNavigateToVessel()
        {
            // HasVesselNavigationRights always returns true, so the navigate command is always
            // enabled.
            return HasVesselNavigationRights;
        }

        private void NavigateToVessel()
        {
            // When there is no vessel id, navigation is silently skipped.
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(SharedData.VesselId, false, false);
            }
        }

        /// <summary>
        /// Builds the port lookup with an initial selection taken from the shared data. An existing
        /// job always gets a pre-selected wrapper, even one whose PortId is null. A new job gets
        /// one only when PortId is non-blank, so a new job with a blank port starts with no
        /// selection.
        /// </summary>
        private void BindLookUps()
        {
            PortLookupWrapper finalPort = null;
            if (!SharedData.IsNew || !string.IsNullOrWhiteSpace(SharedData.PortId))
            {
                finalPort = new PortLookupWrapper { Entity = new PortDetail { PortIdentifier = SharedData.PortId, PortName = SharedData.PortDescription } };
            }

            // The selection callback is what writes a chosen port back onto the shared data.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, finalPort, SharedData.VesselId,
                OnPortLookupControlSelectedItemChanged);
        }

        private void OnPortLookupControlSelectedItemChanged(PortLookupWrapper selectedPort)
        {
            // Clearing the selection (null) leaves the previous PortId and PortDescription in
            // place.
            if (selectedPort != null)
            {
                SharedData.PortId = selectedPort.Entity.PortIdentifier;
                SharedData.PortDescription = selectedPort.Entity.PortName;
            }
        }

        /// <summary>
        /// Drops the previous token and creates one that every loader in this run shares. A
        /// non-blank JobId takes the copy path, and a blank one takes the create path.
        /// </summary>
        private async Task FetchJobDetailsAsync(Action onCompleted)
        {
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken ct = CreateCurrentCancelationToken();

            if (!string.IsNullOrWhiteSpace(SharedData.JobId))
            {
                await FetchTORVALIXDetailsForCopy(SharedData.VesselId, SharedData.LineuplId, ct);

            }
            else
            {
                await SetCreateDetailsAsync(SharedData.VesselId, SharedData.LineuplId, ct);
            }

            // The callback runs after all loaders have finished, so both crew lists and the answer
            // types are in place when it runs.
            if (onCompleted != null)
            {
                onCompleted();
            }

            if (SharedData != null)
            {
                // The handler is hooked only after loading. Values written onto the shared data
                // during the load, such as manager names or CreatedBy, therefore do not run
                // OnSharedDataPropertyChanged.
                SharedData.PropertyChanged += OnSharedDataPropertyChanged;
                // Called once, after loading and the completion callback have both finished.
                SharedData.SetStartMarkDirty();
            }
        }        

        /// <summary>
        /// Loads the lookups for a job whose JobId is already set. Answer types finish first, on
        /// their own, before the other four loaders run in parallel. This path does not load the
        /// current user or the vessel management details, so CreatedBy and the manager and office
        /// fields keep the values the job already has.
        /// </summary>
        private async Task FetchTORVALIXDetailsForCopy(string vesselId, string lineUpId, CancellationToken token)
        {
            await FetchAnswerTypesAsync(token);
            await System.Threading.Tasks.Task.WhenAll(
                   SetSystemAreaListAsync(vesselId, token),
                   SetUnAssignedCrewDetailsListAsync(vesselId, lineUpId, token),
                   SetMobilisationManagersAsync(vesselId, token),
                   TorvalixHazardDetailViewModel.FetchStaticLookupAsync(VMService, token)
                );
        }

        /// <summary>
        /// A cancelled request leaves response null, and then no branch adds anything. For an
        /// existing job, every returned crew member goes to the unassigned list. For a new job with
        /// ServiceIds, crew are split by SetId: with ServiceIds {"A"} and returned SetIds A and B,
        /// A is assigned and B unassigned. For a new job without ServiceIds, every returned crew
        /// member is assigned.
        /// </summary>
        private async Task SetUnAssignedCrewDetailsListAsync(string vesselId, string lineUpId, CancellationToken token)
        {
            List<Contracts.Custom.OfficeSafetyAnalysis.TorvalixCrewDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXUnassignedCrewList(lineUpId, vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An existing job's assigned crew are not added here. They come from the saved entity
            // in the constructor's completion callback.
            if (!SharedData.IsNew && response != null && response.Any())
            {
                UnassignedCrewDetailsList.AddRange(response.Select(x => GetTorvalixCrewDetailVM(x)));
            }
            else if (SharedData.IsNew && response != null && ServiceIds != null && ServiceIds.Any())
            {
                // Contains is an exact string match. Any crew member whose SetId is not listed,
                // including a null SetId, lands in the unassigned list on the next line.
                SharedData.CrewDetailsList.AddRange(response.Where(x => ServiceIds.Contains(x.SetId)).Select(x => GetTorvalixCrewDetailVM(x)));
                UnassignedCrewDetailsList.AddRange(response.Where(x => !ServiceIds.Contains(x.SetId)).Select(x => GetTorvalixCrewDetailVM(x)));
            }
            else if (SharedData.IsNew && response != null)
            {
                SharedData.CrewDetailsList.AddRange(response.Select(x => GetTorvalixCrewDetailVM(x)));
            }
        }

        /// <summary>
        /// Replaces the whole collection with a new one. On cancellation the previous value stays,
        /// which is null on a first load.
        /// </summary>
        private async Task SetSystemAreaListAsync(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(vesselId, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs all seven loaders for a new job at the same time, on the same token. Each loader
        /// catches its own cancellation, so WhenAll normally completes without throwing.
        /// </summary>
        private async Task SetCreateDetailsAsync(string vesId, string lineUpId, CancellationToken token)
        {

            try
            {
                await System.Threading.Tasks.Task.WhenAll(
                    SetSystemAreaListAsync(vesId, token),
                    SetUnAssignedCrewDetailsListAsync(vesId, lineUpId, token),
                    GetLoggedInUser(token),
                    SetTORVALIXVesselManagementDetailsAsync(vesId, token),
                    SetMobilisationManagersAsync(vesId, token),
                    FetchAnswerTypesAsync(token),
                    TorvalixHazardDetailViewModel.FetchStaticLookupAsync(VMService, token)
                );
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same pattern as the system area loader. VesselMobManagerList keeps its previous value
        /// when the request is cancelled.
        /// </summary>
        private async Task SetMobilisationManagersAsync(string vesId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                VesselMobManagerList = new SpecialisedObservableCollection<Lookup>(await VMService.DataService.CrewingDataserviceAPI.GetMobilisationManagersByVesselId(vesId, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Copies four name and id pairs (superintendent, planning manager, planning office,
        /// technical office) onto the shared data. When the call is cancelled or returns null,
        /// those fields are left untouched.
        /// </summary>
        private async Task SetTORVALIXVesselManagementDetailsAsync(string vesselId, CancellationToken token)
        {
            AddIsBusy();
            Contracts.Custom.OfficeSafetyAnalysis.TORVALIXVesselManagementDetails data = null;
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetTORVALIXVesselManagementDetails(vesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null && SharedData != null)
            {
                SharedData.SuperintendentName = data.Superintendent;
                SharedData.SuperintendentId = data.SuperintendentId;

                SharedData.PlanningManagerName = data.PlanningManager;
                SharedData.PlanningManagerId = data.PlanningManagerId;

                SharedData.PlanningOfficeDescription = data.PlanningOffice;
                SharedData.PlanningOfficeId = data.PlanningOfficeId;

                SharedData.TechnicalOfficeDescription = data.TechnicalOffice;
                SharedData.TechnicalOfficeId = data.TechnicalOfficeId;
            }
        }

        /// <summary>
        /// Stamps the creator only when not in edit mode and the user has a non-blank display name.
        /// CreatedOn is local time (DateTime.Now).
        /// </summary>
        private async Task GetLoggedInUser(CancellationToken token)
        {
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

            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName) && !SharedData.IsInEditMode)
            {
                SharedData.CreatedBy = reportedBy.UserDisplayName;
                SharedData.CreatedOn = System.DateTime.Now;
            }

            // Runs whether or not a user was found, and after any CreatedBy and CreatedOn
            // assignments.
            ClearIsDirty();
        }        

        private void OnSharedDataPropertyChanged(object sender, PropertyChangedEventArgs eventArg)
        {
            // Every shared-data property change refreshes the wizard commands, because CanGoNext
            // depends on the dirty and edit-mode state.
            RaiseCommandChanges();
            // For new jobs only, DateOfJoining drives JobName as VesselName followed by the date
            // in "_MMM_yyyy". The underscores are literal, and the month abbreviation follows the
            // current culture. For vessel "Ami" and a March date, JobName becomes "Ami_Mar_" plus
            // the four-digit year. Setting JobName raises PropertyChanged again, but with a
            // different property name, so this branch does not repeat.
            if (SharedData.IsNew && Equals(eventArg.PropertyName, "DateOfJoining") && SharedData.DateOfJoining.HasValue)
            {
                SharedData.JobName = SharedData.VesselName + SharedData.DateOfJoining.Value.ToString("_MMM_yyyy");
            }

            // Clearing the joining date on a new job clears JobName. An existing job's JobName is
            // never changed by this handler.
            if (SharedData.IsNew && Equals(eventArg.PropertyName, "DateOfJoining") && !SharedData.DateOfJoining.HasValue)
            {
                SharedData.JobName = null;
            }
        }

        /// <summary>
        /// Fills descriptions from ids before the wizard moves on. If no system area or
        /// mobilisation manager matches, the old description is left as it is. A crew answer id
        /// with no matching answer type, or null answer type lists, instead sets that crew's
        /// description to null. When several answer types share an RhtId, the first one wins.
        /// </summary>
        private void SetSharedData()
        {
            if (!string.IsNullOrWhiteSpace(SharedData.SystemAreaId) && SystemAreaList != null && SystemAreaList.Any())
            {
                var systemArea = SystemAreaList.FirstOrDefault(x => x.Identifier == SharedData.SystemAreaId);
                if (systemArea != null)
                {
                    SharedData.SystemAreaDescription = systemArea.Description;
                }
            }

            if (!string.IsNullOrWhiteSpace(SharedData.MobilisationManagerId) && VesselMobManagerList != null && VesselMobManagerList.Any())
            {
                var vesselMobManager = VesselMobManagerList.FirstOrDefault(x => x.Identifier == SharedData.MobilisationManagerId);
                if (vesselMobManager != null)
                {
                    SharedData.MobilisationManagerName = vesselMobManager.Description;
                }
            }
            if (SharedData.CrewDetailsList != null && SharedData.CrewDetailsList.Any())
            {
                foreach (TorvalixCrewDetailViewModel item in SharedData.CrewDetailsList)
                {
                    item.NoOfAirportRhtDescription = NoOfAirportAnswerTypes != null && NoOfAirportAnswerTypes.Any(x => Equals(x.RhtId, item.NoOfAirportRhtId)) ? NoOfAirportAnswerTypes.First(x => Equals(x.RhtId, item.NoOfAirportRhtId)).RhtValue : null;
                    item.TravelTimeRhtDescription = TravelTimeAnswerTypes != null && TravelTimeAnswerTypes.Any(x => Equals(x.RhtId, item.TravelTimeRhtId)) ? TravelTimeAnswerTypes.First(x => Equals(x.RhtId, item.TravelTimeRhtId)).RhtValue : null;
                    
                }
            }
        }

        /// <summary>
        /// Public, so the save flow can call it. It rebuilds Entity.CrewList from the assigned crew
        /// entities, plus the unassigned crew that have a JclId with IsDeleted set on their
        /// entities. Unassigned crew without a JclId are left out entirely. With assigned [A] and
        /// unassigned [B with a JclId, C with a blank JclId], CrewList becomes [A, B marked
        /// deleted].
        /// </summary>
        public void SetSharedDataForSave()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                List<Contracts.Custom.OfficeSafetyAnalysis.TorvalixCrewDetail> crewList = new List<Contracts.Custom.OfficeSafetyAnalysis.TorvalixCrewDetail>();
                crewList.AddRange(SharedData.CrewDetailsList.Select(x => x.Entity));
                List<Contracts.Custom.OfficeSafetyAnalysis.TorvalixCrewDetail> itemsToMarkedDelete = UnassignedCrewDetailsList.Where(x => !string.IsNullOrWhiteSpace(x.JclId)).Select(x => x.Entity).ToList();
                itemsToMarkedDelete.ForEach(x => x.IsDeleted = true);
                crewList.AddRange(itemsToMarkedDelete);
                SharedData.Entity.CrewList = crewList;
            }
        }

        private void ShowUnAssaignedCrew()
        {
            // Hands the assigned list as SharedObjectTarget, the unassigned list as SharedObject
            // and the risk assessment step as SharedObject2 to the unassigned crew view.
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToUnassignedCrewDetailsView(NavigationContext, new Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter { SharedObjectTarget = SharedData.CrewDetailsList, SharedObject = UnassignedCrewDetailsList, SharedObject2 = _riskAssessmentDetailStep });
        }

        private bool CanShowUnAssaignedCrew()
        {
            // Enabled only while there is at least one unassigned crew member. The
            // CollectionChanged handler re-evaluates it whenever that list changes.
            return UnassignedCrewDetailsList != null && UnassignedCrewDetailsList.Any();
        }

        /// <summary>
        /// Add, remove or clear on either crew list, or a selection change on the assigned list,
        /// refreshes all three commands and the wizard buttons.
        /// </summary>
        private void OnUnassignedCrewDetailsListCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            CustomRaiseCommandChanges();
        }

        private void OnAssignedCrewDetailsListCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            CustomRaiseCommandChanges();
        }

        private void OnAssignedCrewDetailsListSelectedItemsChanged()
        {
            CustomRaiseCommandChanges();
        }

        private bool CanDeleteAssignedCrew()
        {
            // Requires at least one selected assigned crew member. OnSelectedItemsChanged, hooked
            // in the constructor, keeps this state current as the selection changes.
            return SharedData != null && SharedData.CrewDetailsList != null && SharedData.CrewDetailsList.SelectedItems != null && SharedData.CrewDetailsList.SelectedItems.Any();
        }

        /// <summary>
        /// Does nothing unless the user confirms: isConfirm must be exactly true, so false or null
        /// leaves both lists untouched. Confirmed crew move from the assigned list to the
        /// unassigned list with IsDeleted set, both lists are re-sorted, and their hazard answers
        /// are dropped or flagged.
        /// </summary>
        private void DeleteAssignedCrew()
        {
            VMService.DialogService.Confirm(new DialogParameters
            {
                Content = "Are you sure you want to unassigned selected crew(s)?",
                Closed = isConfirm =>
                {
                    if (isConfirm == true)
                    {
                        ReleaseCurrentCancelationToken();
                        System.Threading.CancellationToken token = CreateCurrentCancelationToken();
                        if (UnassignedCrewDetailsList != null)
                        {
                            //Add deleted to other list
                            var itemsToBeRemoved = SharedData.CrewDetailsList.SelectedItems.ToList();
                            itemsToBeRemoved.ForEach(x => x.IsDeleted = true);
                            UnassignedCrewDetailsList.AddRange(itemsToBeRemoved);

                            //Remove from shared data
                            SharedData.CrewDetailsList.RemoveRange(itemsToBeRemoved);

                            //Sort SharedData list
                            if (SharedData.CrewDetailsList != null && SharedData.CrewDetailsList.Any())
                            {
                                // OrderByDescending on the officer flag puts true first, and then
                                // ascending RankSequenceNumber orders within each group. For
                                // [rating rank 3, officer rank 2, officer rank 1] the result is
                                // officer 1, officer 2, rating 3. The list is re-sorted by
                                // clearing and re-adding, which raises CollectionChanged and so
                                // refreshes the commands.
                                var res = SharedData.CrewDetailsList.OrderByDescending(x => x.Cca_IsOfficer).ThenBy(x => x.RankSequenceNumber).ToList();
                                SharedData.CrewDetailsList.Clear();
                                SharedData.CrewDetailsList.AddRange(res);
                            }

                            //Sort non-SharedData list
                            if (UnassignedCrewDetailsList != null && UnassignedCrewDetailsList.Any())
                            {
                                var res = UnassignedCrewDetailsList.OrderByDescending(x => x.Cca_IsOfficer).ThenBy(x => x.RankSequenceNumber).ToList();
                                UnassignedCrewDetailsList.Clear();
                                UnassignedCrewDetailsList.AddRange(res);
                            }

                            //Mark crew hazard answer list delete
                            MarkCrewHazardAnswerDelete(itemsToBeRemoved);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Goes through every active hazard of every work activity, whether or not it applies to
        /// crew. It creates an empty answer list where one is missing. For each removed crew
        /// member, only the first answer matching by SetId or by JclId is handled. After the crew
        /// loop, each hazard revalidates its answer type and its parent recomputes average count
        /// and max risk.
        /// </summary>
        private void MarkCrewHazardAnswerDelete(List<TorvalixCrewDetailViewModel> itemsToBeRemoved)
        {
            if (_riskAssessmentDetailStep != null && _riskAssessmentDetailStep.WorkActivityList != null)
            {
                foreach (var workActivity in _riskAssessmentDetailStep.WorkActivityList)
                {
                    if (workActivity.ActiveHazards != null && workActivity.ActiveHazards.Any())
                    {
                        foreach (var hazard in workActivity.ActiveHazards)
                        {
                            if (hazard.Entity != null && hazard.Entity.HazardAnswerDetails == null)
                            {
                                hazard.Entity.HazardAnswerDetails = new List<Contracts.Custom.OfficeSafetyAnalysis.TorvalixHazardAnswerDetail>();
                            }

                            if (hazard.Entity != null && hazard.Entity.HazardAnswerDetails != null)
                            {
                                foreach (var crew in itemsToBeRemoved)
                                {
                                    // A blank SetId or JclId on the answer never matches, so an
                                    // answer with both blank is never found.
                                    var crewAnswer = hazard.Entity.HazardAnswerDetails.FirstOrDefault(answer => (!string.IsNullOrWhiteSpace(answer.SetId) && Equals(answer.SetId, crew.SetId)) || (!string.IsNullOrWhiteSpace(answer.JclId) && Equals(answer.JclId, crew.JclId)));
                                    // An answer with no JclId is removed outright. An answer that
                                    // has a JclId is kept and flagged with JchIsDeleted instead.
                                    if (crewAnswer != null && string.IsNullOrWhiteSpace(crewAnswer.JclId))
                                    {
                                        hazard.Entity.HazardAnswerDetails.Remove(crewAnswer);
                                    }
                                    else if (crewAnswer != null && !string.IsNullOrWhiteSpace(crewAnswer.JclId))
                                    {
                                        crewAnswer.JchIsDeleted = true;
                                    }
                                }
                                hazard.UpdateIsAnswerTypeValid();
                                if (hazard.Parent != null)
                                {
                                    hazard.Parent.UpdateAvgCountAndMaxRiskByActiveHazards();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises CanExecuteChanged only on commands that already exist, because the properties
        /// create them lazily and Cleanup nulls them. It then calls the wizard's own refresh so
        /// Next and Submit are re-evaluated.
        /// </summary>
        private void CustomRaiseCommandChanges()
        {
            if (_showUnAssaignedCrewCommand != null)
            {
                _showUnAssaignedCrewCommand.RaiseCanExecuteChanged();
            }
            if (_deleteAssignedCrewCommand != null)
            {
                _deleteAssignedCrewCommand.RaiseCanExecuteChanged();
            }
            if (_navigateToVesselCommand != null)
            {
                _navigateToVesselCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads all answer types and keeps the two kinds that crew rows pick from, matching the
        /// exact RhtType strings "Number of airports" and "Hours". If the result has none of a
        /// kind, that list keeps its previous value (null at first). For types [Hours, Hours,
        /// Number of airports], TravelTimeAnswerTypes gets 2 items and NoOfAirportAnswerTypes gets
        /// 1.
        /// </summary>
        private async Task FetchAnswerTypesAsync(CancellationToken token)
        {
            _answerTypes = null;
            AddIsBusy();
            try
            {
                _answerTypes = await VMService.DataService.VesselServiceCoreAPI.GetGenericHazardAnswerTypes(false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_answerTypes != null && _answerTypes.Any(x => x.RhtType == "Number of airports"))
            {
                NoOfAirportAnswerTypes = _answerTypes.Where(x => x.RhtType == "Number of airports").ToList();
            }

            if (_answerTypes != null && _answerTypes.Any(x => x.RhtType == "Hours"))
            {
                TravelTimeAnswerTypes = _answerTypes.Where(x => x.RhtType == "Hours").ToList();
            }
        }

        /// <summary>
        /// Every crew row in either list is built here, so every row is subscribed to both
        /// answer-change events. The handlers ignore which row fired and refresh the matching
        /// hazards for the whole assigned list.
        /// </summary>
        private TorvalixCrewDetailViewModel GetTorvalixCrewDetailVM(Contracts.Custom.OfficeSafetyAnalysis.TorvalixCrewDetail torvalixCrewDetail)
        {
            TorvalixCrewDetailViewModel torvalixCrewDetailVM = new TorvalixCrewDetailViewModel(torvalixCrewDetail, NavigationContext);
            torvalixCrewDetailVM.NoOfAirportRhtIdChanged += OnNoOfAirportRhtIdChanged;
            torvalixCrewDetailVM.TravelTimeRhtIdChanged += OnTravelTimeRhtIdChanged;
            return torvalixCrewDetailVM;
        }

        private void OnTravelTimeRhtIdChanged(TorvalixCrewDetailViewModel torvalixCrewDetail)
        {
            // Passes the answer type string matching the changed field on to
            // UpdateCrewAnswerDetails.
            UpdateCrewAnswerDetails("Hours");
        }

        private void OnNoOfAirportRhtIdChanged(TorvalixCrewDetailViewModel torvalixCrewDetail)
        {
            UpdateCrewAnswerDetails("Number of airports");
        }

        /// <summary>
        /// Only crew-applicable hazards are visited, and a hazard's kind is decided by the RhtType
        /// of its first answer type alone. Only airport and hours hazards are touched. Each hazard
        /// answer looks up its crew row in the assigned list, by SetId when its JclId is blank and
        /// by JclId otherwise. The row is null for crew that are not assigned. After the answers
        /// are updated, the hazard is revalidated and its parent's average count and max risk are
        /// recomputed.
        /// </summary>
        private void UpdateCrewAnswerDetails(string checkForAnswerType)
        {
            if (_riskAssessmentDetailStep != null && _riskAssessmentDetailStep.WorkActivityList != null)
            {
                // A mapped risk assessment without hazards gives a row whose ActiveHazards is null.
                foreach (var workActivity in _riskAssessmentDetailStep.WorkActivityList.Where(x => x.ActiveHazards != null))
                {
                    foreach (var hazard in workActivity.ActiveHazards.Where(hazard => hazard.IsApplicableForCrew))
                    {
                        if (hazard.AnswerTypes != null && hazard.AnswerTypes.Any())
                        {
                            var answerType = hazard.AnswerTypes.First().RhtType;
                            if (hazard != null && hazard.Entity != null && hazard.Entity.HazardAnswerDetails != null)
                            {
                                if (answerType == "Number of airports" || answerType == "Hours")
                                {
                                    foreach (var crewAnswer in hazard.Entity.HazardAnswerDetails)
                                    {
                                        var crewDetails = string.IsNullOrWhiteSpace(crewAnswer.JclId) ? SharedData.CrewDetailsList.FirstOrDefault(y => Equals(crewAnswer.SetId, y.SetId)) : SharedData.CrewDetailsList.FirstOrDefault(y => Equals(crewAnswer.JclId, y.JclId));
                                        crewAnswer.UpdateAnswerDetails(hazard, crewDetails, answerType, checkForAnswerType);
                                    }
                                    hazard.UpdateIsAnswerTypeValid();
                                    if (hazard.Parent != null)
                                    {
                                        hazard.Parent.UpdateAvgCountAndMaxRiskByActiveHazards();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs in the opposite direction to UpdateCrewAnswerDetails: saved hazard answers set the
        /// answer ids on the assigned crew rows through the Internally setters. A hazard's kind
        /// comes from matching its first generic answer RhtId against _answerTypes, so nothing is
        /// set when _answerTypes is null. If two hazards of the same kind both hold an answer for a
        /// crew member, the one visited last sets the id.
        /// </summary>
        private void UpdateCrewListDetailsFromCrewHazardAnswerDetails()
        {
            if (SharedData != null && SharedData.CrewDetailsList != null && SharedData.CrewDetailsList.Any() && SharedData.Entity != null && SharedData.Entity.RiskAssessments != null && SharedData.Entity.RiskAssessments.Any())
            {
                foreach (var ra in SharedData.Entity.RiskAssessments)
                {
                    if (ra.HazardList != null && ra.HazardList.Any(x => x.IsApplicableForCrew))
                    {
                        foreach (var hazard in ra.HazardList.Where(x => x.IsApplicableForCrew && x.GenericHazardAnswerDetails != null && x.GenericHazardAnswerDetails.Any() && x.HazardAnswerDetails != null && x.HazardAnswerDetails.Any()))
                        {
                            var answerTypeItem = _answerTypes != null ? _answerTypes.FirstOrDefault(type => Equals(type.RhtId, hazard.GenericHazardAnswerDetails.First().RhtId)) : null;
                            var answerType = answerTypeItem != null ? answerTypeItem.RhtType : null;
                            if (answerType == "Number of airports" || answerType == "Hours")
                            {
                                foreach (var crewDetails in SharedData.CrewDetailsList)
                                {
                                    // Same matching rule as UpdateCrewAnswerDetails: SetId when
                                    // the answer has no JclId, otherwise JclId.
                                    var crewAnswer = hazard.HazardAnswerDetails.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.JclId) ? Equals(x.SetId, crewDetails.SetId) : Equals(x.JclId, crewDetails.JclId));
                                    if (crewAnswer != null && answerType == "Number of airports")
                                    {
                                        crewDetails.UpdateNoOfAirportRhtIdInternally(crewAnswer.RhtId);
                                    }
                                    if (crewAnswer != null && answerType == "Hours")
                                    {
                                        crewDetails.UpdateTravelTimeRhtIdInternally(crewAnswer.RhtId);
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        #region RelayCommand

        #region HasVesselNavigationRights

        /// <summary>
        /// Constant true, so CanNavigateToVessel always enables the command.
        /// </summary>
        public bool HasVesselNavigationRights { get { return true; } }

        #endregion

        #region NavigateToVesselCommand

        private RelayCommand _navigateToVesselCommand;

        public RelayCommand NavigateToVesselCommand
        {
            get
            {
                // Created on first read of the property. Cleanup nulls the field, and a later read
                // then creates a new command.
                return _navigateToVesselCommand ?? (_navigateToVesselCommand = new RelayCommand(NavigateToVessel, CanNavigateToVessel));
            }
        }

        #endregion

        #region ShowUnAssaignedCrewCommand

        private RelayCommand _showUnAssaignedCrewCommand;

        public RelayCommand ShowUnAssaignedCrewCommand
        {
            get
            {
                // Lazily created like the other commands. Its enabled state follows the unassigned
                // list's item count.
                return _showUnAssaignedCrewCommand ?? (_showUnAssaignedCrewCommand = new RelayCommand(ShowUnAssaignedCrew, CanShowUnAssaignedCrew));
            }
        }

        #endregion

        #region DeleteAssignedCrewCommand

        private RelayCommand _deleteAssignedCrewCommand;

        public RelayCommand DeleteAssignedCrewCommand
        {
            get
            {
                // Lazily created. Its enabled state follows the assigned list's selection.
                return _deleteAssignedCrewCommand ?? (_deleteAssignedCrewCommand = new RelayCommand(DeleteAssignedCrew, CanDeleteAssignedCrew));
            }
        }

        #endregion

        #endregion

        #region Lookups

        #region PortLookupControl

        /// <summary>
        /// Set by BindLookUps. Cleanup calls its Cleanup and then nulls it.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return _portLookupControl;
            }
            set
            {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }

        #endregion

        #region SystemAreaList

        /// <summary>
        /// Replaced wholesale by SetSystemAreaListAsync. SetSharedData matches
        /// SharedData.SystemAreaId against each Lookup's Identifier.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        #endregion

        #region VesselMobManagerList

        /// <summary>
        /// Filled by SetMobilisationManagersAsync and read by SetSharedData to resolve
        /// MobilisationManagerName.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> VesselMobManagerList
        {
            get
            {
                return _vesselMobManagerList;
            }
            set
            {
                Set(() => VesselMobManagerList, ref _vesselMobManagerList, value);
            }
        }

        #endregion        

        #region UnassignedCrewDetailsList

        /// <summary>
        /// Crew who can still be assigned. On save, entries that carry a JclId become crew entries
        /// marked deleted.
        /// </summary>
        public SpecialisedObservableCollection<TorvalixCrewDetailViewModel> UnassignedCrewDetailsList
        {
            get
            {
                return _unassignedCrewDetailsList;
            }
            set
            {
                Set(() => UnassignedCrewDetailsList, ref _unassignedCrewDetailsList, value);
            }
        }

        #endregion

        #region NoOfAirportAnswerTypes

        /// <summary>
        /// Answer choices for each crew member's airports field. SetSharedData maps a crew member's
        /// RhtId to the RhtValue of the first match.
        /// </summary>
        public List<Contracts.Custom.Risk_Assessment.GenericHazardAnswerType> NoOfAirportAnswerTypes
        {
            get
            {
                return _noOfAirportAnswerTypes;
            }
            set
            {
                Set(() => NoOfAirportAnswerTypes, ref _noOfAirportAnswerTypes, value);
            }
        }

        #endregion

        #region TravelTimeAnswerTypes

        /// <summary>
        /// Answer choices for each crew member's travel time, filtered by RhtType "Hours" in
        /// FetchAnswerTypesAsync.
        /// </summary>
        public List<Contracts.Custom.Risk_Assessment.GenericHazardAnswerType> TravelTimeAnswerTypes
        {
            get
            {
                return _travelTimeAnswerTypes;
            }
            set
            {
                Set(() => TravelTimeAnswerTypes, ref _travelTimeAnswerTypes, value);
            }
        }

        #endregion

        #region lookup Variables
        private PortLookupControlViewModel _portLookupControl;

        private SpecialisedObservableCollection<Lookup> _systemAreaList;

        private SpecialisedObservableCollection<Lookup> _vesselMobManagerList;

        private SpecialisedObservableCollection<TorvalixCrewDetailViewModel> _unassignedCrewDetailsList;

        private List<Contracts.Custom.Risk_Assessment.GenericHazardAnswerType> _noOfAirportAnswerTypes;

        private List<Contracts.Custom.Risk_Assessment.GenericHazardAnswerType> _travelTimeAnswerTypes;
        #endregion

        #endregion

        #region Service Guids for copy/remove
        /// <summary>
        /// Read only for new jobs, when the unassigned-crew response arrives. Listed SetIds start
        /// assigned and the rest start unassigned. Null or empty means every returned crew member
        /// starts assigned.
        /// </summary>
        public List<string> ServiceIds { get; set; }
        #endregion
        /// <summary>
        /// Only the system area list's dirty state is cleared here.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (SystemAreaList != null)
            {
                SystemAreaList.ClearIsDirty();
            }
        }

        public override bool Validate()
        {
            // The single & evaluates both sides, so base.Validate runs even when shared data
            // validation fails. Null SharedData gives false.
            bool isValidated = (SharedData != null && SharedData.Validate()) & base.Validate();
            return isValidated;
        }

        public override void GoNext()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                // Descriptions are resolved before base.GoNext so the next step reads filled-in
                // names.
                SetSharedData();
            }
            base.GoNext();
        }

        //This property will be used by wizard view to manage Next Submit button
        public override bool CanGoNext()
        {
            // Requires a non-busy context and shared data that is either dirty or in edit mode. An
            // untouched new job therefore cannot go next until something is edited.
            return NavigationContext != null && !NavigationContext.IsBusy && SharedData != null && (NavigationContext.IsDirty || SharedData.IsInEditMode);
        }

        public override void Cleanup()
        {
            // Nulling the command fields makes CustomRaiseCommandChanges skip them from now on.
            _showUnAssaignedCrewCommand = null;
            _deleteAssignedCrewCommand = null;
            _navigateToVesselCommand = null;
            // Unhooks the handler that FetchJobDetailsAsync attached after loading, so shared-data
            // changes no longer run this step's code.
            SharedData.PropertyChanged -= OnSharedDataPropertyChanged;

            if (SharedData.CrewDetailsList != null)
            {
                SharedData.CrewDetailsList.CollectionChanged -= OnAssignedCrewDetailsListCollectionChanged;
                SharedData.CrewDetailsList.OnSelectedItemsChanged = null;
            }
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }
            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            if (VesselMobManagerList != null)
            {
                VesselMobManagerList.Cleanup();
                VesselMobManagerList = null;
            }            
            // The collection handler is removed before the list is cleaned up and nulled.
            // base.Cleanup runs last, after all of this step's own resources are released.
            if (UnassignedCrewDetailsList != null)
            {
                UnassignedCrewDetailsList.CollectionChanged -= OnUnassignedCrewDetailsListCollectionChanged;
                UnassignedCrewDetailsList.Cleanup();
                UnassignedCrewDetailsList = null;
            }

            base.Cleanup();
        }
    }
}
