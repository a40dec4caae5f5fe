/*
 * Drives a tab where a defect work order reschedule request is approved or rejected. The
 * constructor stores the request detail, works out the earliest date it can be moved to, and wraps
 * the active history entries as log view models. Refresh starts an async load that defaults the
 * decision to approve, fetches work order reasons and then asks the detail to load drydock details
 * and reschedule rules. Changing IsApprove writes the matching status straight onto
 * RescheduleRequestDetail, so the detail must be set before the decision changes. Cleanup releases
 * the logs, the detail and the selection callback.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder
{
    public class DefectApproveRescheduleRequestTabViewModel : TabItemViewModel
    {
        #region Property(s)

        /// <summary>
        /// Callback raised with false each time the tab is selected; Cleanup clears it.
        /// </summary>
        public Action<bool> Selected;

        string _vesselId;
        string _vesselName;

        bool _isApprove;
        public bool IsApprove
        {
            get { return _isApprove; }
            set
            {
                Set(() => IsApprove, ref _isApprove, value);
                // Runs after the new value is stored, because SetRescheduleStatus reads IsApprove;
                // it dereferences RescheduleRequestDetail, so the detail must already be set.
                SetRescheduleStatus();
            }
        }

        List<Lookup> _reasonsList;
        public List<Lookup> ReasonsList
        {
            get { return _reasonsList; }
            set
            {
                Set(() => ReasonsList, ref _reasonsList, value);
            }
        }

        RescheduleDefectWorkOrderViewModel _rescheduleRequestDetail;
        public RescheduleDefectWorkOrderViewModel RescheduleRequestDetail
        {
            get { return _rescheduleRequestDetail; }
            set { Set(() => RescheduleRequestDetail, ref _rescheduleRequestDetail, value); }
        }

        /// <summary>
        /// Assigned only in the constructor; it stays DateTime.MinValue when there is no detail or
        /// no previous due date.
        /// </summary>
        DateTime _reschedulableDate;
        public DateTime ReschedulableDate
        {
            get { return _reschedulableDate; }
            set
            {
                Set(() => ReschedulableDate, ref _reschedulableDate, value);
            }
        }

        SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel> _logs;
        public SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel> Logs
        {
            get { return _logs; }
            set { Set(() => Logs, ref _logs, value); }
        }

        /// <summary>
        /// Starts hidden; in this class the CoC fields and the drydock detail are only bindable
        /// storage and are not filled by any load shown here.
        /// </summary>
        bool _isCocTagVisible = false;
        public bool IsCocTagVisible
        {
            get { return _isCocTagVisible; }
            set
            {
                Set(() => IsCocTagVisible, ref _isCocTagVisible, value);
            }
        }

        string _cocRequiredNote;
        public string CocRequiredNote
        {
            get { return _cocRequiredNote; }
            set
            {
                Set(() => CocRequiredNote, ref _cocRequiredNote, value);
            }
        }

        DrydockDetailResponse _drydockDetailForRequest;
        public DrydockDetailResponse DrydockDetailForRequest
        {
            get { return _drydockDetailForRequest; }
            set
            {
                Set(() => DrydockDetailForRequest, ref _drydockDetailForRequest, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Copies checkRescheduleRules onto the detail so that the detail's own rule loading knows
        /// whether to apply them.
        /// </summary>
        public DefectApproveRescheduleRequestTabViewModel(INavigationContext context, RescheduleDefectWorkOrderViewModel rescheduleRequestDetail, List<RescheduleDefectWorkOrder> logs, string vesselId, string vesselName, bool checkRescheduleRules)
            : base(context, "RESCHEDULE REQUEST", true, true)
        {
            RescheduleRequestDetail = rescheduleRequestDetail;
            _vesselId = vesselId;
            _vesselName = vesselName;
            if (RescheduleRequestDetail != null)
            {
                RescheduleRequestDetail.CanCheckRescheduleRules = checkRescheduleRules;

                // DateTime.MinValue means no previous due date, and ReschedulableDate is then left
                // unset. Example: today is 10 March; a previous date of 5 March gives 11 March,
                // and a previous date of 20 March gives 21 March, so the result is always at least
                // one day after today.
                if (RescheduleRequestDetail.PreviousDueDate != DateTime.MinValue)
                {
                    //If previous due date is past date than set it to 1 day from today (as due date need to be future)
                    ReschedulableDate = ((RescheduleRequestDetail.PreviousDueDate) < DateTime.Now.Date) ? DateTime.Now.Date.AddDays(1) : (RescheduleRequestDetail.PreviousDueDate).AddDays(1);
                }
            }

            // Only active entries become logs; otherwise an empty collection is created, so Logs
            // is never null between construction and Cleanup.
            if (logs != null && logs.Any(x => x.IsActive))
                Logs = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(NavigationContext, logs.Where(x => x.IsActive).Select(x => new RescheduleDefectWorkOrderViewModel(x, NavigationContext)));
            else
                Logs = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(NavigationContext);
        }

        /// <summary>
        /// Parameterless constructor for the designer; it fills in sample data only when
        /// IsInDesignMode is true, and otherwise leaves the detail and Logs null.
        /// </summary>
        public DefectApproveRescheduleRequestTabViewModel()
            : base(NavigationContext.DesignContext(), "RESCHEDULE REQUEST", true, false)
        {
            if (IsInDesignMode)
            {
                RescheduleRequestDetail = new RescheduleDefectWorkOrderViewModel(new RescheduleDefectWorkOrder
                {
                    RequestedDueDate = new DateTime(2017, 11, 08),
                    NewDueDate = new DateTime(2017, 11, 08),
                    ApproverComment = "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment...." + "Approved comment....",
                    RequestedBy = "Alex Sample",
                    RequestedOn = new DateTime(2017, 10, 25),
                    WorkOrderReasonDescription = "Initial Inspection",
                    RequesterComment = "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....." + "No spares....."
                }, NavigationContext.DesignContext());

                Logs = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(NavigationContext);
                Logs.Add(new RescheduleDefectWorkOrderViewModel(new RescheduleDefectWorkOrder() { }, NavigationContext, false)
                {
                    RequestedDueDate = DateTime.Today,
                    NewDueDate = DateTime.Today.AddDays(87),
                    WorkOrderReasonDescription = "Test reason.",
                    StatusShortCode = "RE",
                    ApproverRole = "Engineer",
                    ApprovedBy = "Chris Example",
                    RequestedBy = "Jordan Sample",
                    RequesterRole = "Asst. Engineer"
                });
            }
        }

        #endregion

        public override void Refresh(object parameter)
        {
            // The task is kept in a local and is not awaited, so Refresh returns before the data
            // has loaded.
            var task = GetTabDataAsync();
        }

        protected override void OnSelected()
        {
            // Notifies the owner before the base selection handling runs.
            if (Selected != null)
                Selected(false);

            base.OnSelected();
        }

        async System.Threading.Tasks.Task GetTabDataAsync()
        {
            // Every refresh resets the decision to approve, which also writes APPROVED onto the
            // detail through the IsApprove setter.
            IsApprove = true;
            // The previous cancellation token is released before a fresh one is taken for this
            // load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            // Reasons are loaded first; the detail's drydock and rule loading only starts after
            // they finish.
            await GetWorkOrderReasons();

            if (RescheduleRequestDetail != null)
            {
                await RescheduleRequestDetail.GetDrydockDetailsAndRescheduleRules();
            }
        }

        async System.Threading.Tasks.Task GetWorkOrderReasons()
        {
            // The busy indicator is counted up here and counted down in finally, so it clears even
            // when the call is cancelled or fails.
            AddIsBusy();
            try
            {
                // A cancelled call is swallowed and ReasonsList keeps its previous value; other
                // exceptions still propagate after the busy count is decremented.
                ReasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(true);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the reasons load, including after a cancellation; it is skipped only when
            // an exception other than cancellation escapes.
            RescheduleRequestDetail.SetStartMarkDirty();
        }

        /// <summary>
        /// Maps the approve flag onto the detail's reschedule status.
        /// </summary>
        void SetRescheduleStatus()
        {
            if (IsApprove)
            {
                RescheduleRequestDetail.RescheduleStatus = DefectWorkOrderRescheduleStatus.APPROVED;
            }
            else
            {
                RescheduleRequestDetail.RescheduleStatus = DefectWorkOrderRescheduleStatus.REJECTED;
                // A rejection clears any proposed new due date, while approving keeps whatever
                // date is already present.
                RescheduleRequestDetail.NewDueDate = null;
            }
        }

        /// <summary>
        /// Child view models are cleaned up before their references are dropped, and the base
        /// cleanup runs last; Logs and the detail are null afterwards, so IsApprove must not change
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if (Logs != null)
            {
                Logs.Cleanup();
                Logs = null;
            }

            if (RescheduleRequestDetail != null)
            {
                RescheduleRequestDetail.Cleanup();
                RescheduleRequestDetail = null;
            }

            if (Selected != null)
                Selected = null;

            base.Cleanup();
        }
    }
}
