/*
 * Loads a work order's responsibility details and the list of marine departments in parallel, lets
 * the user edit the responsibility, and saves it through the vessel service. RefreshAsync reads
 * the work order id, parent id and status from a parameter dictionary, then runs both loads under
 * one cancellation token while the busy indicator is held. Every property change on the detail
 * view model re-queries the save command, which is enabled only while the detail is dirty. Saving
 * asks for confirmation unless the work order is Completed. On success it clears dirty state,
 * alerts the user, messages the parent and a shared refresh token, then closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ChangeResponsibility
{
    public class ChangeResponsibilityViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the "WorkOrderId" refresh parameter; a null or whitespace value skips the
        /// detail fetch and leaves an empty detail view model.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Compared with the Completed job status key to decide whether saving needs a confirmation
        /// first.
        /// </summary>
        private string _workOrderStatusId;
        /// <summary>
        /// Used as the messenger token, so the parent receives true after a successful save and
        /// false on close.
        /// </summary>
        private string _parentId;

        private List<Lookup> _departmentList = null;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        private WorkOrderResponsibilityDetailViewModel _workOrderResponsibilityDetail = null;
        public WorkOrderResponsibilityDetailViewModel WorkOrderResponsibilityDetail
        {
            get { return _workOrderResponsibilityDetail; }
            set { Set(() => WorkOrderResponsibilityDetail, ref _workOrderResponsibilityDetail, value); }
        }

        private RelayCommand _saveCommand = null;
        public RelayCommand SaveCommand
        {
            get
            {
                // RaiseCommandChanges only refreshes the instance most recently created here,
                // which re-queries CanSaveResponsibility.
                return _saveCommand = new RelayCommand(SaveResponsibility, CanSaveResponsibility);
            }
        }

        private RelayCommand _closeCommand = null;
        public RelayCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(Close, CanClose));
            }
        }

        public ChangeResponsibilityViewModel()
            : base("Change Responsibility")
        {
            // Sample data for the designer only; at runtime both properties stay null until
            // RefreshAsync has loaded them.
            if (IsInDesignMode)
            {
                WorkOrderResponsibilityDetail = new WorkOrderResponsibilityDetailViewModel(new WorkOrderResponsibilityDetail() { WorkOrderId = "VGRP00015670", WorkOrderName = "Report Work Done Attachments Test", DueDate = new DateTime(2018, 06, 03), JobTypeDescription = "Adjust", IntervalValue = 1, DueDateIntervalType = "Month", OldResponsibleRankId = "VSHP00000013", OldResponsibleRankDescription = "Safety Officer (Jr.)", OldResponsibleDepartment = "Electronics & Communication", ApprovalRequired = true, OldApprover = "Chief Officer" }, NavigationContext.DesignContext());
                WorkOrderResponsibilityDetail.ApproversList = new SpecialisedObservableCollection<Lookup>(NavigationContext.DesignContext(), new List<Lookup>() {
                    new Lookup(){ Description="Electronics & Communication",Identifier="ELECOM"}
                    });
                DepartmentList = new List<Lookup>() { new Lookup() { Description = "Electronics & Communication", Identifier = "ELECOM" } };
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A dictionary must hold all three keys because the indexer throws
            // KeyNotFoundException on a missing one; a non-dictionary parameter keeps the values
            // from the previous refresh.
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _workOrderId = param["WorkOrderId"] as string;
                _parentId = param["ParentId"] as string;
                _workOrderStatusId = param["WorkOrderStatusId"] as string;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Both loads share this one token.
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The two loads run concurrently, and the finally block releases the busy count
                // even if one of them throws something other than a cancellation.
                await Task.WhenAll(new[] {
                GetDepartments(cancelToken),
                GetWorkOrderResponsibilityDetail(cancelToken)
                });
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetWorkOrderResponsibilityDetail(System.Threading.CancellationToken cancelToken)
        {
            WorkOrderResponsibilityDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWOResponsibilityDetails(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Task is cancelled.
            }

            // After a cancellation or with no id, data stays null and an empty view model is
            // created instead, so WorkOrderResponsibilityDetail is non-null once this method
            // finishes.
            if (data != null)
            {
                WorkOrderResponsibilityDetail = new WorkOrderResponsibilityDetailViewModel(data, NavigationContext);
            }
            else
                WorkOrderResponsibilityDetail = new WorkOrderResponsibilityDetailViewModel(NavigationContext);

            // The handler is attached to the view model just created, so each refresh wires its
            // own new detail object to the save command.
            WorkOrderResponsibilityDetail.PropertyChanged += (sender, eventArgs) => { RaiseCommandChanges(); };
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            // Only departments flagged as used in marine are requested.
            var deptFilter = new DepartmentFilter() { IsUsedInMarine = true };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Task is cancelled.
            }

            // A cancelled or empty result leaves the previous DepartmentList in place.
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        private bool CanSaveResponsibility()
        {
            return WorkOrderResponsibilityDetail != null && WorkOrderResponsibilityDetail.IsDirty;
        }

        private void SaveResponsibility()
        {
            // When Validate returns false the method stops without any dialog or save.
            if (WorkOrderResponsibilityDetail.Validate())
            {
                // Example: a status equal to Completed's key saves at once, while any other
                // status, including a null one, asks first because the change also applies to
                // future work orders.
                if (_workOrderStatusId != EnumsHelper.GetKeyValue(JobStatus.Completed))
                {
                    VMService.DialogService.Confirm("These changes will be applied for this as well as future work orders.\nDo you wish to continue?", (confirm) =>
                    {
                        // The dialog result is nullable; null or false does nothing and the edit
                        // stays pending.
                        if (confirm.HasValue && confirm.Value)
                        {
                            var s = SaveAsync();
                        }
                    });
                }
                else
                {
                    var s = SaveAsync();
                }
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                if (WorkOrderResponsibilityDetail != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveWorkOrderResponsibility(WorkOrderResponsibilityDetail.Entity, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Task is cancelled.
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response (cancelled, or no detail) or OperationSuccess false leaves the dirty
            // state and the screen open with no message.
            if (response != null)
            {
                if (response.OperationSuccess)
                {
                    // Both this view model and the navigation context are cleared so closing does
                    // not report unsaved changes.
                    this.ClearIsDirty();
                    if (this.NavigationContext != null)
                    {
                        this.NavigationContext.ClearIsDirty();
                    }

                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Responsibility changed successfully.");

                    // True on the parent's token reports the save; JobStatus.Due is then broadcast
                    // on the "WorkOrderRefreshToken" token.
                    Messenger.Default.Send<bool>(true, _parentId);
                    Messenger.Default.Send<JobStatus?>(JobStatus.Due, "WorkOrderRefreshToken");
                    CloseAfterSave();
                }
            }

        }

        private void Close()
        {
            // False on the parent's token reports that the screen closed through this command.
            Messenger.Default.Send(false, _parentId);
            base.Close();
        }
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
