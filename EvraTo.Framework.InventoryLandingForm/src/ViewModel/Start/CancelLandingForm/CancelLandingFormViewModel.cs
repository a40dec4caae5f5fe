/*
 * Lets the user cancel a landing form after entering a remark. RefreshAsync reads the parent,
 * landing form and vessel ids from the navigation parameter, registers a non-blank rule for the
 * remark, then loads the vessel header and the landing form detail concurrently. The cancel
 * command is enabled only while the remark has non-whitespace text; running it validates, writes
 * the remark into the loaded form's entity and calls the cancel service. On a successful response
 * it shows a success alert, sends true on a messenger token built from the parent id and closes
 * the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.CancelLandingForm
{
    public class CancelLandingFormViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Filled from the navigation parameter; left unchanged if the parameter is not a
        /// LandingFormNavigationParameter.
        /// </summary>
        private string _parentId;
        private string _landingFormId;
        private string _vesselId;

        #region Properties

        private LandingFormDetailViewModel _landingFormDetail;
        public LandingFormDetailViewModel LandingFormDetail
        {
            get { return _landingFormDetail; }
            set { Set(() => LandingFormDetail, ref _landingFormDetail, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private string _cancellationRemark;
        public string CancellationRemark
        {
            get { return _cancellationRemark; }
            set
            {
                // Set returns true only when the value actually changed, so the command is
                // rechecked only on real edits.
                if (Set(() => CancellationRemark, ref _cancellationRemark, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand _cancelLandingFormCommand;
        public RelayCommand CancelLandingFormCommand
        {
            get
            {
                return _cancelLandingFormCommand ?? (_cancelLandingFormCommand = new RelayCommand(CancelLandingForm, CanCancelLandingForm));
            }
        }

        #endregion

        #region Constructor
        public CancelLandingFormViewModel()
            : base("Cancel Landing Form", "Cancel Landing Form")
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            CreateValidation();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Both loads run together; only the landing form load receives the token, and
                // cancellation is swallowed here.
                await Task.WhenAll(GetVesselHeaderDetail(),
                                   GetLandingFormDetail(cancelToken));
            }
            catch (OperationCanceledException) { }
        }

        public override void RaiseCommandChanges()
        {
            if (CancelLandingFormCommand != null)
            {
                // Reading the property creates the command if needed, so this branch always runs.
                CancelLandingFormCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Private Methods
        private void ExtractNavigationParameters(object parameter)
        {
            LandingFormNavigationParameter navParameters = parameter as LandingFormNavigationParameter;
            if (navParameters != null)
            {
                _parentId = navParameters.ParentId;
                _landingFormId = navParameters.LfdId;
                _vesselId = navParameters.VesselId;
            }
        }

        private void CreateValidation()
        {
            // An empty string means valid; blank or whitespace-only text yields the message.
            AddPropertyValidation(() => CancellationRemark, () =>
            {
                if (string.IsNullOrWhiteSpace(CancellationRemark))
                {
                    return "Cancellation remark cannot be blank.";
                }
                return string.Empty;
            });
        }

        #region Refresh Details
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused, with the vessel id updated on each
            // refresh.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, base.ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetLandingFormDetail(CancellationToken token)
        {
            AddIsBusy();
            LandingFormDetail result = null;
            try
            {
                // When either id is blank no call is made and result stays null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_landingFormId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLandingFormDetail(_vesselId, _landingFormId, token);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
            // A missing result still produces an empty detail view model, so after a completed
            // load LandingFormDetail is not null.
            if(result!=null)
                LandingFormDetail = new LandingFormDetailViewModel(result, NavigationContext);
            else
                LandingFormDetail = new LandingFormDetailViewModel(NavigationContext);
        }

        #endregion

        #region Cancel LandingForm

        private bool CanCancelLandingForm()
        {
            // Whitespace counts as empty: a remark of "   " keeps the command disabled.
            return !string.IsNullOrWhiteSpace(_cancellationRemark);
        }

        private void CancelLandingForm()
        {
            // Runs the remark rule registered in CreateValidation.
            if (Validate())
            {
                if (LandingFormDetail != null)
                {
                    // Started without awaiting; outcomes are handled inside
                    // CancelLandingFormAsync.
                    Task voidResult = CancelLandingFormAsync();
                }
            }
        }

        private async Task CancelLandingFormAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<LandingFormDetail> response = null;
            // The remark is copied into the entity before the call so the service receives it.
            if(_landingFormDetail != null && _landingFormDetail.Entity != null)
            {
                _landingFormDetail.Entity.CancellationRemark = _cancellationRemark;
            }

            try
            {
                response = await VMService.DataService.VesselPMSService.CancelLandingForm(LandingFormDetail.Entity, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation or a failed response nothing is shown and the view stays open.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Landing form is cancelled successfully.");
                // With parent id "P1" the token is "P1CancelLandingFormToken", so only that
                // parent's listener is notified.
                Messenger.Default.Send(response.OperationSuccess, _parentId + "CancelLandingFormToken");
                CloseAfterSave();
            }
        }

        #endregion

        /// <summary>
        /// Cleans up the child view models before the base so they release their own resources
        /// first.
        /// </summary>
        public override void Cleanup()
        {
            if (_landingFormDetail != null)
            {
                _landingFormDetail.Cleanup();
                _landingFormDetail = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            _cancelLandingFormCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
