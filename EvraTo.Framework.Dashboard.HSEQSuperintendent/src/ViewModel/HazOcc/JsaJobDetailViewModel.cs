/*
 * Copies one JSA dashboard detail record into a row view model for the enlarged JSA list. It also
 * composes a display job number from the site and reference number.
 */
using System;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc
{
public class JsaJobDetailViewModel : BaseViewModel
{
/// <summary>
/// A null entity leaves every property at its default, including a null JobNumber.
/// </summary>
public JsaJobDetailViewModel(JobSafetyAnalysisDashboardDetails entity)
{
if (entity != null)
{
this.CreatorRoleIdentifier = entity.CreatorRoleIdentifier;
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
// For example, site "A" and RefNumber 12 give "A - 12"; a null site gives " - 12".
JobNumber = UpdatedSite + " - " + RefNumber.ToString();
ReopenReason = entity.ReOpenedReason;
}
}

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

string _jobNumber;

/// <summary>
/// The only property here that raises change notifications; the others are plain auto-properties.
/// </summary>
public string JobNumber
{
get
{
return _jobNumber;
}
set
{
Set(() => JobNumber, ref _jobNumber, value);

}
}

public string ReopenReason { get; set; }
}
}
