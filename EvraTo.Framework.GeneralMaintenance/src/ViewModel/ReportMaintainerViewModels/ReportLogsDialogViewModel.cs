/*
 * Loads the log entries for one report into a dialog. RefreshAsync takes the report id and name
 * from its parameter, then GetLogsAsync asks the report maintainer data service for that report's
 * logs under the current cancellation token and publishes them through LogsList. Busy state is
 * raised for the duration of the request, and a cancelled request leaves LogsList as it was.
 * Cleanup empties and releases the list before the base cleanup runs.
 */
namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Reporting;
    using EvraTo.Framework.Common.Model.ReportMaintainer;
    using EvraTo.Framework.Common.ViewModel;

    public class ReportLogsDialogViewModel : BaseNavigationViewModel
    {
        #region Private variables
        private string _reportId;
        private string _reportName;
        private List<ReportLogDetails> _logsList;
        #endregion

        #region Public properties

        public string ReportId
        {
            get { return this._reportId; }
            set { base.Set(() => this.ReportId, ref this._reportId, value); }
        }

        public string ReportName
        {
            get { return this._reportName; }
            set { base.Set(() => this.ReportName, ref this._reportName, value); }
        }

        public List<ReportLogDetails> LogsList
        {
            get { return this._logsList; }
            set { base.Set(() => this.LogsList, ref this._logsList, value); }
        }

        #endregion

        public ReportLogsDialogViewModel() : base("Log Details", "Log Details", null) { }

        public override async Task RefreshAsync(object parameter)
        {
            CancellationToken token = base.GetCurrentCancellationToken();

            // The parameter must be a Dictionary<string, string> with "ReportId" and "ReportName"
            // keys; anything else makes the indexers below throw.
            var parameters = parameter as Dictionary<string, string>;
            
            this.ReportId = parameters["ReportId"].ToString();
            this.ReportName = parameters["ReportName"].ToString();

            await this.GetLogsAsync(token);
        }
        private async Task GetLogsAsync(CancellationToken token)
        {
            // Paired with RemoveIsBusy in the finally block so busy state is released on every
            // exit, including cancellation and other exceptions.
            this.AddIsBusy();
            try
            {
                var request = new GetReportLogsRequest();
                // Only the id is sent; ReportName is kept for display.
                request.ReportId = this.ReportId;
                this.LogsList = await this.VMService.DataService.ReportMaintainerService.GetReportLogs(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (this.LogsList != null)
            {
                // Clearing first empties the list instance itself, so any other holder of the same
                // reference also sees it empty.
                this.LogsList.Clear();
                this.LogsList = null;
            }
            base.Cleanup();
        }
    }
}
