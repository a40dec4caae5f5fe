/*
 * Collects an accounting company, a from/to date range and an output format, then asks the report
 * service to generate the entity order accruals report. Print validates the inputs and starts
 * PrintAsync without awaiting it. PrintAsync looks up the report definition, fills its parameters,
 * queues it and keeps the returned request id in _reportRequestId. ReportCreated is attached to
 * the notification service in the constructor; it later compares incoming queue responses with
 * that id and shows an alert when the report finishes. Cleanup must run to detach that handler and
 * to release the company lookup.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    /// <summary>
    /// Set, AddPropertyValidation, Validate, the busy counters and the cancellation token helpers
    /// used below are inherited through BaseNavigationViewModel.
    /// </summary>
    public class EntityOrderAccrualsReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the id returned by the last queue call. It is null while a print is in flight, and
        /// null or empty if queuing failed or was cancelled. ReportCreated matches queue responses
        /// against it.
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// Created in Initialise with AccountingCompany_SelectionChanged as its callback, so every
        /// selection change is copied into AccountingCompanyId.
        /// </summary>
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get
            {
                return this._accountingCompanyLookup;
            }
            set
            {
                Set(() => AccountingCompanyLookup, ref this._accountingCompanyLookup, value);
            }
        }

        /// <summary>
        /// Mirrors the lookup's selected company id, and validation reads this property rather than
        /// the lookup. An empty string means no company is selected.
        /// </summary>
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get
            {
                return this._accountingCompanyId;
            }
            set
            {
                Set(() => AccountingCompanyId, ref this._accountingCompanyId, value);
            }
        }

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return this._fromDate;
            }
            set
            {
                Set(() => FromDate, ref this._fromDate, value);
            }
        }

        /// <summary>
        /// Optional for validation. A null ToDate passes because the lifted comparison ToDate &lt;
        /// FromDate yields false when either side is null.
        /// </summary>
        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return this._toDate;
            }
            set
            {
                Set(() => ToDate, ref this._toDate, value);
            }
        }

        /// <summary>
        /// The three format flags are independent booleans and setting one does not clear the
        /// others. PrintAsync checks IsExcel first, then IsPDF, and falls back to Word.
        /// </summary>
        private bool _isPDF;
        public bool IsPDF
        {
            get
            {
                return this._isPDF;
            }
            set
            {
                Set(() => IsPDF, ref this._isPDF, value);
            }
        }

        private bool _isExcel;
        public bool IsExcel
        {
            get
            {
                return this._isExcel;
            }
            set
            {
                Set(() => IsExcel, ref this._isExcel, value);
            }
        }

        private bool _isWord;
        public bool IsWord
        {
            get
            {
                return this._isWord;
            }
            set
            {
                Set(() => IsWord, ref this._isWord, value);
            }
        }

        private RelayCommand _printCommand;
        /// <summary>
        /// Created on first access. Cleanup nulls the field, so any later access builds a new
        /// command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand
                    ?? (_printCommand = new RelayCommand(Print));
            }
        }

        #region Constructors

        /// <summary>
        /// In design mode, sample dates and a sample company selection are filled in so the
        /// designer has values to show. The queue subscription below runs in every mode, including
        /// design mode.
        /// </summary>
        public EntityOrderAccrualsReportViewModel()
        : base("Entity Order Accruals Report", "Entity Order Accruals Report")
        {
            if (IsInDesignMode)
            {
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel()
                {
                    Entity = new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview()
                    {
                        AccountingCompanyId = "ANK0"
                    }
                };
            }
            // The notification service keeps a reference to this view model through this handler
            // until Cleanup removes it. Without Cleanup, the instance stays alive and keeps
            // receiving responses.
            ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.INotificationService>().OnQueueResponseReceived += ReportCreated;
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Excel is the default format. The lookup is created here rather than in the constructor
        /// because it needs the NavigationContext.
        /// </summary>
        protected override void Initialise()
        {
            IsExcel = true;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            CreateValidationRules();
        }

        /// <summary>
        /// Closing is blocked while a request is outstanding, because the busy state is cleared by
        /// the print task.
        /// </summary>
        public override bool CanClose()
        {
            if (IsBusy)
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// The event can carry responses for requests queued by other views. Only a non-null
        /// response whose ResponseId equals this view's last request id raises an alert.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, this._reportRequestId))
            {
                // PrintAsync has already released its busy mark, so none is removed here.
                if (reportResponse.IsSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "The order accrual report has been downloaded successfully.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Failure, "The order accrual report has failed.");
                }
            }
        }

        /// <summary>
        /// Each rule returns the message to show, or an empty string or null when the property is
        /// valid.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                var result = string.Empty;
                if (FromDate == null)
                {
                    result = "From date should not be empty.";
                }
                return result;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                var result = string.Empty;
                // For example, FromDate on the 10th and ToDate on the 9th gives the message, while
                // equal dates pass.
                if (FromDate != null && ToDate < FromDate)
                {
                    result = "To Date should be greater than or equal to From Date.";
                }
                return result;
            });
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                return string.IsNullOrWhiteSpace(this.AccountingCompanyId) ? "Select company." : null;
            });
        }

        /// <summary>
        /// Clearing the selection sets an empty id, which then fails the "Select company." rule.
        /// </summary>
        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            this.AccountingCompanyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        #region Print

        /// <summary>
        /// Nothing is sent unless every rule passes. The returned task is discarded, so Print
        /// returns at once and the busy mark shows progress.
        /// </summary>
        private void Print()
        {
            if (this.Validate())
            {
                _ = this.PrintAsync();
            }
        }

        /// <summary>
        /// Runs the whole request inside one try: it fetches the definition, sets the format and
        /// parameters, then queues the request. The finally block releases the busy mark and
        /// reports the outcome.
        /// </summary>
        private async Task PrintAsync()
        {
            // Each print gets a fresh token from the base class, so the token from an earlier
            // print is released before this one begins.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // While the id is null, ReportCreated does not match any response that carries an id.
            _reportRequestId = null;
            try
            {
                AddIsBusy();
                // With IsExcel set, the Excel definition is fetched. PDF and Word share the other
                // definition.
                var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? EnumsHelper.GetKeyValue(ReportMaster.PurchasingEntityOrderAccrualsExcelReport) : EnumsHelper.GetKeyValue(ReportMaster.PurchasingEntityOrderAccrualsReport), token);

                if (reportRequest != null)
                {
                    // Trace of the format choice: with IsExcel false and IsPDF true the format is
                    // PDF; with both false it is WORD, whatever IsWord holds.
                    reportRequest.ReportFormat = IsExcel ? EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel : IsPDF ? EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF : EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.WORD;
                    // Parameters are matched by substring, so any parameter whose name contains
                    // one of the tokens is filled, and the others keep their values. Each filled
                    // parameter gets a one-element list.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            // The id is taken from the lookup's current SelectedItem.Entity, the
                            // same source that AccountingCompany_SelectionChanged copies into
                            // AccountingCompanyId.
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId };
                        }
                        if (reportParameter.ParameterName.Contains("@fromDate"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { this.FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@toDate"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { this.ToDate };
                        }
                    }
                    // This is the id that ReportCreated later compares against incoming responses.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Failure, "No details found");
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // Runs even after cancellation or a missing report, so the failure message also
                // shows in those cases; the id is cleared at the start of each print.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Failure, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Detaches the queue handler first, then releases the lookup and the command before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.INotificationService>().OnQueueResponseReceived -= ReportCreated;
            this._printCommand = null;
            if (this.AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }
            base.Cleanup();
        }
    }
}
