/*
 * Backs the "RESCHEDULE REQUEST" tab, where a new due date is requested for a defect work order.
 * The constructor takes the request, derives the earliest date that can be requested, keeps only
 * active reschedule logs, stores the vessel and defect identifiers, and decides once whether COC
 * details apply. Refresh swaps in a fresh cancellation token and starts two independent loads with
 * it: the reschedule reasons lookup and, when COC details apply, the COC details. Each load wraps
 * its service call in a busy counter. Selecting the tab reports false through Selected, and
 * Cleanup releases the child view models before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder
{
    public class DefectRescheduleRequestTabViewModel : TabItemViewModel
    {
        public Action<bool> Selected;

        private string _vesselId;
        private string _defectWorkOrderId;
        /// <summary>
        /// Initialized to true; the shown code never changes it, so IsRequestDueDateEnabled reads
        /// true.
        /// </summary>
        private bool _isRequestDueDateEnabled = true;

        private DefectDetail _defectDetails;
        private string _defectCreatedOnName;
        private string _vesselName;

        /// <summary>
        /// Stays null when the request is null or has no previous due date.
        /// </summary>
        private DateTime? _reschedulableDate;
        /// <summary>
        /// Gets or sets Reschedulable date, its minimum + 1
        /// </summary>
        public DateTime? ReschedulableDate
        {
            get { return _reschedulableDate; }
            set { Set(() => ReschedulableDate, ref _reschedulableDate, value); }
        }

        private List<Lookup> _reasonsList;
        /// <summary>
        /// Gets or sets all Reschedule Reasons
        /// </summary>
        public List<Lookup> ReasonsList
        {
            get { return _reasonsList; }
            set { Set(() => ReasonsList, ref _reasonsList, value); }
        }

        private SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel> _logs;
        /// <summary>
        /// Gets or sets reschedule logs for Defect
        /// </summary>
        public SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel> Logs
        {
            get { return _logs; }
            set { Set(() => Logs, ref _logs, value); }
        }

        private RescheduleDefectWorkOrderViewModel _recheduleRequest;
        /// <summary>
        /// Gets or sets Reschedule request for Defect approval
        /// </summary>
        public RescheduleDefectWorkOrderViewModel RescheduleRequest
        {
            get { return _recheduleRequest; }
            set { Set(() => RescheduleRequest, ref _recheduleRequest, value); }
        }

        /// <summary>
        /// Set only in the constructor and exposed read-only. A later change to the defect does not
        /// update it.
        /// </summary>
        private bool _isCocDetailsVisible = false;

        /// <summary>
        /// Flag to indicate whether to show COC details or not
        /// </summary>
        public bool IsCocDetailsVisible
        {
            get
            {
                return _isCocDetailsVisible;
            }
        }

        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;
        /// <summary>
        /// Gets or sets COC details related to the defect.
        /// </summary>
        public UpdateDefectCOCDetailsResponseViewModel DefectCOCDetails
        {
            get { return _defectCOCDetails; }
            set { Set(() => DefectCOCDetails, ref _defectCOCDetails, value); }
        }

        /// <summary>
        /// Flag to indicate whether request due date is editable or not.
        /// </summary>
        public bool IsRequestDueDateEnabled
        {
            get { return _isRequestDueDateEnabled; }
        }

        /// <summary>
        /// Initializes a new instance of DefectRescheduleRequestTabViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="rescheduleRequestDetail"></param>
        /// <param name="reschedulableDate"></param>
        /// <param name="logs"></param>
        /// <param name="defectDetail"></param>
        /// <param name="vesselId"></param>
        /// <param name="vesselName"></param>
        /// <param name="defectWorkOrderId"></param>
        /// <param name="defectCreatedOnName"></param>
        /// <param name="checkDefectRescheduleRules"></param>
        public DefectRescheduleRequestTabViewModel(INavigationContext context, RescheduleDefectWorkOrderViewModel rescheduleRequestDetail, DateTime? reschedulableDate, List<RescheduleDefectWorkOrder> logs, DefectDetail defectDetail, string vesselId, string defectWorkOrderId, string defectCreatedOnName, string vesselName, bool checkDefectRescheduleRules)
            : base(context, "RESCHEDULE REQUEST", canSave: true, isExpandable: true)
        {
            RescheduleRequest = rescheduleRequestDetail;
            if (RescheduleRequest != null)
            {
                // The rule flag is copied onto the request view model before any dates are derived
                // from it.
                RescheduleRequest.CanCheckRescheduleRules = checkDefectRescheduleRules;

                // A PreviousDueDate of DateTime.MinValue counts as having no previous date, so no
                // minimum is set.
                if (RescheduleRequest.PreviousDueDate != DateTime.MinValue)
                {
                    // The minimum is the day after the later of today and the previous due date.
                    // If the previous due date was 5 days ago, the minimum is tomorrow; if it is 3
                    // days ahead, the minimum is 4 days from today.
                    if (RescheduleRequest.PreviousDueDate < DateTime.Now.Date)
                    {
                        ReschedulableDate = DateTime.Now.Date.AddDays(1);
                    }
                    else
                    {
                        // AddDays keeps the time of day from PreviousDueDate. A due date of
                        // exactly today at midnight is not before today, so this branch gives
                        // tomorrow.
                        ReschedulableDate = RescheduleRequest.PreviousDueDate.AddDays(1);
                    }
                }                
            }

            // Only active log entries are wrapped. With null or all-inactive input, Logs becomes
            // an empty collection rather than null.
            if (logs != null && logs.Any(x => x.IsActive))
            {
                Logs = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(NavigationContext,
                                                                                    logs.Where(x => x.IsActive).Select(x =>
                                                                                        new RescheduleDefectWorkOrderViewModel(x, NavigationContext)));
            }
            else
            {
                Logs = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(NavigationContext);
            }

            _vesselId = vesselId;
            _vesselName = vesselName;
            _defectWorkOrderId = defectWorkOrderId;
            _defectDetails = defectDetail;
            _defectCreatedOnName = defectCreatedOnName;

            // COC details apply only when a defect is present, its DwcId is not blank, and its COC
            // status equals the key for DefectCocStatus.COCRequired. Because this value is true
            // only when _defectDetails is non-null, GetDefectCOCDetails can dereference it safely.
            _isCocDetailsVisible = _defectDetails != null &&
                !string.IsNullOrWhiteSpace(_defectDetails.DwcId) &&
                _defectDetails.COCStatusId == EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.COCRequired);

            // IsCocDetailsVisible has no setter, so the change is announced by hand after the
            // backing field is assigned.
            RaisePropertyChanged(() => IsCocDetailsVisible);
        }

        /// <summary>
        /// Initializes a new instance of DefectRescheduleRequestTabViewModel
        /// It is required for blend support
        /// </summary>
        public DefectRescheduleRequestTabViewModel()
            : base(NavigationContext.DesignContext(), "RESCHEDULE REQUEST", canSave: true, isExpandable: true)
        {

            if (IsInDesignMode)
            {
                IsSelected = true;

                ReasonsList = new List<Lookup>()
                {
                    new Lookup()
                    {
                         Description = "1. Initial Inspection",
                         Identifier = "101"
                    }
                };

                // The design-time request takes its reason identifier from the first sample
                // reason, so ReasonsList must be filled before this line.
                RescheduleRequest = new RescheduleDefectWorkOrderViewModel(new RescheduleDefectWorkOrder(), NavigationContext)
                {
                    PwrId = ReasonsList.FirstOrDefault().Identifier,
                    PreviousDueDate = DateTime.Today,
                    RequestedDueDate = DateTime.Today,
                    RequesterComment = "Test Comments.\nTest Comments.Test Comments.Test Comments.Test Comments.Test Comments.",
                    RequestedBy = "Peter Parker",
                    RequesterRole = "Asst. Engineer",
                };

                var designLogs = new SpecialisedObservableCollection<RescheduleDefectWorkOrderViewModel>(NavigationContext);
                designLogs.Add(new RescheduleDefectWorkOrderViewModel(new RescheduleDefectWorkOrder(), NavigationContext)
                {
                    RequestedDueDate = DateTime.Today,
                    NewDueDate = DateTime.Today.AddDays(87),
                    WorkOrderReasonDescription = "Test reason.",
                    StatusShortCode = "RE",
                    ApproverRole = "Engineer",
                    ApprovedBy = "Jane Roe",
                    RequestedBy = "Peter Parker",
                    RequesterRole = "Asst. Engineer",
                });

                Logs = designLogs;

            }
        }

        /// <summary>
        /// The token from any earlier Refresh is released before a new one is created, and both
        /// loads share the new token. WhenAll is not awaited, so Refresh returns while the loads
        /// run and each load assigns its own property when it finishes.
        /// </summary>
        public override void Refresh(object parameter)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            Task.WhenAll(new List<Task>()
            {
                GetWorkOrderReasons(token),
                GetDefectCOCDetails(token)
            });
        }

        #region Specifics
        /// <summary>
        /// Actions to perform when the tab is selected
        /// </summary>
        protected override void OnSelected()
        {
            if (Selected != null)
                Selected(false);

            base.OnSelected();
        }

        /// <summary>
        /// RemoveIsBusy sits in finally, so the busy count drops on success, cancellation or
        /// failure. On cancellation ReasonsList keeps its previous value.
        /// </summary>
        private async Task GetWorkOrderReasons(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                ReasonsList =
                    await
                        VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(canIncludeDefectReschedule: true,
                                                                                       cancellationToken: token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }
        }

        /// <summary>
        /// Method to get COC details related to the defect.
        /// This method calls "GetDefectCOCDetailsResponse" to get dependancies
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetDefectCOCDetails(CancellationToken token)
        {
            // All three conditions must hold before the service is called: COC details apply, the
            // defect's DwcId is not blank, and a work order id was supplied. Otherwise
            // DefectCOCDetails is left unchanged.
            if (IsCocDetailsVisible && !string.IsNullOrWhiteSpace(_defectDetails.DwcId) && !string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // Stays null if the call is cancelled, and a null result leaves DefectCOCDetails
                // untouched.
                UpdateDefectCOCDetailsResponse cocDetail = null;
                AddIsBusy();
                try
                {
                    cocDetail = await VMService.DataService.VesselPMSService.GetDefectCOCDetailsResponse(defectWorkCatalogueId: _defectDetails.DwcId,
                                                                                       defectWorkOrderId: _defectWorkOrderId,
                                                                                       vesselId: _vesselId,
                                                                                       cancellationToken: token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (cocDetail != null)
                {
                    // The note names the value passed in as defectCreatedOnName. The resulting
                    // view model is always marked as showing the COC tag.
                    var cocRequiredNote = string.Format("This defect created for {0} may require class/flag approval. Work on this defect cannot be reported until clarification on approval is provided by the office.", _defectCreatedOnName);
                    DefectCOCDetails = new UpdateDefectCOCDetailsResponseViewModel(cocDetail, NavigationContext)
                    {
                        IsCocTagVisible = true,
                        CocRequiredNote = cocRequiredNote
                    };
                }
            }
        }

        /// <summary>
        /// Cleans the resources
        /// </summary>
        public override void Cleanup()
        {
            // Each child view model is cleaned up before its reference is dropped.
            if (RescheduleRequest != null)
            {
                RescheduleRequest.Cleanup();
                RescheduleRequest = null;
            }

            if (ReasonsList != null)
            {
                ReasonsList.Clear();
                ReasonsList = null;
            }

            if (Logs != null)
            {
                Logs.Cleanup();
                Logs = null;
            }

            if (Selected != null)
                Selected = null;

            if (_defectDetails != null)
                _defectDetails = null;

            // This clears the backing field directly, so unlike the members above no change
            // notification is raised for DefectCOCDetails. base.Cleanup runs last.
            if (_defectCOCDetails != null)
            {
                _defectCOCDetails.Cleanup();
                _defectCOCDetails = null;
            }

            base.Cleanup();
        }



        #endregion Specifics

    }
}
