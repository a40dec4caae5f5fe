/*
 * Two dialog view models let a user approve or reopen an environmental record, each editing a
 * status-change request view model held in WasteDetail. Refresh takes the navigation parameter,
 * stores the request and subscribes to its PropertyChanged, so every edit re-evaluates whether
 * Save is enabled. Save validates and then either hands the entered remark back through the
 * Messenger (reopen and delete reasons) or sets the request's Status from IsApprove and calls the
 * vessel service asynchronously. A successful call broadcasts a change message, shows an alert,
 * clears dirty flags and closes the dialog. Cleanup releases the request view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    /// <summary>
    /// Handles waste discharges and has three modes: approve or reopen a discharge, enter a reopen
    /// reason, or enter a delete reason.
    /// </summary>
    public class EnvironmentManagementApproveViewModel : BaseNavigationViewModel
    {
        #region Property
        /// <summary>
        /// Set only when Refresh receives an EnvironmentalManagementParameter; Save checks it to
        /// choose the reopen or delete path over the service call.
        /// </summary>
        private EnvironmentalManagementParameter _refParameter;
        private ChangeWasteDischargeStatusRequestViewModel _wasteDetail;
        public ChangeWasteDischargeStatusRequestViewModel WasteDetail
        {
            get => _wasteDetail;
            set => Set(nameof(WasteDetail), ref _wasteDetail, value);
        }
        private bool _isApprove;
        public bool IsApprove
        {
            get => _isApprove;
            set => Set(nameof(IsApprove), ref _isApprove, value);
        }
        private bool _isForReopen;
        public bool IsForReopen
        {
            get => _isForReopen;
            set => Set(nameof(IsForReopen), ref _isForReopen, value);
        }

        private bool _isForDelete;

        public bool IsForDelete
        {
            get => _isForDelete;
            set => Set(nameof(IsForDelete), ref _isForDelete, value);
        }

        /// <summary>
        /// True in the reason-entry modes, where the approve/reopen choice is not shown; false when
        /// a discharge request is passed in directly.
        /// </summary>
        private bool _isRadioButtonNotRequired;

        public bool IsRadioButtonNotRequired
        {
            get => _isRadioButtonNotRequired;
            set => Set(nameof(IsRadioButtonNotRequired), ref _isRadioButtonNotRequired, value);
        }

        #endregion Property
        #region Command
        private RelayCommand _saveCommand;
        /// <summary>
        /// Created on first access; CanSave keeps the command disabled until WasteDetail exists and
        /// reports changes.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(
                           Save, CanSave));
            }
        }

        #endregion Command

        #region Constructor

        public EnvironmentManagementApproveViewModel() : base("Approve", "Approve", new ResourceIcon("EnvironmentalManagementGeometry"))
        {
        }

        #endregion Constructor

        #region Override Method
        /// <summary>
        /// The parameter type picks the mode: a ready request view model means approve/reopen,
        /// while an EnvironmentalManagementParameter means a reason is being collected for a parent
        /// view.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is ChangeWasteDischargeStatusRequestViewModel)
            {
                IsForReopen = false;
                WasteDetail = parameter as ChangeWasteDischargeStatusRequestViewModel;
                WasteDetail.PropertyChanged += WasteDetail_PropertyChanged;
                // CanSave requires WasteDetail.IsDirty, so Save stays disabled until the request
                // is changed.
                WasteDetail.SetStartMarkDirty();
                IsRadioButtonNotRequired = false;
            }
            else if (parameter is EnvironmentalManagementParameter)
            {
                IsRadioButtonNotRequired = true;
                _refParameter = parameter as EnvironmentalManagementParameter;
                IsForReopen = _refParameter.IsForReopen;
                IsForDelete = _refParameter.IsForDelete;
                // Reopen takes precedence: IsForReopen true gives "Reopen", otherwise IsForDelete
                // true gives "Delete Reason", and neither gives "Reason". Title and Description
                // get the same text.
                Title = Description = IsForReopen ? "Reopen" : IsForDelete ? "Delete Reason" : "Reason";

                // In reason mode a new request is built here only to hold and validate the remark;
                // it is not sent to the service.
                WasteDetail = new ChangeWasteDischargeStatusRequestViewModel(NavigationContext, true);
                WasteDetail.PropertyChanged += WasteDetail_PropertyChanged;
            }

            base.Refresh(parameter);
        }
        /// <summary>
        /// Any property change on the request re-queries CanSave, which enables or disables the
        /// Save button.
        /// </summary>
        private void WasteDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChange();
        }

        void RaiseCommandChange()
        {
            SaveCommand?.RaiseCanExecuteChanged();
        }

        #endregion Override Method

        #region Helper Method
        private bool CanSave()
        {
            return WasteDetail != null && WasteDetail.IsDirty;
        }
        /// <summary>
        /// Both this view model and the request must pass validation before anything is sent or
        /// saved.
        /// </summary>
        private void Save()
        {
            if (Validate() && WasteDetail.Validate())
            {
                if (_refParameter is not null && _refParameter.IsForReopen == true)
                {
                    // The token is the parent id plus "Reopen"; with ParentId 42 it is "42Reopen",
                    // so only the receiver registered under that token gets the remark.
                    Messenger.Default.Send<string>(WasteDetail.Remark, $"{_refParameter.ParentId}Reopen");
                    ClearAllIsDirty();
                    CloseAfterSave();
                }
                else if (_refParameter is not null && _refParameter.IsForDelete == true && _refParameter.SharedObject is not null)
                {
                    // The shared object carries the parent's pending delete request; the remark
                    // becomes its DeletedReason before it is sent back under ParentId plus
                    // "Delete".
                    DeleteWasteDischargeRecordRequest deleteReq = _refParameter.SharedObject as DeleteWasteDischargeRecordRequest;
                    deleteReq.DeletedReason = WasteDetail.Remark;

                    Messenger.Default.Send<DeleteWasteDischargeRecordRequest>(deleteReq, $"{_refParameter.ParentId}Delete");
                    ClearAllIsDirty();
                    CloseAfterSave();
                }
                else
                {
                    // The task is discarded; Save returns at once, and busy state and the result
                    // are handled inside SaveAsync.
                    _ = SaveAsync();
                }
            }
        }

        /// <summary>
        /// The busy indicator is raised before the call and lowered in the finally block, so it is
        /// restored even when the call is cancelled or throws.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            // On cancellation the catch swallows the exception and response stays null, so the
            // success block below is skipped and the dialog stays open.
            CancellationToken token = GetCurrentCancellationToken();
            if(WasteDetail != null)
            {
                // IsApprove true sends Approve; false sends Reopen.
                WasteDetail.Status = IsApprove ? EnvironmentalStatus.Approve : EnvironmentalStatus.Reopen;
            }
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.ChangeWasteDischargeStatus(WasteDetail.Entity, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-null response whose Result is true counts as success; a false result
            // leaves the dialog open without an alert.
            if (response != null && response.Result)
            {
                // Notifies listeners that this discharge, identified by WasteId and DischargeType,
                // was updated.
                Messenger.Default.Send(new DischargeEntityChangeMessage(WasteDetail.WasteId, WasteDetail.DischargeType, Common.Messaging.ChangeTypes.Updated));
                if (IsApprove)
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Discharge approved successfully");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Discharge reopened successfully");
                ClearAllIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Clears dirty state on the request, this view model and the navigation context. It is
        /// called before each CloseAfterSave so that none of the three still reports unsaved
        /// changes when the view closes.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (WasteDetail != null)
            {
                WasteDetail.ClearIsDirty();
            }
            base.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }
        #endregion Helper Method


        #region Cleanup Override
        /// <summary>
        /// Nulling _saveCommand makes the property build a new command with fresh bindings on its
        /// next access.
        /// </summary>
        public override void Cleanup()
        {
            if (WasteDetail != null)
            {
                WasteDetail.Cleanup();
                WasteDetail = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }
        #endregion Cleanup Override

    }

    /// <summary>
    /// Approves or reopens an environmental notification. It follows the same flow as the discharge
    /// dialog but has a single mode and no reason-entry path.
    /// </summary>
    public class EnvironmentNotificationApproveViewModel : BaseNavigationViewModel
    {
        #region Property
        private ChangeEnvNotificationStatusRequestViewModel _wasteDetail;
        public ChangeEnvNotificationStatusRequestViewModel WasteDetail
        {
            get => _wasteDetail;
            set => Set(nameof(WasteDetail), ref _wasteDetail, value);
        }
        private bool _isApprove;
        public bool IsApprove
        {
            get => _isApprove;
            set => Set(nameof(IsApprove), ref _isApprove, value);
        }

        #endregion Property
        #region Command
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(
                           Save, CanSave));
            }
        }

        #endregion Command

        #region Constructor

        public EnvironmentNotificationApproveViewModel() : base("Approve", "Approve", new ResourceIcon("PurchasingGeometry"))
        {
        }

        #endregion Constructor

        #region Override Method
        protected override void Refresh(object parameter)
        {
            // The parameter must be a ChangeEnvNotificationStatusRequestViewModel, because the
            // next line dereferences the result of the as-cast.
            WasteDetail = parameter as ChangeEnvNotificationStatusRequestViewModel;
            WasteDetail.PropertyChanged += WasteDetail_PropertyChanged;
            WasteDetail.SetStartMarkDirty();

            base.Refresh(parameter);
        }
        private void WasteDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChange();
        }

        void RaiseCommandChange()
        {
            SaveCommand?.RaiseCanExecuteChanged();
        }

        #endregion Override Method

        #region Helper Method
        private bool CanSave()
        {
            return WasteDetail != null && WasteDetail.IsDirty;
        }
        /// <summary>
        /// Always goes to the service after validation; there is no messenger-only path here.
        /// </summary>
        private void Save()
        {
            if (Validate() && WasteDetail.Validate())
            {
                _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            if(WasteDetail != null)
            {
                // IsApprove true sends Approve; false sends Reopen.
                WasteDetail.Status = IsApprove ? EnvironmentalStatus.Approve : EnvironmentalStatus.Reopen;
            }
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.ChangeEnvNotificationStatus(WasteDetail.Entity, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                // The alert wording depends on the notification type: advance notifications say
                // "Notification" and every other type says "Inadequacy".
                if (WasteDetail.NotificationType == DischargeTypeMaster.AdvanceNotification)
                    VMService.DialogService.AlertOnUI(MessageType.Information, IsApprove ? "Notification approved successfully" : "Notification reopened successfully");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Information, IsApprove ? "Inadequacy approved successfully" : "Inadequacy reopened successfully");
                ClearAllIsDirty();
                CloseAfterSave();
                // Sent after the dialog closes, carrying the request itself. The token depends
                // only on NotificationType, so reopening also sends under
                // "AdvNotificationApproved" or "InadequacyApproved".
                Messenger.Default.Send(WasteDetail, WasteDetail.NotificationType == DischargeTypeMaster.AdvanceNotification ? "AdvNotificationApproved" : "InadequacyApproved");
            }
        }

        private void ClearAllIsDirty()
        {
            if (WasteDetail != null)
            {
                WasteDetail.ClearIsDirty();
            }
            base.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }
        #endregion Helper Method


        #region Cleanup Override
        /// <summary>
        /// Unlike the discharge dialog, this keeps _saveCommand, so the same command instance
        /// survives cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (WasteDetail != null)
            {
                WasteDetail.Cleanup();
                WasteDetail = null;
            }
            
            base.Cleanup();
        }
        #endregion Cleanup Override

    }
}
