/*
 * Backs a maximised dashboard tile that loads open safety-analysis jobs for a fleet, filters them
 * by high-risk and pending-approval flags, and summarises them by status for a chart. Refresh
 * stores the navigation parameters, sets the three check flags from the tab index and loads data
 * through GetJsa. After that, flag changes made by the user reach the PropertyChanged handler,
 * which reloads with the new combination. GetJsa wraps PopulateChart with the busy indicator.
 * PopulateChart calls the dashboard service, drops finished jobs, builds the grid list and hands
 * it to GetGraphSummariseData for the chart rows. The shared _refreshing flag keeps flag changes
 * made by the code itself from starting extra loads.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom.OfficeSafetyAnalysis;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Common;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.OfficeSafetyAnalysis
{
    public class IXMETOROfficeSafetyAnalysisMaxViewModel : TileViewModel
    {
        #region Fields

        private DashboardContentParameters _navParameter;
        private string _selectedFleetId;
        /// <summary>
        /// The flag is true while Refresh or a load is running, or while the All branch clears the
        /// other flags; the PropertyChanged handler ignores flag changes while it is set.
        /// </summary>
        private bool _refreshing;
        private List<JSAOverviewDetails> _officeSafetyAnalysisData;
        private List<TORVALIXDetailSummary> _torvalixJobDetails;
        private TORVALIXDetailSummary _selectedReportItem;
        private int _chartInterval;
        /// <summary>
        /// The three flags start true, which is the same state Refresh sets when the parameter has
        /// no tab index.
        /// </summary>
        private bool _ishighChecked = true;
        private bool _isPendingChecked = true;
        private bool _isAllChecked = true;
        private RelayCommand _navigateTORVALIXCommand;
        #endregion Fields

        #region Properties
        public List<JSAOverviewDetails> OfficeSafetyAnalysisData
        {
            get { return _officeSafetyAnalysisData; }
            set { Set(() => OfficeSafetyAnalysisData, ref _officeSafetyAnalysisData, value); }
        }
        public List<TORVALIXDetailSummary> TorvalixJobDetails
        {
            get { return _torvalixJobDetails; }
            set { Set(() => TorvalixJobDetails, ref _torvalixJobDetails, value); }
        }
        public TORVALIXDetailSummary SelectedReportItem
        {
            get { return _selectedReportItem; }
            set { Set(() => SelectedReportItem, ref _selectedReportItem, value); }
        }
        public int ChartInterval
        {
            get { return _chartInterval; }
            set { Set(() => ChartInterval, ref _chartInterval, value); }
        }
        public bool IsHighChecked
        {
            get { return _ishighChecked; }
            set { Set(() => IsHighChecked, ref _ishighChecked, value); }
        }
        public bool IsPendingChecked
        {
            get { return _isPendingChecked; }
            set { Set(() => IsPendingChecked, ref _isPendingChecked, value); }
        }
        public bool IsAllChecked
        {
            get { return _isAllChecked; }
            set { Set(() => IsAllChecked, ref _isAllChecked, value); }
        }
        public RelayCommand NavigateTORVALIXCommand
        {
            // The command is created on first access and then reused; Cleanup drops it, so a later
            // access builds a new one.
            get { return _navigateTORVALIXCommand ?? (_navigateTORVALIXCommand = new RelayCommand(NavigateToTORVALIX)); }
        }
        #endregion Properties
       
        #region Constructor
        public IXMETOROfficeSafetyAnalysisMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "IXMETOROfficeSafetyAnalysisMaxView", true)
        {
            // The handler is attached only outside design mode, so the designer never triggers
            // service calls through flag changes.
            if (!IsInDesignMode)
            {
                this.PropertyChanged += JobSafetyAnalysisMaxViewModel_PropertyChanged;
            }
        }

        #endregion Constructor
        #region Private Methods
        private void JobSafetyAnalysisMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Picking High or Pending turns All off, because All means no filter; the load
                // then uses the new flag combination.
                case "IsHighChecked":
                    if (!_refreshing)
                    {                      
                        IsAllChecked = false;
                        GetJsa(IsHighChecked, IsPendingChecked, IsAllChecked);
                    }
                    break;
                case "IsPendingChecked":
                    if (!_refreshing)
                    {
                        IsAllChecked = false;
                        GetJsa(IsHighChecked, IsPendingChecked, IsAllChecked);
                    }
                    break;
                case "IsAllChecked":
                    if (!_refreshing)
                    {
                        // Turning All on clears both filters while _refreshing is set, so those
                        // two changes don't each start their own load; turning All off just
                        // reloads with the current flags.
                        if (IsAllChecked)
                        {
                            _refreshing = true;
                            IsPendingChecked = false;
                            IsHighChecked = false;
                            _refreshing = false;
                        }

                        GetJsa(IsHighChecked, IsPendingChecked, IsAllChecked);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the busy indicator for the length of the load and holds _refreshing during it, so
        /// flag values set while data arrives don't trigger nested loads; RemoveIsBusy runs in
        /// finally whether or not PopulateChart throws.
        /// </summary>
        private async Task GetJsa(bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired, bool isAllTorvalixRequired)
        {
            AddIsBusy();
            _refreshing = true;
            try
            {
                await PopulateChart(isHighRiskTorvalixRequired, isApprovalPendingTorvalixRequired, isAllTorvalixRequired);

            }
            catch (Exception)
            {

            }


            finally
            {
                RemoveIsBusy();
            }
            _refreshing = false;
        }      
        /// <summary>
        /// Returns the larger value, and val1 when the two are equal; for example, (3, 7) gives 7
        /// and (5, 5) gives 5.
        /// </summary>
        private int GetHighest(int val1, int val2)
        {
            int returnValue = 0;
            if (val1 < val2)
                returnValue = val2;
            else returnValue = val1;

            return returnValue;
        }

        /// <summary>
        /// The navigation flags and type id default to false and 0 when no parameter was stored.
        /// The three arguments go to the service, but the local filtering below reads the current
        /// IsPendingChecked and IsHighChecked properties.
        /// </summary>
        private async Task PopulateChart(bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired, bool isAllTorvalixRequired)
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            if (_navParameter != null)
            {
                isEnteringMgmt = _navParameter.IsEnteringMgmt;
                isLeftMgmt = _navParameter.IsLeftMgmt;
                isLeavingMgmt = _navParameter.IsLeavingMgmt;
                typeId = _navParameter.TypeId;
            }
            int highest = 0;



            List<TORVALIXDetailSummary> result = await VMService.DataService.SuperintendentDashboardService.GetOfficeSafetyDashboardDetails(typeId, isHighRiskTorvalixRequired, isApprovalPendingTorvalixRequired, isAllTorvalixRequired, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedFleetId);

            if (result != null && result.Any())
            {
                // Closed-out jobs are removed by a trimmed, case-insensitive status match, so "
                // Completed " and "completed" are both dropped.
                result.RemoveAll(x => x.TorvalixStatusDescription.Trim().ToLower() == "completed" || x.TorvalixStatusDescription.Trim().ToLower() == "cancelled" || x.TorvalixStatusDescription.Trim().ToLower() == "closed");
            }


            List<TORVALIXDetailSummary> pendingList = new List<TORVALIXDetailSummary>();
            if (IsPendingChecked)
            {
                // Unlike the removal above, these status matches are trimmed but case-sensitive.
                pendingList.AddRange(result.Where(x => x.TorvalixStatusDescription.Trim() == "Approval Pending" 
                                        || x.TorvalixStatusDescription.Trim() == "Submitted for Approval"
                                        || x.TorvalixStatusDescription.Trim() == "Partial Approved" 
                                        || x.TorvalixStatusDescription.Trim() == "Pending Approved").ToList());
            }

            List<TORVALIXDetailSummary> highList = new List<TORVALIXDetailSummary>();

            if (IsHighChecked)
            {
                // A job counts as high risk when MaxRiskCount is 4 or more.
                highList.AddRange(result.Where(x => x.MaxRiskCount >= 4));
            }
            // Pending matches are added first, then high-risk ones; a job that is both pending and
            // high risk appears once from each list.
            List<TORVALIXDetailSummary> filterList = new List<TORVALIXDetailSummary>();
            if (pendingList.Any()) filterList.AddRange(pendingList);
            if (highList.Any()) filterList.AddRange(highList);
            if (filterList.Any()) result = filterList;


            // Example: with High and Pending set and 10 open jobs, of which 3 are pending and 2
            // are high risk, the grid and chart get those 5 jobs; if none match, both get empty
            // data. With All chosen (neither flag set), every open job is shown.
            TorvalixJobDetails = (IsHighChecked || IsPendingChecked) ? filterList : result;
            OfficeSafetyAnalysisData = (IsHighChecked || IsPendingChecked) ? GetGraphSummariseData(filterList) : GetGraphSummariseData(result);

            if (OfficeSafetyAnalysisData != null && OfficeSafetyAnalysisData.Any())
            {
                // The interval is clamped to at least 1 and is recalculated only when the summary
                // has rows.
                ChartInterval = Convert.ToInt32(Math.Round(highest / 25.0, MidpointRounding.AwayFromZero));
                if (ChartInterval < 1) ChartInterval = 1;
            }
        }

        /// <summary>
        /// Returns six rows in a fixed order, one per status label, and each row sets only the
        /// count property that matches its label; blank or null statuses are left out of every
        /// count. Null or empty input gives an empty list. Example: statuses Approved, Approved,
        /// Planned give Re-opened 0, Rejected 0, Approved 2, Partial Approved 0, Approval Pending
        /// 0, Planned 1.
        /// </summary>
        private List<JSAOverviewDetails> GetGraphSummariseData(List<TORVALIXDetailSummary> jobDetails)
        {
            List<JSAOverviewDetails> summary = new List<JSAOverviewDetails>();
            if (jobDetails != null && jobDetails.Any())
            {
                int highest = 0;
                int temp = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Re-opened");
                highest = GetHighest(highest, temp);
                summary.Add(new JSAOverviewDetails
                {
                    Label = "Re-opened",
                    Reopened = temp
                });
                temp = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Rejected");
                highest = GetHighest(highest, temp);
                summary.Add(new JSAOverviewDetails
                {
                    Label = "Rejected",
                    Rejected = temp
                });
                temp = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Approved");
                highest = GetHighest(highest, temp);
                summary.Add(new JSAOverviewDetails
                {
                    Label = "Approved",
                    Approved = temp
                });
                temp = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Partial Approved");
                highest = GetHighest(highest, temp);
                summary.Add(new JSAOverviewDetails
                {
                    Label = "Partial Approved",
                    PartialApproved = temp
                });
                temp = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Approval Pending");
                highest = GetHighest(highest, temp);
                summary.Add(new JSAOverviewDetails
                {
                    Label = "Approval Pending",
                    ApprovalPending = temp
                });
                temp = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Planned");
                highest = GetHighest(highest, temp);
                summary.Add(new JSAOverviewDetails
                {
                    Label = "Planned",
                    Planned = temp
                });
            }
            return summary;
        }


        private void NavigateToTORVALIX()
        {

            // Nothing happens when no row is selected; otherwise the job id, vessel id and vessel
            // name of the selected row are passed on.
            if (SelectedReportItem != null)
            {
                VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToTORVALIXStartView(new TorvalixNavigationParameter
                {
                    JobId = SelectedReportItem.JobDetailsId,
                    VesselId = SelectedReportItem.VesselId,
                    VesselName = SelectedReportItem.VesselName
                });
            }
        }
        #endregion Private Methods


        #region Overriden Methods
        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Any parameter is stored, but data is loaded only when the ViewKey matches this view, and
        /// base.Refresh runs either way. _refreshing stays set across the flag assignments and the
        /// awaited load, so the handler starts no loads of its own. Tab index 0 selects High only,
        /// 1 selects Pending only, 2 selects All only, and no tab index sets all three.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            _navParameter = parameter;
            _refreshing = true;
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("IXMETOROfficeSafetyAnalysisMaxView"))
            {
                _selectedFleetId = parameter.SelectedFilterId;
                IsHighChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 0 : true;
                IsPendingChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 1 : true;
                IsAllChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 2 : true;
                await GetJsa(IsHighChecked, IsPendingChecked, IsAllChecked);
            }
            base.Refresh(parameter);
            _refreshing = false;
        }

        public override void Cleanup()
        {
            // The handler is detached first. The lists are then cleared in place before their
            // references are dropped, so anything still holding the same list instance sees it
            // empty.
            this.PropertyChanged -= JobSafetyAnalysisMaxViewModel_PropertyChanged;
            _navigateTORVALIXCommand = null;
            _navParameter = null;
            SelectedReportItem = null;
            if (OfficeSafetyAnalysisData != null)
            {
                OfficeSafetyAnalysisData.Clear();
                OfficeSafetyAnalysisData = null;
            }
            if (TorvalixJobDetails != null)
            {
                TorvalixJobDetails.Clear();
                TorvalixJobDetails = null;
            }
            base.Cleanup();
        }

        #endregion Overriden Methods
    }
}
