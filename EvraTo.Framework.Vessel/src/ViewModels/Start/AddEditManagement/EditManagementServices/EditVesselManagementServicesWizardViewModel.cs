/*
 * Drives a two-step wizard that moves a vessel's management office service to a new office.
 * RefreshAsync takes the incoming VesselListParameter, wraps its entity as the current service,
 * loads the vessel header, builds the shared transfer request and only then creates the steps,
 * which all receive the header and that request. Finish asks for confirmation, saves the request,
 * reports the service id to the caller's callback, broadcasts the management id and closes.
 * Cleanup releases the service, the header view model and the callback.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.EditManagementServices
{
    /// <summary>
    /// The shared data passed to every step is the transfer request view model built in
    /// RefreshAsync.
    /// </summary>
    public class EditVesselManagementServicesWizardViewModel : WizardViewModel<TransferManagementOfficeServiceRequestViewModel>
    {
        /// <summary>
        /// Supplied by the opening parameter and called with the office service id after a
        /// confirmed save.
        /// </summary>
        private Action<object> _onTransferOfficeSave;
        private string _vesselId;
        private string _welnerenId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isRefreshComplete;
        private string _coyId;

        private VesselManagementOfficeServiceViewModel _currentService;

        /// <summary>
        /// RefreshAsync assigns the backing field directly, so no property change is raised for
        /// that assignment.
        /// </summary>
        public VesselManagementOfficeServiceViewModel CurrentService
        {
            get => _currentService;
            set
            {
                Set(() => CurrentService, ref _currentService, value);
            }
        }

        public EditVesselManagementServicesWizardViewModel()
            : base("Transfer Office", "Transfer Office", null)
        {
        }

        public async override Task RefreshAsync(object parameter)
        {
            PrepareCancel();

            // When the parameter is not a VesselListParameter, the ids keep their earlier values
            // (null on a first call) and the date fields on the request are not copied.
            var param = parameter as VesselListParameter;
            if (param != null)
            {
                this._vesselId = param.VesselId;
                // A direct cast, so a SharedEntity of another type throws here rather than
                // yielding null.
                var entity = (VesselManagementOfficeService)param.SharedEntity;
                _currentService = new VesselManagementOfficeServiceViewModel(entity, NavigationContext, false)
                {
                    IsValidateValidTodate = true
                };
                this._welnerenId = param.WelnerenId;
                this._onTransferOfficeSave = param.OnSaveAction;
                this._coyId = param.CoyId;
            }

            // The header must be loaded before the steps are built, because each step is handed
            // _vesselHeaderDetail.
            await this.GetVesselHeaderDetails().ConfigureAwait(true);
            SharedData = new TransferManagementOfficeServiceRequestViewModel(new TransferManagementOfficeServiceRequest
            {
                VesselId = this._vesselId,
                VesselManagementId = _welnerenId
            }, this.NavigationContext);

            if (this.SharedData != null && param != null)
            {
                this.SharedData.ManagementStartDate = param.ManagementStartDate;
                this.SharedData.ManagementEndDate = param.ManagementEndDate;
                this.SharedData.ProcurementStartDate = param.ProcurementStartDate;
                this.SharedData.ProcurementEndDate = param.ProcurementEndDate;

                this.SharedData.EstimatedManagementStartDate = param.EstimatedManagementStartDate;
                this.SharedData.EstimatedManagementEndDate = param.EstimatedManagementEndDate;
            }

            // Set before CreateItems runs, since CreateItems returns an empty list while this flag
            // is false.
            this._isRefreshComplete = true;
            Steps.Clear();
            Steps.AddRange(CreateItems(this.NavigationContext));
            this.RaisePropertyChanged(() => this.Steps);
            CurrentStep = Steps.FirstOrDefault();
            CurrentStep.IsSelected = true;
        }

        protected override IEnumerable<WizardStepViewModel<TransferManagementOfficeServiceRequestViewModel>> CreateItems(INavigationContext navigationContext)
        {
            var steps = new List<WizardStepViewModel<TransferManagementOfficeServiceRequestViewModel>>();
            if (this._isRefreshComplete)
            {
                steps.Add(new VesselManagementNewOfficeDetailsWizardViewModel(this.NavigationContext, this._vesselHeaderDetail, this.SharedData, this.RaiseCommandChanges, this._currentService, _coyId));
                steps.Add(new VesselManagementResponsibilityWizardViewModel(this.NavigationContext, this._vesselHeaderDetail, this.SharedData, this.RaiseCommandChanges));
            }

            return steps;
        }

        protected override async Task Finish()
        {
            // The confirmation answer arrives in this callback, so Finish itself completes before
            // the user chooses; saving, notifying and closing all run inside the lambda.
            VMService.DialogService.Confirm("Do you want to Transfer Office?", async (result) =>
            {
                if (result == true)
                {
                    await this.TransferManagementOffice().ConfigureAwait(true);

                    if (this._onTransferOfficeSave != null && this.CurrentService != null)
                    {
                        this._onTransferOfficeSave(this.CurrentService.OfficeServiceId);
                    }
                    // Recipients registered for "ManageFleetToken" receive the management id.
                    Messenger.Default.Send(this._welnerenId, "ManageFleetToken");
                    CloseAfterSave();
                }
            });
        }

        public override void PrepareCancel()
        {
        }

        public override bool CanClose()
        {
            // With SharedData null, SharedData?.IsBusy is null, !null stays null and ?? gives
            // false, so closing is refused; otherwise closing is allowed only while not busy.
            return !SharedData?.IsBusy ?? false;
        }

        private async Task GetVesselHeaderDetails()
        {
            if (this._vesselHeaderDetail == null)
            {
                // Created once and reused on later refreshes; only VesselId is reassigned before
                // each reload.
                this._vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }

            this._vesselHeaderDetail.VesselId = this._vesselId;
            AddIsBusy();
            await this._vesselHeaderDetail.RefreshDetail().ConfigureAwait(true);
            RemoveIsBusy();
        }

        private async Task TransferManagementOffice()
        {
            this.AddIsBusy();
            try
            {
                await this.SharedData.Save().ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_currentService != null)
            {
                _currentService = null;
            }

            if (_vesselHeaderDetail != null)
            {
                // The header view model is created by this class, so it is cleaned up here as well
                // as released.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            _onTransferOfficeSave = null;

            base.Cleanup();
        }
    }
}
