/*
 * Loads a fleet's office safety-analysis jobs from the dashboard data service, filters them by the
 * high-risk and approval-pending checkboxes, and publishes both a job list and per-status chart
 * rows. Refresh takes the fleet identifier and tab index from the navigation parameter, sets the
 * checkboxes, and awaits GetJsa, which runs PopulateChart in a loop. A checkbox change made
 * outside a load starts GetJsa directly. A change made during a load only sets a flag, so the
 * running loop loads once more. Running the navigation command opens the selected job in the crew
 * risk-assessment module, and Cleanup detaches the handler and drops the data.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom.OfficeSafetyAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;


namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeSafetyAnalysis
{
    public class OfficeSafetyAnalysisMaxViewModel : TileViewModel
    {
        #region Variable declarations

        /// <summary>
        /// Last parameter given to Refresh; PopulateChart reads the three management flags and the
        /// type id from it, or uses false and 0 when it is null.
        /// </summary>
        private DashboardContentParameters _navParameter;
        private string _selectedFleetId;
        /// <summary>
        /// True while Refresh or GetJsa runs; while it is set, checkbox changes mark
        /// _reloadRequested instead of starting a second load alongside the first.
        /// </summary>
        private bool _refreshing;
        /// <summary>
        /// Set by the property handler during a load and cleared when each loop pass in GetJsa
        /// begins, so only changes made after a pass starts cause another pass.
        /// </summary>
        private bool _reloadRequested;
        private List<JSAOverviewDetails> _officeSafetyAnalysisData;
        private List<TORVALIXDetailSummary> _torvalixJobDetails;
        /// <summary>
        /// Both filters start checked, which matches a Refresh whose tab index is null.
        /// </summary>
        private bool _ishighChecked = true;
        private bool _isPendingChecked = true;
        private TORVALIXDetailSummary _selectedReportItem;
        private int _chartInterval;
        private RelayCommand _navigateTORVALIXCommand;
        #endregion //Variable declarations

        #region Public properties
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

        #endregion //Public properties

        #region Data context wrapper properties
        public RelayCommand NavigateTORVALIXCommand
        {
            get
            {
                // Created on first read and then reused; Cleanup nulls the field, so a later read
                // builds a new command.
                return _navigateTORVALIXCommand ?? (_navigateTORVALIXCommand = new RelayCommand(NavigateToTORVALIX));
            }
        }

        #endregion // Data context wrapper properties
        #region Constructor
        public OfficeSafetyAnalysisMaxViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "OfficeSafetyAnalysisMaxView", true)
        {
            // In design mode the handler is never attached, so checkbox changes start no loads.
            if (IsInDesignMode)
                return;
            PropertyChanged += JobSafetyAnalysisMaxViewModel_PropertyChanged;
        }
        #endregion //Constructor

        #region Private methods
        /// <summary>
        /// Re-queries whenever either filter checkbox changes; a change made while a load runs is
        /// loaded when that load ends, so setting both flags in Refresh does not trigger two extra
        /// loads.
        /// </summary>
        void JobSafetyAnalysisMaxViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsHighChecked":
                case "IsPendingChecked":
                    // GetJsa is started without being awaited. It sets _refreshing before its
                    // first await, so any further change during that load takes the else branch.
                    if (!_refreshing)
                        GetJsa(IsHighChecked, IsPendingChecked);
                    else
                        _reloadRequested = true;
                    break;
            }
        }

        /// <summary>
        /// The arguments apply to the first pass only; later passes read the checkboxes again.
        /// AddIsBusy and RemoveIsBusy stay paired through finally even when a load throws.
        /// </summary>
        private async Task GetJsa(bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired)
        {
            AddIsBusy();
            _refreshing = true;
            try
            {
                do
                {
                    _reloadRequested = false;
                    await PopulateChart(isHighRiskTorvalixRequired, isApprovalPendingTorvalixRequired);
                    // A filter changed during the load is loaded again with the boxes as they are now.
                    isHighRiskTorvalixRequired = IsHighChecked;
                    isApprovalPendingTorvalixRequired = IsPendingChecked;
                } while (_reloadRequested);
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Cleared only after the loop ends, so the next checkbox change starts a fresh load.
            _refreshing = false;
        }

        /// <summary>
        /// Returns the larger of the two values; on a tie it returns val1, which is the same
        /// number.
        /// </summary>
        private int GetHighest(int val1,int val2)
        {
            int highest = 0;

            if (val1 < val2)
                highest = val2;
            else
                highest = val1;

            return highest;
        }

        /// <summary>
        /// The two arguments are used only in the service call; the pending and high filters below
        /// read the IsPendingChecked and IsHighChecked properties as they are when those lines run.
        /// </summary>
        private async Task PopulateChart(bool isHighRiskTorvalixRequired, bool isApprovalPendingTorvalixRequired)
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;

            // Without a navigation parameter, the service is queried with all three management
            // flags false and a type id of 0.
            if (_navParameter != null)
            {
                isEnteringMgmt = _navParameter.IsEnteringMgmt;
                isLeftMgmt = _navParameter.IsLeftMgmt;
                isLeavingMgmt = _navParameter.IsLeavingMgmt;
                typeId = _navParameter.TypeId;
            }

            var summaries = new List<JSAOverviewDetails>();
            int highest = 0;

            var result = await VMService.DataService.SuperintendentDashboardService.GetOfficeSafetyDashboardDetails(typeId, isHighRiskTorvalixRequired, isApprovalPendingTorvalixRequired, false, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedFleetId);

            if (result != null && result.Any())
            {
                // Status text is compared trimmed and lower-case, so "Closed " and "closed" are
                // both removed. Items with no status are kept.
                result.RemoveAll(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && (x.TorvalixStatusDescription.Trim().ToLower() == "completed" || x.TorvalixStatusDescription.Trim().ToLower() == "cancelled" || x.TorvalixStatusDescription.Trim().ToLower() == "closed"));
            }

            // filter pending 
            var pendingList = new List<TORVALIXDetailSummary>();
            // A status must equal one of four texts exactly after trimming, with case kept, so
            // "approval pending" is not picked up. A null result leaves the list empty.
            if (IsPendingChecked == true && result != null)
            {
                pendingList.AddRange(result.Where(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && (x.TorvalixStatusDescription.Trim() == "Approval Pending" || x.TorvalixStatusDescription.Trim() == "Submitted for Approval" || x.TorvalixStatusDescription.Trim() == "Partial Approved" || x.TorvalixStatusDescription.Trim() == "Pending Approved")).ToList());
            }

            // filter high

            var highList = new List<TORVALIXDetailSummary>();
            if (IsHighChecked == true && result != null)
            {
                // A job counts as high risk when MaxRiskCount is 4 or more, so a value of 3 is
                // left out.
                highList.AddRange(result.Where(x => x.MaxRiskCount >= 4));
            }

            // Pending items are added first, then high-risk ones. An item that is both is listed
            // and counted once.
            var filterList = new List<TORVALIXDetailSummary>();

            if (pendingList.Any())
                filterList.AddRange(pendingList);

            // Except compares by the item type's default equality and yields each remaining item
            // only once.
            if (highList.Any())
                filterList.AddRange(highList.Except(pendingList));

            // When nothing matched, result keeps the service rows. That matters only when both
            // boxes are unchecked, because with either box checked the next two lines use
            // filterList even when it is empty.
            if (filterList.Any())
                result = filterList;

            // Example: with only High checked and no job at risk 4 or more, the job list and chart
            // rows are empty rather than showing all open jobs.
            TorvalixJobDetails = (IsHighChecked == true || IsPendingChecked == true) ? filterList : result;

            OfficeSafetyAnalysisData = (IsHighChecked == true || IsPendingChecked == true) ? GetGraphSummariseData(filterList) : GetGraphSummariseData(result);

            // The interval is set only when summary rows exist. It is highest divided by 25,
            // rounded with midpoints away from zero (2.5 becomes 3, not 2), and raised to 1 if it
            // falls below 1.
            if (OfficeSafetyAnalysisData != null && OfficeSafetyAnalysisData.Any())
            {
                ChartInterval = Convert.ToInt32(Math.Round((highest / 25d), MidpointRounding.AwayFromZero));

                if (ChartInterval < 1)
                    ChartInterval = 1;
            }

        }

        /// <summary>
        /// Builds six rows in a fixed order: Re-opened, Rejected, Approved, Partial Approved,
        /// Approval Pending, Planned. Each row fills only its own count property and is added even
        /// when its count is 0. Statuses match trimmed with case kept, so jobs with other statuses,
        /// such as "Submitted for Approval", appear in the job list but in no row. A null or empty
        /// input gives an empty list.
        /// </summary>
        private List<JSAOverviewDetails> GetGraphSummariseData(List<TORVALIXDetailSummary> jobDetails)
        {
            var seriesList = new List<JSAOverviewDetails>();
            if (jobDetails != null && jobDetails.Any())
            {
                int highest = 0;

                int countData = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Re-opened");
                highest = GetHighest(highest, countData);
                seriesList.Add(new JSAOverviewDetails { Label = "Re-opened", Reopened = countData });

                countData = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Rejected");
                highest = GetHighest(highest, countData);
                seriesList.Add(new JSAOverviewDetails { Label = "Rejected", Rejected = countData });

                countData = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Approved");
                highest = GetHighest(highest, countData);
                seriesList.Add(new JSAOverviewDetails { Label = "Approved", Approved = countData });

                countData = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Partial Approved");
                highest = GetHighest(highest, countData);
                seriesList.Add(new JSAOverviewDetails { Label = "Partial Approved", PartialApproved = countData });

                countData = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Approval Pending");
                highest = GetHighest(highest, countData);
                seriesList.Add(new JSAOverviewDetails { Label = "Approval Pending", ApprovalPending = countData });

                countData = jobDetails.Count(x => !string.IsNullOrWhiteSpace(x.TorvalixStatusDescription) && x.TorvalixStatusDescription.Trim() == "Planned");
                highest = GetHighest(highest, countData);
                seriesList.Add(new JSAOverviewDetails { Label = "Planned", Planned = countData });
            }

            return seriesList;
        }

        private void NavigateToTORVALIX()
        {
            // With no selected item, the command does nothing.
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
        #endregion //Private methods

        #region Overriding methods

        public override void Initialise()
        {
            base.Initialise();

        }

        /// <summary>
        /// As async void, callers cannot await the load. When the view key matches, base.Refresh
        /// runs only after GetJsa finishes.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            _navParameter = parameter;
            // Set before the checkboxes are assigned so their change notifications only mark a
            // reload rather than starting loads of their own.
            _refreshing = true;

            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("OfficeSafetyAnalysisMaxView"))
            {
                // Passed to the service as the fleet id on this load and on every later
                // checkbox-driven load.
                _selectedFleetId = parameter.SelectedIdenetifier;
                
                // A null tab index checks both boxes, 0 checks only High, and 1 checks only
                // Pending. Any other value unchecks both, so the job list shows every job not
                // completed, cancelled or closed.
                IsHighChecked = parameter.TabIndex == null || parameter.TabIndex == 0;
                IsPendingChecked = parameter.TabIndex == null || parameter.TabIndex == 1;

                await GetJsa(IsHighChecked, IsPendingChecked);
            }

            base.Refresh(parameter);
            _refreshing = false;

        }

        public override void Cleanup()
        {
            // Detached first so that no checkbox change after Cleanup starts a load.
            PropertyChanged -= JobSafetyAnalysisMaxViewModel_PropertyChanged;
            _navigateTORVALIXCommand = null;
            _navParameter = null;
            _navigateTORVALIXCommand = null;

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

            if (SelectedReportItem != null)
            {
                SelectedReportItem = null;
            }

            base.Cleanup();


        }
        #endregion //Overriding methods

    }
}
