/*
 * Builds a PDF preview of a sales order quote. Refresh takes the order number and company id, then
 * starts report generation without waiting for it. Generation looks up a report definition, fills
 * its company, order and notes parameters, and exports it through CrystalReportServices with a
 * progress indicator. It then stores the resulting file path and sets IsDocumentNotAvailable from
 * whether a path came back. The progress indicator exists only while exporting and is removed when
 * it completes, after the export, or in Cleanup.
 */
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Model;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.PreviewReport;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    public class EntityPreviewQuoteDocumentViewModel : BaseNavigationViewModel
    {
        #region Fields

        private string _coyId { get; set; }

        private string _orderNo { get; set; }

        private ProgressIndicator _progress;

        /// <summary>
        /// Path of the exported PDF; reset to null at the start of each generation and left null
        /// when export fails or is cancelled.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Set to true when a generation run ends without a file path, and to false when one is
        /// produced.
        /// </summary>
        private bool _isDocumentNotAvailable;

        #endregion

        #region Constructor

        public EntityPreviewQuoteDocumentViewModel() : base("Preview Document", "Preview Document")
        { }

        #endregion

        #region Properties

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }

        public bool IsDocumentNotAvailable
        {
            get { return _isDocumentNotAvailable; }
            set { Set(() => IsDocumentNotAvailable, ref _isDocumentNotAvailable, value); }
        }

        #endregion

        #region Methods
        #region Refersh

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                // Both keys are optional, and a missing key keeps the earlier value; a present
                // value that is not a string throws InvalidCastException.
                if (param.ContainsKey("OrderNumber"))
                {
                    _orderNo = (string)param["OrderNumber"];
                }
                if (param.ContainsKey("CoyId"))
                {
                    _coyId = (string)param["CoyId"];
                }

                // PrintQuoteAsync is async void, so it runs only up to its first await (the report
                // lookup) and base.Refresh then runs while the report is still loading.
                PrintQuoteAsync();
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Runs in two awaited stages, lookup then export, each wrapped in its own busy marker and
        /// each silently ignoring cancellation.
        /// </summary>
        private async void PrintQuoteAsync()
        {
            this.FilePath = null;
            // The earlier token is released before a new one is created for this run.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            ReportLight reportRequest = null;

            this.AddIsBusy();
            try
            {
                // The report definition is fetched by the key of
                // ReportMaster.EN_Sales_and_Order_Status_Quote.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.EN_Sales_and_Order_Status_Quote), token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if ((reportRequest != null))
            {
                reportRequest.ReportFormat = ReportExportTypes.PDFFormat;
                // Names are matched by substring in the order CoyId, OrderNo, showNotes;
                // parameters matching none keep their incoming values.
                foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@CoyId"))
                    {
                        reportParameter.ValueToSet = new List<Object>() { _coyId };
                    }
                    else if (reportParameter.ParameterName.Contains("@OrderNo"))
                    {
                        reportParameter.ValueToSet = new List<Object>() { _orderNo };
                    }
                    else if (reportParameter.ParameterName.Contains("showNotes"))
                    {
                        // Notes are always requested in this preview.
                        reportParameter.ValueToSet = new List<Object>() { true };
                    }
                }

                this.AddIsBusy();
                try
                {
                    // Reuses an existing indicator rather than creating a second one.
                    this.CreateProgess();
               
                    this.FilePath = await new CrystalReportServices().ExportVesselReport(reportRequest, Progress, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                    // The indicator may already have been removed by ProgressComplete;
                    // CleanupProgess checks for null, so a second call does nothing.
                    this.CleanupProgess();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Report details not found");
            }

            // The outcome is judged only by FilePath, so a cancelled or failed export ends in the
            // error branch.
            if (!string.IsNullOrWhiteSpace(FilePath))
            {
                IsDocumentNotAvailable = false;
                RaiseCommandChanges();
            }
            else
            {
                IsDocumentNotAvailable = true;

                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to generate report.");
            }
        }

        /// <summary>
        /// Subscribes to ProgressComplete once, when the indicator is created.
        /// </summary>
        private void CreateProgess()
        {
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            this.CleanupProgess();
        }

        /// <summary>
        /// Detaches the handler before dropping the indicator, which also clears Progress for the
        /// view.
        /// </summary>
        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                this.Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        #endregion

        public override void Cleanup()
        {
            CleanupProgess();
            base.Cleanup();
        }

        #endregion

    }
}
