/*
 * Drives the risk assessment tab of a job safety analysis. Refresh starts two loads together: the
 * job's risk assessment summary and the user's action rights. The summary turns each mapped risk
 * assessment into a row and each risk without a RagId into an "Additional Job Hazards" group row.
 * Selecting a row loads that hazard's extra detail, publishes it as a selection message and
 * rebuilds the context menu for the kind of row chosen. The add, edit, remove, map and activation
 * commands all pass through CanEdit, which reads the job status, the loaded rights and the
 * signed-in user's role. After a successful change, dirty flags are cleared and a
 * JobCreationChangeMessage refresh is sent for the job.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Tab view model whose Parameter is the job detail passed to Refresh. IsActivated switches the
    /// tab between working on active hazards and on deactivated ones; it drives the hazard count,
    /// row visibility, the activation menu label and the status sent to the service.
    /// </summary>
    public class JobSafetyAnalysisRiskAssessmentTabViewModel : TabItemViewModel<JsaJobDetailResponseViewModel>
    {
        #region Private Varbiables
        /// <summary>
        /// Taken from the last Refresh parameter that carried a vessel identifier. A parameter
        /// without one leaves the previous values in place. They feed the navigation calls and the
        /// refresh messages.
        /// </summary>
        string _vesselId, _jobId;
        /// <summary>
        /// True only between the start of a Refresh and the first non-empty summary result; while
        /// true, the loaded list picks an initial selection.
        /// </summary>
        bool _isInitialLoad;
        /// <summary>
        /// Kept so FCMAdded can rerun Refresh with the last parameter that had a vessel.
        /// </summary>
        JsaJobDetailResponseViewModel _refreshParameter;
        /// <summary>
        /// Right keys returned for the job; CanEdit compares them against JSAStatus key values.
        /// </summary>
        private List<string> _availableActionRights;
        /// <summary>
        /// Used by CanEdit to let the job creator's role edit an in-progress job; null until
        /// GetCurrentUser completes.
        /// </summary>
        private User _loginUserDetail;
        /// <summary>
        /// Token source used only by the detail load. Each new selection replaces it, and Cleanup
        /// cancels it.
        /// </summary>
        private System.Threading.CancellationTokenSource _detailCancellation;
        #endregion

        #region Public Properties

        #region Details View Model

        private HazardDetailsViewModel _detailsView;
        public HazardDetailsViewModel DetailsView
        {
            get { return _detailsView; }
            set { Set(() => DetailsView, ref _detailsView, value); }
        }

        private bool _isShowDetails;
        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set { Set(() => IsShowDetails, ref _isShowDetails, value); }
        }

        private bool isExpanded;
        public bool IsExpanded
        {
            get { return isExpanded; }
            set { Set(() => IsExpanded, ref isExpanded, value); }
        }

        private bool _isActivated;
        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                // Set returns true only on a real change, so the count and the visibility are
                // recomputed only when the view actually flips between active and deactivated
                // hazards.
                if (Set(() => IsActivated, ref _isActivated, value))
                {
                    setHazardCount();
                    setHazardsVisibility();
                }
            }
        }

        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _workActivityList;
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> WorkActivityList
        {
            get { return _workActivityList; }
            set { Set(() => WorkActivityList, ref _workActivityList, value); }
        }

        JSAHazardDetailViewModel _selectedWorkActivity;
        /// <summary>
        /// The row chosen in the grid. A change re-queries every command and loads or hides the
        /// hazard detail for the new row. It also rebuilds MasterContextMenu, so the menu always
        /// matches the last non-null selection.
        /// </summary>
        public JSAHazardDetailViewModel SelectedWorkActivity
        {
            get { return _selectedWorkActivity; }
            set
            {
                if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
                {
                    RaiseCommandChange();
                    IsExpanded = true;

                    #region Details
                    // The detail view is created lazily here, so it also comes back after
                    // CleanupDetails has discarded it.
                    if (DetailsView == null)
                    {
                        DetailsView = new HazardDetailsViewModel(NavigationContext);
                    }

                    if (SelectedWorkActivity != null)
                    {
                        // Only rows with a JahId identify a single hazard whose extra detail can
                        // be fetched; group and risk assessment rows take the else branch.
                        if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.JahId))
                        {
                            IsShowDetails = true;
                            DetailsView.IsVisible = true;
                            // Any earlier detail load is cancelled first, so a quick
                            // change of selection should not leave an older detail response
                            // overwriting a newer one. The returned task is not awaited.
                            _detailCancellation?.Cancel();
                            _detailCancellation = new System.Threading.CancellationTokenSource();
                            var cancelToken = _detailCancellation.Token;
                            var detailTask = GetHazardAdditionalDetail(SelectedWorkActivity.JahId, cancelToken);
                        }
                        else
                        {
                            // Publishes a null selection for this navigation context, replacing
                            // whatever hazard detail was last published.
                            IsShowDetails = false;
                            DetailsView.IsVisible = false;
                            Messenger.Default.Send<SelectionMessage<JSAHazardDetailViewModel>>(new SelectionMessage<JSAHazardDetailViewModel>(null, NavigationContext?.ID, null));

                        }
                        #endregion

                        #region MasterContextMenu

                        if (MasterContextMenu == null)
                        {
                            MasterContextMenu = new SpecialisedObservableCollection<MenuItem>();
                        }
                        // The menu is emptied and refilled for every non-null selection. A row
                        // matching none of the branches below ends with no items, for example the
                        // "Additional Job Hazards" group row when its ParentId is blank.
                        MasterContextMenu.Clear();

                        // A top-level mapped risk assessment row: it has no parent and is not the
                        // additional group, so it may only be unmapped.
                        if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && !SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards"))
                        {
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = " Unmap RA",
                                Command = RemoveRiskAssessmentCommand,
                                Icon = new ResourceIcon("RemoveGeometry")
                            });
                        }
                        else if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && !SelectedWorkActivity.ParentId.Equals("Additional Job Hazards"))
                        {
                            // A hazard under a mapped risk assessment: its parent is set, it has
                            // no RiskArea of its own, and its parent is not the additional group.
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = "Add Further Control Measures",
                                Command = AddFCMCommand,
                                Icon = new ResourceIcon("PlusGeometry")
                            });
                            // The label and icon follow IsActivated: in the active view the row
                            // can be de-activated, in the deactivated view it can be re-activated.
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = IsActivated ? "De-Activate" : "Re-Activate",
                                Command = HazardTypeCommand,
                                Icon = IsActivated ? new ResourceIcon("DeactivateRiskAssessmentGeometry") : new ResourceIcon("ActivateRiskAssessmentGeometry"),
                            });

                            if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                            {
                                // The detail view's own menu items are appended after the row
                                // actions.
                                MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                            }
                        }
                        else if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ParentId.Equals("Additional Job Hazards") && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null)
                        {
                            // A single additional hazard. It is a child of the additional group
                            // and has no child hazard lists of its own, so it can be edited or
                            // deleted.
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = " Edit Additional Hazard",
                                Command = EditHazardCommand,
                                Icon = new ResourceIcon("EditGeometry")
                            });
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = " Delete Additional Hazard",
                                Command = RemoveHazardCommand,
                                Icon = new ResourceIcon("RemoveGeometry")
                            });
                            if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                            {
                                MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                            }
                        }
                        #endregion
                    }
                }
            }
        }

        JSAHazardDetailViewModel _selectedHazard;
        /// <summary>
        /// Built from the additional detail fetched for the selected row; EditHazard passes this
        /// object, not the grid row, to the edit dialog.
        /// </summary>
        public JSAHazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set
            {
                Set(() => SelectedHazard, ref _selectedHazard, value);
            }
        }

        private int _hazardCount;
        /// <summary>
        /// Sum of active or deactivated hazard counts over all rows, depending on IsActivated;
        /// RemoveHazard uses it to keep at least one hazard.
        /// </summary>
        public int HazardCount
        {
            get { return _hazardCount; }
            set
            {
                Set(() => HazardCount, ref _hazardCount, value);
            }
        }

        #endregion

        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get { return _masterContextMenu; }
            set { Set(() => MasterContextMenu, ref _masterContextMenu, value); }
        }

        private JSARiskAssessmentDetailViewModel _riskAssessment;

        public JSARiskAssessmentDetailViewModel RiskAssessment
        {
            get { return _riskAssessment; }
            set
            {
                Set(() => RiskAssessment, ref _riskAssessment, value);
            }
        }


        #endregion

        #region Commands

        private RelayCommand _hazardTypeCommand;
        public RelayCommand HazardTypeCommand
        {
            get
            {
                // Each command is created on first access and then reused; a predicate such as
                // CanHazardTypeChanged is re-queried whenever RaiseCommandChange runs.
                return _hazardTypeCommand ?? (_hazardTypeCommand = new RelayCommand(HazardTypeChanged, CanHazardTypeChanged));
            }
        }

        private RelayCommand _mapRiskAssessmentCommand;
        public RelayCommand MapRiskAssessmentCommand
        {
            get
            {
                return _mapRiskAssessmentCommand ?? (_mapRiskAssessmentCommand = new RelayCommand(MapRiskAssessment, CanMapRiskAssessment));
            }
        }

        private RelayCommand _removeRiskAssessmentCommand;
        public RelayCommand RemoveRiskAssessmentCommand
        {
            get
            {
                return _removeRiskAssessmentCommand ?? (_removeRiskAssessmentCommand = new RelayCommand(RemoveRiskAssessment, CanRemoveRiskAssessment));
            }
        }

        private RelayCommand _addFCMCommand;
        public RelayCommand AddFCMCommand
        {
            get
            {
                return _addFCMCommand ?? (_addFCMCommand = new RelayCommand(AddFCM, CanAddFCM));
            }
        }

        private RelayCommand _addHazardCommand;
        public RelayCommand AddHazardCommand
        {
            get
            {
                return _addHazardCommand ?? (_addHazardCommand = new RelayCommand(AddHazard, CanAddHazard));
            }
        }

        private RelayCommand _editHazardCommand;
        public RelayCommand EditHazardCommand
        {
            get
            {
                return _editHazardCommand ?? (_editHazardCommand = new RelayCommand(EditHazard, CanEditHazard));
            }
        }

        private RelayCommand _removeHazardCommand;
        public RelayCommand RemoveHazardCommand
        {
            get
            {
                return _removeHazardCommand ?? (_removeHazardCommand = new RelayCommand(RemoveHazard, CanRemovehazard));
            }
        }

        private RelayCommand<string> _setSelectedRowCommand;
        public RelayCommand<string> SetSelectedRowCommand
        {
            get
            {
                // Selects the row whose RiskArea equals the given string.
                return _setSelectedRowCommand ?? (_setSelectedRowCommand = new RelayCommand<string>(ShowDetails));
            }
        }

        // Hazards Identification
        private RelayCommand _hazardsIdentificationCommand;
        public RelayCommand HazardsIdentificationCommand
        {
            get
            {
                return _hazardsIdentificationCommand ?? (_hazardsIdentificationCommand = new RelayCommand(HazardsIdentification));

            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Registers for the three messages that other dialogs send after they change the job, and
        /// starts with the active-hazard view. The user lookup runs without being awaited; CanEdit
        /// gains the creator check once it finishes.
        /// </summary>
        public JobSafetyAnalysisRiskAssessmentTabViewModel(INavigationContext context)
            : base(context, "RISK ASSESSMENT", true, false)
        {
            Messenger.Default.Register<bool>(this, "RiskAssessmentMapped", RiskAssessmentMapped);
            Messenger.Default.Register<bool>(this, "HazardAdded", HazardAdded);
            Messenger.Default.Register<JSAHazardDetailViewModel>(this, "FCMAdded", FCMAdded);
            // The field starts false, so this goes through the setter; the list is still null, so
            // the count and visibility steps find nothing to do.
            IsActivated = true;
            var userTask = GetCurrentUser();

        }

        /// <summary>
        /// Design-time constructor: it fills sample state only when the designer is running.
        /// </summary>
        public JobSafetyAnalysisRiskAssessmentTabViewModel()
        : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RISK ASSESSMENT", true, false)
        {
            if (IsInDesignMode)
            {
                InitialiseData();
            }
        }
        #endregion

        /// <summary>
        /// Discards the previous details, list and selection, then reloads for the given job. The
        /// two loads are started together and not awaited, so this returns while they run; each
        /// load re-queries the commands or recounts hazards itself when it finishes. A null
        /// parameter still leaves an empty list.
        /// </summary>
        public override void Refresh(JsaJobDetailResponseViewModel parameter)
        {
            CleanupDetails();
            WorkActivityList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
            if (parameter != null)
            {
                // The summary load below uses parameter.JobId directly, while the rights load uses
                // _jobId, which is updated only here.
                if (parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier))
                {
                    _vesselId = parameter.SelectedVessel.Identifier;
                    _jobId = parameter.JobId;
                    _refreshParameter = parameter;
                }

                ReleaseCurrentCancelationToken();
                var cancelToken = GetCurrentCancellationToken();
                // Lets the summary load pick an initial selection once its rows arrive.
                _isInitialLoad = true;

                var result = Task.WhenAll(
                    GetRiskAssessmentDetails(parameter, cancelToken),
                    GetAvailableActionRights(cancelToken));
                // Every refresh reopens on the active-hazard view.
                IsActivated = true;
                RaiseCommandChange();
                base.Refresh(parameter);
            }

        }

        /// <summary>
        /// Fetches the action rights for the current job into _availableActionRights and re-queries
        /// the commands afterwards, so CanEdit results reflect the new rights. A cancelled request
        /// leaves the list empty.
        /// </summary>
        private async Task GetAvailableActionRights(System.Threading.CancellationToken cancelToken)
        {
            // Reset first so CanEdit does not see the previous job's rights while this request is
            // pending.
            _availableActionRights = new List<string>();
            AddIsBusy();
            try
            {
                _availableActionRights = await VMService.DataService.VesselJSAService.GetJSAControlRights(_jobId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
            RaiseCommandChange();
        }

        /// <summary>
        /// Loads the signed-in user for CanEdit's creator-role test, then re-queries the commands.
        /// A cancelled lookup leaves the user null, which disables that test.
        /// </summary>
        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            _loginUserDetail = null;
            AddIsBusy();
            try
            {
                _loginUserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
            RaiseCommandChange();
        }

        private bool CanMapRiskAssessment()
        {
            return CanEdit();
        }

        #region Hazards Visibility

        /// <summary>
        /// A row is visible when it has hazards of the kind the tab shows. For example, a row with
        /// active hazards but no deactivated ones is visible only while IsActivated is true.
        /// </summary>
        private void setHazardsVisibility()
        {
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (var item in WorkActivityList)
                {
                    if (item.ActiveHazards != null && item.ActiveHazards.Any() && IsActivated == true)
                    {
                        item.IsRiskVisible = true;
                    }
                    else if (item.DeActiveHazards != null && item.DeActiveHazards.Any() && IsActivated == false)
                    {
                        item.IsRiskVisible = true;
                    }
                    else
                    {
                        item.IsRiskVisible = false;
                    }
                }
            }
        }
        #endregion

        #region Menu Commands

        #region Hazards Identification
        private void HazardsIdentification()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationHazardsIdentification(NavigationContext);
        }
        #endregion

        #region Hazard Type
        /// <summary>
        /// Allowed only for a hazard under a mapped risk assessment: it has a parent, the parent is
        /// not the additional group, it has no child hazard lists of its own, and the job is
        /// editable.
        /// </summary>
        private bool CanHazardTypeChanged()
        {
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId))
                {
                    return false;
                }
                else if (!SelectedWorkActivity.ParentId.Equals("Additional Job Hazards") && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null && CanEdit() == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True in two cases. An in-progress or post-progress job is editable when the rights
        /// contain the Completed or Editable key, or when the user's primary role is the job's
        /// creator role. A completed or editable job is editable only when the rights contain the
        /// OpenForEdit key. Example: an InProgress job with no rights, opened by a user whose role
        /// matches CreatorRoleIdentifier, gives true. A Completed job without OpenForEdit gives
        /// false, even for its creator.
        /// </summary>
        private bool CanEdit()
        {
            bool result = false;
            if (Parameter != null)
            {
                if ((Parameter.Status == EnumsHelper.GetDescription(JSAStatus.InProgress) || Parameter.Status == EnumsHelper.GetDescription(JSAStatus.PostProgress))
                    && ((_availableActionRights != null && (_availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Completed)) || _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.Editable))))
                        || (_loginUserDetail != null && _loginUserDetail.PrimaryRole != null && Parameter.CreatorRoleIdentifier == _loginUserDetail.PrimaryRole.RoleId)))
                {
                    result = true;
                }
                if ((Parameter.Status == EnumsHelper.GetDescription(JSAStatus.Completed) || Parameter.Status == EnumsHelper.GetDescription(JSAStatus.Editable)) && _availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(JSAStatus.OpenForEdit)))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Asks for confirmation before flipping the selected hazard's status. Deactivating is
        /// refused unless the job keeps some active hazard, while re-activating needs no such
        /// check.
        /// </summary>
        private void HazardTypeChanged()
        {
            if (SelectedWorkActivity != null)
            {
                if (IsActivated == true)
                {
                    // Deactivation passes when any of three tests holds. Either an additional
                    // group exists, or some non-deleted mapped row has more than one active
                    // hazard, or the row sharing the selected hazard's RagId has more than one.
                    // Example: no additional group and two mapped rows with one active hazard each
                    // fail all three tests, so only the warning is shown.
                    if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") || (WorkActivityList.Where(x => x.RiskArea != "Additional Job Hazards" && !x.IsDeleted && x.ActiveHazards.Count() > 1).Count() > 0)
                        || WorkActivityList.Where(x => x.RagId == SelectedWorkActivity.RagId && !x.IsDeleted).FirstOrDefault().ActiveHazards.Count > 1)
                    {
                        VMService.DialogService.Confirm("Are you sure to de-activate the selected hazard ?", obj =>
                        {
                            if (obj ?? false)
                            {
                                var statusTask = ChangeHazardStatus();
                            }
                        });
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA with at least one active hazard");
                    }
                }
                else if (IsActivated == false)
                {
                    VMService.DialogService.Confirm("Are you sure to re-activate the selected hazard ?", obj =>
                    {
                        if (obj ?? false)
                        {
                            var statusTask = ChangeHazardStatus();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Sends the opposite of the tab's current view as the new status for the selected hazard.
        /// On success it clears dirty state, asks for a job refresh and reports which way the
        /// status went.
        /// </summary>
        private async Task ChangeHazardStatus()
        {
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            UpdateResponse<bool> response = new UpdateResponse<bool>();
            try
            {
                // In the active view IsActivated is true, so IsActive is false and the hazard is
                // deactivated; in the deactivated view the hazard is re-activated.
                response = await VMService.DataService.VesselJSAService.UpdateJSAHazardStatus(
                    new UpdateJSAHazardStatusRequest()
                    {
                        IsActive = !IsActivated,
                        JahId = SelectedWorkActivity.JahId
                    }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            if (response != null && response.OperationSuccess)
            {
                ClearDirty();
                ClearIsDirty();
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Refresh));
                if (IsActivated == true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Hazard deactivated successfully");
                }
                else if (IsActivated == false)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Hazard activated successfully");
                }
            }
        }

        /// <summary>
        /// Runs when a further control measure dialog reports an addition. It reloads this tab with
        /// the last usable parameter, then sends "RefreshDetails" for other listeners.
        /// </summary>
        void FCMAdded(JSAHazardDetailViewModel selectedActivity)
        {
            ClearIsDirty();
            ClearIsDirty();
            Refresh(_refreshParameter);
            Messenger.Default.Send<bool>(true, "RefreshDetails");
        }
        #endregion
        #endregion

        #region Show Details

        /// <summary>
        /// A blank id is ignored. An id matching no RiskArea sets the selection to null, which
        /// leaves the detail view and menu as they were.
        /// </summary>
        private void ShowDetails(string workActivityID)
        {
            if (!string.IsNullOrWhiteSpace(workActivityID))
            {
                SelectedWorkActivity = WorkActivityList.FirstOrDefault(x => x.RiskArea == workActivityID);
            }
        }

        /// <summary>
        /// Loads the extra detail for one hazard, wraps it as SelectedHazard and publishes it for
        /// this navigation context. The token comes from the selection setter, which cancels the
        /// previous load before starting this one.
        /// </summary>
        private async Task GetHazardAdditionalDetail(string hazardId, System.Threading.CancellationToken token)
        {
            AddIsBusy();
            JSAHazardDetail result = new JSAHazardDetail();
            try
            {
                result = await VMService.DataService.VesselJSAService.GetJSAHazardAdditionalDetail(hazardId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            if (result != null)
            {
                SelectedHazard = new JSAHazardDetailViewModel(result, NavigationContext);
                Messenger.Default.Send(new SelectionMessage<JSAHazardDetailViewModel>(SelectedHazard, NavigationContext?.ID, null));
            }
        }

        #endregion

        /// <summary>
        /// A true flag from the map dialog clears dirty state and asks for a refresh of the whole
        /// job; false is ignored.
        /// </summary>
        private void RiskAssessmentMapped(bool riskMapped)
        {
            if (riskMapped)
            {
                ClearDirty();
                ClearIsDirty();
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Refresh));
            }
        }

        /// <summary>
        /// Same handling as RiskAssessmentMapped, for the add-hazard dialog's message.
        /// </summary>
        private void HazardAdded(bool hazardAdded)
        {
            if (hazardAdded)
            {
                ClearDirty();
                ClearIsDirty();
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Refresh));
            }
        }

        private bool CanAddHazard()
        {
            return CanEdit();
        }

        /// <summary>
        /// Clears the dirty flag on the detail view, every row, the selections, the risk
        /// assessment, each menu item and the navigation context. Any of these may be null and is
        /// then skipped.
        /// </summary>
        public void ClearDirty()
        {
            if (DetailsView != null)
            {
                DetailsView.ClearIsDirty();
            }

            if (WorkActivityList != null)
            {
                WorkActivityList.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.ClearIsDirty();
            }
            if (SelectedHazard != null)
            {
                SelectedHazard.ClearIsDirty();
            }
            if (RiskAssessment != null)
            {
                RiskAssessment.ClearIsDirty();
            }
            if (MasterContextMenu != null)
            {
                MasterContextMenu.ToList().ForEach(x => x.ClearIsDirty());
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        private void AddFCM()
        {
            // Opens the further control measure dialog for the selected hazard's RagId and Entity;
            // the "FCMAdded" message brings the result back.
            VMService.ModuleNavigationService.JobSafetyAnalysis
                .NavigationAddFCMDialog(NavigationContext, _vesselId, SelectedWorkActivity.RagId, SelectedWorkActivity.Entity, 2, "BrowseMapRiskAssessmentView");
        }


        /// <summary>
        /// Same rule as CanHazardTypeChanged: only a hazard under a mapped risk assessment, and
        /// only while the job is editable.
        /// </summary>
        private bool CanAddFCM()
        {
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId))
                {
                    return false;
                }
                else if (!SelectedWorkActivity.ParentId.Equals("Additional Job Hazards") && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null && CanEdit() == true)
                {
                    return true;
                }
            }
            return false;
        }


        #region Remove Risk Assessment
        private bool CanRemoveRiskAssessment()
        {

            // Only a top-level mapped risk assessment row has a RiskArea other than the additional
            // group's name.
            return SelectedWorkActivity != null && !string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && !SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards") && CanEdit();
        }

        private void RemoveRiskAssessment()
        {
            // Unmapping must leave either an additional group or at least one other mapped row
            // with active hazards. Example: with no group, two mapped rows that each have an
            // active hazard give a count of 2, so the confirmation appears; with only one such
            // row, the warning appears instead.
            if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") || WorkActivityList.Where(x => x.RiskArea != "Additional Job Hazards" && x.ActiveHazards != null && x.ActiveHazards.Count > 0).Count() > 1)
            {
                VMService.DialogService.Confirm("Are you sure to unmap the selected risk assessment ?", obj =>
                {
                    if (obj ?? false)
                    {
                        var removeTask = RemoveSelectedRA();
                    }
                });
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA");
            }
        }

        /// <summary>
        /// Removes the selected row's mapping by its JRaId. On success it clears dirty state,
        /// confirms to the user and asks for a job refresh.
        /// </summary>
        private async Task RemoveSelectedRA()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            UpdateResponse<bool> result = new UpdateResponse<bool>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselJSAService.JSARemoveRiskAssessment(SelectedWorkActivity.JRaId, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            if (result.OperationSuccess)
            {
                ClearDirty();
                ClearIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Risk assessment unmapped successfully");
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Refresh));
            }
        }
        #endregion

        #region Get Risk Assessment details
        /// <summary>
        /// Fills WorkActivityList from the summary, skipping deleted risks, then recounts, sets
        /// visibility and, on the first load after Refresh, picks a selection. An empty or null
        /// result changes nothing, and _isInitialLoad stays true.
        /// </summary>
        private async Task GetRiskAssessmentDetails(JsaJobDetailResponseViewModel parameter, System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            List<JSARiskAssessmentDetail> result = new List<JSARiskAssessmentDetail>();
            try
            {
                result = await VMService.DataService.VesselJSAService.GetJSARiskAssessmentSummary(parameter.JobId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                foreach (var risk in result.Where(x => x.IsDeleted == false))
                {
                    if (risk.RagId != null)
                    {
                        // The mapped row added to the list is the WorkActivity built by the
                        // wrapper; the wrapper itself is local and is not the RiskAssessment
                        // property.
                        JSARiskAssessmentDetailViewModel RiskAssessment = new JSARiskAssessmentDetailViewModel(risk, NavigationContext);
                        WorkActivityList.Add(RiskAssessment.WorkActivity);
                    }
                    else
                    {
                        // A risk without a RagId becomes a group row whose children are its
                        // hazards, each tagged with the additional group's name as ParentId so the
                        // menu and command rules recognise them.
                        JSAHazardDetailViewModel AdditionalHazard = new JSAHazardDetailViewModel(NavigationContext);
                        {
                            int MaxCount = 0;
                            string MaxCountDescription = "";
                            double Sum = 0;
                            int HazardNum = 0;
                            AdditionalHazard.ActiveHazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(NavigationContext);
                            foreach (var hazard in risk.HazardList)
                            {
                                HazardNum++;
                                hazard.HazardNumber = HazardNum;
                                // Each RiskFactorDescription must start with a digit; that first
                                // character is parsed as the hazard's score.
                                Sum = Sum + Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                                // Colour and description follow the highest score seen so far.
                                // Example: scores 3, 5, 4 number the hazards 1 to 3 and set the
                                // colour to RiskMedium, then RiskHigh. The description of the 5 is
                                // kept, and the sum is 12.
                                if (MaxCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                                {
                                    MaxCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                                    MaxCountDescription = hazard.RiskFactorDescription;
                                    AdditionalHazard.ParentRiskColor = GetRiskColor(MaxCount);
                                    AdditionalHazard.ParentriskFactorDescription = MaxCountDescription;
                                }
                                AdditionalHazard.ActiveHazards.Add(new JSAHazardDetailViewModel(hazard, NavigationContext) { ParentId = "Additional Job Hazards" });
                            }
                            // Average score as text. Example: 12 over 3 hazards gives "4". Scores
                            // 2, 3, 3 give 2.666…, which is longer than four characters and so is
                            // cut to its first three, "2.6" with a dot separator. An average of
                            // 1.75 is exactly four characters and is kept whole.
                            AdditionalHazard.AvgCount = (Sum / risk.HazardList.Count).ToString();
                            if (AdditionalHazard.AvgCount.Length > 4)
                            {
                                AdditionalHazard.AvgCount = AdditionalHazard.AvgCount.Substring(0, 3);
                            }
                            AdditionalHazard.RiskArea = "Additional Job Hazards";
                        };
                        WorkActivityList.Add(AdditionalHazard);
                    }
                }
                setHazardCount();
                setHazardsVisibility();
                // If any mapped row exists, the first row in service order is selected. Otherwise
                // the first child hazard of the additional group is selected, so its edit and
                // delete menu appears at once.
                if (WorkActivityList.Any(x => x.RiskArea != "Additional Job Hazards") && _isInitialLoad)
                {
                    SelectedWorkActivity = WorkActivityList.FirstOrDefault();
                }
                else if (_isInitialLoad)
                {
                    SelectedWorkActivity = WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards").FirstOrDefault().ActiveHazards.FirstOrDefault();
                }
                _isInitialLoad = false;
            }
        }
        #endregion

        /// <summary>
        /// Recounts hazards of the kind the tab shows. Example: a mapped row with 2 active and 1
        /// deactivated hazard plus a group with 3 active hazards gives 5 in the active view and 1
        /// in the deactivated view.
        /// </summary>
        public void setHazardCount()
        {
            if (WorkActivityList != null)
            {
                HazardCount = 0;
                foreach (var item in WorkActivityList)
                {
                    if (IsActivated == true)
                    {
                        HazardCount = HazardCount + (item.ActiveHazards != null ? item.ActiveHazards.Count() : 0);
                    }
                    else
                    {
                        HazardCount = HazardCount + (item.DeActiveHazards != null ? item.DeActiveHazards.Count() : 0);
                    }
                }

            }
        }

        #region Risk Color based on risk count
        /// <summary>
        /// Maps a score to a colour: 1–2 low, 3–4 medium, 5–6 high. Any other value falls back to
        /// low.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2: return KPI.RiskLow;

                case 3:
                case 4: return KPI.RiskMedium;

                case 5:
                case 6: return KPI.RiskHigh;

                default: return KPI.RiskLow;
            }
        }
        #endregion

        #region Edit Hazard
        private bool CanEditHazard()
        {
            // Requires the row to be flagged as an additional hazard and to have a JahId, on top
            // of the job being editable.
            return CanEdit() && SelectedWorkActivity != null && SelectedWorkActivity.JahId != null && SelectedWorkActivity.IsAdditionalHazard;
        }

        private void EditHazard()
        {
            if (WorkActivityList != null && WorkActivityList.Any() && SelectedWorkActivity != null)
            {
                // The dialog receives SelectedHazard, the detail fetched for the selected row, so
                // that load must have finished for the dialog to receive the selected row's
                // detail.
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddEditHazard(NavigationContext, _vesselId, _jobId, SelectedHazard, "JobSafetyAnalysisBrowsePopup");
            }
        }

        #endregion

        #region Add Hazard

        private void AddHazard()
        {
            // An empty vessel id and a null hazard open the same dialog used by EditHazard, here
            // for a new hazard; its result returns through the "HazardAdded" message.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddEditHazard(NavigationContext, string.Empty, _jobId, null, "JobSafetyAnalysisBrowsePopup");
        }

        #endregion

        #region Remove Hazard

        private bool CanRemovehazard()
        {
            // Matches exactly the additional-hazard rows that the context menu offers for
            // deletion.
            return CanEdit() && SelectedWorkActivity != null && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.DeActiveHazards == null && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards";
        }

        private void RemoveHazard()
        {
            // Removal must leave a mapped row or another hazard. HazardCount follows the current
            // view: with only the group row in the active view, two active additional hazards
            // allow removal and one gives the warning.
            if (WorkActivityList.Any(x => x.RiskArea != "Additional Job Hazards") || HazardCount > 1)
            {
                VMService.DialogService.Confirm("Are you sure to remove the selected additional hazard ?", obj =>
                    {
                        if (obj ?? false)
                        {
                            var removeTask = RemoveSelectedHazard();
                        }
                    });
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA");
            }
        }

        /// <summary>
        /// Deletes the selected additional hazard by its JahId. On success it clears dirty state,
        /// confirms to the user and asks for a job refresh.
        /// </summary>
        private async Task RemoveSelectedHazard()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            UpdateResponse<bool> result = new UpdateResponse<bool>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselJSAService.RemoveAdditionalHazard(SelectedWorkActivity.JahId, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            if (result.OperationSuccess)
            {
                ClearDirty();
                ClearIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Additional hazard removed successfully.");
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Refresh));
            }
        }
        #endregion

        #region Raise Command Changes
        /// <summary>
        /// Each property access creates its command if needed before re-querying it. The
        /// identification and row selection commands have no predicate and are not raised here.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (RemoveRiskAssessmentCommand != null)
            {
                RemoveRiskAssessmentCommand.RaiseCanExecuteChanged();
            }
            if (MapRiskAssessmentCommand != null)
            {
                MapRiskAssessmentCommand.RaiseCanExecuteChanged();
            }
            if (AddHazardCommand != null)
            {
                AddHazardCommand.RaiseCanExecuteChanged();
            }
            if (AddFCMCommand != null)
            {
                AddFCMCommand.RaiseCanExecuteChanged();
            }
            if (RemoveHazardCommand != null)
            {
                RemoveHazardCommand.RaiseCanExecuteChanged();
            }
            if (HazardTypeCommand != null)
            {
                HazardTypeCommand.RaiseCanExecuteChanged();
            }
            if (EditHazardCommand != null)
            {
                EditHazardCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        private void InitialiseData()
        {
            // Design-mode sample state: a design detail view and an empty list.
            DetailsView = new HazardDetailsViewModel(NavigationContext, isDesignMode: true);
            WorkActivityList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(NavigationContext);
        }

        private void MapRiskAssessment()
        {
            // The dialog gets the live WorkActivityList as its shared object, together with the
            // job's type from Parameter.
            var MapRAparameter = new JSANavigationParameter()
            {
                vesselId = _vesselId,
                JobId = _jobId,
                sharedObject = WorkActivityList,
                popupOrigin = "BrowseMapRiskAssessmentView",
                TypeId = Parameter.JobTypeId
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateMapRiskAssessmentView(NavigationContext, MapRAparameter);
        }

        public override void Cleanup()
        {
            CleanupDetails();
            // The detail load has its own token source, which CleanupDetails does not touch, so it
            // is cancelled separately here.
            _detailCancellation?.Cancel();

            // Command fields cleared below are rebuilt by their getters if accessed again.
            if (_mapRiskAssessmentCommand != null)
            {
                _mapRiskAssessmentCommand = null;
            }
            if (_addFCMCommand != null)
            {
                _addFCMCommand = null;
            }
            if (_removeRiskAssessmentCommand != null)
            {
                _removeRiskAssessmentCommand = null;
            }
            if (_addHazardCommand != null)
            {
                _addHazardCommand = null;
            }
            if (_hazardsIdentificationCommand != null)
            {
                _hazardsIdentificationCommand = null;
            }
            if (_editHazardCommand != null)
            {
                _editHazardCommand = null;
            }
            if (_removeHazardCommand != null)
            {
                _removeHazardCommand = null;
            }
            if (_setSelectedRowCommand != null)
            {
                _setSelectedRowCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Cleans up and drops the detail view, the list with its items, and the selection, in that
        /// order. Refresh calls this before building a fresh list.
        /// </summary>
        private void CleanupDetails()
        {
            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }
            if (WorkActivityList != null)
            {
                WorkActivityList.CleanupItems();
                WorkActivityList.Clear();
                WorkActivityList.Cleanup();
                WorkActivityList = null;
            }
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.Cleanup();
                SelectedWorkActivity = null;
            }
        }
    }
}
