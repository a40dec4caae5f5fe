/*
 * Collects a single vessel and a date range, validates them, and queues a server-side order
 * details and invoice value report exported as Excel. Print runs the registered validations and
 * then starts PrintAsync. PrintAsync fetches the report definition, fills its vessel, company and
 * date parameters, submits it and keeps the returned request id. The constructor subscribes to the
 * notification service's queue event and Cleanup unsubscribes. ReportCreated uses the stored id to
 * pick out this screen's response and tells the user whether the report succeeded.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// There is no fleet mode here, so a vessel is required for every print.
    /// </summary>
    public class OrderDetailsAndInvoiceValueReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from InitiateReportRequest and reset to null at the start of each print, so
        /// responses to an earlier request no longer match.
        /// </summary>
        private string _reportRequestId;
        private RelayCommand _printCommand;

        /// <summary>
        /// Its selection callback updates VesselId. PrintAsync reads the vessel id and accounting
        /// company from the selected entity.
        /// </summary>
        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private bool _isPDF = true;
        public bool IsPDF
        {
            get { return _isPDF; }
            set { Set(() => IsPDF, ref _isPDF, value); }
        }

        public bool IsExcel
        {
            get { return _isExcel; }
            set { Set(() => IsExcel, ref _isExcel, value); }
        }

        /// <summary>
        /// The subscription made here is removed in Cleanup.
        /// </summary>
        public OrderDetailsAndInvoiceValueReportViewModel()
            : base("Order And Invoice Value Report", "Order And Invoice Value Report")
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }
        #region Methods


        /// <summary>
        /// The vessel lookup is created without a lookup parameter. The comparison screen, by
        /// contrast, limits its lookup to the active user's vessels.
        /// </summary>
        protected override void Initialise()
        {
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, (x) => { VesselLookupControl_SelectedItemChanged(x); });
            CreateValidationRules();
        }

        /// <summary>
        /// Closing is blocked while PrintAsync holds the busy mark.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// The id comparison ignores queue responses meant for other screens or for earlier
        /// requests.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Order and invoice value report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Order and invoice value report has failed");
                }
            }
        }
        #endregion

        #region Fields
        private VesselLookupControlViewModel _vesselLookupControl;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _vesselId;
        private bool _isExcel;
        #endregion

        #region Private Methods

        /// <summary>
        /// Both dates are required, and ToDate may not fall on an earlier calendar day than
        /// FromDate.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation<DateTime?>(() => FromDate, () =>
            {
                return !FromDate.HasValue && !FromDate.HasValue ? $"From date should not be empty." : null;
            });
            AddPropertyValidation<DateTime?>(() => ToDate, () =>
            {
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    return $"To date should not be empty.";
                }
                else
                {
                    // Only the dates are compared. Example: From 10 March 18:00 and To 10 March
                    // 08:00 passes.
                    return FromDate.HasValue && FromDate.HasValue && ToDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date
                        ? $"To Date should be greater than or equal to From Date." : null;
                }
            });
            // Always required. VesselId stays empty until the lookup reports a selection with a
            // non-blank id.
            AddPropertyValidation<string>(() => VesselId, () =>
            {
                return string.IsNullOrWhiteSpace(VesselId) ? $"Select vessel." : null;
            });
        }

        /// <summary>
        /// The returned task is discarded, so PrintAsync reports its own outcome through dialogs.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                _ = PrintAsync();
            }
        }

        /// <summary>
        /// Cancels any earlier run's token, clears the last request id and marks the screen busy
        /// before loading the single Excel report definition.
        /// </summary>
        private async Task PrintAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            AddIsBusy();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.FN_OrderInvoiceValueExl), token);
                if (reportRequest != null)
                {
                    // The export format is fixed to Excel whatever IsPDF or IsExcel hold.
                    reportRequest.ReportFormat = ReportExportTypes.EXCELOPENXML;
                    // Parameters are matched by name fragment. Those matching no fragment are left
                    // as loaded.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.VesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@COY_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.AccountingCompanyId };
                        }

                        if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            // Rebuilds the date from its ticks so the value carries neither the
                            // time of day nor a Local or Utc kind. Example: 10 March 14:30 Local
                            // becomes 10 March 00:00 Unspecified.
                            reportParameter.ValueToSet = new List<object>() { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }

                        if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                    }

                    // This id is what ReportCreated compares against incoming queue responses.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, $"No details found");
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                // The busy mark is released first. A blank id after the try gives the error alert;
                // otherwise the user is told the request was queued.
                RemoveIsBusy();
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }
            }
        }

        /// <summary>
        /// Whitespace-only ids are also mapped to empty, so they fail the VesselId rule.
        /// </summary>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.VesselId))
            {
                VesselId = selectedItem.Entity.VesselId;
            }
            else
            {
                VesselId = string.Empty;
            }
        }

        #endregion Methods

        /// <summary>
        /// Unsubscribes the handler added in the constructor, then cleans up and drops the vessel
        /// lookup before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;

            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            base.Cleanup();
        }
    }
}
