/*
 * Lets a user pick a fleet, loads chart information for that fleet's vessels, and decides whether
 * a report may be run for it. A fleet change from FleetLookup clears and refreshes
 * VesselChartList. In funding mode it also asks the accounts service for a funding validation
 * result. When the chart refresh completes, and in funding mode once the funding result has also
 * arrived, CheckForFleetValidation either records a blocking message and sets
 * IsFleetChangeRequired or passes the fleet id to the report-type callback. The stored message can
 * be shown again through CheckForFleetValidationOnPrint, and Cleanup detaches the refresh handler
 * and releases the child view models.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class FleetVesselsListControlViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Supplied by the owner; it is called with null on every fleet change and with the fleet
        /// id only once the fleet passes validation.
        /// </summary>
        private Action<string> _getReportTypeList;
        /// <summary>
        /// Defaults to true and is replaced from the constructor argument; when false, neither a
        /// refresh completion nor a funding result runs CheckForFleetValidation.
        /// </summary>
        private bool _isChartValidationRequired = true;
        private FundingReportResponse _fundReqValidationRes;

        public FleetLookupControlViewModel _fleetLookup;
        public VesselChartInfoCollectionViewModel _vesselChartList;

        private string _fleetId;

        /// <summary>
        /// Set when a fleet selection starts a chart refresh and cleared when that refresh
        /// completes. The funding result reads it to tell whether the refresh is still outstanding.
        /// </summary>
        private bool _fleetSelectionChanged;
        /// <summary>
        /// Set true when the selected fleet fails validation and false when it passes; left
        /// unchanged when validation reaches no decision, for example on an empty chart list.
        /// </summary>
        public bool IsFleetChangeRequired = false;

        /// <summary>
        /// Last validation failure text, reset at the start of each validation and shown again by
        /// CheckForFleetValidationOnPrint.
        /// </summary>
        private string _fleetValidationMessage;
        /// <summary>
        /// When true, differing client chart ids no longer block the report; only chart id and
        /// financial year start are compared.
        /// </summary>
        public bool IgnoreClientChartValidation;

        private bool _showFleetLabel;

        private bool _isHideCharts;

        private bool _isFundReq;
        private FundingReportRequest _fundRequest;
        /// <summary>
        /// True from the start of a funding check until its result for the still-selected fleet is
        /// stored; while true, CheckForFleetValidation returns without deciding.
        /// </summary>
        private bool _fundReqPending;

        private RelayCommand _vesselChartsDetailsCommand;

        #endregion

        #region Properties

        public FundingReportResponse FundReqValidationRes
        {
            get { return _fundReqValidationRes; }
            set
            {
                Set(() => FundReqValidationRes, ref _fundReqValidationRes, value);
            }
        }

        public FleetLookupControlViewModel FleetLookup
        {
            get { return _fleetLookup; }
            set
            {
                Set(() => FleetLookup, ref _fleetLookup, value);
            }
        }

        public VesselChartInfoCollectionViewModel VesselChartList
        {
            get { return _vesselChartList; }
            set
            {
                Set(() => VesselChartList, ref _vesselChartList, value);
            }
        }

        public string FleetId
        {
            get { return _fleetId; }
            set
            {
                Set(() => FleetId, ref _fleetId, value);
            }
        }

        public bool ShowFleetLabel
        {
            get { return _showFleetLabel; }
            set
            {
                Set(() => ShowFleetLabel, ref _showFleetLabel, value);
            }
        }

        public bool IsHideCharts
        {
            get { return _isHideCharts; }
            set
            {
                Set(() => IsHideCharts, ref _isHideCharts, value);
            }
        }

        public bool IsFundReq
        {
            get { return _isFundReq; }
            set
            {
                Set(() => IsFundReq, ref _isFundReq, value);
            }
        }

        public FundingReportRequest FundRequest
        {
            get { return _fundRequest; }
            set
            {
                Set(() => FundRequest, ref _fundRequest, value);
            }
        }

        #endregion

        #region Commands

        public RelayCommand VesselChartsDetailsCommand
        {
            get
            {
                // Created on first use. It refreshes the chart list without setting
                // _fleetSelectionChanged, so that refresh's completion does not validate the fleet
                // again.
                return _vesselChartsDetailsCommand ?? (_vesselChartsDetailsCommand = new RelayCommand(GetVesselChartList));
            }
        }

        #endregion

        /// <summary>
        /// FleetLookup gets FleetLookup_SelectedItemChanged as its selection callback, which
        /// tolerates a null VesselChartList. The refresh-complete handler attached here is detached
        /// in Cleanup, and the FleetId validation rule is registered last.
        /// </summary>
        public FleetVesselsListControlViewModel(INavigationContext navigationContext, Action<string> getReportTypeList, SearchFleetRequest request, bool showFleetLabel = true, bool isChartValidationRequired = true,bool isHideCharts  = false)
            : base(navigationContext)
        {
            _getReportTypeList = getReportTypeList;
            ShowFleetLabel = showFleetLabel;
            FleetLookup = new FleetLookupControlViewModel(navigationContext, FleetLookup_SelectedItemChanged, request);
            _isChartValidationRequired = isChartValidationRequired;
            VesselChartList = new VesselChartInfoCollectionViewModel(navigationContext);
            VesselChartList.OnRefreshComplete += OnVesselChartRefreshComplete;
            IsHideCharts = isHideCharts;
            CreateValidationRules();
        }

        /// <summary>
        /// Design-time constructor; FleetLookup and VesselChartList stay null.
        /// </summary>
        public FleetVesselsListControlViewModel()
        {
            if (IsInDesignMode)
            {

            }
        }

        #region Data handling

        private void FleetLookup_SelectedItemChanged(LookupViewModel selectedFleet)
        {
            // A cleared selection gives a null FleetId, which skips the funding check and the
            // refresh below and fails the FleetId validation rule.
            FleetId = selectedFleet?.Identifier;
            // In funding mode the funding check starts here and runs alongside the chart refresh.
            // Validation runs once both the refresh and this call have finished.
            if (IsFundReq && !string.IsNullOrWhiteSpace(FleetId))
            {
                // Dropping the previous result before the call keeps an earlier fleet's funding
                // answer from being used for this one.
                _fundReqPending = true;
                FundReqValidationRes = null;
                GetFundReqValidationMessage(FleetId);
            }

            if (VesselChartList != null)
            {
                // Old items are cleaned up before removal so the previous fleet's chart rows are
                // released before the new refresh.
                if (VesselChartList.Any())
                {
                    VesselChartList.CleanupItems();
                    VesselChartList.Clear();
                }

                if (!string.IsNullOrWhiteSpace(FleetId))
                {
                    VesselChartList.FleetId = FleetId;
                    // Marks this refresh as selection-driven so OnVesselChartRefreshComplete
                    // validates when it finishes.
                    _fleetSelectionChanged = true;
                    GetVesselChartList();
                }
                else
                {
                    VesselChartList.FleetId = null;
                }
            }

            // Runs on every selection change, before any refresh or funding call returns; the
            // fleet id itself is only passed on later, from CheckForFleetValidation.
            _getReportTypeList?.Invoke(null);
        }

        /// <summary>
        /// Async void, so callers cannot await it. The same FundingReportRequest is reused across
        /// calls with only FleetId replaced.
        /// </summary>
        private async void GetFundReqValidationMessage(string fleetID)
        {
            if (FundRequest == null)
            {
                FundRequest = new FundingReportRequest();
            }
            FundRequest.FleetId = fleetID;

            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetFundReqValidationByFleet(FundRequest, token);
                // Discards the answer if another fleet was picked meanwhile. Example: the refresh
                // finished first, found the funding check pending and cleared
                // _fleetSelectionChanged, so validation runs here instead.
                if (fleetID == FleetId)
                {
                    FundReqValidationRes = result;
                    _fundReqPending = false;
                    if (!_fleetSelectionChanged && _isChartValidationRequired)
                    {
                        CheckForFleetValidation();
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void GetVesselChartList()
        {
            VesselChartList?.Refresh();
        }

        private void OnIsVesselChanged()
        {
            IsFleetChangeRequired = false;
            if (this.FleetLookup != null && this.FleetLookup.SelectedItem !=null)
            {
                this.FleetLookup.SelectedItem = null;
            }
        }

        private void OnVesselChartRefreshComplete()
        {
            // Only selection-driven refreshes validate. If funding is still pending,
            // CheckForFleetValidation returns early and the flag is still cleared, leaving
            // validation to GetFundReqValidationMessage.
            if (VesselChartList != null && _fleetSelectionChanged)
            {
                if (_isChartValidationRequired)
                {
                    CheckForFleetValidation();
                }
                _fleetSelectionChanged = false;
            }
        }

        private void CheckForFleetValidation()
        {
            // Reset first so an earlier fleet's message is not reported for this one; an early
            // return while funding is pending leaves it empty.
            _fleetValidationMessage = string.Empty;
            if (IsFundReq)
            {
                if (_fundReqPending)
                {
                    return;
                }
                // A non-empty ValidationMsg from the service blocks the fleet; a null result or
                // empty message lets it through.
                if (FundReqValidationRes != null && !string.IsNullOrEmpty(FundReqValidationRes.ValidationMsg))
                {
                    _fleetValidationMessage = FundReqValidationRes.ValidationMsg;
                    IsFleetChangeRequired = true;

                }
                else
                {
                    IsFleetChangeRequired = false;
                    _getReportTypeList?.Invoke(FleetId);
                }
            }
            else
            {
                // Each list holds the distinct non-null values across the fleet's vessels.
                // Example: ClientChartIds A, A, B give a count of 2, which blocks unless
                // IgnoreClientChartValidation is set.
                var chartListGroupedByClientChartId = VesselChartList.Where(x => x.ClientChartId != null).Select(x => x.ClientChartId).Distinct().ToList();
                var chartListGroupedByCoaId = VesselChartList.Where(x => x.ChartId != null).Select(x => x.ChartId).Distinct().ToList();
                var chartListGroupedByKey = VesselChartList.Where(x => x.CoyFinancialYearStart != null).Select(x => x.CoyFinancialYearStart).Distinct().ToList();
                if (chartListGroupedByClientChartId != null && chartListGroupedByCoaId != null && chartListGroupedByKey!=null)
                {
                    // Chart ids are checked before financial year, so a fleet differing in both
                    // shows only the chart message.
                    if ((chartListGroupedByClientChartId.Count > 1 && !IgnoreClientChartValidation) || chartListGroupedByCoaId.Count > 1)
                    {
                        _fleetValidationMessage = "This fleet has different Chart ID’s therefore report cannot be run. Please modify Fleet membership to ensure they share the same chart of accounts.";
                        VMService.DialogService.Alert("This fleet has different Chart ID’s therefore report cannot be run. Please modify Fleet membership to ensure they share the same chart of accounts.");
                        IsFleetChangeRequired = true;
                    }
                    else if (chartListGroupedByKey.Count > 1)
                    {
                        _fleetValidationMessage = "This fleet has different Financial year start date, therefore report cannot be run. Please modify Fleet membership to ensure they share the same financial year start.";
                        VMService.DialogService.Alert("This fleet has different Financial year start date, therefore report cannot be run. Please modify Fleet membership to ensure they share the same financial year start.");
                        IsFleetChangeRequired = true;
                    }
                    // Passes only when each compared value has exactly one distinct value. An
                    // empty chart list gives counts of 0, so no branch runs. Example: one ChartId,
                    // one year start, no client chart ids and IgnoreClientChartValidation true
                    // passes.
                    if (!string.IsNullOrEmpty(FleetId) && ((chartListGroupedByClientChartId.Count == 1 || IgnoreClientChartValidation) && chartListGroupedByCoaId.Count == 1) && chartListGroupedByKey.Count == 1)
                    {
                        IsFleetChangeRequired = false;
                        _getReportTypeList?.Invoke(FleetId);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the last failure again; nothing is shown after a passing validation or while
        /// funding is pending.
        /// </summary>
        public void CheckForFleetValidationOnPrint()
        {
            if (!string.IsNullOrWhiteSpace(_fleetValidationMessage))
            {
                VMService.DialogService.Alert(_fleetValidationMessage);
            }
        }
        #region Validation

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FleetId, FleetSelectionValidation);
        }

        /// <summary>
        /// An empty or whitespace FleetId gives the error text; any other value gives null, meaning
        /// valid.
        /// </summary>
        private string FleetSelectionValidation()
        {
            return (string.IsNullOrWhiteSpace(FleetId) ? "Fleet is missing." : null);
        }

        #endregion

        #endregion

        #region IDisposable members

        /// <summary>
        /// Detaches the refresh handler before cleaning the chart list so a late refresh completion
        /// does not call back into this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (this.FleetLookup != null)
            {
                this.FleetLookup.Cleanup();
                this.FleetLookup = null;
            }
            if (VesselChartList != null)
            {
                VesselChartList.OnRefreshComplete -= OnVesselChartRefreshComplete;

                VesselChartList.Cleanup();
                VesselChartList = null;
            }
            
            _vesselChartsDetailsCommand = null;
            _getReportTypeList = null;
            _fundRequest = null;
            _fundReqValidationRes = null;
            base.Cleanup();
        }

        #endregion
    }
}
