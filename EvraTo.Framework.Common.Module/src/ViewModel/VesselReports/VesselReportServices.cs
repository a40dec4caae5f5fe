/*
 * Exports a report on one of two paths, chosen by IsVesselView. On the vessel path, the request is
 * copied into VesselReportDetails, the finished report bytes are fetched at once and passed to the
 * document download, and the method returns null. On the other path, a server-side report request
 * is started, its id is returned, and an alert is shown if no id comes back. The two public
 * methods differ only in which initiation call the second path uses. ReportDetailsMapping does the
 * field-by-field copy, including nested parameter objects and their dependent parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Utils;


namespace EvraTo.Framework.Common.Module.ViewModel.VesselReports
{
    public class VesselReportServices : BaseViewModel
    {

        /// <summary>
        /// This method is used to export Vessel Report
        /// </summary>
        /// <param name="request">ReportRequest</param>
        /// <param name="progress">Progress indicator</param>
        /// <param name="token">cancel token</param>
        /// <returns>reportRequestId string</returns>
        public async Task<string> ExportVesselReport(ReportLight request, ProgressIndicator progress,
            CancellationToken token)
        {
            string reportRequestId = null;
            // The vessel path always returns null, so a caller cannot tell a successful download
            // from a failed one by the return value.
            if (IsVesselView)
            {
                 // The mapping dereferences request directly, so this path needs a non-null
                 // request; no cancellation is caught here, so OperationCanceledException from the
                 // export passes to the caller.
                 VesselReportDetails reportDetails = ReportDetailsMapping(request);
                 VesselReport report = await VMService.DataService.VesselReporting.ExportVesselReport(reportDetails, token);

                 if (report != null)
                 {
                     string fileName = null;
                     // The download name is picked in order: FriendlyFileName, then Name, then the
                     // server's FileName. For example, FriendlyFileName "Q1 Summary" wins; with it
                     // blank and Name "Fleet", "Fleet" is used; with both blank, report.FileName
                     // is used.
                     if (request != null)
                     {
                         if (!string.IsNullOrWhiteSpace(request.FriendlyFileName))
                             fileName = request.FriendlyFileName;
                         else if (!string.IsNullOrWhiteSpace(request.Name))
                             fileName = request.Name;
                     }

                     if (string.IsNullOrWhiteSpace(fileName))
                         fileName = report.FileName;

                     ShipSureDocumentDownloadResponse downloadResponse = new ShipSureDocumentDownloadResponse
                     {
                         Mimetypestring = report.MimeTypeString,
                         Identifier = fileName,
                         ByteStream = new MemoryStream(report.ByteStream)
                     };

                     await VMService.DataService.DocumentService.ProcessDocumentDownload(downloadResponse, progress, null);
                 }
                 else
                 {
                     // A null report gives a blocking alert and no download; the method still
                     // returns null below.
                     VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.BlockingError, "Error occurred while generating report, please try again later.");
                 }

                return null;
            }


           
            try
            {
                // A cancellation is caught and leaves reportRequestId null, so the finally block
                // below also shows the error alert on cancel.
                reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Because this is in finally, the alert is also shown when a non-cancellation
                // exception escapes, before that exception propagates.
                if (string.IsNullOrWhiteSpace(reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.BlockingError, "Error occurred while generating report, please try again later.");
                }
            }
            // Non-null only when the server returned an id that is not blank.
            return reportRequestId;
        }

        /// <summary>
        /// This method is used to export Vessel Report
        /// </summary>
        /// <param name="request">ReportRequest</param>
        /// <param name="progress">Progress indicator</param>
        /// <param name="token">cancel token</param>
        /// <returns>reportRequestId string</returns>
        public async Task<string> ExportSentinelVesselReport(ReportLight request, ProgressIndicator progress,
            CancellationToken token)
        {
            // Follows the same flow as ExportVesselReport, including the filename choice and the
            // null return on the vessel path.
            string reportRequestId = null;
            if (IsVesselView)
            {
                VesselReportDetails reportDetails = ReportDetailsMapping(request);
                VesselReport report = await VMService.DataService.VesselReporting.ExportVesselReport(reportDetails, token);

                if (report != null)
                {
                    string fileName = null;
                    if (request != null)
                    {
                        if (!string.IsNullOrWhiteSpace(request.FriendlyFileName))
                            fileName = request.FriendlyFileName;
                        else if (!string.IsNullOrWhiteSpace(request.Name))
                            fileName = request.Name;
                    }

                    if (string.IsNullOrWhiteSpace(fileName))
                        fileName = report.FileName;

                    ShipSureDocumentDownloadResponse downloadResponse = new ShipSureDocumentDownloadResponse
                    {
                        Mimetypestring = report.MimeTypeString,
                        Identifier = fileName,
                        ByteStream = new MemoryStream(report.ByteStream)
                    };

                    await VMService.DataService.DocumentService.ProcessDocumentDownload(downloadResponse, progress, null);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.BlockingError, "Error occurred while generating report, please try again later.");
                }

                return null;
            }



            try
            {
                // Only this initiation call differs from ExportVesselReport; a cancellation leaves
                // the id null and triggers the alert below.
                reportRequestId = await VMService.DataService.SSSharedAPI.InitiateShipsureAggregateReportRequest(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                if (string.IsNullOrWhiteSpace(reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.BlockingError, "Error occurred while generating report, please try again later.");
                }
            }
            return reportRequestId;
        }

        /// <summary>
        /// Copies a ReportLight into the vessel report contract. When the source has no parameters,
        /// ReportParameters keeps the value the VesselReportDetails initializer leaves it with;
        /// otherwise one VesselReportParameter is added per source parameter, in the source order.
        /// </summary>
        private static VesselReportDetails ReportDetailsMapping(ReportLight request)
        {
            var reportDetail = new VesselReportDetails
            {
                ReportFormat = request.ReportFormat,
                Contextual = request.Contextual,
                Description = request.Description,
                DisplayProfile = request.DisplayProfile,
                Filename = request.Filename,
                FriendlyId = request.FriendlyId,
                Name = request.Name,
                ReportGroupId = request.ReportGroupId,
                RetId = request.RetId,
                RptId = request.RptId,
                Spname = request.Spname
            };

            //Report parameter mapping
            if (request.ReportParameters != null && request.ReportParameters.Any())
            {
                // Only reached when at least one parameter exists.
                reportDetail.ReportParameters = new List<VesselReportParameter>();

                foreach (var reportParameters in request.ReportParameters)
                {
                    // The nested InputControlType, NavigationContextVariable and ValueSetMode
                    // objects are always created; a null source object just leaves their members
                    // null through the null-conditional reads.
                    var vesselReportParameters = new VesselReportParameter
                    {
                        IsParameterOfBaseType = reportParameters.IsParameterOfBaseType,
                        ValueToSet = reportParameters.ValueToSet,
                        ControlName = reportParameters.ControlName,
                        DefaultValue = reportParameters.DefaultValue,
                        DisplaySequence = reportParameters.DisplaySequence,
                        Hidden = reportParameters.Hidden,
                        IsNullable = reportParameters.IsNullable,
                        JsonParameters = reportParameters.JsonParameters,
                        NcvId = reportParameters.NcvId,
                        ParameterName = reportParameters.ParameterName,
                        RrpId = reportParameters.RrpId,
                        RrtId = reportParameters.RrtId,
                        Title = reportParameters.Title,
                        InputControlType = new VesselInputControlType
                        {
                            IctId = reportParameters.InputControlType?.IctId,
                            IctDescription = reportParameters.InputControlType?.IctDescription
                        },
                        NavigationContextVariable = new VesselNavigationContextVariable
                        {
                            NcvId = reportParameters.NavigationContextVariable?.NcvId,
                            Description = reportParameters.NavigationContextVariable?.Description,
                            VariableName = reportParameters.NavigationContextVariable?.VariableName
                        },
                        ValueSetMode = new VesselValueSetMode
                        {
                            PvmId = reportParameters.ValueSetMode?.PvmId,
                            Description = reportParameters.ValueSetMode?.Description
                        },
                        RptDependentParameters = new List<VesselRptDependentParameter>()
                    };
                    // RptDependentParameters starts as an empty list, so a parameter with no
                    // dependents still has a non-null, empty collection.
                    if (reportParameters.RptDependentParameters != null && reportParameters.RptDependentParameters.Any())
                    {
                        foreach (var dependentParameter in reportParameters.RptDependentParameters)
                        {
                            vesselReportParameters.RptDependentParameters.Add(new VesselRptDependentParameter
                            {
                                DependentOnId = dependentParameter.DependentOnId,
                                DependentOnProperty = dependentParameter.DependentOnProperty,
                                DpdId = dependentParameter.DpdId,
                                ParameterId = dependentParameter.ParameterId,
                                IsDeleted = dependentParameter.IsDeleted
                            });
                        }
                    }
                    reportDetail.ReportParameters.Add(vesselReportParameters);

                }
            }
            // Scalar fields are copied as they are; no value is validated or defaulted.
            return reportDetail;
        }
    }
}
