/*
 * Collects an accounting company, a date range and an output format for the purchasing report of
 * invoices processed without a purchase order, then queues that report on the server. Picking a
 * company stores its id. When the preview carries an entity, the full company is fetched and the
 * range is preset from its financial-year start to now. Print runs the validation rules for
 * company, start date and end date, then starts PrintAsync, which loads the report definition,
 * fills the company and date parameters, submits it and announces the request id through the MVVM
 * Light messenger. Cleanup tears down the lookup and the command.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class PurchaseInvoicesWithNoPODialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Holds the id the server returns for the last submitted report. It is reset to null
        /// before each submission, so a failed or cancelled call reads as no id.
        /// </summary>
        private string _reportRequestId;
        #endregion

        #region Properties

        /// <summary>
        /// Public backing field; writing it directly skips the change notification that the
        /// property's Set raises.
        /// </summary>
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get
            {
                return _accountingCompanyLookup;
            }
            set
            {
                Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
            }
        }
        private string _accountingCompanyId;
        /// <summary>
        /// Holds the selected company's id; validation reports a missing entity when it is null or
        /// whitespace.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private DateTime? _fromDate;
        /// <summary>
        /// Preset to the company's financial-year start when a company is picked. It must be
        /// present and must not be later than ToDate.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        private DateTime? _toDate;
        /// <summary>
        /// Preset to the current date and time when a company is picked; only its date part is sent
        /// to the report.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        private bool _isPDF;
        /// <summary>
        /// The three format flags are independent booleans. PrintAsync checks them in the order
        /// PDF, Excel, Word, and the first one that is true sets the output format.
        /// </summary>
        public bool IsPDF
        {
            get { return _isPDF; }
            set { Set(() => IsPDF, ref _isPDF, value); }
        }

        private bool _isExcel;
        public bool IsExcel
        {
            get
            { return _isExcel; }
            set { Set(() => IsExcel, ref _isExcel, value); }
        }

        private bool _isWord;
        public bool IsWord
        {
            get
            { return _isWord; }
            set { Set(() => IsWord, ref _isWord, value); }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on the first read and reused until Cleanup clears it.
                return this._printCommand ?? (this._printCommand = new RelayCommand(this.Print));
            }
        }

        #endregion

        #region Initialise

        protected override async void Initialise()
        {
            // Set before the lookup exists, so a fresh dialog prints to Excel unless the user
            // picks another format.
            IsExcel = true;
            AddValidationRule();
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            base.Initialise();
        }

        #endregion

        #region Commands
        /// <summary>
        /// Runs as a fire-and-forget callback from the lookup, so the lookup does not wait for the
        /// company fetch. The command state is refreshed after the fetch finishes or is skipped.
        /// </summary>
        private async void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            AccountingCompanyId = accountingCompany != null ? accountingCompany.AccountingCompanyId : null;
            // A preview without Entity only sets the id and leaves the dates as they were.
            if (accountingCompany != null && accountingCompany.Entity != null)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AccountingCompanyPreview entity = null;
                AddIsBusy();
                try
                {
                    // The fetch uses Entity.AccountingCompanyId, while the id stored above comes
                    // from the preview itself.
                    entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(new Framework.Common.Model.Finance.GetAccountingCompanyByCoyIdRequest { AccountingCompanyId = accountingCompany.Entity.AccountingCompanyId, IsCalledFromAP = false }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled fetch leaves entity null, so both dates keep their previous values.
                if (entity != null)
                {
                    FromDate = entity.FinancialYearStartDate;
                    ToDate = DateTime.Now;
                }
            }
            RaiseCommandChanges();
        }

        #endregion

        #region Validation Rule

        private void AddValidationRule()
        {
            AddPropertyValidation(() => AccountingCompanyId,
                () => string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Entity name is missing." : null);
            // Each rule is keyed to its property, so the message is attached to that field.
            AddPropertyValidation(() => FromDate,
                () =>
                {
                    string result =  string.Empty;
                    if (!FromDate.HasValue && !FromDate.HasValue)
                    {
                        result = "From date is missing.";
                    }
                    return result;
                });
            AddPropertyValidation(() => ToDate,
                () =>
                {
                    string result = string.Empty;
                    if (!ToDate.HasValue && !ToDate.HasValue)
                    {
                        result = "To date is missing.";
                    }
                    // Compares full DateTime values with the time included. For example, a
                    // FromDate at noon and a ToDate at nine that morning on the same day still
                    // give this message.
                    if (FromDate.HasValue && ToDate.HasValue && ToDate.Value < FromDate.Value)
                    {
                        result = "To Date should be greater than or equal to From Date.";
                    }
                    return result;
                });
        }

        private void Print()
        {
            if (this.Validate())
            {
                // The task is not awaited, so the command returns at once and PrintAsync reports
                // its own outcome through alerts.
                var task = this.PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Each stage gets a new token from the base class after the previous one is released.
            var token = CreateCurrentCancelationToken();
            try
            {
                // PDF and Word share one report definition, and every other choice uses the Excel
                // one. With the default of IsExcel true, the Excel definition is loaded and the
                // format is Excel.
                if (IsPDF || IsWord)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PURENTInvProcessedWithNoPo.GetKeyValue(), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PURENTInvProcessedWithNoPoExl.GetKeyValue(), token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty definition lookup leaves reportRequest null and ends in the "No
            // details found" alert.
            if (reportRequest != null)
            {
                reportRequest.ReportFormat = IsPDF ? ReportExportTypes.PDF : IsExcel ? ReportExportTypes.Excel : ReportExportTypes.WordOpenXml;
                // Each parameter name is tested against all three markers by substring, and a
                // match receives a one-item list.
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@coyId"))
                    {
                        reportParameter.ValueToSet = new List<object> { AccountingCompanyId };
                    }
                    if (reportParameter.ParameterName.Contains("@fromDate"))
                    {
                        // Rebuilds the date at midnight and drops the time. For example, a ToDate
                        // taken from DateTime.Now at 14:35 is sent as midnight of that day, with
                        // Kind Unspecified.
                        reportParameter.ValueToSet = new List<object> { new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day) };
                    }
                    if (reportParameter.ParameterName.Contains("@toDate"))
                    {
                        reportParameter.ValueToSet = new List<object> { new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day) };
                        continue;
                    }
                }
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token1 = CreateCurrentCancelationToken();
                // Cleared first, so a cancelled submission leaves it null and the error alert is
                // shown.
                _reportRequestId = null;
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token1);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Report print request has been queued for processing.");
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
            }

        }
        #endregion
        
        /// <summary>
        /// Builds a queue request with the flags that open the downloaded file and show the success
        /// text. It sends the request with ChangeTypes.ClosedDialog and this dialog's navigation
        /// id. The parameter hides the field of the same name.
        /// </summary>
        private void SendRequestMessenger(string _reportRequestId)
        {
            var request = new CustomQueueRequest();
            request.RequestId = _reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.ClosedDialog, NavigationContext.ID));
        }

        #region Cleanup
        /// <summary>
        /// Cleans up the lookup before base cleanup and drops the command, so a later read of
        /// PrintCommand would build a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_printCommand != null)
            {
                this._printCommand = null;
            }
            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
