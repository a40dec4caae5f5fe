/*
 * Runs the reschedule request tab for a hotel defect work order. The constructor takes the request
 * being edited, the header detail, the request history and the job's interval type id. It decides
 * whether the job is calendar based and sets the earliest reschedulable date to the day after the
 * previous due date. It then wraps the header and the active history entries in view models and
 * starts loading the work order reasons. Selecting the tab invokes the Selected callback with
 * false. Cleanup releases the nested view models, the collections and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EnumHelpers = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleRequestTabViewModel : TabItemViewModel
    {
        #region --Variable declaration--
        /// <summary>
        /// Callback invoked with false each time this tab is selected; it is cleared in Cleanup.
        /// </summary>
        public Action<bool> Selected;

        private string _jobIntervalTypeId = null;
        private bool _isCalendarBasedJob;
        List<Lookup> _reasonsList = null;
        RescheduleHMMWorkOrderViewModel _recheduleRequest = null;
        HotelDefectWORescheduleHeaderDetailViewModel _headerDetail = null;
        SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel> _logs = null;
        RescheduleHMMWorkOrderViewModel _selectedLog = null;
        DateTime _reschedulableDate;
        #endregion

        #region ---Properties---

        /// <summary>
        /// Read-only and set once in the constructor, which raises its change notification manually
        /// because there is no setter.
        /// </summary>
        public bool IsCalendarBasedJob
        {
            get
            {
                return _isCalendarBasedJob;
            }
        }

        public List<Lookup> ReasonsList
        {
            get
            {
                return _reasonsList;
            }
            set
            {
                Set(() => ReasonsList, ref _reasonsList, value);
            }
        }

        public RescheduleHMMWorkOrderViewModel RescheduleRequest
        {
            get
            {
                return _recheduleRequest;
            }

            set
            {
                Set(() => RescheduleRequest, ref _recheduleRequest, value);
            }
        }

        public HotelDefectWORescheduleHeaderDetailViewModel HeaderDetail
        {
            get
            {
                return _headerDetail;
            }

            set
            {
                Set(() => HeaderDetail, ref _headerDetail, value);
            }
        }

        public SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel> Logs
        {
            get { return _logs; }
            set { Set(() => Logs, ref _logs, value); }
        }

        public RescheduleHMMWorkOrderViewModel SelectedLog
        {
            get { return _selectedLog; }
            set { Set(() => SelectedLog, ref _selectedLog, value); }
        }

        public DateTime ReschedulableDate
        {
            get { return _reschedulableDate; }
            set
            {
                Set(() => ReschedulableDate, ref _reschedulableDate, value);
            }
        }

        #endregion

        #region ---Public Methods---
        #region ---constructor---
        public HotelDefectRescheduleRequestTabViewModel(Common.Services.INavigationContext navigationContext, DateTime dueDate, RescheduleHMMWorkOrderViewModel rescheduleRequestDetail, HotelDefectWORescheduleHeaderDetail headerDetail, List<RescheduleHMMWorkOrder> logs, string jobIntervalTypeId) : base(navigationContext, "RESCHEDULE REQUEST", true, true)
        {
            RescheduleRequest = rescheduleRequestDetail;
            _jobIntervalTypeId = jobIntervalTypeId;
            // True only when the given id equals the key value of the calendar interval type. A
            // null id gives false.
            _isCalendarBasedJob = _jobIntervalTypeId == EnumHelpers.GetKeyValue(ScheduleJobIntervalType.Calender);
            RaisePropertyChanged(() => IsCalendarBasedJob);
            if (RescheduleRequest != null)
            {
                // The earliest new due date is the day after the previous one, for example a
                // previous due date of 10 March gives 11 March. Without a request, the date stays
                // at the DateTime default.
                ReschedulableDate = RescheduleRequest.PreviousDueDate.AddDays(1);
            }

            if (headerDetail != null)
            {
                HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(headerDetail, navigationContext, false);
                // The dueDate passed in overrides the header's due date, and it is assigned before
                // SetStartMarkDirty is called.
                HeaderDetail.DueDate = dueDate;
                HeaderDetail.SetStartMarkDirty();
            }
            else
            {
                // Without header detail, an empty header view model is used so the property is
                // never null.
                HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(navigationContext);
            }

            // Only active entries are shown. If there are none, or logs is null, an empty
            // collection is used instead of null.
            if (logs != null && logs.Any(x => x.IsActive))
            {
                Logs = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(NavigationContext, logs.Where(x => x.IsActive).Select(x => new RescheduleHMMWorkOrderViewModel(x, NavigationContext)));
            }
            else
            {
                Logs = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(NavigationContext);
            }
            // Refresh ignores its parameter and only reloads the work order reasons.
            Refresh(null);
        }
        #endregion

        #region ---Design Constructor---
        /// <summary>
        /// Parameterless constructor used by the designer; it fills sample header and log data only
        /// in design mode.
        /// </summary>
        public HotelDefectRescheduleRequestTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "RESCHEDULE REQUEST", false)
        {
            if (IsInDesignMode)
            {
                HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(new HotelDefectWORescheduleHeaderDetail() { ComponentName = "Main Engine", JobName = "Test job", IntervalTypeShortName = "M", IntervalValue = 1 }, Common.Services.Default.NavigationContext.DesignContext());

                Logs = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(NavigationContext);
                Logs.Add(new RescheduleHMMWorkOrderViewModel(new RescheduleHMMWorkOrder(), NavigationContext, false) { RequestedDueDate = DateTime.Today, NewDueDate = DateTime.Today.AddDays(87), WorkOrderReasonDescription = "Test reason.", StatusShortCode = "RE", ApproverRoleDescription = "Engineer", ApprovedBy = "Alex Morgan", RequestedBy = "Sam Taylor", RequesterRoleDescription = "Asst. Engineer" });
            }
        }
        #endregion

        #region ---Overrides---

        public override void Refresh(object parameter)
        {
            // The reasons load is not awaited, so Refresh returns before ReasonsList is filled.
            GetWorkOrderReasons();
        }

        protected override void OnSelected()
        {
            if (Selected != null)
                Selected(false);

            base.OnSelected();
        }
        #endregion
        #endregion

        #region ---Private Methods---
        private async Task GetWorkOrderReasons()
        {
            AddIsBusy();
            // Each load releases the current cancellation token and creates a new one, which is
            // passed to the service call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The reasons service is called with true as its first argument.
                ReasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion
        #region ---Cleanup---
        public override void Cleanup()
        {
            if (ReasonsList != null)
            {
                ReasonsList.Clear();
                ReasonsList = null;
            }

            if (RescheduleRequest != null)
            {
                RescheduleRequest.Cleanup();
                RescheduleRequest = null;
            }

            if (Selected != null)
            {
                Selected = null;
            }

            if (HeaderDetail != null)
            {
                HeaderDetail.Cleanup();
                HeaderDetail = null;
            }

            if (SelectedLog != null)
            {
                SelectedLog.Cleanup();
                SelectedLog = null;
            }

            if (Logs != null)
            {
                // Each log item is cleaned up before the collection is emptied and then cleaned up
                // itself.
                Logs.CleanupItems();
                Logs.Clear();
                Logs.Cleanup();
                Logs = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
