/*
 * Produces a vessel report file and stores it as a downloaded document. The ReportLight request is
 * first copied into the VesselReportDetails contract and sent to the vessel reporting service. The
 * returned bytes go to the document service under a chosen file name, which gives back a local
 * path. When the service returns no report, an error alert is shown and null is returned.
 * Exceptions and cancellation from either service call reach the caller.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.ViewModel;
using CustomQueueRequest = EvraTo.Framework.Common.Model.CustomQueueRequest;

namespace EvraTo.Framework.Common.Module.ViewModel.PreviewReport
{
    public class CrystalReportServices : BaseViewModel
    {
        /// <summary>
        /// Returns the stored document path, or null when no report came back.
        /// </summary>
        public async Task<string> ExportVesselReport(ReportLight request, ProgressIndicator progress,
            CancellationToken token)
        {
            string documentPath = null;

            // The mapping reads request members directly, so request must not be null at this
            // point.
            var reportDetails = ReportDetailsMapping(request);

            var report = await VMService.DataService.VesselReporting.ExportVesselReport(reportDetails, token);

            if (report != null)
            {
                string fileName = null;

                // The name is chosen in this order: FriendlyFileName, then Name, then the file
                // name the service returns. For example, a blank FriendlyFileName and the Name
                // "Crew List" give "Crew List", and blank values for both fall back to
                // report.FileName.
                if (request != null)
                {
                    if (!string.IsNullOrWhiteSpace(request.FriendlyFileName))
                    {
                        fileName = request.FriendlyFileName;
                    }
                    else if (!string.IsNullOrWhiteSpace(request.Name))
                    {
                        fileName = request.Name;
                    }
                }

                if (string.IsNullOrWhiteSpace(fileName))
                {
                    fileName = report.FileName;
                }

                // The report bytes are wrapped in a MemoryStream for the download call.
                // HideDownloadedDocumentOnUI keeps this download from being listed on screen, and
                // progress is passed straight through.
                documentPath = await VMService.DataService.DocumentService.ProcessDocumentDownload(
                    new ShipSureDocumentDownloadResponse
                    {
                        Mimetypestring = report.MimeTypeString,
                        Identifier = fileName,
                        ByteStream = new MemoryStream(report.ByteStream)
                    },
                    progress,
                    new CustomQueueRequest { HideDownloadedDocumentOnUI = true });
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Error occurred while generating report, please try again later.");
            }
            return documentPath;
        }

        /// <summary>
        /// Copies the report and its parameters field by field into the service contract types. The
        /// source objects are not changed.
        /// </summary>
        private static VesselReportDetails ReportDetailsMapping(ReportLight request)
        {
            var reportDetails = new VesselReportDetails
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

            // For a null or empty parameter list, ReportParameters keeps whatever the new
            // VesselReportDetails starts with instead of getting an empty list.
            if (request.ReportParameters != null && request.ReportParameters.Any())
            {
                reportDetails.ReportParameters = new System.Collections.Generic.List<VesselReportParameter>();

                foreach (var para in request.ReportParameters)
                {
                    // The nested control-type, context-variable and value-set-mode objects are
                    // always created. When the source object is null, the null-conditional reads
                    // leave their fields null.
                    var parameter = new VesselReportParameter
                    {
                        IsParameterOfBaseType = para.IsParameterOfBaseType,
                        ValueToSet = para.ValueToSet,
                        ControlName = para.ControlName,
                        DefaultValue = para.DefaultValue,
                        DisplaySequence = para.DisplaySequence,
                        Hidden = para.Hidden,
                        IsNullable = para.IsNullable,
                        JsonParameters = para.JsonParameters,
                        NcvId = para.NcvId,
                        ParameterName = para.ParameterName,
                        RrpId = para.RrpId,
                        RrtId = para.RrtId,
                        Title = para.Title,
                        InputControlType = new VesselInputControlType
                        {
                            IctId = para.InputControlType?.IctId,
                            IctDescription = para.InputControlType?.IctDescription
                        },
                        NavigationContextVariable = new VesselNavigationContextVariable
                        {
                            NcvId = para.NavigationContextVariable?.NcvId,
                            Description = para.NavigationContextVariable?.Description,
                            VariableName = para.NavigationContextVariable?.VariableName
                        },
                        ValueSetMode = new VesselValueSetMode
                        {
                            PvmId = para.ValueSetMode?.PvmId,
                            Description = para.ValueSetMode?.Description
                        },
                        RptDependentParameters = new System.Collections.Generic.List<VesselRptDependentParameter>()
                    };

                    // RptDependentParameters is always a list, and it stays empty when the source
                    // has no dependent parameters.
                    if (para.RptDependentParameters != null && para.RptDependentParameters.Any())
                    {
                        foreach (var depPara in para.RptDependentParameters)
                        {
                            parameter.RptDependentParameters.Add(new VesselRptDependentParameter
                            {
                                DependentOnId = depPara.DependentOnId,
                                DependentOnProperty = depPara.DependentOnProperty,
                                DpdId = depPara.DpdId,
                                ParameterId = depPara.ParameterId,
                                IsDeleted = depPara.IsDeleted
                            });
                        }
                    }

                    // Parameters keep the source order; no sorting by DisplaySequence is done
                    // here.
                    reportDetails.ReportParameters.Add(parameter);
                }
            }

            return reportDetails;
        }
    }
}
