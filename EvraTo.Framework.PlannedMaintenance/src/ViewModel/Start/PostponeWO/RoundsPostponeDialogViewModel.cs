/*
 * Postpones a rounds work order within a permitted number of days. RefreshAsync takes a
 * PMSNavigationParameter and builds a note from its ValidDays. It then loads the vessel header,
 * the work order details for display and the postponable work orders at the same time, and once
 * all three finish it hands the day limit to the postponement view model. That child view model
 * holds the editable data: its ExternalChanges callback re-evaluates Save, and its Validate,
 * SetSave and Entity drive validation and the saved payload. A successful save notifies the parent
 * through the messenger, keyed by ParentId, and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO
{
    public class RoundsPostponeDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Maximum number of days a due date may be extended; shown in ImportantNote and passed to
        /// the postponement view model after loading; stays zero unless the navigation parameter
        /// supplies it.
        /// </summary>
        private int _validDays;
        private string _vesselId;
        private string _workOrderId;
        /// <summary>
        /// Messenger token for the success notification sent by SaveAsync.
        /// </summary>
        private string _parentId;
        private string _jobId;
        private string _componentId;
        private string _systemAreaId;
        private string _vesselName;

        private string _importantNote;
        public string ImportantNote
        {
            get { return _importantNote; }
            set { Set(() => ImportantNote, ref _importantNote, value); }
        }

        /// <summary>
        /// Replaced by GetRoundsWO on every refresh, with an empty instance when the service
        /// returns nothing; its Entity is the payload that is saved.
        /// </summary>
        private PostponeRoundWOResponseViewModel _workOrderResponse;
        public PostponeRoundWOResponseViewModel WorkOrderResponse
        {
            get { return _workOrderResponse; }
            set { Set(() => WorkOrderResponse, ref _workOrderResponse, value); }
        }

        /// <summary>
        /// Details shown for display only; ViewJobDescription reads its job description and
        /// guideline text.
        /// </summary>
        private RoundsReportWorkOrderViewModel _workOrderDetails;
        public RoundsReportWorkOrderViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _viewOfficeJobDescriptionCommand;
        public RelayCommand ViewOfficeJobDescriptionCommand
        {
            // Built without a CanExecute check, so it is always enabled.
            get { return _viewOfficeJobDescriptionCommand ?? (_viewOfficeJobDescriptionCommand = new RelayCommand(ViewJobDescription)); }
        }
        #endregion

        #region Constructor
        public RoundsPostponeDialogViewModel() : base("Rounds Job - Postponement", "Rounds Job - Postponement", null)
        {
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
            }
        }
        #endregion

        #region Base Overrides
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // Runs after ExtractParameters because the note embeds _validDays; with ValidDays 30
            // it reads "a maximum of 30 days".
            SetImportantNote();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // All three loads run concurrently, each with its own busy bracket; the header refresh
            // does not take the token.
            await Task.WhenAll(new List<Task>()
                                                {
                                                    GetVesselHeaderDetail(),
                                                    GetWorkOrderDetails(token),
                                                    GetRoundsWO(token)
                                                });

            // Must follow WhenAll, since WorkOrderResponse is only replaced inside GetRoundsWO; an
            // earlier call would set the limit on the previous instance or on none.
            SetMaximumAllowedDays();
        }

        public override bool Validate()
        {
            bool isValid = true;
            if (_workOrderResponse != null)
            {
                // Combined with & below so the base rules are evaluated even when the child fails.
                isValid = _workOrderResponse.Validate();
            }
            return base.Validate() & isValid;
        }


        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Methods

        private void ViewJobDescription()
        {
            // Reads WorkOrderDetails directly, so this relies on a refresh having assigned it;
            // GetWorkOrderDetails assigns a view model in both of its branches.
            var parameter = new Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
            {
                JobDescription = WorkOrderDetails.JobDescription,
                JobGuidelineText = WorkOrderDetails.GuidelineText,
                JobId = _jobId,
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewJobDescription(NavigationContext, parameter);
        }


        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            RoundsReportWorkOrder workOrderDetail = null;

            AddIsBusy();
            try
            {
                // Both ids must be non-blank; otherwise no call is made and an empty details view
                // model is assigned below.
                if (!string.IsNullOrWhiteSpace(_workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    workOrderDetail = await VMService.DataService.VesselPMSService.GetRoundsWODetailForReport(_vesselId, _workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result covers blank ids and a cancelled call alike.
            if (workOrderDetail != null)
            {
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(workOrderDetail, NavigationContext);

            }
            else
            {
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(NavigationContext);
            }
        }

        private void ExtractParameters(object parameter)
        {
            PMSNavigationParameter navigationParameter = parameter as PMSNavigationParameter;
            // A parameter of any other type is ignored, leaving the values from the previous
            // refresh.
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _parentId = navigationParameter.ParentId;
                _workOrderId = navigationParameter.WorkOrderId;
                _jobId = navigationParameter.JobId;
                _componentId = navigationParameter.ComponentId;
                _systemAreaId = navigationParameter.SystemAreaId;
                _vesselName = navigationParameter.VesselName;
                _validDays = navigationParameter.ValidDays;
            }
        }

        private void SetMaximumAllowedDays()
        {
            if (_workOrderResponse != null)
            {
                _workOrderResponse.SetMaximumAllowedDays(_validDays);
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused across refreshes; only its VesselId
            // is updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void SetImportantNote()
        {
            ImportantNote = $"The Planned for option allows the due date for Work Orders to be extended for a maximum of {_validDays} days." +
                " In case the non trading period is extended you can postpone the same again.";
        }

        private async Task GetRoundsWO(CancellationToken token)
        {
            AddIsBusy();
            PostponeRoundWOResponse response = null;
            try
            {
                // GetRequest never returns null, so this call is made even when the ids are blank.
                response = await VMService.DataService.VesselServiceCoreAPI.GetRoundWorkOrdersToPostpone(GetRequest(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // ExternalChanges lets edits inside the child run RaiseCommandChanges, which
                // queries CanSave again; it is wired in both branches so Save keeps in step even
                // for an empty response.
                WorkOrderResponse = new PostponeRoundWOResponseViewModel(response, NavigationContext)
                {
                    ExternalChanges = new Action(RaiseCommandChanges)
                };
            }
            else
            {
                WorkOrderResponse = new PostponeRoundWOResponseViewModel(NavigationContext)
                {
                    ExternalChanges = new Action(RaiseCommandChanges)
                };
            }
        }

        private PostponeRoundWORequest GetRequest()
        {
            PostponeRoundWORequest request = new PostponeRoundWORequest()
            {
                JobId = _jobId,
                VesselId = _vesselId,
                WorkOrderId = _workOrderId,
            };
            return request;
        }

        private bool CanSave()
        {
            // Either condition alone enables Save: the dialog's own dirty state or the child's
            // CanSave answer.
            return IsDirty || (_workOrderResponse != null && _workOrderResponse.CanSave());
        }

        private void Save()
        {
            if (Validate())
            {
                // SetSave runs on the child only after validation passes and before SaveAsync
                // reads its Entity.
                SetSave();
                // The save runs fire-and-forget; its outcome is reported through dialog alerts,
                // not to the caller.
                _ = SaveAsync();
            }
        }


        private async Task SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            try
            {
                // Without a response view model or entity, response stays null and the failure
                // alert follows.
                if (_workOrderResponse != null && _workOrderResponse.Entity != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.PostponeRoundWorkorder(_workOrderResponse.Entity, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A false Result, a null response and a cancelled call all end in the error alert, and
            // the dialog stays open.
            if (response != null && response.Result)
            {
                //send message to parent to refresh data
                Messenger.Default.Send<bool>(true, _parentId);

                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Work orders postponed successfully.");

                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Work orders postponement failed.");
            }
        }

        private void SetSave()
        {
            if (_workOrderResponse != null)
            {
                _workOrderResponse.SetSave();
            }
        }
        #endregion

        #region Clean Up

        /// <summary>
        /// Each child view model is cleaned up before its field is cleared; both command fields are
        /// reset so a later access builds new ones.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            if (_workOrderResponse != null)
            {
                _workOrderResponse.Cleanup();
                _workOrderResponse = null;
            }

            _saveCommand = null;
            _viewOfficeJobDescriptionCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
