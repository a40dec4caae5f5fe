/*
 * Backs a dialog that loads a work order's responsibility details and a department list, lets the
 * user edit the details, and saves them after a confirmation. RefreshAsync reads the work order,
 * vessel and parent identifiers from its parameter dictionary. It then runs both loads in parallel
 * under one fresh cancellation token while the busy indicator is raised. Each property change on
 * the loaded detail model re-evaluates the save command, which is enabled only while that model is
 * dirty. Saving validates, asks for confirmation and sends the entity to the service; on a
 * non-null result it clears dirty state, closes the dialog and sends a message keyed by the parent
 * identifier.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ChangeResponsibility
{
    public class HmmChangeResponsibilityDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// These three are set only when RefreshAsync receives a dictionary; any other parameter
        /// leaves the previous values in place.
        /// </summary>
        private String _workOrderId;
        private String _vesselId;
        private String _parentId;

        private List<Lookup> _departmentList;
        private HMMWorkOrderResponsibilityDetailViewModel _workOrderResponsibilityDetail;

        private RelayCommand _saveCommand;

        #endregion

        #region Binded Properties

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        public HMMWorkOrderResponsibilityDetailViewModel WorkOrderResponsibilityDetail
        {
            get { return _workOrderResponsibilityDetail; }
            set { Set(() => WorkOrderResponsibilityDetail, ref _workOrderResponsibilityDetail, value); }
        }

        #endregion
         
        #region Command Properties

        public RelayCommand SaveCommand
        {
            get { return _saveCommand = new RelayCommand(SaveResponsibility, CanSaveResponsibility); }
        }

        #endregion

        #region Constructor

        public HmmChangeResponsibilityDialogViewModel()
            : base("Change Responsibility", "Change Responsibility", null)
        {
            // Design-time sample data only; at runtime both properties stay null until
            // RefreshAsync fills them.
            if (IsInDesignMode)
            {
                WorkOrderResponsibilityDetail = new HMMWorkOrderResponsibilityDetailViewModel(
                    new HMMWorkOrderResponsibilityDetail
                    {
                        HdwId = "VGRP00015670",
                        WorkOrderName = "Report Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments TestReport Work Done Attachments Test",
                        DueDate = new DateTime(2018, 06, 03),
                        IntervalValue = 1,
                        DueDateIntervalType = "Month",
                        OldResponsibleRankId = "VSHP00000013",
                        OldResponsibleRankDescription = "Safety Officer (Jr.)",
                        OldResponsibleDepartment = "Electronics & Communication",
                        ApprovalRequired = true,
                        OldApprover = "Chief Officer",
                    }, NavigationContext.DesignContext());
                WorkOrderResponsibilityDetail.ApproversList = new SpecialisedObservableCollection<Lookup>(NavigationContext.DesignContext(), new List<Lookup>()
                {
                    new Lookup{Identifier="ELECOM",Description = "Electronics & Communication"},
                });
                DepartmentList = new List<Lookup>()
            {
                new Lookup{Identifier="ELECOM",Description = "Electronics & Communication"},
            };
            }
        }

        public async override Task RefreshAsync(Object parameter)
        {
            // Indexing throws KeyNotFoundException if any of the three keys is missing, while a
            // present key whose value is not a string yields null through the "as" cast.
            Dictionary<String, Object> param = parameter as Dictionary<String, Object>;
            if (param != null)
            {
                _workOrderId = param["WorkOrderId"] as String;
                _vesselId = param["VesselId"] as String;
                _parentId = param["ParentId"] as String;
            }

            AddIsBusy();
            // The previous token is released before a new one is created, and both loads below
            // share the new token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The two loads run concurrently; the finally block balances AddIsBusy even when
                // either load faults.
                await Task.WhenAll(GetDepartments(cancelToken), GetWorkOrderResponsibilityDetail(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called from the detail model's PropertyChanged handler so the save command's enabled
        /// state follows IsDirty.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Private Methods

        private async Task GetWorkOrderResponsibilityDetail(CancellationToken cancelToken)
        {
            HMMWorkOrderResponsibilityDetail data = null;
            try
            {
                // Without a work order id no call is made and data stays null, which produces an
                // empty detail model below.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselHDMService.GetHMMWOResponsibilityDetails(new HMMWOResponsibilityDetailsRequest { VesselId = _vesselId, HdwId = _workOrderId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Ignored
            }

            // A cancelled or empty fetch still builds a model through the parameterless-data
            // constructor, so WorkOrderResponsibilityDetail is non-null after every load.
            if (data != null)
            {
                WorkOrderResponsibilityDetail = new HMMWorkOrderResponsibilityDetailViewModel(data, NavigationContext);
            }
            else
            {
                WorkOrderResponsibilityDetail = new HMMWorkOrderResponsibilityDetailViewModel(NavigationContext);
            }

            // Each refresh builds a new model and attaches this handler to it; any property change
            // re-queries the save command's CanExecute.
            WorkOrderResponsibilityDetail.PropertyChanged += (object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs) =>
            {
                RaiseCommandChanges();
            };
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            // Only departments flagged as used in marine are requested.
            var deptFilter = new EvraTo.DataServices.Shared.Contracts.Purchasing.DepartmentFilter
            {
                IsUsedInMarine = true
            };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Ignored
            }

            // A null result from cancellation, or an empty list, leaves DepartmentList as it was,
            // which is null on the first load.
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        private bool CanSaveResponsibility()
        {
            // False before the first load completes and whenever the detail model has no unsaved
            // edits.
            return WorkOrderResponsibilityDetail != null && WorkOrderResponsibilityDetail.IsDirty;
        }

        private void SaveResponsibility()
        {
            // Confirmation is requested only after Validate returns true; a dismissed dialog
            // (null) or a No answer (false) skips the save.
            if (WorkOrderResponsibilityDetail.Validate())
            {
                VMService.DialogService.Confirm("These changes will be applied for this as well as future work orders.\nDo you wish to continue?", (Nullable<Boolean> confirm) =>
                {
                    if (confirm.HasValue && confirm.Value)
                    {
                        SaveAsync();
                    }

                });
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<HMMWorkOrderResponsibilityDetail> response = null;

            try
            {
                if (WorkOrderResponsibilityDetail != null)
                {
                    // Only the detail model's Entity is sent to the service.
                    response = await VMService.DataService.VesselHDMService.SaveHMMWorkOrderResponsibility(WorkOrderResponsibilityDetail.Entity, true, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, from cancellation or a missing detail model, or a null Result
            // leaves the dialog open with its dirty state intact.
            if (response != null && response.Result != null)
            {
                // Dirty flags are cleared on this view model, on its navigation context and on the
                // detail model, all before the dialog closes.
                ClearIsDirty();

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                if (WorkOrderResponsibilityDetail != null)
                {
                    WorkOrderResponsibilityDetail.ClearIsDirty();
                }

                CloseAfterSave();
                VMService.DialogService.AlertOnUI(MessageType.Information, "Responsibility changed successfully.");
                // Only recipients registered with _parentId as their messenger token receive this
                // Boolean.
                Messenger.Default.Send<Boolean>(true, _parentId);
            }
        }

        /// <summary>
        /// The department list is emptied and the detail model cleaned up, and both properties are
        /// nulled before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (WorkOrderResponsibilityDetail != null)
            {
                WorkOrderResponsibilityDetail.Cleanup();
                WorkOrderResponsibilityDetail = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
