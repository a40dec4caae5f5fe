/*
 * Turns job safety analysis records from the superintendent dashboard service into a chart of
 * counts per status and a row list the user can open in the JSA module. Refresh stores the
 * navigation parameter, sets the five filter flags from the tab index and runs one load. After
 * that, changes to three of the flags start new loads through the PropertyChanged handler. The
 * _refreshing and _reloadRequested fields keep loads from overlapping: a change made while a load
 * runs only sets a flag, and the running loop loads again. JsaJobDetailViewModel wraps each record
 * as one row.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.JSA
{
	public class JobSafetyAnalysisMaxViewModel : TileViewModel
	{
		/// <summary>
		/// Last parameter passed to Refresh, kept even when its ViewKey does not match;
		/// PopulateChart reads the type id and the three management flags from it, or uses false
		/// and 0 when it is null.
		/// </summary>
		private DashboardContentParameters _navParameter;

		/// <summary>
		/// Fleet id sent with every load; it is only set when Refresh gets a matching ViewKey.
		/// </summary>
		private string _selectedFleetId;

		#region Objects
		private List<JSAOverviewDetails> _jobSafetyAnalysisData;

		public List<JSAOverviewDetails> JobSafetyAnalysisData
		{
			get => _jobSafetyAnalysisData;
			set => Set(() => JobSafetyAnalysisData, ref _jobSafetyAnalysisData, value);
		}
		#endregion
		private List<JsaJobDetailViewModel> _jsaJobDetails;

		public List<JsaJobDetailViewModel> JsaJobDetails
		{
			get => _jsaJobDetails;
			set => Set(() => JsaJobDetails, ref _jsaJobDetails, value);
		}

		private JsaJobDetailViewModel _selectedReportItem;
		public JsaJobDetailViewModel SelectedReportItem
		{
			get => _selectedReportItem;
			set => Set(() => SelectedReportItem, ref _selectedReportItem, value);
		}

		private int _chartInterval;
		public int ChartInterval
		{
			get => _chartInterval;
			set => Set(() => ChartInterval, ref _chartInterval, value);
		}

		#region Bindings
		private bool _ishighChecked = true;
		public bool IsHighChecked
		{
			get => _ishighChecked;
			set => Set(() => IsHighChecked, ref _ishighChecked, value);
		}

		private bool _isPendingChecked = true;
		public bool IsPendingChecked
		{
			get => _isPendingChecked;
			set => Set(() => IsPendingChecked, ref _isPendingChecked, value);
		}

		private bool _isVesselApprovalChecked = true;
		public bool IsVesselApprovalChecked
		{
			get => _isVesselApprovalChecked;
			set => Set(() => IsVesselApprovalChecked, ref _isVesselApprovalChecked, value);
		}

		private bool _isReopenedChecked = true;
		public bool IsReopenedChecked
		{
			get => _isReopenedChecked;
			set => Set(() => IsReopenedChecked, ref _isReopenedChecked, value);
		}

		private bool _isReducedRiskChecked = true;
		public bool IsReducedRiskChecked
		{
			get => _isReducedRiskChecked;
			set => Set(() => IsReducedRiskChecked, ref _isReducedRiskChecked, value);
		}
		#endregion

		/// <summary>
		/// True while a load, or Refresh setting the flags, is under way; the PropertyChanged
		/// handler then only marks a reload as needed.
		/// </summary>
		bool _refreshing;

		/// <summary>
		/// Set by the PropertyChanged handler during a load so that the loop in GetJsa runs
		/// PopulateChart once more.
		/// </summary>
		bool _reloadRequested;

		#region Commands
		private RelayCommand _navigateJSACommand;
		public RelayCommand NavigateJSACommand
		{
			get => _navigateJSACommand ?? (_navigateJSACommand = new RelayCommand(NavigateToJSA));
		}

		#endregion

		#region Constructor

		/// <summary>
		/// The flag handler is only attached at run time, so in the designer changing a flag never
		/// starts a load.
		/// </summary>
		public JobSafetyAnalysisMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "JobSafetyAnalysisMaxView", true)
		{
			if (!IsInDesignMode)
			{
				PropertyChanged += JobSafetyAnalysisMaxViewModel_PropertyChanged;
			}
		}

		/// <summary>
		/// Only High, Pending and VesselApproval cause a reload; changes to Reopened or ReducedRisk
		/// are seen only at the next load. MvvmLight's Set raises PropertyChanged only when the
		/// value really changes, so setting a flag to the same value does nothing.
		/// </summary>
		private void JobSafetyAnalysisMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(IsHighChecked):
				case nameof(IsPendingChecked):
				case nameof(IsVesselApprovalChecked):
					{
						if (!_refreshing)
						{
							GetJsa();
						}
						else
						{
							_reloadRequested = true;
						}
						break;
					}
			}
		}
		#endregion Constructor

		#region Methods
		/// <summary>
		/// Marks the tile busy and calls PopulateChart again as long as a flag changed during the
		/// previous pass. _reloadRequested is cleared at the start of each pass, so a change that
		/// comes during a pass leads to exactly one more pass.
		/// </summary>
		private async Task GetJsa()
		{
			AddIsBusy();
			_refreshing = true;
			try
			{
				do
				{
					_reloadRequested = false;
					await PopulateChart();
				} while (_reloadRequested);
			}
			catch (System.Exception)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// This runs only after the awaited load ends, so filter changes made during a load are
			// picked up by the loop above instead of starting a parallel one.
			_refreshing = false;
		}

		/// <summary>
		/// Returns the larger value; when the two are equal it returns val1.
		/// </summary>
		private int GetHighest(int val1, int val2)
		{
			int value = 0;

			if(val1<val2)
				value = val2;
			else
				value = val1;

			return value;
		}

		/// <summary>
		/// Works out the query from the navigation parameter and the flags, loads the records,
		/// builds the rows and the chart data, and sets the chart step.
		/// </summary>
		private async Task PopulateChart()
		{
			bool isEnteringMgmt = false;
			bool isLeftMgmt = false;
			bool isLeavingMgmt = false;
			int typeId = 0;

			int riskType = 0;

			if (_navParameter != null)
			{
				isEnteringMgmt = _navParameter.IsEnteringMgmt;
				isLeftMgmt = _navParameter.IsLeftMgmt;
				isLeavingMgmt = _navParameter.IsLeavingMgmt;
				typeId = _navParameter.TypeId;
			}

			// The later rules override the earlier ones: High alone gives 1, Pending alone 2, both
			// 3, Reopened gives 4 whatever else is set, ReducedRisk gives 5, and nothing set gives
			// 0. With every flag true, as Refresh sets them when no tab index is given, the result
			// is 5.
			riskType = IsPendingChecked ? 2 : (IsHighChecked ? 1 : 0);
			riskType = (IsPendingChecked && IsHighChecked) ? 3 : riskType;
			riskType = IsReopenedChecked ? 4 : riskType;
			riskType = IsReducedRiskChecked ? 5 : riskType;

			List<JSAOverviewDetails> summaries = new List<JSAOverviewDetails>();
			int highest = 0;

			var result = await VMService.DataService.SuperintendentDashboardService.GetJobSafetyDashboardOverviewDetailsV2(GetCurrentCancellationToken(), typeId, riskType, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedFleetId);

			if (result != null)
			{
				// Keeps only records with the status "Approval Pending". The row list and the
				// chart are both built from this filtered list.
				if (IsVesselApprovalChecked)
					result = result.Where(x => x.Status == "Approval Pending").ToList();

				JsaJobDetails = new List<JsaJobDetailViewModel>(result.Select(x => new JsaJobDetailViewModel(x)).ToList());
			}

			JobSafetyAnalysisData = IsHighChecked || IsPendingChecked ? GetGraphSummariseData(result) : GetGraphSummariseData(result);

			if (JobSafetyAnalysisData != null && JobSafetyAnalysisData.Any())
			{
				// The step is the value divided by 25 and rounded half away from zero, but never
				// below 1; for example 60 / 25 = 2.4 gives 2.
				ChartInterval = Convert.ToInt32(Math.Round(highest / 25.0d, MidpointRounding.AwayFromZero));
				if (ChartInterval < 1)
					ChartInterval = 1;
			}

		}

		/// <summary>
		/// Builds five entries in a fixed order (Approval Pending, Office Approval Pending,
		/// Planned, Approved, Reopened). Each entry sets its Label and only its own count property,
		/// found by an exact match on Status. Null or empty input gives an empty list, not null.
		/// </summary>
		private List<JSAOverviewDetails> GetGraphSummariseData(List<JobSafetyAnalysisDashboardDetails> jobDetails)
		{
			List<JSAOverviewDetails> summariseData = new List<JSAOverviewDetails>();

			if (jobDetails != null && jobDetails.Any())
			{
				var approvalRequired = jobDetails.Count(x => x.Status == "Approval Pending");
				int highest = 0;
				highest = GetHighest(highest, approvalRequired);

				summariseData.Add(new JSAOverviewDetails
				{
					Label = "Approval Pending",
					ApprovalPending = approvalRequired
				});

				approvalRequired = jobDetails.Count(x => x.Status == "Office Approval Pending");
				highest = GetHighest(highest, approvalRequired);

				summariseData.Add(new JSAOverviewDetails
				{
					Label = "Office Approval Pending",
					OfficeApprovalPending = approvalRequired
				});

				approvalRequired = jobDetails.Count(x => x.Status == "Planned");
				highest = GetHighest(highest, approvalRequired);

				summariseData.Add(new JSAOverviewDetails
				{
					Label = "Planned",
					Planned = approvalRequired
				});


				approvalRequired = jobDetails.Count(x => x.Status == "Approved");
				highest = GetHighest(highest, approvalRequired);

				summariseData.Add(new JSAOverviewDetails
				{
					Label = "Approved",
					Approved = approvalRequired
				});

				approvalRequired = jobDetails.Count(x => x.Status == "Reopened");
				highest = GetHighest(highest, approvalRequired);

				summariseData.Add(new JSAOverviewDetails
				{
					Label = "Reopened",
					Reopened = approvalRequired
				});
			}

			return summariseData;
		}
		#endregion Methods

		#region
		/// <summary>
		/// Does nothing when no row is selected. Otherwise it sends the selected row's vessel, job
		/// and estimated date range to the JSA module as a key/value dictionary.
		/// </summary>
		private void NavigateToJSA()
		{
			if (SelectedReportItem != null)
			{
				List<JSAStatus> jsaStatusList = new List<JSAStatus>();
				var keyValue = new Dictionary<string, object>();
				keyValue.Add("VesselId", SelectedReportItem.VesselId);
				keyValue.Add("IsVesselClickedKey", false);
				// A null or blank name is sent as an empty string, so the key is always there.
				keyValue.Add("VesselName", !string.IsNullOrWhiteSpace(SelectedReportItem.VesselName) ? SelectedReportItem.VesselName : string.Empty);
				keyValue.Add("IsFromVesselDashboard", true);
				keyValue.Add("JobId", SelectedReportItem.JobId);
				keyValue.Add("FromDate", SelectedReportItem.EstimatedStartDate);
				keyValue.Add("ToDate", SelectedReportItem.EstimatedEndDate);
				// The RiskReduced and JSAStatusList keys are only added when their flag is set, so
				// the JSA view gets no such key otherwise.
				if (IsReducedRiskChecked)
				{
					keyValue.Add("RiskReduced", true);
				}
				if (IsReopenedChecked)
				{
					jsaStatusList.Add(JSAStatus.ReOpened);
					keyValue["JSAStatusList"] = jsaStatusList;
				}
				VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(keyValue);
			}
		}
		#endregion
		#region Events
		public override void Initialise()
		{
			base.Initialise();
		}

		/// <summary>
		/// async void, so callers do not wait for the load. The flags are set while _refreshing is
		/// true. Their change events only raise _reloadRequested, and GetJsa clears that at the
		/// start of its first pass, so setting the tab gives a single load.
		/// </summary>
		public override async void Refresh(DashboardContentParameters parameter)
		{
			_navParameter = parameter;

			_refreshing = true;
			if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey))
			{
				if (parameter.ViewKey.Equals("JobSafetyAnalysisMaxView"))
				{
					_selectedFleetId = parameter.SelectedIdenetifier;
					// A tab index turns on only the flag at that position (0 High through 4
					// ReducedRisk); with no index all five are on.
					IsHighChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 0 : true;
					IsPendingChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 1 : true;
					IsVesselApprovalChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 2 : true;
					IsReopenedChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 3 : true;
					IsReducedRiskChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 4 : true;
					await GetJsa();
				}
			}
			// Runs only after the awaited load has finished, and only then is _refreshing cleared.
			base.Refresh(parameter);
			_refreshing = false;
		}

		/// <summary>
		/// Detaches the flag handler first, so clearing the properties below cannot start a load.
		/// It also empties the lists and cleans up the selected row.
		/// </summary>
		public override void Cleanup()
		{
			PropertyChanged -= JobSafetyAnalysisMaxViewModel_PropertyChanged;
			_navParameter = null;
			_navigateJSACommand = null;
			if (JobSafetyAnalysisData != null)
			{
				JobSafetyAnalysisData.Clear();
				JobSafetyAnalysisData = null;
			}
			if (JsaJobDetails != null)
			{
				JsaJobDetails.Clear();
				JsaJobDetails = null;
			}
			if (SelectedReportItem != null)
			{
				SelectedReportItem.Cleanup();
				SelectedReportItem = null;
			}
			base.Cleanup();
		}
		#endregion
	}
	/// <summary>
	/// One grid row copied from a service record. Only JobNumber raises change notifications; the
	/// other properties are plain auto-properties set once in the constructor.
	/// </summary>
	public class JsaJobDetailViewModel : BaseViewModel
	{
		public JsaJobDetailViewModel(JobSafetyAnalysisDashboardDetails entity)
		{
			// A null entity leaves every property at its default, including a null JobNumber.
			if (entity != null)
			{
				CreatorRoleIdentifier = entity.CreatorRoleIdentifier;
				PgrId = entity.PgrId;
				RefNumber = entity.RefNumber;
				UpdatedSite = entity.UpdatedSite;
				JobName = entity.JobName;
				Status = entity.Status;
				RiskFactorDescription = entity.RiskFactorDescription;
				RiskFactor = entity.RiskFactor;
				EstimatedEndDate = entity.EstimatedEndDate;
				EstimatedStartDate = entity.EstimatedStartDate;
				JobTypeId = entity.JobTypeId;
				JobType = entity.JobType;
				JobId = entity.JobId;
				TechFleetName = entity.TechFleetName;
				VesselName = entity.VesselName;
				VesselId = entity.VesselId;
				IsCriticalOperation = entity.IsCriticalOperation;
				CompletedDate = entity.CompletedDate;
				// Joins site and reference number, for example site "A" and RefNumber 12 give "A -
				// 12".
				JobNumber = UpdatedSite + " - " + RefNumber;
				ReopenReason = entity.ReOpenedReason;
			}
		}
		private string _jobNumber;
		public string CreatorRoleIdentifier { get; set; }

		public string PgrId { get; set; }

		public int RefNumber { get; set; }

		public string UpdatedSite { get; set; }

		public string JobName { get; set; }

		public string Status { get; set; }

		public string RiskFactorDescription { get; set; }

		public int RiskFactor { get; set; }

		public DateTime EstimatedEndDate { get; set; }

		public DateTime EstimatedStartDate { get; set; }

		public string JobTypeId { get; set; }

		public string JobType { get; set; }

		public string JobId { get; set; }

		public string VesselName { get; set; }

		public string TechFleetName { get; set; }

		public string VesselId { get; set; }

		public bool? IsCriticalOperation { get; set; }

		public DateTime? CompletedDate { get; set; }

		public string JobNumber { get => _jobNumber; set => Set(() => JobNumber, ref _jobNumber, value); }

		public string ReopenReason { get; set; }
	}

}
