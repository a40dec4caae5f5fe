/*
 * Dialog that reopens an inspection finding and requires a reason. RefreshAsync accepts
 * FindingsDialogParameters, loads the current user and registers the blank-reason validation.
 * Typing a reason marks the dialog dirty and re-checks ReopenCommand, which is enabled only with
 * parameters carrying an OnSaveAction. Running the command validates, sends the reopen request,
 * then calls OnSaveAction, clears the dirty flag and closes.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;


namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class ReopenFindingDialogViewModel : BaseNavigationViewModel
    {
        private System.Action _onSaveAction;
        private User _currentUser;
        private FindingsDialogParameters _parameter;
        private string _reopenReason;
        private RelayCommand _reopenCommand;
        public User CurrentUser { get { return _currentUser; } set { Set(() => CurrentUser, ref _currentUser, value); } }
        public FindingsDialogParameters Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); ; }
        }
        public string ReopenReason
        {
            get { return _reopenReason; }
            // Only a real change marks the dialog dirty and re-evaluates the command's enabled
            // state.
            set { if (Set(() => ReopenReason, ref _reopenReason, value)) { AddIsDirty(); RaiseCommandChanges(); } }
        }

        public RelayCommand ReopenCommand
        {
            get
            {
                // Created on first access. Because the async lambda is wrapped in a RelayCommand,
                // execution is not awaited by the caller.
                return _reopenCommand ?? (_reopenCommand = new RelayCommand(async () => await ReopenfindingAsync(), CanReopen));
            }
        }

        public ReopenFindingDialogViewModel()
            : base("Reopen Finding", "Reopen Finding")
        {

        }
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type is ignored, leaving Parameter null so CanReopen stays
            // false.
            if (parameter != null && parameter is FindingsDialogParameters)
            {
                Parameter = (FindingsDialogParameters)parameter;
                await GetCurrentUserDetails();
                CreateValidations();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The getter creates the command on demand, so this check never sees null.
            if (ReopenCommand != null)
            {
                ReopenCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => ReopenReason,
              () => string.IsNullOrWhiteSpace(ReopenReason) ?
                  string.Format("{0} cannot be blank.", "Reopen Reason") : null);
        }

        private async Task GetCurrentUserDetails()
        {
            try
            {
                CurrentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (System.OperationCanceledException ex)
            {
            }
        }
       
        private bool CanReopen()
        {
            // IsDirty is set once the reason has been edited, so the command stays disabled until
            // then.
            return Parameter != null && Parameter.OnSaveAction != null && IsDirty;
        }

        private async Task ReopenfindingAsync()
        {
            // Validate runs the rule from CreateValidations, so a blank or whitespace reason stops
            // here.
            if (Validate())
            {
                AddIsBusy();
                // The previous token is released before a new one is created for this call.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                var request = new ReopenInspectionFindingRequest()
                {
                    FindingId = Parameter.DefId,
                    InspectionId = Parameter.InspectionId,
                    VesselId = Parameter .VesselId,
                    ReopenReason = ReopenReason
                };

                try
                {
                    if (request != null)
                    {
                        // The response is not examined; a completed call is treated as success.
                        UpdateResponse<bool> response = await VMService.DataService.InspectionManagerAPI.ReopenInspectionFinding(request, token);
                    }
                }
                catch (System.OperationCanceledException ex)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs after the call even when it was cancelled, because the catch swallows
                // cancellation. Other exceptions skip these three steps.
                Parameter.OnSaveAction();
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        #region Cleanup
        public override void Cleanup()
        {
            // Nulling the command means the next access to ReopenCommand builds a new one.
            _reopenCommand = null;
            _onSaveAction = null;
            if (_currentUser != null)
            {
                _currentUser = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
