/*
 * Loads one HOB group (crew pool) into an editable detail view with four tabs, and saves the edits
 * back through the crewing data service. Refresh first fetches the pool, then fetches its
 * nationalities and vessel report rules in parallel into the same entity, and then builds the tabs
 * around the shared CrewPoolDetailViewModel. Save validates the tabs, copies each tab's edited
 * list back onto the entity and marks rules of cancelled vessels inactive. When vessels were added
 * or cancelled and matching HOB reports exist, it routes through a confirmation view before
 * saving. The vessel list cloned at load is the baseline for deciding which vessels are new, and
 * the navigation context's dirty flag drives the Save command and the Cancel prompt.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.SecurityManager;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.CrewHOB;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class HOBSystemMaintainerStartItemViewModel : DetailViewModel<CrewPoolSummaryViewModel>
    {
        /// <summary>
        /// The tab fields are assigned in InitialiseItems and read by Save and Cleanup, so they
        /// stay null until a Refresh has loaded details.
        /// </summary>
        private HOBGroupVesselDetailsTabViewModel _vesselTab;
        private HOBGroupUserDetailsTabViewModel _userTab;
        private HOBGroupNationalityDetailsTabViewModel _nationalityTab;
        private HOBGroupRulesDetailsTabViewModel _rulesTab;
        /// <summary>
        /// Given to the vessel, user and nationality tabs; the rules tab is built without it.
        /// </summary>
        private bool _canEditHobGroupDetails;
        private CrewPoolDetailViewModel _hobGroupDetails;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        /// <summary>
        /// Clone of the vessels as loaded; null when the loaded pool had none, in which case every
        /// non-cancelled vessel counts as added.
        /// </summary>
        private List<CrewVesselDetail> _previousVessels = null;

        public CrewPoolDetailViewModel HOBGroupDetails
        {
            get
            {
                return this._hobGroupDetails;
            }
            set
            {
                Set(() => HOBGroupDetails, ref _hobGroupDetails, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created once on first access; enabled only while the navigation context is
                // dirty.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveHobGroupDetails, this.CanSaveHobGroupDetails));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, this.CanCancel));
            }
        }

        public HOBSystemMaintainerStartItemViewModel(INavigationContext context)
            : base(context)
        {
            // The permission is read once in the constructor, so the tabs keep this value for the
            // life of the instance.
            _canEditHobGroupDetails = this.VMService.ModuleService.GetSecurityKey("CrewHOB", "7398DB47-B124-4683-9000-5CFA4FFCA241").Permission;
        }

        /// <summary>
        /// An empty id does nothing; a cancelled call leaves CrewPoolDetails null, so neither the
        /// baseline nor HOBGroupDetails is replaced.
        /// </summary>
        private async Task GetCrewPoolDetails(string hobGroupDetailId, System.Threading.CancellationToken token)
        {
            CrewPoolDetail CrewPoolDetails = null;
            if (!string.IsNullOrWhiteSpace(hobGroupDetailId))
            {
                this.AddIsBusy();
                try
                {
                    CrewPoolDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewPoolDetail(hobGroupDetailId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }
                if(CrewPoolDetails != null  && CrewPoolDetails.CrewPoolVessels != null && CrewPoolDetails.CrewPoolVessels.Any())
                {
                    // A clone is stored as the baseline for later comparison against the edited
                    // vessel list.
                    _previousVessels = CrewPoolDetails.CrewPoolVessels.GetClone();
                }
                else if (CrewPoolDetails != null)
                {
                    _previousVessels = null;
                }
                if (CrewPoolDetails != null)
                {

                    // Assigning through the property raises change notification for bindings on
                    // HOBGroupDetails.
                    this.HOBGroupDetails = new CrewPoolDetailViewModel(CrewPoolDetails, this.NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// Depends on HOBGroupDetails being set by GetCrewPoolDetails first; the entity's list is
        /// replaced only when the call returns a list, so a cancelled call keeps the previous
        /// nationalities.
        /// </summary>
        private async Task GetHobGroupNationalityDetails(System.Threading.CancellationToken token)
        {
            if (HOBGroupDetails != null && HOBGroupDetails.Entity != null)
            {
                this.AddIsBusy();
                List<CrewPoolNationalityDetails> NationalityDetails = null;
                if (!string.IsNullOrWhiteSpace(HOBGroupDetails.CrewPoolId))
                {
                    try
                    {
                        NationalityDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetHobGroupNationalitiesByCplId
                            (HOBGroupDetails.CrewPoolId, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                    if (NationalityDetails != null)
                    {
                        HOBGroupDetails.Entity.CrewPoolNationalities = NationalityDetails;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the nationality load, but for the report rules mapped to vessels.
        /// </summary>
        private async Task GetAllHobGroupVesselReportRulesDetails(System.Threading.CancellationToken token)
        {
            if (HOBGroupDetails != null && HOBGroupDetails.Entity != null)
            {
                this.AddIsBusy();
                List<HobGroupReportRuleDetails> HOBGroupReportRules = null;
                if (!string.IsNullOrWhiteSpace(HOBGroupDetails.CrewPoolId))
                {
                    try
                    {
                        HOBGroupReportRules = await this.VMService.DataService.CrewingDataserviceAPI.GetHobGroupVesselMappedRules
                            (HOBGroupDetails.CrewPoolId, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                    if (HOBGroupReportRules != null)
                    {
                        HOBGroupDetails.Entity.HobGroupReportRules = HOBGroupReportRules;
                    }
                }
            }
        }

        /// <summary>
        /// Save is possible only after something has been edited, as tracked by the navigation
        /// context.
        /// </summary>
        private bool CanSaveHobGroupDetails()
        {
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        private async void SaveHobGroupDetails()
        {
            // The checks short-circuit in the order vessel, user, nationality, so a failing vessel
            // tab stops validation before the others run; the rules tab is not validated.
            if (!(_vesselTab.ValidateHobGropuVesselDetails() && _userTab.ValidateHobGroupUserDetails()) || !_nationalityTab.ValidateHobGroupNationalityDetails()) return;

            if (HOBGroupDetails != null && HOBGroupDetails.Entity != null)
            {
                CrewPoolDetail hobGroupDetail = HOBGroupDetails.Entity;

                // get vessels details from vessel component
                hobGroupDetail.CrewPoolVessels = _vesselTab.GetHobGroupDetailsForSave();
                hobGroupDetail.CrewPoolUsers = _userTab.GetHobGroupDetailsForSave();
                hobGroupDetail.CrewPoolNationalities = _nationalityTab.GetHobGroupDetailsForSave();
                hobGroupDetail.HobGroupReportRules = _rulesTab.GetHobGroupDetailsForSave();

                // Must follow the collection of rules from the rules tab, because it flags entries
                // in that freshly collected list.
                UpdateHobGroupVesselRulesDetails(hobGroupDetail);

                // With && binding tighter than ||, this is true when a vessel either has an id and
                // is cancelled, or has no id. For example, one new vessel with an empty
                // CrewPoolVesselId sends the save through the report check; edits that add or
                // cancel no vessel save directly.
                if (hobGroupDetail.CrewPoolVessels.Any(x => !string.IsNullOrWhiteSpace(x.CrewPoolVesselId) && x.IsCancelled || string.IsNullOrWhiteSpace(x.CrewPoolVesselId)))
                    await GetAllHobGroupReportDetails(hobGroupDetail);
                else
                    await ExecuteSave(hobGroupDetail);
            }
        }

        /// <summary>
        /// Nothing happens unless the pool has an id and at least one vessel. Reports for the group
        /// with the listed status ids are fetched page by page at 1000 per page and merged into one
        /// list.
        /// </summary>
        private async Task GetAllHobGroupReportDetails(CrewPoolDetail crewPoolDetail)
        {
            if (crewPoolDetail != null && !String.IsNullOrWhiteSpace(crewPoolDetail.CrewPoolId) && crewPoolDetail.CrewPoolVessels != null && crewPoolDetail.CrewPoolVessels.Any())
            {
                List<HobReportsVesselDetailsResponse> hobList = null;
                var request = new HobReportsVesselDetailsRequest { HobGroupId = crewPoolDetail?.CrewPoolId, ReportStatusIds = "GLAS00000002,GLAS00000003,GLAS00000006", PageSize = 1000 };
                this.AddIsBusy();
                try
                {
                    // The lambda reads the current cancellation token on each page request rather
                    // than capturing one here.
                    hobList = await SharedFunctions.GetTotalItemsFromPagedAPIAsync(request, (req) => { return this.VMService.DataService.CrewHOBService.GetAllHobReportsVesselDetails(req, GetCurrentCancellationToken()); });
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }
                string AddedVesselsToHobGroup = null, RemovedVesselsFromHobGroup = null;
                var vessels = crewPoolDetail.CrewPoolVessels;
                // A vessel counts as added when it is not cancelled and its VesselId is absent
                // from the baseline. For example, with baseline {A, B} and current A, B cancelled
                // and new C, Added is "C" and Removed is "B".
                if (vessels != null && vessels.Any(v => !v.IsCancelled && (_previousVessels == null || !_previousVessels.Any(v1 => v1.VesselId == v.VesselId))))
                    AddedVesselsToHobGroup = string.Join(", ", (from v in vessels where !v.IsCancelled && (_previousVessels == null || !_previousVessels.Any(v1 => v1.VesselId == v.VesselId)) select v.VesselName).ToArray());
                if (vessels != null && vessels.Any(v => v.IsCancelled))
                    RemovedVesselsFromHobGroup = string.Join(", ", (from v in vessels where v.IsCancelled select v.VesselName).ToArray());
                // The confirmation view is shown only when reports exist and at least one vessel
                // was added or removed; otherwise the save goes ahead directly.
                if (hobList != null && hobList.Any() && (!string.IsNullOrWhiteSpace(RemovedVesselsFromHobGroup) || !string.IsNullOrWhiteSpace(AddedVesselsToHobGroup)))
                {
                    // Reports are reduced to the first entry per HrpId, and OnSaveUserAction is
                    // passed as the callback that performs the save.
                    this.VMService.ModuleNavigationService.CrewHOBNavigation.NavigateSyncVesselDetailsHobGroupConfirmationView(
                        this.NavigationContext, 
                        hobList != null ? hobList.GroupBy(x => x.HrpId).Select(group => group.First()).ToList() : null, 
                        crewPoolDetail, AddedVesselsToHobGroup, RemovedVesselsFromHobGroup, OnSaveUserAction);
                }
                else
                    await ExecuteSave(crewPoolDetail);
            }
        }

        /// <summary>
        /// Declared async void to fit the callback delegate handed to the confirmation view.
        /// </summary>
        private async void OnSaveUserAction(CrewPoolDetail crewPoolDetails)
        {
            await ExecuteSave(crewPoolDetails);
        }

        /// <summary>
        /// Flags every report rule whose VesselId belongs to a cancelled vessel. For example,
        /// cancelling vessel V with two rules sets IsActive false on both, and they are saved in
        /// that state.
        /// </summary>
        private void UpdateHobGroupVesselRulesDetails(CrewPoolDetail crewPoolDetail)
        {
            if (crewPoolDetail != null && crewPoolDetail.CrewPoolVessels != null && crewPoolDetail.CrewPoolVessels.Any(x => x.IsCancelled) && crewPoolDetail.HobGroupReportRules != null &&
                crewPoolDetail.HobGroupReportRules.Any(y => crewPoolDetail.CrewPoolVessels.Where(x => x.IsCancelled).Select(x => x.VesselId).ToList().Contains(y.VesselId)))
            {
                var deleteListItem = crewPoolDetail.HobGroupReportRules.Where(y => crewPoolDetail.CrewPoolVessels.Where(x => x.IsCancelled).Select(x => x.VesselId).ToList().Contains(y.VesselId)).ToList();
                foreach (var item in deleteListItem)
                {
                    item.IsActive = false;
                }

            }
        }

        /// <summary>
        /// A fresh cancellation token is taken for the save after the current one is released.
        /// </summary>
        private async Task ExecuteSave(CrewPoolDetail crewPoolDetail)
        {
            if (crewPoolDetail != null)
            {
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = this.GetCurrentCancellationToken();

                DataServices.Shared.Contracts.UpdateResponse<CrewPoolDetail> response = null;
                try
                {
                    response = await this.VMService.DataService.CrewingDataserviceAPI.SaveHobGroupDetails(crewPoolDetail, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A cancelled or failed call leaves response null or unsuccessful and shows the
                // error alert, and the dirty flag stays set.
                if (response != null && response.OperationSuccess)
                {
                    if (this.NavigationContext != null && this.NavigationContext.IsDirty)
                    {
                        // Clearing dirty disables Save through the IsDirtyChanged handler.
                        this.NavigationContext.ClearIsDirty();
                    }
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "HOB group details updated successfully.");
                    // Broadcasts the saved entity under the "HOBGroupSaveDetailsToken" token,
                    // tagged with the navigation context id so receivers can tell which view sent
                    // it.
                    Messenger.Default.Send(new EntityChangedMessage<CrewPoolDetail>(response.Result, ChangeTypes.Updated, this.NavigationContext != null ? this.NavigationContext.ID : string.Empty), "HOBGroupSaveDetailsToken");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save HOB Group details.");
                }

            }

        }

        /// <summary>
        /// When there are unsaved edits, the user must confirm; a dismissed or negative answer
        /// keeps the edits. Without edits, it reloads straight away.
        /// </summary>
        private void Cancel()
        {
            if (this.NavigationContext != null && this.NavigationContext.IsDirty)
            {
                this.VMService.DialogService.Confirm("Are you sure you want to cancel?\nYou will lose any unsaved data.", (confirmationResult) =>
                {
                    if (confirmationResult.HasValue && confirmationResult.Value)
                    {
                        if (this.NavigationContext != null)
                        {
                            // Dirty is cleared before reloading so the reloaded data starts clean.
                            this.NavigationContext.ClearIsDirty();
                        }
                        // Reloads from the service using the same summary, discarding the local
                        // edits.
                        this.Refresh(this.Parameter);
                    }
                });
            }
            else
            {
                this.Refresh(this.Parameter);
            }
        }

        private bool CanCancel()
        {
            return true;
        }

        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            // Keeps the Save and Cancel buttons' enabled state in step with the dirty flag.
            this.RaiseCommanChange();
        }

        private void RaiseCommanChange()
        {
            if(SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The pool must load before nationalities and rules, because both read
        /// HOBGroupDetails.CrewPoolId. The two follow-up loads then run concurrently on one shared
        /// token, each writing a different list on the entity.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            CrewPoolSummaryViewModel hobGroupDetailSummary = parameter as CrewPoolSummaryViewModel;

            if (hobGroupDetailSummary != null)
            {
                this.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = this.GetCurrentCancellationToken();

                await this.GetCrewPoolDetails(hobGroupDetailSummary.CrewPoolId, token);
                await Task.WhenAll(new Task[] { this.GetHobGroupNationalityDetails(token), this.GetAllHobGroupVesselReportRulesDetails(token) });
            }

            if (HOBGroupDetails != null && HOBGroupDetails.Entity != null)
            {
                // Initialise runs only when details are loaded, because the tabs built in
                // InitialiseItems take HOBGroupDetails.
                this.Initialise();
            }
            // Attached here and detached in Cleanup.
            this.NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            base.Refresh(parameter);
        }

        #region Initialisation

        /// <summary>
        /// The vessel tab opens selected. The fields are assigned inline so Save can call each
        /// tab's validation and collection methods, and Cleanup can dispose them.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            return new TabCollectionViewModel(this.NavigationContext, true, new TabItemViewModel[]
                {
                    _vesselTab = new HOBGroupVesselDetailsTabViewModel(this.NavigationContext, HOBGroupDetails) { IsSelected = true, CanEditHobGroupDetails = _canEditHobGroupDetails },
                    _userTab = new HOBGroupUserDetailsTabViewModel(this.NavigationContext, HOBGroupDetails) { CanEditHobGroupDetails = _canEditHobGroupDetails},
                    _nationalityTab = new HOBGroupNationalityDetailsTabViewModel(this.NavigationContext, HOBGroupDetails) { CanEditHobGroupDetails = _canEditHobGroupDetails },
                    _rulesTab = new HOBGroupRulesDetailsTabViewModel(this.NavigationContext,  HOBGroupDetails)
                });
        }

        #endregion

        #region IDisposable pattern

        /// <summary>
        /// Detaches the dirty handler and cleans up the detail view model and each tab. It also
        /// clears static data held by the vessel and rules tab classes, and drops the vessel
        /// baseline before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }
            if (HOBGroupDetails != null)
            {
                HOBGroupDetails.Cleanup();
                HOBGroupDetails = null;
            }
            if (_vesselTab != null)
            {
                _vesselTab.Cleanup();
                _vesselTab = null;
            }
            // Static data is cleared even when the tab instances are already null.
            HOBGroupVesselDetailsTabViewModel.CleanupStaticData();
            HOBGroupRulesDetailsTabViewModel.CleanupStaticData();

            if (_rulesTab != null)
            {
                _rulesTab.Cleanup();
                _rulesTab = null;
            }
            if(_userTab != null)
            {
                _userTab.Cleanup();
                _userTab = null;
            }
            if (_nationalityTab != null)
            {
                _nationalityTab.Cleanup();
                _nationalityTab = null;
            }
            if (_previousVessels != null)
            {
                _previousVessels.Clear();
                _previousVessels = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
