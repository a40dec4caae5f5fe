/*
 * Drives a dialog that loads a vessel's jobs awaiting area authority approval, lets the user check
 * jobs and confirm, and saves the decisions for the checked jobs. RefreshAsync reads the vessel
 * id, save callback, authority detail and edit mode from the navigation parameter, then loads the
 * vessel header, the current user and the job list in parallel. Each job view model calls
 * RaiseCommandChanges when it is checked, so SaveCommand re-evaluates CanSave together with
 * IsConfirmed. Save validates the checked jobs, then builds a request from their entities and the
 * approver's identity, posts it, and on success closes the dialog and invokes the callback with
 * true.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class AwaitingAreaAuthorityApprovalDialogViewModel : BaseNavigationViewModel
    {
        #region ---------------- Public Events/Delegates------------------

        /// <summary>
        /// Replaced from the navigation parameter in RefreshAsync and invoked with true only after
        /// a successful save, once the dialog has been closed.
        /// </summary>
        public Action<bool> OnWorkPlanningJobSaved = null;

        #endregion

        #region ---------------- Private Variables -----------------------
        /// <summary>
        /// Set only from the navigation parameter, then used for the header load, the job fetch,
        /// each job view model and the save request. If RefreshAsync gets no
        /// PMSNavigationParameter, it keeps its earlier value, which is null on a first refresh.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Source of the approver's rank and crew ids in the save request; when null, those request
        /// fields are left unset.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;

        /// <summary>
        /// Filled by GetApprovalStatusListAsync with an identifier and description for each
        /// approval status attribute, and left as it was when that call returns nothing.
        /// </summary>
        private List<Lookup> _approvalStatusList;
        #endregion


        #region ---------------- Public Properties -----------------------
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Gets or sets the vessel header details
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Null until the first fetch returns jobs, which keeps CanSave false. A later empty or
        /// cancelled fetch leaves the previous list in place.
        /// </summary>
        private SpecialisedObservableCollection<COWAwaitingAreaAuthorityApprovalResponseViewModel> _jobsList;
        /// <summary>
        /// Gets or sets jobs list.
        /// </summary>
        public SpecialisedObservableCollection<COWAwaitingAreaAuthorityApprovalResponseViewModel> JobsList
        {
            get { return _jobsList; }
            set
            {
                Set(() => JobsList, ref _jobsList, value);
            }
        }

        private User _userDetail;
        /// <summary>
        /// Gets or sets the user details.
        /// </summary>
        public User UserDetail
        {
            get { return _userDetail; }
            set
            {
                Set(() => UserDetail, ref _userDetail, value);
            }
        }

        /// <summary>
        /// Confirmation flag that must be true before saving is allowed.
        /// </summary>
        private bool _isConfirmed = false;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is confirmed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is confirmed; otherwise, <c>false</c>.
        /// </value>
        public bool IsConfirmed
        {
            get { return _isConfirmed; }
            set
            {
                // Set returns true only when the value actually changes, so CanExecute is
                // re-raised only on a real toggle.
                if (Set(() => IsConfirmed, ref _isConfirmed, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime? Date 
        {
            get
            {
                // Computed on every read, so it gives midnight of the current day and is never
                // null despite the nullable type. There is no setter, and no change notification
                // is raised.
                return DateTime.Now.Date;
            }
        }

        private bool _isInEditMode;
        /// <summary>
        /// Indicates the edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Created lazily on first access. Cleanup clears the field, so a later access builds a
            // fresh command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region ---------------- Constructor -----------------------

        /// <summary>
        /// Passes the same title text for both title arguments and null for the third base
        /// argument.
        /// </summary>
        public AwaitingAreaAuthorityApprovalDialogViewModel() : base("Awaiting Area Authority Approval", "Awaiting Area Authority Approval", null)
        {
        }

        #endregion

        #region ---------------- Public Methods --------------------------

        /// <summary>
        /// Refreshes the view.
        /// </summary>
        /// <param name="parameter">parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves the fields from an earlier refresh unchanged.
            var param = parameter as PMSNavigationParameter;
            if (param != null)
            {
                _vesselId = param.VesselId;
                OnWorkPlanningJobSaved = param.OnWorkPlanningJobSaved;
                _userAuthorityDetail = param.UserAuthorityDetail;
                IsInEditMode = param.IsInEditMode;
            }

            // One token is shared by the user and job loads; the header load takes none.
            CancellationToken token = GetCurrentCancellationToken();

            // get the vessel header, user and job details
            await Task.WhenAll(GetVesselHeaderDetail(_vesselId), GetLoggedInUserDetails(token), 
                GetCOWAwaitingAreaAuthorityApprovalDetailAsync(token));
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Null-conditional because the command may not have been created yet or may have been
            // cleared by Cleanup.
            _saveCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>True if valid; otherwise, False.</returns>
        public override bool Validate()
        {
            bool isvalid = true;
            // With no job checked, the method returns true and shows no alert.
            if (JobsList != null && JobsList.Any(x => x.IsItemChecked))
            {
                JobsList.ForEach(x =>
                {
                    if (x.IsItemChecked)
                    {
                        // x.Validate() comes first, so every checked job is validated even after
                        // an earlier one fails. For example, with three checked jobs where the
                        // second fails, all three run and the result is false.
                        isvalid = x.Validate() && isvalid;
                    }
                });

                if (!isvalid)
                {
                    // One alert is shown no matter how many jobs failed; the per-job rule lives in
                    // the job view model.
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "All the rejected jobs must have comments.");
                }
            }
           return isvalid;
        }
        #endregion

        #region ---------------- Private Methods -------------------------

        /// <summary>
        /// Gets the logged in user details.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns>Awaitable Task.</returns>
        private async Task GetLoggedInUserDetails(CancellationToken token)
        {
            try
            {
                // On cancellation UserDetail keeps its previous value, and the save request then
                // omits the role and user ids.
                UserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
        }

        /// <summary>
        /// Gets the Awaiting Area Authority Approval Details.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns>
        /// Awaitable Task.
        /// </returns>
        private async Task GetCOWAwaitingAreaAuthorityApprovalDetailAsync(CancellationToken token)
        {
            // Stays null on cancellation. Other exceptions leave through the finally block and
            // surface from RefreshAsync's WhenAll.
            List<COWAwaitingAreaAuthorityApprovalResponse> response = null;
            var request = new COWAwaitingAreaAuthorityApprovalRequest
            {
                VesId = _vesselId,
            };

            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared on every
            // exit path.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWAwaitingAreaAuthorityApprovalDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // A new collection replaces the old one, and CreateJobViewModel wires each item's
                // check callback to RaiseCommandChanges.
                JobsList = new SpecialisedObservableCollection<COWAwaitingAreaAuthorityApprovalResponseViewModel>(NavigationContext);
                JobsList.AddRange(response.Select(CreateJobViewModel));
            }
        }


        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <returns>Awaitable Task.</returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused on later refreshes; only the vessel id is updated before
                // the detail is refreshed again.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            // Vessel detail
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Gets the approval status list.
        /// </summary>
        /// <returns>Await task.</returns>
        private async Task GetApprovalStatusListAsync(CancellationToken token)
        {
            AddIsBusy();
            // EnumsHelper.GetKeyValue turns the enum member into the lookup code string the
            // service expects.
            var request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string>() { EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.APPROVAL_STATUS) }
            };

            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }
            
            if (result != null && result.Any())
            {
                // Replaced as a whole rather than appended to, so repeated loads do not duplicate
                // entries.
                _approvalStatusList = new List<Lookup>();
                _approvalStatusList.AddRange(result.Select(x => new Lookup
                {
                    Identifier = x.AttributeId,
                    Description = x.AttributeDescription
                }));
            }
        }

        /// <summary>
        /// Checks whether can save.
        /// </summary>
        /// <returns>True if can save; otherwise, false.</returns>
        private bool CanSave()
        {
            // Needs at least one checked job with a non-blank approval status, plus confirmation.
            // For example, job A checked with a blank status and job B unchecked gives false;
            // checking B with a status set gives true once IsConfirmed is true.
            return JobsList != null && JobsList.Any(x => x.IsItemChecked && !string.IsNullOrWhiteSpace(x.MlaIdApprovalStatus)) && IsConfirmed ;
        }

        /// <summary>
        /// Handles the save command. This will be executed on save click.
        /// </summary>
        private void Save()
        {
            // A failed validation alerts and stops here. SaveAsync is started but not awaited, and
            // its own alerts report the outcome.
            if (Validate())
            {
                SaveAsync();
            }
        }


        /// <summary>
        /// Set Request For Save
        /// </summary>
        private COWAwaitingAreaAuthorityApprovalRequest SetRequestForSave()
        {
            COWAwaitingAreaAuthorityApprovalRequest request = new COWAwaitingAreaAuthorityApprovalRequest();
            // With nothing checked, the request goes back with only default values; CanSave
            // normally prevents reaching this point.
            if (JobsList != null && JobsList.Any(x => x.IsItemChecked))
            {
                if (_userAuthorityDetail != null)
                {
                    request.ApprovedByRnkId = _userAuthorityDetail.RankId;
                    request.ApprovedByCrwIdTp = _userAuthorityDetail.CrwTempId;
                    request.ApprovedByCrwId = _userAuthorityDetail.CrwId;
                }
                if (UserDetail != null)
                {
                    // The role id is null when the user has no primary role.
                    request.ApprovedByRoleId = UserDetail.PrimaryRole != null ? UserDetail.PrimaryRole.RoleId : null;
                    request.ApprovedByUsrId = UserDetail.UserId;
                }
                request.VesId = _vesselId;
                request.AreaAuthorityApprovalDetail = new List<COWAwaitingAreaAuthorityApprovalResponse>();
                // Sends the underlying Entity of each checked job view model, in list order.
                request.AreaAuthorityApprovalDetail.AddRange(JobsList.Where(x => x.IsItemChecked).Select(y => y.Entity).ToList());
            }

            return request;
        }

        /// <summary>
        /// Saves the area authority approval details of the checked jobs.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        private async Task SaveAsync()
        {
            CancellationToken token = GetCurrentCancellationToken();
            COWAwaitingAreaAuthorityApprovalRequest request = SetRequestForSave();
            UpdateResponse<bool> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.SaveCOWAwaitingAreaAuthorityApprovalDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            catch (Exception)
            {
                // The response stays null and the failure alert below is shown.
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, caused by cancellation or any exception, and a false Result both
            // show the failure alert and leave the dialog open.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Records updated successfully.");
                // The dialog is closed before the callback runs, so the caller reacts after it has
                // gone.
                CloseAfterSave();
                if (OnWorkPlanningJobSaved != null)
                    OnWorkPlanningJobSaved(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Critical, "Records failed to update.");
            }
        }

        /// <summary>
        /// Cleanup method.
        /// </summary>
        public override void Cleanup()
        {
            // Works on the backing fields, so no property change notifications are raised while
            // children are cleaned up and released.
            if (_jobsList != null) 
            { 
                _jobsList.Cleanup(); 
                _jobsList = null; 
            }
            if (_vesselHeaderDetail != null) 
            { 
                _vesselHeaderDetail.Cleanup(); 
                _vesselHeaderDetail = null; 
            }
            if (_userDetail != null)
            {
                _userDetail = null;
            }
            // Cleared so that any later SaveCommand access creates a new command instead of
            // reusing one bound to this instance.
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
        #region COW-AWAITING AREA AUTHORITY APPROVAL DETAIL

        /// <summary>
        /// Creates the view model for the specified job.
        /// </summary>
        /// <param name="x">The job.</param>
        /// <returns>COW AWAITING AREA AUTHORITY APPROVAL RESPONSE</returns>
        private COWAwaitingAreaAuthorityApprovalResponseViewModel CreateJobViewModel(COWAwaitingAreaAuthorityApprovalResponse x) => new COWAwaitingAreaAuthorityApprovalResponseViewModel(x, NavigationContext)
        {
            VesselId = _vesselId,
            OnItemChecked = RaiseCommandChanges
        };
        #endregion
    }
}
