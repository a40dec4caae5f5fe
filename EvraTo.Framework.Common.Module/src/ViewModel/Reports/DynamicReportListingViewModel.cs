/*
 * Shows the rows of a configurable report in a grid and offers an export of the same report.
 * RefreshAsync takes the ReportLight, queues it as an XLSX workbook and stores the request id. The
 * notification service later calls ReportCreated for each finished queue response. Only the
 * response whose id matches the stored listing id is read, through ReadRows, into ReportRows.
 * Export queues the same report again with the downloaded file opened. This screen does not read
 * that response. The busy count rises when a listing is queued and falls only when its response
 * arrives.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ClosedXML.Excel;
using CommonServiceLocator;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// Result list of a configurable report: the report is queued as a workbook with the chosen
    /// parameters, and the rows of the workbook that comes back fill the grid. Export queues the
    /// same report again and opens the file.
    /// </summary>
    public class DynamicReportListingViewModel : BaseNavigationViewModel
    {
        private ReportLight _report;
        private DataView _reportRows;
        /// <summary>
        /// Set only by RefreshAsync and cleared by ReportCreated on the matching response, so a
        /// second response with the same id is ignored.
        /// </summary>
        private string _listingRequestId;
        private string _exportRequestId;
        private RelayCommand _exportCommand;
        private RelayCommand _closeCommand;

        public DynamicReportListingViewModel()
            : base("Report", "Report")
        {
            // The notification service keeps a reference to this view model through this handler
            // until Cleanup removes it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        public ReportLight Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }

        /// <summary>
        /// The report's name, shown over the grid.
        /// </summary>
        public string HeaderText
        {
            get { return Report != null ? Report.Name : null; }
        }

        /// <summary>
        /// The report's description, shown as the note over the grid.
        /// </summary>
        public string Note
        {
            get { return Report != null ? Report.Description : null; }
        }

        public DataView ReportRows
        {
            get { return _reportRows; }
            set { Set(() => ReportRows, ref _reportRows, value); }
        }

        public RelayCommand ExportCommand
        {
            // Export stays disabled until a report is loaded; RaiseCommandChanges re-evaluates it.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(Export, () => Report != null)); }
        }

        public RelayCommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(Close)); }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a ReportLight leaves the screen unchanged and queues
            // nothing.
            var report = parameter as ReportLight;
            if (report != null)
            {
                Report = report;
                Title = report.Name;
                // HeaderText and Note are computed from Report and have no fields of their own, so
                // their changes are raised here by hand.
                RaisePropertyChanged(() => HeaderText);
                RaisePropertyChanged(() => Note);
                RaiseCommandChanges();
                _listingRequestId = await QueueReport(false);
            }
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            _exportCommand?.RaiseCanExecuteChanged();
        }

        private async void Export()
        {
            _exportRequestId = await QueueReport(true);
        }

        /// <summary>
        /// Queues the report as a workbook; the request id comes back, or null when the request
        /// failed or was cancelled.
        /// </summary>
        private async Task<string> QueueReport(bool openDownloadedFile)
        {
            string requestId = null;
            // Written onto the shared Report, so the listing and the export both produce a
            // workbook that ReadRows can open.
            Report.ReportFormat = ReportExportTypes.ExcelXLSX;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            try
            {
                requestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(Report, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled request also leaves requestId null, so it ends here too, with the alert
            // and a null result.
            if (string.IsNullOrWhiteSpace(requestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                return null;
            }

            var queueRequest = new CustomQueueRequest
            {
                RequestId = requestId,
                OpenDownloadedFile = openDownloadedFile,
                ShowFileDownloadedMessage = openDownloadedFile
            };
            // Passes the request id to listeners of CustomQueueRequest messages, tagged with this
            // screen's navigation context id.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                new EvraTo.Framework.Common.Messaging.EntityChangedMessage<CustomQueueRequest>(queueRequest, EvraTo.Framework.Common.Messaging.ChangeTypes.Add, NavigationContext.ID));
            if (!openDownloadedFile)
            {
                // For a listing the busy count stays raised until ReportCreated removes it. An
                // export frees the screen as soon as it is queued.
                AddIsBusy();
            }

            return requestId;
        }

        /// <summary>
        /// Only the answer to this screen's listing request fills the grid; the export's answer is
        /// the queue's to open.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse == null || string.IsNullOrWhiteSpace(_listingRequestId)
                || !string.Equals(reportResponse.ResponseId, _listingRequestId))
            {
                return;
            }

            // Cleared before anything else, so a repeated response for this id returns early and
            // cannot lower the busy count twice.
            _listingRequestId = null;
            RemoveIsBusy();
            // A successful response whose file is missing is treated as a failure.
            if (reportResponse.IsSuccess && File.Exists(reportResponse.FilePath))
            {
                ReportRows = ReadRows(reportResponse.FilePath).DefaultView;
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "The report could not be loaded.");
            }
        }

        /// <summary>
        /// The first row of the first sheet names the columns; every further row is a record.
        /// </summary>
        private static DataTable ReadRows(string filePath)
        {
            var table = new DataTable();
            using (var workbook = new XLWorkbook(filePath))
            {
                // Only the first worksheet is read. RangeUsed is null for a sheet with no used
                // cells, which gives a table with no columns.
                var range = workbook.Worksheets.First().RangeUsed();
                if (range == null)
                {
                    return table;
                }

                foreach (var cell in range.FirstRow().Cells())
                {
                    string name = cell.GetString();
                    // Blank or repeated headers get a positional name. Example: headers "Name",
                    // "", "Name" become "Name", "Column2", "Column3".
                    table.Columns.Add(string.IsNullOrWhiteSpace(name) || table.Columns.Contains(name) ? "Column" + (table.Columns.Count + 1) : name);
                }

                foreach (var row in range.Rows().Skip(1))
                {
                    // Cells(1, Count) takes exactly one cell per column, so every row matches the
                    // header width. Values are stored as their displayed text.
                    table.Rows.Add(row.Cells(1, table.Columns.Count).Select(x => (object)x.GetFormattedString()).ToArray());
                }
            }

            return table;
        }

        public override void Cleanup()
        {
            // Removing the handler stops responses reaching this screen after it closes.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            ReportRows = null;
            Report = null;
            base.Cleanup();
        }
    }
}
