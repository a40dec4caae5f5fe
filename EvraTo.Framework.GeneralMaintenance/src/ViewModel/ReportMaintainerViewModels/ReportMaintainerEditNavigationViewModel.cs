/*
 * Edits a single report chosen elsewhere. RefreshAsync reads the selected report id and a callback
 * from its parameter, fetches the report's details under busy state, then wraps them in a
 * ReportDetailsViewModel and listens for its SaveExecuted event. When a save reports success, the
 * stored callback runs first, so the caller can reload its report list, and then this view closes.
 * Cleanup tears down the child view model and drops the callback.
 */
namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Contracts.Custom.Reporting;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Model.ReportMaintainer;
    using EvraTo.Framework.Common.ViewModel;

    public class ReportMaintainerEditNavigationViewModel : BaseNavigationViewModel
    {
        #region Private variables

        private Action _refreshReportListAfterSave;
        private ReportDetailsViewModel _reportdetail;
        #endregion

        #region Public properties

        public ReportDetailsViewModel ReportDetail
        {
            get { return this._reportdetail; }
            set { base.Set(() => this.ReportDetail, ref this._reportdetail, value); }
        }
        #endregion

        public ReportMaintainerEditNavigationViewModel() : base("Edit Report", "Edit Report", null) { }

        public override async Task RefreshAsync(object parameter)
        {
            var input = parameter as Dictionary<string, object>;
            // A parameter that is not a Dictionary<string, object> loads nothing; a dictionary
            // without "SelectedId" or "Action" throws at the indexers.
            if (input != null)
            {
                var rptid = input["SelectedId"].ToString();
                // The "as" cast turns a missing or non-Action value into null, and then a
                // successful save skips the refresh callback.
                this._refreshReportListAfterSave = input["Action"] as Action;
                ReportDetails rpt = null;
                CancellationToken token = base.GetCurrentCancellationToken();
                base.AddIsBusy();
                try
                {
                    rpt = await this.VMService.DataService.ReportMaintainerService.GetReportDetailsById(new GetReportDetailsByIdRequest() { ReportId = rptid }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    base.RemoveIsBusy();
                }
                // rpt stays null when the request was cancelled or the service returned nothing;
                // ReportDetail then keeps its previous value.
                if (rpt != null)
                {
                    // The true argument is passed on to the details view model together with this
                    // view's navigation context.
                    this.ReportDetail = new ReportDetailsViewModel(rpt, base.NavigationContext, true);
                    this.ReportDetail.SaveExecuted += this.ReportDetail_SaveExecuted;
                }
            }
        }

        private void ReportDetail_SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Only a true result counts as a successful save; false leaves the view open and skips
            // the callback.
            if (e.Data)
            {
                if (this._refreshReportListAfterSave != null)
                {
                    this._refreshReportListAfterSave();
                }
                base.CloseAfterSave();
            }
        }
        
        public override void Cleanup()
        {
            if (this.ReportDetail != null)
            {
                this.ReportDetail.Cleanup();
                this.ReportDetail = null;
            }

            this._refreshReportListAfterSave = null;
            base.Cleanup();
        }
    }
}
