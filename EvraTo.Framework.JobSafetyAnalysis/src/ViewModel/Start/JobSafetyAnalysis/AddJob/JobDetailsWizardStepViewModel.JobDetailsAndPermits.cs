/*
 * Sets up and checks the job details step of the add-job wizard. GetJobDetails chooses a path:
 * with a job id it loads the existing job through FetchJobDetails, otherwise only the data a new
 * job needs through GetCreateDetails. Each path runs its fetches in parallel on one cancellation
 * token. Afterwards it wires SharedData callbacks and validations and fills the office approval
 * permits. Vessel configuration and the user's menu set two flags that decide whether e-permits
 * can be shown and linked. HasValidPermits copies the step's dates back into SharedData and checks
 * every permit against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public partial class JobDetailsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// Resets dirty tracking on each lookup and collection the step holds, skipping any that
        /// are null, then lets the base step clear its own state; PermitTypeList is emptied here
        /// rather than marked clean.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (CrewLookup != null)
                CrewLookup.ClearIsDirty();

            if (SystemAreaList != null)
                SystemAreaList.ClearIsDirty();

            if (ComponentCollectionList != null)
                ComponentCollectionList.ClearIsDirty();

            if (SelectedComponent != null)
                SelectedComponent.ClearIsDirty();

            if (ComponentList != null)
                ComponentList.ToList().ForEach(x => x.ClearIsDirty());

            if (OfficeApprovalCollection != null)
                OfficeApprovalCollection.ClearIsDirty();

            if (MasterContextMenu != null)
                MasterContextMenu.ToList().ForEach(x => x.ClearIsDirty());

            if (PermitTypeList != null)
                PermitTypeList.Clear();

            if (PrecautionList != null)
                PrecautionList.ToList().ForEach(x => x.ClearIsDirty());

            if (WorkAuthorisedCrewLookup != null)
                WorkAuthorisedCrewLookup.ClearIsDirty();

            base.ClearStepIsDirty();
        }

        private async Task GetJobDetails()
        {
            // The current token is released before a new one is made, and that one token is shared
            // by every fetch started below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // A non-blank JobId means an existing job: its data is fetched, then linked e-permits
            // are refreshed in edit mode or copied from the JSA-mapped permits otherwise.
            if (!string.IsNullOrWhiteSpace(SharedData.JobId))
            {
                await FetchJobDetails(SharedData.VesselId, token);

                if (EPermitsList != null)
                {
                    if (SharedData.IsInEditMode)
                        EPermitsList.Refresh();
                    else
                        await EPermitsList.CopyJSAMappedPermits();
                }
            }
            else
                await GetCreateDetails(SharedData.VesselId, token);

            // The callback, the property handler, the validations and the start dirty mark are set
            // only after the fetched values are in place and before library or ad hoc values are
            // applied below.
            if (SharedData != null)
            {
                SharedData.OnIsWorkAuthoritisedResponsiblePersonChanged = OnIsWorkAuthoritisedResponsiblePersonChanged;
                SharedData.PropertyChanged += SharedData_PropertyChanged;

                SharedData.CreateValidations();
                SharedData.SetStartMarkDirty();
            }

            // Library job details win; ad hoc details are used only when no library details exist.
            if (SharedData != null && SharedData.JsaLibraryJobDetails != null)
                SetSharedDataFromLibrary();
            else if (SharedData != null && SharedData.AdhocJobDetails != null)
                SetSharedDataFromAdhocJob();

            // Runs after the parallel loads, so the vessel-configuration and menu-access flags
            // they set are already known.
            SetEpermitGridVisibility();
            AddRecommendedPermits();
        }

        /// <summary>
        /// The add/link area shows when the vessel configuration allows e-permits, and linking also
        /// needs the E-Permit menu entry. For example, config true and menu false gives a visible
        /// area but CheckCanLinkEperit false. With config false nothing is changed.
        /// </summary>
        private void SetEpermitGridVisibility()
        {
            if (_isVesselConfigEPermitChecked && SharedData != null)
            {
                SharedData.IsVisibleEpermitLinkOrAdd = true;
            }


            if (EPermitsList != null && _isVesselConfigEPermitChecked)
            {
                EPermitsList.CheckCanLinkEperit = _isVesselConfigEPermitChecked && _hasEpermitMenuAccess;
            }
        }
        /// <summary>
        /// Is e-permit menu has link of not
        /// </summary>
        private async Task CheckEPermitMenuAccess(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled request finds no menu match and the flag
            // keeps its value.
            var response = new List<MenuDetail>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The menu name must match exactly; the flag is only ever set to true here, never
            // cleared.
            if (response.Any(x => x.MenuName == "E-Permit"))
            {
                _hasEpermitMenuAccess = true;
            }
        }


        private async Task GetVesselConfigurationAsync(string vesselId, CancellationToken cancelToken)
        {
            // Stays null when vesselId is blank or the request is cancelled, leaving
            // _isVesselConfigEPermitChecked unchanged.
            VesselConfigurationDetails response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesselId, cancelToken);

            }
            catch (OperationCanceledException)
            { }
            if (response != null)
            {
                _isVesselConfigEPermitChecked = response.HasAccessToEPermitMenu;
            }
        }

        /// <summary>
        /// Assigned to SharedData.OnIsWorkAuthoritisedResponsiblePersonChanged. A Yes answer copies
        /// the responsible crew selection into the work-authorised lookup, a No answer clears it,
        /// and with neither set nothing changes.
        /// </summary>
        private void OnIsWorkAuthoritisedResponsiblePersonChanged()
        {
            if (SharedData != null)
            {
                if (SharedData.IsWorkAuthorityResponsiblePersonYes)
                {
                    if (CrewLookup != null && WorkAuthorisedCrewLookup != null)
                        WorkAuthorisedCrewLookup.SelectedItem = CrewLookup.SelectedItem;
                }
                else if (SharedData.IsWorkAuthorityResponsiblePersonNo && WorkAuthorisedCrewLookup != null)
                    WorkAuthorisedCrewLookup.SelectedItem = null;
            }
        }

        private void UpdateIsProceed()
        {
            // Proceeding is allowed only when there are no simultaneous jobs; a null list counts
            // as none.
            IsProceed = SimultaneousJobs == null || !SimultaneousJobs.Any();
        }

        /// <summary>
        /// A false answer leaves IsProceed and the step as they are; true sets IsProceed and asks
        /// to advance.
        /// </summary>
        private void Proceed(bool shouldProceed)
        {
            if (shouldProceed)
            {
                IsProceed = shouldProceed;
                RaiseGoNextStep();
            }
        }

        private void RaiseGoNextStep()
        {
            // GoNextStep is optional; with no handler attached nothing happens.
            if (GoNextStep != null)
            {
                GoNextStep();
            }
        }

        /// <summary>
        /// Makes sure the collection exists, then adds a permit for each recommended permit whose
        /// PermitId is not already present as a JslId, so repeated calls add no duplicates and keep
        /// existing entries.
        /// </summary>
        private void AddRecommendedPermits()
        {
            if (OfficeApprovalCollection == null)
                OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext);

            if (_recommendedPermits != null && _recommendedPermits.Any())
            {
                foreach (var recommendedPermit in _recommendedPermits)
                {
                    if (OfficeApprovalCollection != null && !OfficeApprovalCollection.Any(permit => permit.JslId == recommendedPermit.PermitId))
                    {
                        var newPermit = new JSAAttributeDetailViewModel(
                            new JSAAttributeDetail
                            {
                                JslId = recommendedPermit.PermitId,
                                AttributeType = recommendedPermit.AttributeType
                            }, NavigationContext)
                        {
                            // The new permit shares the step's permit type list instead of getting
                            // its own.
                            PermitTypeList = PermitTypeList
                        };
                        // Validations are created and UpdateOther is run before the permit joins
                        // the collection.
                        newPermit.CreateValidations();
                        newPermit.UpdateOther();
                        OfficeApprovalCollection.Add(newPermit);
                    }
                }
            }

            // Both calls run even when nothing was recommended, so they reach every permit in the
            // collection, including ones loaded earlier.
            OfficeApprovalCollection.SubscribeIsDuplicateAction();
            OfficeApprovalCollection.ToList().ForEach(permit => permit.SetStartMarkDirty());
        }

        private async Task GetCreateDetails(string vesId, CancellationToken token)
        {
            //Getting all details whilst initialising the page

            try
            {
                // All five loads run at once on the same token; a cancellation is swallowed, other
                // exceptions still propagate, and RemoveIsBusy runs in every case.
                await Task.WhenAll(new Task[] { GetSystemAreaDetails(token, vesId), GetAttributeList(token), GetLoggedInUser(token),GetVesselConfigurationAsync(vesId,token),CheckEPermitMenuAccess(token)});
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private async Task FetchJobDetails(string vesId, CancellationToken token)
        {
            //Getting all details while opening in edit mode whilst initialising the page

            try
            {
                // Same loads as the create path plus GetJobDetails(token), which fills crews,
                // system area, dates and components from SharedData.
                await Task.WhenAll(new Task[] { GetSystemAreaDetails(token, vesId), GetAttributeList(token), GetLoggedInUser(token), GetJobDetails(token), GetVesselConfigurationAsync(vesId, token), CheckEPermitMenuAccess(token) });
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        private bool CanEdit()
        {
            // Editing is enabled only while a system area is mapped.
            return MapSystemArea;
        }

        private void Edit()
        {
            // Marks the call as coming from Edit, so UncheckMapSystemArea keeps MapSystemArea set
            // whatever value it receives.
            _isFromEdit = true;
            if (ComponentList != null && ComponentList.Any())
            {
                // Remapping drops the component mapping, so the user is asked first only when
                // components exist; a false or null answer leaves everything unchanged.
                VMService.DialogService.Confirm("Mapping a new system area will remove the component mapping. Do you want to continue?", (obj) =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        ClearComponents();
                        GetSystemArea();
                    }
                });
            }
            else
                GetSystemArea();
        }

        private void ClearComponents()
        {
            // Does nothing when no components are listed; otherwise both lists are emptied and
            // ComponentCollectionList is replaced with a new instance for the same vessel.
            if (ComponentList != null && ComponentList.Any())
            {
                ComponentList.Clear();
                ComponentCollectionList.Clear();
                ComponentCollectionList = new ComponentCollectionViewModel(NavigationContext, SharedData.VesselId, SharedData.VesselName);
            }
        }

        private void LoadHazardsList()
        {
            HazardIdentificationList = new SpecialisedObservableCollection<HazardIdentificationImageViewModel>();
            // One entry per HazardImages value, in enum order, with the image path built from the
            // value's key.
            foreach (HazardImages hazardEnumValue in Enum.GetValues(typeof(HazardImages)))
            {
                string imageSource = "pack://application:,,,/EvraTo.Framework.Resource;component/Images/Hazard/" + hazardEnumValue.GetKeyValue();
                try
                {
                    // Any exception while building an entry skips that hazard, so the list can end
                    // up shorter than the enum.
                    HazardIdentificationList.Add(new HazardIdentificationImageViewModel
                    {
                        Title = hazardEnumValue.GetDescription(),
                        HazardImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(imageSource))
                    });
                }
                catch (Exception)
                {

                }
            }
        }

        private void SetOfficeApprovalDetails()
        {
            if (OfficeApprovalCollection != null)
            {
                // Only dates that have values are copied, so a null date leaves the collection's
                // earlier value in place.
                if (ProposedStartDate.HasValue)
                {
                    OfficeApprovalCollection.ProposedStartDate = ProposedStartDate;
                }
                if (EstimatedEndDate.HasValue)
                {
                    OfficeApprovalCollection.EstimatedEndDate = EstimatedEndDate;
                }

                // Outside the initial edit-mode load, each call also clears every permit's request
                // and validity dates.
                if (!_isInitialLoad)
                {
                    RemovePermitDates();
                }
            }
        }

        private void SetLinkEPermitCollectionDetails()
        {
            // As with office approvals, null dates leave the e-permit list's dates unchanged, and
            // no permit dates are cleared here.
            if (EPermitsList != null)
            {
                if (ProposedStartDate.HasValue)
                {
                    EPermitsList.ProposedStartDate = ProposedStartDate.Value;
                }
                if (EstimatedEndDate.HasValue)
                {
                    EPermitsList.EstimatedEndDate = EstimatedEndDate.Value;
                }
            }
        }

        private void RemovePermitDates()
        {
            if (OfficeApprovalCollection != null && OfficeApprovalCollection.Any())
            {
                // Date, time and combined date-time are cleared for the request, validity-from and
                // validity-to of each permit.
                foreach (var permit in OfficeApprovalCollection)
                {
                    permit.PermitRequestDate = null;
                    permit.PermitRequestTime = null;
                    permit.PermitRequestDateTime = null;

                    permit.ValidityFromDate = null;
                    permit.ValidityFromTime = null;
                    permit.ValidityFromDateTime = null;

                    permit.ValidityToDate = null;
                    permit.ValidityToDateTime = null;
                    permit.ValidityToTime = null;
                }
            }
        }

        private async Task GetJobDetails(CancellationToken token)
        {
            if (SharedData.IsInEditMode)
            {
                // In edit mode both crew lookups are seeded with items built from the stored names
                // and ids instead of from a search result.
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                    new OnboardCrewSearchResponseViewModel(
                        new OnboardCrewSearchResponse
                        {
                            LastName = SharedData.CrewLastName,
                            FirstName = SharedData.CrewForeName,
                            CrewId = SharedData.CrewId,
                            CrewTempId = SharedData.CrwIdTp,
                            RankId = SharedData.RankId
                        }, NavigationContext));
                WorkAuthorisedCrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                    new OnboardCrewSearchResponseViewModel(
                        new OnboardCrewSearchResponse
                        {
                            LastName = SharedData.WorkAuthorityCrewLastName,
                            FirstName = SharedData.WorkAuthorityCrewForeName,
                            CrewId = SharedData.WorkAuthorityCrewId,
                            CrewTempId = SharedData.WorkAuthorityCrewTempId,
                            RankId = SharedData.WorkAuthorityRankId
                        }, NavigationContext));
            }
            if (!string.IsNullOrWhiteSpace(SharedData.SystemAreaId))
            {
                // MapSystemArea is set while _isSystemAreaPopupRequired is false, and the flag is
                // restored afterwards, the same pattern UncheckMapSystemArea uses.
                await GetSystemAreaPath(token);
                _isSystemAreaPopupRequired = false;
                MapSystemArea = true;
                _isSystemAreaPopupRequired = true;
            }

            if (OfficeApprovalCollection == null)
                OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext);

            if (SharedData != null && SharedData.IsInEditMode)
            {
                // _isInitialLoad is true while the dates are assigned, so
                // SetOfficeApprovalDetails, if reached through them, keeps the permit dates.
                _isInitialLoad = true;
                if (SharedData.EndDateTime.HasValue)
                {
                    EstimatedEndDate = SharedData.EndDateTime;
                }

                if (SharedData.StartDateTime.HasValue)
                {
                    ProposedStartDate = SharedData.StartDateTime;
                }

                if (SharedData.MeetingDate.HasValue)
                    CrewMeetingDate = SharedData.MeetingDate;
                _isInitialLoad = false;
            }

            // Deleted mappings are skipped; each remaining one is added to ComponentList as a
            // search row and to ComponentCollectionList as a detail row, keeping the two lists
            // aligned.
            if (SharedData.Entity.ComponentList != null)
            {
                foreach (var mappedComponent in SharedData.Entity.ComponentList)
                {
                    if (!mappedComponent.IsDeleted)
                    {
                        var component = new SearchJobMapComponentResponseViewModel(NavigationContext);
                        component.ComponentId = mappedComponent.PtrId;
                        component.ClassId = mappedComponent.ClassCode;
                        component.ComponentName = mappedComponent.ComponentName;
                        component.Maker = mappedComponent.Maker;
                        component.ComponentType = mappedComponent.Model;
                        component.Position = mappedComponent.Position;
                        component.IsCritical = Convert.ToByte(mappedComponent.IsCritical);
                        ComponentList.Add(component);
                        ComponentCollectionList.Add(new JSAComponentDetailViewModel(mappedComponent, NavigationContext));
                    }
                }

            }
        }

        private void UncheckMapSystemArea(bool obj)
        {
            _isSystemAreaPopupRequired = false;
            // After Edit, MapSystemArea stays true whatever obj is; otherwise it follows obj. For
            // example, false after Edit gives true, and false without Edit gives false. The Edit
            // flag is reset on every call.
            MapSystemArea = (obj || _isFromEdit);
            _isFromEdit = false;
            _isSystemAreaPopupRequired = true;
        }

        public bool HasValidPermits()
        {
            // The step's dates go into SharedData first, so Validate and the permit checks below
            // use the current values.
            SharedData.MeetingDate = CrewMeetingDate;
            SharedData.EndDateTime = EstimatedEndDate;
            SharedData.StartDateTime = ProposedStartDate;

            IsValid = Validate();

            if (OfficeApprovalCollection != null && OfficeApprovalCollection.Any())
            {
                foreach (var permit in OfficeApprovalCollection)
                {
                    // temp holds this permit's result, and stopValidation ends the loop at the
                    // first failing permit, so at most one warning is shown.
                    var stopValidation = false;
                    var temp = false;
                    if (permit.PermitRequestDateTime.HasValue)
                    {
                        // The request must fall on or before the job end. A null
                        // SharedData.EndDateTime or StartDateTime fails the check.
                        temp = SharedData.EndDateTime.HasValue && SharedData.StartDateTime.HasValue
                            && DateTime.Compare(permit.PermitRequestDateTime.Value, SharedData.EndDateTime.Value) <= 0;
                        if (permit.ValidityFromDateTime.HasValue)
                        {
                            // Validity-from must lie between start and end, both ends included.
                            // For example, with a start of 08:00 and an end of 17:00, a from-time
                            // of 07:30 fails.
                            temp = temp && DateTime.Compare(permit.ValidityFromDateTime.Value, SharedData.StartDateTime.Value) >= 0
                                && DateTime.Compare(permit.ValidityFromDateTime.Value, SharedData.EndDateTime.Value) <= 0;
                        }
                        if (permit.ValidityToDateTime.HasValue)
                        {
                            // Validity-to is compared only with the start, not with the end.
                            temp = temp && DateTime.Compare(permit.ValidityToDateTime.Value, SharedData.StartDateTime.Value) >= 0;
                        }
                        if (!temp)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "All permit dates should be in between proposed start date and estimated end date of job");
                            stopValidation = true;
                        }
                        else if (string.IsNullOrWhiteSpace(permit.PermitNumber))
                        {
                            // A blank permit number fails the permit even when all its dates fit.
                            temp = false;
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Permit number cannot be blank");
                            stopValidation = true;
                        }
                    }
                    else
                    {
                        // Without a request date-time the permit fails, because temp stays false.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Permit dates cannot be blank");
                        stopValidation = true;
                    }

                    // One failing permit makes IsValid false for the whole step.
                    IsValid &= temp;

                    if (stopValidation)
                        break;
                }
            }

            // Both the step check and each permit's own Validate must pass, and a null collection
            // passes this part; All stops at the first false.
            return IsValid && (OfficeApprovalCollection == null
                               || OfficeApprovalCollection != null && OfficeApprovalCollection.ToList().All(x => x.Validate()));
        }

        private void RaiseCommandChange()
        {
            // Only commands that have already been created are refreshed.
            if (_removeComponentCommand != null)
               RemoveComponentCommand.RaiseCanExecuteChanged();

            if (_simultaneousJobsCommand != null)
                _simultaneousJobsCommand.RaiseCanExecuteChanged();
        }

        private void BindLookUps()
        {
            // Both crew lookups use the same vessel id, each with its own selection-changed
            // handler.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true) { VesselId = _vesselId };
            WorkAuthorisedCrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedWorkAuthorisedCrewChanged, true) { VesselId = _vesselId };
        }


    }
}
