/*
 * Drives a screen for reporting work done on a round's hotel work order. RefreshAsync reads the
 * vessel, parent and work order ids from a dictionary parameter. It then loads the vessel header
 * and the work order together, wrapping each child work order in a selectable row. Save is enabled
 * when the detail is dirty or any row is selected. Running it validates, stamps the work-done date
 * on the qualifying rows and saves through the detail model. A successful save sends true to the
 * parent under its id and closes the screen. Cleanup unhooks the detail's events and releases each
 * child model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RoundWorkOrder
{
    public class HdmRoundsReportWorkDoneViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Only RefreshAsync sets these three ids, from its dictionary parameter, so they stay null
        /// until the first refresh.
        /// </summary>
        string _vesselId;
        string _workOrderId;
        /// <summary>
        /// Used as the messenger token when a save succeeds.
        /// </summary>
        string _parentId;
        RoundReportHotelWorkOrderViewModel _workOrderDetails;
        SpecialisedObservableCollection<RoundsWorkOrderViewModel> _roundsScheduleTask;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
         /// <summary>
         /// Created lazily by SaveCommand. Cleanup clears it, so a later access builds a fresh
         /// command.
         /// </summary>
         RelayCommand _saveCommand;

        public RoundReportHotelWorkOrderViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        public SpecialisedObservableCollection<RoundsWorkOrderViewModel> RoundsScheduleTask
        {
            get { return _roundsScheduleTask; }
            set { Set(() => RoundsScheduleTask, ref _roundsScheduleTask, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// The command's can-execute check is CanReportWorkDone, which the UI re-checks only when
        /// RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone));

        public HdmRoundsReportWorkDoneViewModel() : base("Report Work Done", "Report Work Done")
        {
            // At design time the screen is filled with sample data: a work order holding four
            // rows.
            if (IsInDesignMode)
            {
                var context = Framework.Common.Services.Default.NavigationContext.DesignContext();
                WorkOrderDetails = new RoundReportHotelWorkOrderViewModel(new Contracts.Custom.HotelDefectManager.RoundReportHotelWorkOrder
                {
                    HjbId = "1",
                    JobName = "Rounds WO",
                    DueDate = new DateTime(2018, 10, 10),
                    JobType = "Adjust",
                    DueDateIntervalType = "Months",
                    DueDateIntervalTypeId = "SYST00000001",
                    DueInterval=1,
                    WorkDoneDate = new DateTime(2018,10,11),
                    WorkOrders = new List<Contracts.Custom.HotelDefectManager.RoundsWorkOrder>
                    {
                        new Contracts.Custom.HotelDefectManager.RoundsWorkOrder
                        {
                            ComponentName = "Component Test 1",
                            SystemArea = "Doors",
                            DueDate = new DateTime(2018, 10, 15),
                            Maker = "CASSEN & PLATH",
                            Model = "6D7 HDN",
                            Designer = "HYUNDAI ELEVATORS",
                            Position = "ECR",
                            Remarks = "Test",
                            HrwId="H1",
                            HdwId="W1"
                        },
                        
                        new Contracts.Custom.HotelDefectManager.RoundsWorkOrder
                        {
                            ComponentName = "Component Test 2",
                            SystemArea = "Doors",
                            DueDate = new DateTime(2018, 10, 15),
                            Maker = "CASSEN & PLATH",
                            Model = "6D7 HDN",
                            Designer = "HYUNDAI ELEVATORS",
                            Position = "ECR",
                            Remarks = "Test",
                            HrwId="H1",
                            HdwId="W1"
                        },
                        new Contracts.Custom.HotelDefectManager.RoundsWorkOrder
                        {
                            ComponentName = "Component Test 3",
                            SystemArea = "Doors",
                            DueDate = new DateTime(2018, 10, 15),
                            Maker = "CASSEN & PLATH",
                            Model = "6D7 HDN",
                            Designer = "HYUNDAI ELEVATORS",
                            Position = "ECR",
                            HdwId="W1"
                        },
                        new Contracts.Custom.HotelDefectManager.RoundsWorkOrder
                        {
                            ComponentName = "Component Test 4",
                            SystemArea = "Doors",
                            DueDate = new DateTime(2018, 10, 15),
                            Maker = "CASSEN & PLATH",
                            Model = "6D7 HDN",
                            Designer = "HYUNDAI ELEVATORS",
                            Position = "ECR",
                            HdwId="W1"
                        },

                    }
                }, context);

                // The design-time rows all start selected but get no OnSelected callback, unlike
                // the rows built at runtime.
                RoundsScheduleTask = new SpecialisedObservableCollection<RoundsWorkOrderViewModel>(context, WorkOrderDetails.Entity.WorkOrders.Select(x => new RoundsWorkOrderViewModel(x, context) { IsSelected = true }));
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary keeps the ids from the previous call. A
            // dictionary missing any of the three keys throws KeyNotFoundException from the
            // indexer.
            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _vesselId = Convert.ToString(param["VesselId"]);
                _parentId = Convert.ToString(param["ParentId"]);
                _workOrderId = Convert.ToString(param["WorkOrderId"]);
            }

            AddIsBusy();
            // The previous token is released before a new one is created, and only the work order
            // load receives the new token; the header load takes none.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
               // Both loads run concurrently. The finally block drops the busy count even if
               // either load throws.
               await Task.WhenAll(new Task[] { GetVesselHeaderDetail(), GetWorkOrderDetails(cancelToken) });

            }
            finally
            {
                RemoveIsBusy();
            }
        }

         public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                // This re-evaluates CanReportWorkDone, so the Save button follows row selection
                // and edits to the detail. It runs from each row's OnSelected callback and from
                // the detail's PropertyChanged.
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is never blocked, even when there are unsaved edits.
            return true;
        }

         private async Task GetWorkOrderDetails(System.Threading.CancellationToken cancelToken)
        {
            Contracts.Custom.HotelDefectManager.RoundReportHotelWorkOrder workOrderDetail = null;

            try
            {
                // Without both a work order id and a vessel id, no request is made and the empty
                // fallback detail below is used.
                if (!string.IsNullOrWhiteSpace(_workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    workOrderDetail = await VMService.DataService.VesselHDMService.GetRoundHotelWOForReport(new GetRoundHotelWOForReportRequest()
                    {
                        VesselId = _vesselId,
                        HdwId = _workOrderId
                    }, cancelToken);
                }

            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled load is swallowed above and leaves workOrderDetail null, so the empty
            // detail is shown instead of an error.
            if (workOrderDetail != null)
            {

                WorkOrderDetails = new RoundReportHotelWorkOrderViewModel(workOrderDetail, NavigationContext);
                // Each row calls RaiseCommandChanges when its selection changes, so the Save
                // button state follows the selection.
                RoundsScheduleTask = new SpecialisedObservableCollection<RoundsWorkOrderViewModel>(NavigationContext, workOrderDetail.WorkOrders.Select(x => new RoundsWorkOrderViewModel(x, NavigationContext) { OnSelected = RaiseCommandChanges }));
            }
            else
            {
                // On this path RoundsScheduleTask keeps whatever value it already had, which is
                // null on a first load.
                WorkOrderDetails = new RoundReportHotelWorkOrderViewModel(NavigationContext);
            }

            if (WorkOrderDetails != null)
            {
                // The handlers are attached to the newly created detail, and Cleanup removes them.
                WorkOrderDetails.PropertyChanged += WorkOrderDetails_PropertyChanged;
                WorkOrderDetails.SaveExecuted += WorkOrderDetails_SaveExecuted;
            }
        }

         private void WorkOrderDetails_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            // Only a true result counts as success. The parent listening on _parentId then
            // receives true and the screen closes; a false result or a null argument does nothing.
            if (e != null && e.Data)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
        }

         private void WorkOrderDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
           RaiseCommandChanges();
        }

         private async Task GetVesselHeaderDetail()
        {
            // The header model is created once and reused across refreshes; only its vessel id is
            // updated each time.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // The busy count is raised again around the header refresh, nested inside the count
            // RefreshAsync already holds.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

         private bool CanReportWorkDone()
        {
            // Save is enabled when the detail has edits or at least one row is selected. For
            // example, a clean detail with one selected row enables Save.
            return (WorkOrderDetails != null && WorkOrderDetails.IsDirty) ||
                     (RoundsScheduleTask != null && RoundsScheduleTask.Any(scheduleTask => scheduleTask.IsSelected));
        }

         private void ReportWorkDone()
        {
            bool isValid = true;
            // isValid starts from the detail's own validation, and a null detail makes it false.
            isValid = (WorkOrderDetails != null && WorkOrderDetails.Validate());
            // A null task list has no selection, so it shows this warning too.
            if (RoundsScheduleTask == null || !RoundsScheduleTask.Any(st => st.IsSelected))
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, $"Atleast one work order should be selected with remark and findings.");
            }
            else
            {
                RoundsScheduleTask.ToList().ForEach(st =>
                {
                    // Every row is validated, including unselected ones. Validate is called before
                    // the && check, so one failed row does not skip validation of the later rows;
                    // with rows A valid and B invalid, both run and isValid ends false.
                    isValid = st.Validate() && isValid;

                });
                if (isValid)
                {
                    // Only rows that are dirty, selected and have non-blank remarks are sent. For
                    // example, of four selected rows where two have edits and remarks, two
                    // entities go to the save.
                    var items = RoundsScheduleTask.Where(x => x.IsDirty && x.IsSelected && !string.IsNullOrWhiteSpace(x.Remarks)).Select(y => y.Entity).ToList();
                    // If no row qualifies, nothing is saved and no warning is shown.
                    if (items != null && items.Any())
                    {
                        // Each sent entity takes the detail's work-done date. The detail's work
                        // order list is then replaced by just these entities before saving.
                        items.ForEach(x => x.WorkDoneDate = WorkOrderDetails.WorkDoneDate);
                        WorkOrderDetails.Entity.WorkOrders = items;
                        // The task is not awaited. The save's outcome comes back through the
                        // SaveExecuted event.
                        var t = ReportWorkDoneAsync();
                    }
                }
            }
        }

        private async Task ReportWorkDoneAsync()
        {
            AddIsBusy();
            try
            {
                // A cancelled save is swallowed. Any other exception leaves this method only after
                // the finally block has released the busy count.
                await WorkOrderDetails.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {

            if (WorkOrderDetails != null)
            {
                // The handlers are detached before the detail is cleaned up, so its cleanup cannot
                // call back into this screen.
                WorkOrderDetails.PropertyChanged -= WorkOrderDetails_PropertyChanged;
                WorkOrderDetails.SaveExecuted -= WorkOrderDetails_SaveExecuted;
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }

            if (RoundsScheduleTask != null)
            {
                RoundsScheduleTask.Cleanup();
                RoundsScheduleTask = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
