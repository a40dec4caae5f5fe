/*
 * Backs the enlarged job safety analysis (JSA) view. Refresh turns the tab index into a set of
 * filter flags and then loads data through GetJSAs. PopulateChart derives a risk type from those
 * flags, fetches JSA details from the superintendent dashboard service, and filters and wraps them
 * as JsaJobDetails. It then builds JSAVesselData, which holds counts per vessel or per status. The
 * _refreshing flag stops the property-changed handler from reacting to flag changes that Refresh
 * or the handler itself makes. NavigateJSACommand opens the JSA module for SelectedReportItem.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc
{
public class IXMETORJobSafetyAnalysisMaxViewModel : TileViewModel
{
/// <summary>
/// Fleet id taken from the refresh parameter and passed unchanged to the service call.
/// </summary>
private string _selectedFleetId;
private DashboardContentParameters _navParameter;
/// <summary>
/// Re-entrancy guard shared by Refresh and the property-changed handler.
/// </summary>
private bool _refreshing;

private bool _isAllVessels = true;
public bool IsAllVessels
{
get
{
return _isAllVessels;
}
set
{
Set(() => IsAllVessels, ref _isAllVessels, value);
}
}
private List<JSAOverviewDetails>_jsaVesselData;
public List<JSAOverviewDetails>JSAVesselData
{
get
{
return _jsaVesselData;
}
set
{
Set(() => JSAVesselData, ref _jsaVesselData, value);
}
}

private List<JsaJobDetailViewModel> _jsaJobDetails;

public List<JsaJobDetailViewModel> JsaJobDetails
{
get { return _jsaJobDetails; }
set
{
Set(() => JsaJobDetails, ref _jsaJobDetails, value);
}
}

JsaJobDetailViewModel _selectedReportItem;
public JsaJobDetailViewModel SelectedReportItem
{
get
{
return _selectedReportItem;
}

set
{
Set(() => SelectedReportItem, ref _selectedReportItem, value);
}
}

int _chartInterval;
public int ChartInterval
{
get
{
return _chartInterval;
}

set
{
Set(() => ChartInterval, ref _chartInterval, value);
}
}

private bool _isHighChecked = true;
public bool IsHighChecked
{
get
{
return _isHighChecked;
}
set
{
Set(() => IsHighChecked, ref _isHighChecked, value);
}
}
private bool _isPOAChecked = true;
public bool IsPOAChecked
{
get
{
return _isPOAChecked;
}
set
{
Set(() => IsPOAChecked, ref _isPOAChecked, value);
}
}
private bool _isAllChecked = true;
public bool IsAllChecked
{
get
{
return _isAllChecked;
}
set
{
Set(() => IsAllChecked, ref _isAllChecked, value);
}
}
private bool _isVesselApprovalChecked = true;
public bool IsVesselApprovalChecked
{
get
{
return _isVesselApprovalChecked;
}
set
{
Set(() => IsVesselApprovalChecked, ref _isVesselApprovalChecked, value);
}
}

private bool _isReopenedChecked = true;
public bool IsReopenedChecked
{
get
{
return _isReopenedChecked;
}
set
{
Set(() => IsReopenedChecked, ref _isReopenedChecked, value);
}
}

private bool _isReducedRiskChecked = true;
public bool IsReducedRiskChecked
{
get
{
return _isReducedRiskChecked;
}
set
{
Set(() => IsReducedRiskChecked, ref _isReducedRiskChecked, value);
}
}

private RelayCommand _navigateJSACommand;

public RelayCommand NavigateJSACommand
{
get
{
// The command is created lazily; Cleanup nulls it, so a later access builds a new one.
return _navigateJSACommand ?? (_navigateJSACommand = new RelayCommand(() => NavigateToJSA()));
}
}
/// <summary>
/// Initializes a new instance of the <see cref="IXMETORJobSafetyAnalysisMaxViewModel" /> class.
/// </summary>
/// <param name="eventAggregator">The event aggregator</param>
public IXMETORJobSafetyAnalysisMaxViewModel(IEventAggregator eventAggregator)
: base(eventAggregator, "IXMETORJobSafetyAnalysisMaxView", true)
{
// The handler is attached only at runtime, so design-time flag values never start a data load.
if (!IsInDesignMode)
{

this.PropertyChanged += HazardousOccurrencesMaxViewModel_PropertyChanged;
}
}
/// <summary>
/// Makes "All" exclusive of High, POA and vessel approval, then reloads. Setting _refreshing first
/// means the flag changes made here do not re-enter this handler. GetJSAs is not awaited, so the
/// guard covers only its work up to its first await. This switch has no case for IsReopenedChecked
/// or IsReducedRiskChecked.
/// </summary>
private void HazardousOccurrencesMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
{
switch (e.PropertyName)
{
case "IsHighChecked":
if (!_refreshing)
{
_refreshing = true;
if (IsHighChecked)
IsAllChecked = false;
GetJSAs();
_refreshing = false;
}
break;
case "IsPOAChecked":
if (!_refreshing)
{
_refreshing = true;
if (IsPOAChecked)
IsAllChecked = false;
GetJSAs();
_refreshing = false;
}
break;
case "IsAllChecked":
if (!_refreshing)
{
_refreshing = true;
if (IsAllChecked)
{
IsPOAChecked = false;
IsHighChecked = false;
IsVesselApprovalChecked = false;
}
GetJSAs();
_refreshing = false;
}
break;
case "IsVesselApprovalChecked":
if (!_refreshing)
{
_refreshing = true;
if (IsVesselApprovalChecked)
IsAllChecked = false;
GetJSAs();
_refreshing = false;
}
break;

}
}

private async Task GetJSAs()
{
// Every AddIsBusy is matched by the RemoveIsBusy in the finally block, even when loading throws.
AddIsBusy();
try
{
// Uses the base ParameterType, so a particular-fleet query switches the view out of all-vessels
// mode.
IsAllVessels = !(ParameterType == QueryParameterType.PARTICULAR_FLEET);
await PopulateChart();

}
catch (Exception ex)
{
// Errors are logged and not rethrown, so a failed load leaves the previous chart and list in
// place.
VMService.LoggerService.Error("An error occurred populating the JSA chart.", ex.Message, ex, false, "");
}
finally
{
RemoveIsBusy();
}
}
/// <summary>
/// Returns the reports as a new collection, newest ReportDate first.
/// </summary>
private SpecialisedObservableCollection<HazOcsReport> FilterHazOcs(List<HazOcsReport> result)
{
SpecialisedObservableCollection<HazOcsReport> data = new SpecialisedObservableCollection<HazOcsReport>(result.OrderByDescending(x => x.ReportDate));
return data;
}

private async Task PopulateChart()
{
List<JSAOverviewDetails> summaries = new List<JSAOverviewDetails>();
bool isEnteringMgmt = false, isLeftMgmt = false, isLeavingMgmt = false;
int typeId = 0, riskType = 0;
if (_navParameter != null)
{
isEnteringMgmt = _navParameter.IsEnteringMgmt;
isLeftMgmt = _navParameter.IsLeftMgmt;
isLeavingMgmt = _navParameter.IsLeavingMgmt;
typeId = _navParameter.TypeId;
this.SelectedId = this._navParameter.SelectedFilterId;
}

List<JobSafetyAnalysisDashboardDetails> res = new List<JobSafetyAnalysisDashboardDetails>();
// Reset before the fetch so an empty or null result shows zero counts rather than stale rows.
JsaJobDetails = new List<JsaJobDetailViewModel>();

// Precedence runs from lowest to highest: High gives 1, POA gives 2, both give 3, Reopened gives
// 4, and ReducedRisk gives 5, each overriding the ones before it. For example, POA and High with
// nothing else checked gives 3, but adding Reopened gives 4.
riskType = IsPOAChecked ? 2 : IsHighChecked ? 1 : 0;
riskType = (IsPOAChecked && IsHighChecked) ? 3 : riskType;
riskType = IsReopenedChecked ? 4 : riskType;
riskType = IsReducedRiskChecked ? 5 : riskType;
res = await VMService.DataService.SuperintendentDashboardService.GetJobSafetyDashboardOverviewDetailsV2(GetCurrentCancellationToken(), typeId, riskType, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedFleetId);

// The vessel-approval flag narrows results to "Approval Pending" before they are wrapped.
if (res != null && IsVesselApprovalChecked) res = res.Where(x => x.Status == "Approval Pending").ToList();

// Only a non-empty result replaces the empty list set above.
if (res != null && res.Any())
{
JsaJobDetails = new List<JsaJobDetailViewModel>(from result in res
select new JsaJobDetailViewModel(result)).ToList();
}

// High takes precedence: when both High and POA are checked, only RiskFactor >= 4 is applied, not
// the office-approval status filter.
if (IsHighChecked) JsaJobDetails = JsaJobDetails.Where(x => x.RiskFactor >= 4).ToList();
else if (IsPOAChecked) JsaJobDetails = JsaJobDetails.Where(x => x.Status == "Office Approval Pending").ToList();

// Per-vessel rows are built only when a navigation parameter exists and is not a particular-fleet
// query. Otherwise the five fixed status rows below are used.
if (_navParameter != null && _navParameter.ParameterType != QueryParameterType.PARTICULAR_FLEET)
{
// GroupBy yields each distinct vessel name once, in order of first appearance. Each name becomes
// one row with its five status counts, matched exactly.
using (var vesselGroup = JsaJobDetails.GroupBy(x => x.VesselName).Select(x => x.Key).GetEnumerator())
{
while (vesselGroup.MoveNext())
{
string vessel = vesselGroup.Current;
var result = JsaJobDetails.Where(x => x.VesselName == vessel).ToList();
JSAOverviewDetails JSADetailsCount = new JSAOverviewDetails()
{
Label = vessel,
ApprovalPending = result.Count(x => x.Status == "Approval Pending"),
OfficeApprovalPending = result.Count(x => x.Status == "Office Approval Pending"),
Planned = result.Count(x => x.Status == "Planned"),
Approved = result.Count(x => x.Status == "Approved"),
Reopened = result.Count(x => x.Status == "Reopened")
};
summaries.Add(JSADetailsCount);
}
}
}
else
{
summaries.Add(new JSAOverviewDetails()
{
Label = "Approval Pending",
ApprovalPending = JsaJobDetails.Count(x => x.Status == "Approval Pending")
});
summaries.Add(new JSAOverviewDetails()
{
Label = "Office Approval Pending",
OfficeApprovalPending = JsaJobDetails.Count(x => x.Status == "Office Approval Pending"),
});
summaries.Add(new JSAOverviewDetails()
{
Label = "Planned",
Planned = JsaJobDetails.Count(x => x.Status == "Planned"),
});
summaries.Add(new JSAOverviewDetails()
{
Label = "Approved",
Approved = JsaJobDetails.Count(x => x.Status == "Approved"),
});
summaries.Add(new JSAOverviewDetails()
{
Label = "Reopened",
Reopened = JsaJobDetails.Count(x => string.Equals(x.Status, "Reopened", StringComparison.OrdinalIgnoreCase)),
});

}
// Assigned once at the end, so the chart receives a single change notification.
JSAVesselData = summaries;
}
private void NavigateToJSA()
{
// Does nothing when no row is selected.
if (SelectedReportItem != null)
{
var tempStatus = new List<JSAStatus>();
Dictionary<string, object> dict = new Dictionary<string, object>()
                {
                    { "VesselId",SelectedReportItem.VesselId },
                    { "IsVesselClickedKey", false },
                    { "VesselName", !(string.IsNullOrWhiteSpace(SelectedReportItem.VesselName)) ? SelectedReportItem.VesselName : string.Empty },
                    { "IsFromVesselDashboard", true },
                    { "JobId", SelectedReportItem.JobId },
                    { "FromDate", SelectedReportItem.EstimatedStartDate },
                    { "ToDate", SelectedReportItem.EstimatedEndDate },
                };

// RiskReduced and JSAStatusList are added only when their flags are set, so the JSA view gets them
// only for those filters.
if (IsReducedRiskChecked)
{
dict.Add("RiskReduced", true);
}

if (IsReopenedChecked)
{
tempStatus.Add(JSAStatus.ReOpened);
dict["JSAStatusList"] = tempStatus;
}
VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(dict);
}
}

public override void Initialise()
{
base.Initialise();
}

public async override void Refresh(DashboardContentParameters parameter)
{
_navParameter = parameter;
// Kept true for the whole awaited load, so flag changes during Refresh never trigger the handler's
// extra reloads.
_refreshing = true;
// Only a parameter addressed to this view's key sets the flags and loads. Any other parameter is
// stored and passed to the base.
if (parameter != null && !(string.IsNullOrWhiteSpace(parameter.ViewKey)) && parameter.ViewKey.Equals("IXMETORJobSafetyAnalysisMaxView"))
{
_selectedFleetId = parameter.SelectedFilterId;
// TabIndex selects one flag: 0 High, 1 POA, 2 All, 3 vessel approval, 4 Reopened, 5 reduced risk.
// A null TabIndex sets All, vessel approval, Reopened and reduced risk, with High and POA off. For
// example, TabIndex 1 leaves only POA on, giving risk type 2 and the "Office Approval Pending"
// filter.
IsHighChecked = parameter.TabIndex == 0 ? true : false;
IsPOAChecked = parameter.TabIndex == 1 ? true : false;
IsAllChecked = parameter.TabIndex == 2 || parameter.TabIndex == null ? true : false;
IsVesselApprovalChecked = parameter.TabIndex == 3 || parameter.TabIndex == null ? true : false;
IsReopenedChecked = parameter.TabIndex == 4 || parameter.TabIndex == null ? true : false;
IsReducedRiskChecked = parameter.TabIndex == 5 || parameter.TabIndex == null ? true : false;
await GetJSAs();
}
base.Refresh(parameter);
_refreshing = false;
}

public override void Cleanup()
{
// Detached first so that clearing state below cannot trigger reloads.
this.PropertyChanged -= HazardousOccurrencesMaxViewModel_PropertyChanged;
_navParameter = null;
SelectedReportItem = null;
_navigateJSACommand = null;
if (JSAVesselData != null)
{
JSAVesselData.Clear();
JSAVesselData = null;
}
if (JsaJobDetails != null)
{
JsaJobDetails.Clear();
JsaJobDetails = null;
}
base.Cleanup();
}
}
}
