/*
 * Exports a report for one order as an Excel or PDF file. Refresh takes the accounting company id
 * and order number from a navigation dictionary. The export command looks up the report definition
 * whose file name depends on IsExcelChecked, copies the two stored values into the matching report
 * parameters, and hands the request to the vessel report export with a progress indicator. The
 * indicator is created for each export and is dropped either when it reports completion or when
 * the export finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class OrderDetailsReportViewModel : BaseNavigationViewModel
    {
        private string _accountingCompanyId;
        private string _orderNumber;

        /// <summary>
        /// Chooses both the report definition and its output format, so the two always match.
        /// </summary>
        private bool _isExcelChecked;
        private ProgressIndicator _progress;

        private RelayCommand _exportCommand;

        #region Public Properties

        public bool IsExcelChecked
        {
            get { return _isExcelChecked; }
            set { Set(() => IsExcelChecked, ref _isExcelChecked, value); }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportReport)); }
        }

        #endregion

        #region Constructor

        public OrderDetailsReportViewModel()
            : base("Order Detail Report", "Order Detail Report", null)
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The dictionary must hold both the "AccountingCompanyId" and "OrderNumber" keys; a value
        /// that is not a string is stored as null.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> navigationData = parameter as Dictionary<string, object>;

            if (parameter != null)
            {
                _accountingCompanyId = navigationData["AccountingCompanyId"] as string;
                _orderNumber = navigationData["OrderNumber"] as string;
            }
        }

        #endregion

        #region Private Methods

        private void ExportReport()
        {
            // The export runs without waiting for it, so the command returns at once while the
            // busy state covers the work.
            var task = PrintDetailAsync();
        }

        private async Task PrintDetailAsync()
        {
            AddIsBusy();
            // Cancels any earlier export still in progress before this one gets its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(GetFileName(), token);

                if (reportRequest != null)
                {
                    // Uses the same flag as GetFileName, so an Excel definition is always exported
                    // as Excel.
                    reportRequest.ReportFormat = IsExcelChecked ? ReportExportTypes.Excel : ReportExportTypes.PDF;

                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // Names are matched by substring, so any parameter whose name contains the
                        // marker receives the value as a one-item list.
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _accountingCompanyId };
                        }

                        if (reportParameter.ParameterName.Contains("@orderNumber"))
                        {
                            reportParameter.ValueToSet = new List<object> { _orderNumber };
                        }
                    }

                    // Reuses an indicator that already exists; otherwise it creates one and
                    // subscribes to its completion.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Report details not found.");
                    // The finally block still runs on this path, releasing the busy state.
                    return;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
                // Runs even when the completion handler has already cleared the indicator, which
                // is harmless because of the null check.
                CleanupProgess();
            }
        }

        private string GetFileName()
        {
            if (IsExcelChecked)
            {
                return EnumsHelper.GetKeyValue(ReportMaster.OrderDetailsExcelReport);
            }

            return EnumsHelper.GetKeyValue(ReportMaster.OrderDetailsPdfReport);
        }

        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the view model is not kept alive by an
        /// old indicator.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion
    }
}
