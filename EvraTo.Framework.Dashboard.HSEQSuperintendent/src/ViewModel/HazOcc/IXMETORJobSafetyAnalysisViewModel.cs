/*
 * Turns JSA dashboard records carried in the navigation parameter into residual-risk chart points
 * and a grand Total. Refresh decides whether to reload, then GetJSA reads JsaData from the stored
 * parameter without any service call.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc
{
/// <summary>
/// One chart point: a risk-level label and its count.
/// </summary>
public class DataItem
{
public string Label { get; set; }
public double Value { get; set; }
}

public class IXMETORJobSafetyAnalysisViewModel : TileViewModel
{
/// <summary>
/// Navigation parameter
/// </summary>
private DashboardContentParameters _navParameter;

private SpecialisedObservableCollection<DataItem> _data;

public SpecialisedObservableCollection<DataItem> Data
{
get { return _data; }

set
{
Set(ref _data, value, "Data");
}
}

private List<JobSafetyAnalysisDashboard> _result;

public List<JobSafetyAnalysisDashboard> Result
{
get { return _result; }

set
{
Set(ref _result, value, "Result");
}
}
private int _total;

public int Total
{
get
{
return _total;
}

set
{
Set(ref _total, value, "Total");
}
}

/// <summary>
/// Starts as an empty string, so a first refresh whose SelectedFilterId is also empty reloads only
/// when IsAutoRefresh is set.
/// </summary>
private string _selectedFleetId = string.Empty;

/// <summary>
/// Initializes a new instance of the <see cref="IXMETORJobSafetyAnalysisViewModel" /> class.
/// </summary>
/// <param name="eventAggregator">The event aggregator</param>
public IXMETORJobSafetyAnalysisViewModel(IEventAggregator eventAggregator)
: base(eventAggregator, "HazardousOccurencesView", true)
{
}

/// <summary>
/// Builds the residual risk counts of the job safety analyses
/// </summary>
private async Task GetJSA()
{

bool isEnteringMgmt = false, isLeftMgmt = false, isLeavingMgmt = false;
int typeId = 0;
if (_navParameter != null)
{
isEnteringMgmt = _navParameter.IsEnteringMgmt;
isLeftMgmt = _navParameter.IsLeftMgmt;
isLeavingMgmt = _navParameter.IsLeavingMgmt;
typeId = _navParameter.TypeId;
this.SelectedId = this._navParameter.SelectedFilterId;
}

// Total resets to 0 on every load, but Data keeps its previous value when JsaData is absent or
// empty.
Total = 0;

SpecialisedObservableCollection<HazardousOccurence> unsafeActsSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
SpecialisedObservableCollection<HazardousOccurence> nearMissSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
SpecialisedObservableCollection<HazardousOccurence> accidentsSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
SpecialisedObservableCollection<HazardousOccurence> incidentsSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
AddIsBusy();
try
{
// This local hides the Result property, which this method never assigns. If JsaData is not a List
// of JobSafetyAnalysisDashboard, the cast yields null and nothing is loaded.
List<JobSafetyAnalysisDashboard> Result = _navParameter.JsaData as List<JobSafetyAnalysisDashboard>;
if (Result != null && Result.Any())
{

this.Data = new SpecialisedObservableCollection<DataItem>();
Total = 0;

if (Result != null)
{
// Each record adds six points in fixed order. For example, counts of 1, 2, 0, 3, 0 and 1 give six
// items and a Total of 7; two records give twelve items with repeated labels.
foreach (JobSafetyAnalysisDashboard item in Result)
{
this.Data.Add(new DataItem() { Label = "Very Low", Value = item.ResidualRiskVeryLowCount });
this.Data.Add(new DataItem() { Label = "Low", Value = item.ResidualRiskLowCount });
this.Data.Add(new DataItem() { Label = "Medium", Value = item.ResidualRiskMediumCount });
this.Data.Add(new DataItem() { Label = "Significant", Value = item.ResidualRiskSignificantCount });
this.Data.Add(new DataItem() { Label = "High", Value = item.ResidualRiskHighCount });
this.Data.Add(new DataItem() { Label = "Very High", Value = item.ResidualRiskVeryHighCount });

Total += item.ResidualRiskVeryLowCount + item.ResidualRiskLowCount + item.ResidualRiskMediumCount + item.ResidualRiskSignificantCount + item.ResidualRiskHighCount + item.ResidualRiskVeryHighCount;

}
}
}
}
catch (Exception)
{

}
finally
{
// The empty catch above swallows load errors; the busy flag set before the try is still removed
// here.
RemoveIsBusy();
}
}

public override async void Refresh(DashboardContentParameters parameter)
{
// Reloads only when IsAlwaysRefresh is set and either the fleet changed or auto-refresh is on.
// With the same fleet and no auto-refresh, only base.Refresh runs.
if (parameter != null && parameter.IsAlwaysRefresh && (parameter.SelectedFilterId != _selectedFleetId || parameter.IsAutoRefresh))
{

_navParameter = parameter;
_selectedFleetId = parameter.SelectedFilterId;
await GetJSA();

}
base.Refresh(parameter);
}

public override void Cleanup()
{
_navParameter = null;

if (this.Data != null)
{
this.Data.Cleanup();
Data = null;
}
if (Result != null)
{
Result.Clear();
Result = null;
}

base.Cleanup();
}
}
}
