/*
 * Three command handlers export a job-safety report as PDF for the selected job. Each looks up a
 * report definition by a filename key taken from a ReportMaster value and sets its format to PDF.
 * It then fills the vessel and job parameters from _vesselId and SelectedItem.JobId and passes the
 * report to VesselReportServices with the shared Progress. The handlers differ only in which
 * ReportMaster value they use. Each holds the busy state for the whole run and undoes busy and
 * progress in finally, whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public partial class JobSafetyAnalysisStartItemsViewModel : SideListViewModel<JsaJobDetailResponseViewModel>
    {
        #region CommandMethods

        /// <summary>
        /// Exports the JhaProcedureExport report for the selected job; cancellation ends it
        /// quietly, and any other exception leaves the method after the finally block has run.
        /// </summary>
        private async Task ExecuteNewJsa()
        {
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // The token is created after the previous one is released, and the same token goes
                // to both the lookup and the export, so either await can stop the run.
                var cancellationToken = CreateCurrentCancelationToken();

                // A null result means no report is registered under this filename, which leads to
                // the warning branch instead of an export.
                var report = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                   EnumsHelper.GetKeyValue(ReportMaster.Rpt_JhaProcedureExport_2019),
                   cancellationToken);

                if (report != null)
                {
                    report.ReportFormat = DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;
                    // The two checks are independent substring matches, so a longer name that
                    // contains a key still gets a value. A name containing both keys ends up with
                    // the job id, because that check runs second.
                    foreach (var val in report.ReportParameters)
                    {
                        if (val.ParameterName.Contains("@sVES_ID"))
                        {
                            // The value is wrapped in a one-element list; parameters that match
                            // neither key keep whatever value they already had.
                            val.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (val.ParameterName.Contains("@JJD_ID"))
                        {
                            val.ValueToSet = new List<object>() { SelectedItem.JobId };
                        }
                    }

                    // Progress is created only once a report exists, but the finally block cleans
                    // it up on every path, including a null report or a cancelled lookup.
                    CreateProgess();
                    await new Framework.Common.Module.ViewModel.VesselReports.VesselReportServices().ExportVesselReport(report, Progress, cancellationToken);
                }
                else
                {
                    // Shown only for a missing report definition; a cancelled lookup throws
                    // instead and produces no alert.
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so every AddIsBusy
                // above is matched by one removal.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Same flow as ExecuteNewJsa, but it exports the JhaRiskAnalysisExport report.
        /// </summary>
        private async Task ExecuteNewRa()
        {
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();

                var report = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                   EnumsHelper.GetKeyValue(ReportMaster.Rpt_JhaRiskAnalysisExport_2019),
                   cancellationToken);

                if (report != null)
                {
                    report.ReportFormat = DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;
                    foreach (var val in report.ReportParameters)
                    {
                        if (val.ParameterName.Contains("@sVES_ID"))
                        {
                            val.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (val.ParameterName.Contains("@JJD_ID"))
                        {
                            val.ValueToSet = new List<object>() { SelectedItem.JobId };
                        }
                    }

                    CreateProgess();
                    await new Framework.Common.Module.ViewModel.VesselReports.VesselReportServices().ExportVesselReport(report, Progress, cancellationToken);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Same flow as ExecuteNewJsa, but it exports the JhaPermitExport report.
        /// </summary>
        private async Task ExecuteNewPtw()
        {
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();

                var report = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                   EnumsHelper.GetKeyValue(ReportMaster.Rpt_JhaPermitExport_2019),
                   cancellationToken);

                if (report != null)
                {
                    report.ReportFormat = DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;
                    foreach (var val in report.ReportParameters)
                    {
                        if (val.ParameterName.Contains("@sVES_ID"))
                        {
                            val.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (val.ParameterName.Contains("@JJD_ID"))
                        {
                            val.ValueToSet = new List<object>() { SelectedItem.JobId };
                        }
                    }

                    CreateProgess();
                    await new Framework.Common.Module.ViewModel.VesselReports.VesselReportServices().ExportVesselReport(report, Progress, cancellationToken);
                }
                else
                {
                    // As in the other handlers, reached only when the lookup returns null.
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Runs even when CreateProgess was never reached.
                CleanupProgess();
            }
        }
        #endregion
    }
}
