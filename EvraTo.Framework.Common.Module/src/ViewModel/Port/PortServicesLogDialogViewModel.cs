/*
 * Loads and shows the alert log entries for one vessel and port alert, plus a port header panel
 * and a port-call header panel. Refresh unpacks a parameter dictionary into the private fields and
 * replaces the cancellation token. It then starts three independent fetches; each reads those
 * fields and sets its own bindable property. Each fetch wraps its work in AddIsBusy and
 * RemoveIsBusy, so the busy state lasts until the last one ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class PortServicesLogDialogViewModel : BaseNavigationViewModel
    {
        private List<PortAlertLogDetail> _allLogs = null;

        #region parameter fields

        /// <summary>
        /// ExtractParameters fills these, and the request builders read them when each fetch
        /// starts, so they must be set before the fetches run.
        /// </summary>
        private string _vesselId = null;
        private string _patId = null;
        private string _parentId = null;
        private DateTime? _startDate = null;
        private string _posId = null;
        private string _portId = null;

        #endregion

        #region properties

        private SpecialisedObservableCollection<PortAlertLogDetailViewModel> _logs = null;
        public SpecialisedObservableCollection<PortAlertLogDetailViewModel> Logs
        {
            get { return _logs; }
            set { Set(() => Logs, ref _logs, value); }
        }

        private PortHeaderDetailsViewModel _headerDetails = null;
        public PortHeaderDetailsViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        private PortCallHeaderDetailsViewModel _portCallHeaderDetails = null;
        public PortCallHeaderDetailsViewModel PortCallHeaderDetails
        {
            get { return _portCallHeaderDetails; }
            set { Set(() => PortCallHeaderDetails, ref _portCallHeaderDetails, value); }
        }

        private bool _IsPortCallHeaderVisible = false;
        public bool IsPortCallHeaderVisible
        {
            get { return _IsPortCallHeaderVisible; }
            set { Set(() => IsPortCallHeaderVisible, ref _IsPortCallHeaderVisible, value); }
        }

        #endregion

        #region constructors

        public PortServicesLogDialogViewModel()
            : base("Port Alert Logs", "Port Alert Logs Dialog", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        /// <summary>
        /// The old token is released before a new one is made, so fetches from an earlier Refresh
        /// are signalled to stop while the new ones start.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // The combined task is not awaited, so Refresh returns at once and each fetch updates
            // its own property when it completes, in any order.
            Task.WhenAll(
                GetPortAlertLogs(token),
                GetPortHeaderDetails(token),
                GetPortCallHeaderDetails(token)
                );
        }


        /// <summary>
        /// A parameter that is not a dictionary is ignored and the fields keep their earlier
        /// values. VesselId, ParentId and PortAlertId are read by indexer, so a missing key throws
        /// KeyNotFoundException. Convert.ToString turns a null value into an empty string, which
        /// the blank checks later treat as absent.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> _params = parameter as Dictionary<string, object>;

                if (_params != null)
                {
                    _vesselId = Convert.ToString(_params["VesselId"]);
                    _parentId = Convert.ToString(_params["ParentId"]);
                    _patId = Convert.ToString(_params["PortAlertId"]);
                    // When the PosId or PortId key is absent, that field is reset to null, so a
                    // later Refresh without the key clears the earlier value.
                    _posId = _params.ContainsKey("PosId") ? Convert.ToString(_params["PosId"]) : null;
                    _portId = _params.ContainsKey("PortId") ? Convert.ToString(_params["PortId"]) : null;

                    // StartDate is replaced only when the key is present, so without it the
                    // previous date is kept; a value that is not a DateTime becomes null through
                    // the as cast.
                    if (_params.ContainsKey("StartDate"))
                    {
                        _startDate = _params["StartDate"] as DateTime?;
                    }
                }
            }
        }

        private async Task GetPortAlertLogs(CancellationToken token)
        {
            AddIsBusy();

            // GetLogRequest returns null unless both the vessel id and the alert id are non-blank,
            // and that null is passed to the service unchanged.
            AcknowledgeAlertRequest request = GetLogRequest();

            try
            {
                // On cancellation the assignment is skipped, so the code below rebuilds Logs from
                // whatever _allLogs held before.
                _allLogs = await VMService.DataService.MaintainerService.GetPortAlertLogs(request, token);
            }
            catch (OperationCanceledException)
            {
                // fine
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or null result clears _logs. Logs is still raised, so bindings
            // re-read the property.
            if (_allLogs != null && _allLogs.Any())
            {
                InitialiseLogs();

                // The field is filled directly, not through the setter, so no change event fires
                // until RaisePropertyChanged below runs on the finished collection; items keep the
                // service's order.
                _logs.AddRange((from l in _allLogs
                                select new PortAlertLogDetailViewModel(l, NavigationContext, false)));
            }
            else
            {
                CleanupLogs();
            }

            RaisePropertyChanged(() => Logs);
        }

        private AcknowledgeAlertRequest GetLogRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_patId))
            {
                return new AcknowledgeAlertRequest()
                {
                    PatId = _patId,
                    VesselId = _vesselId,
                    StartDate = _startDate,
                    PosId = _posId
                };
            }

            return null;
        }

        private async Task GetPortHeaderDetails(CancellationToken token)
        {
            AddIsBusy();

            PortHeaderDetails result = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_portId))
                {
                    result = await VMService.DataService.MaintainerService.GetPortHeaderDetailsByPortId(_portId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // fine
            }
            finally
            {
                RemoveIsBusy();
            }

            // With no port id, on cancellation or on an empty response, HeaderDetails is still
            // replaced, with a view model built from the context alone instead of null.
            if (result != null)
            {
                HeaderDetails = new PortHeaderDetailsViewModel(result, NavigationContext);
            }
            else
            {
                HeaderDetails = new PortHeaderDetailsViewModel(NavigationContext);
            }
        }

        private async Task GetPortCallHeaderDetails(CancellationToken token)
        {
            AddIsBusy();

            PortCallHeaderRequest request = GetPortCallHeaderRequest();

            PortCallHeaderDetails result = null;

            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.PortPlanningService.GetPortCallHeaderDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // fine
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                IsPortCallHeaderVisible = true;
                PortCallHeaderDetails = new PortCallHeaderDetailsViewModel(result, NavigationContext, false);
            }
            else
            {
                // Unlike the port header, a missing result leaves this panel null rather than
                // empty.
                PortCallHeaderDetails = null;
            }

        }

        /// <summary>
        /// Only the vessel id is required; PosId is passed through even when it is null.
        /// </summary>
        private PortCallHeaderRequest GetPortCallHeaderRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                return new PortCallHeaderRequest
                {
                    VesselId = _vesselId,
                    PosId = _posId
                };
            }

            return null;
        }

        /// <summary>
        /// Replaces the shown logs with a new, empty collection (the caller fills it); the earlier
        /// one is cleaned up first.
        /// </summary>
        private void InitialiseLogs()
        {
            CleanupLogs();
            _logs = new SpecialisedObservableCollection<PortAlertLogDetailViewModel>(NavigationContext);
        }

        /// <summary>
        /// Does nothing when no collection is loaded; otherwise the collection is cleaned before
        /// the reference is dropped.
        /// </summary>
        private void CleanupLogs()
        {
            if (_logs != null)
            {
                _logs.Cleanup();
                _logs = null;
            }
        }

        /// <summary>
        /// The view models go first, then the raw records; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupLogs();

            if (_allLogs != null)
            {
                _allLogs.Clear();
                _allLogs = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// These setters store the value and raise the change event without the equality check that
        /// Set performs. Setting them does not start a fetch, and the next Refresh with a
        /// dictionary overwrites them.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string PatId
        {
            get { return _patId; }
            set
            {
                _patId = value;
                RaisePropertyChanged(() => PatId);
            }
        }

        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged(() => StartDate);
            }
        }

        public string PosId
        {
            get { return _posId; }
            set
            {
                _posId = value;
                RaisePropertyChanged(() => PosId);
            }
        }
    }
}
