using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    /// <summary>
    /// ViewModel for the Inform Duty Officer dialog.
    /// </summary>
    public class PendingToInformDutyOfficerDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// An action to perform after the work planning jobs have been successfully saved.
        /// </summary>
        public Action<bool> OnWorkPlanningJobSaved;

        /// <summary>
        /// The vessel id.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The authortiy of the current user on the vessel.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;

        /// <summary>
        /// The vessel header detail.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// The list of the pending to inform duty officer jobs. 
        /// </summary>
        private SpecialisedObservableCollection<COWPendingToInformDutyOfficerResponseViewModel> _pendingToInformDutyOfficerJobsList;

        /// <summary>
        /// Inidcates if the user is in view mode.
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// The save command.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets the vessels header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the list of the pending to inform duty officer jobs.
        /// </summary>
        public SpecialisedObservableCollection<COWPendingToInformDutyOfficerResponseViewModel> PendingToInformDutyOfficerJobsList
        {
            get { return _pendingToInformDutyOfficerJobsList; }
            set { Set(() => PendingToInformDutyOfficerJobsList, ref _pendingToInformDutyOfficerJobsList, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is in view mode.
        /// 
        /// true if [this is in view mode]; otherwise, false.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }
     
        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingToInformDutyOfficerDialogViewModel"/> class.
        /// </summary>
        public PendingToInformDutyOfficerDialogViewModel()
            : base("Pending to Inform Duty Officer", "Pending to Inform Duty Officer", null)
        {

        }

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Fields are only replaced when a PMSNavigationParameter is passed; any other
            // parameter reuses the vessel, user and callback from the previous refresh.
            if (parameter is Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter param)
            {
                _vesselId = param.VesselId;
                _userAuthorityDetail = param.UserAuthorityDetail;
                OnWorkPlanningJobSaved = param.OnWorkPlanningJobSaved;
            }

            var token = GetCurrentCancellationToken();
            // The header and the job list load in parallel; both read _vesselId, so it must be set
            // before this point.
            await Task.WhenAll(
                  GetVesselHeaderDetail(_vesselId),
                  GetCOWPendingToInformDutyOfficerDetailAsync(token)
              );
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        #region Private Method

        /// <summary>
        ///  Gets the COW pending to inform duty officer detail.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCOWPendingToInformDutyOfficerDetailAsync(System.Threading.CancellationToken token)
        {
            List<COWPendingToInformDutyOfficerResponse> response = null;
            var request = new COWPendingToInformDutyOfficerRequest
            {
                VesId = _vesselId,
                CrwId = _userAuthorityDetail?.CrwId,
                CrwIdTp = _userAuthorityDetail?.CrwTempId,
            };

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWPendingToInformDutyOfficerDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // RemoveIsBusy runs in finally so the busy count stays balanced on success,
                // cancellation or any other exception.
                RemoveIsBusy();
            }

            // A null response (failed or cancelled call) or an empty list leaves the previous
            // collection in place, so a refresh that returns nothing does not clear the jobs
            // already shown.
            if (response != null && response.Any())
            {
                PendingToInformDutyOfficerJobsList = new SpecialisedObservableCollection<Common.Module.ViewModel.WorkPlanning.COWPendingToInformDutyOfficerResponseViewModel>(NavigationContext);
                // Each row gets RaiseCommandChanges as its check callback, so ticking or unticking
                // a job re-evaluates CanSave and enables or disables the save button.
                PendingToInformDutyOfficerJobsList.AddRange(response.Select(x => new Common.Module.ViewModel.WorkPlanning.COWPendingToInformDutyOfficerResponseViewModel(x, this.NavigationContext) { VesselId = _vesselId, OnItemChecked = RaiseCommandChanges }));
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <param name="vesselId">The vessel id.</param>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Determines if the save button can be clicked.
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Save is only possible when at least one job is ticked; with no list loaded the
            // button stays disabled.
            return PendingToInformDutyOfficerJobsList != null && PendingToInformDutyOfficerJobsList.Any(x => x.IsInformDutyOfficerCheck);
        }

        /// <summary>
        /// Call the service to save the updated information.
        /// </summary>
        private void Save()
        {
            // The returned task is not awaited, so the command returns at once and SaveAsync
            // reports its own outcome through alerts; it catches OperationCanceledException but no
            // other exception.
            var saveTask = SaveAsync();
        }

        /// <summary>
        /// Sets the request for save.
        /// </summary>
        /// <returns></returns>
        private List<COWPendingToInformDutyOfficerResponse> SetRequestForSave()
        {
            List<COWPendingToInformDutyOfficerResponse> request = new List<COWPendingToInformDutyOfficerResponse>();
            // An empty request is returned when nothing is ticked, although CanSave normally
            // prevents reaching here in that case.
            if (PendingToInformDutyOfficerJobsList != null && PendingToInformDutyOfficerJobsList.Any(x => x.IsInformDutyOfficerCheck))
            {
                // Only the underlying entities of the ticked rows are sent, e.g. 2 ticked out of 5
                // jobs sends a list of 2.
                request.AddRange(PendingToInformDutyOfficerJobsList.Where(x => x.IsInformDutyOfficerCheck).Select(x => x.Entity).ToList());
            }
            return request;
        }

        /// <summary>
        /// Performs the save/update operation. 
        /// </summary>
        private async Task SaveAsync()
        {
            var token = GetCurrentCancellationToken();
            var request = SetRequestForSave();

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.SaveCOWPendingToInformDutyOfficerDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Success needs both a response and a true Result; anything else, including
            // cancellation, shows the error alert and keeps the dialog open.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Records updated successfully.");
                // The dialog is closed before the callback runs, so the caller is notified after
                // the dialog is gone.
                CloseAfterSave();
                // The callback is only ever invoked with true, and only after a successful save.
                OnWorkPlanningJobSaved?.Invoke(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Records failed to update.");
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The job collection and header are cleaned up and released so their references do not
            // outlive the dialog.
            if (_pendingToInformDutyOfficerJobsList != null)
            {
                _pendingToInformDutyOfficerJobsList.Cleanup();
                _pendingToInformDutyOfficerJobsList = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            // Clearing the command lets SaveCommand build a fresh one if the instance is used
            // again.
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Private Method
    }
}
