/*
 * Gathers a company, an as-at date, a zero-stock flag and an output format, and queues the
 * inventory value report. PrintAsync runs in two busy phases. First it fetches the report
 * definition by name. Then, outside that first try, it fills the parameters and queues the request
 * under a fresh cancellation token. A queued request id is announced through the MVVM Light
 * default messenger as a CustomQueueRequest, instead of this view waiting for a completion event.
 * Initialise sets the defaults and Cleanup releases the lookup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class InventoryValueDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Cleared before each queue call and set from that call's result.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Public backing field. Cleanup clears it directly, bypassing Set, so no change
        /// notification is raised when it is released.
        /// </summary>
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private string _accountingCompanyId;
        /// <summary>
        /// Copied from the lookup selection, and null when nothing is selected. The "Entity name is
        /// missing." rule reads it.
        /// </summary>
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

        private DateTime? _asAtDate;
        public DateTime? AsAtDate
        {
            get
            {
                return this._asAtDate;
            }
            set
            {
                Set(() => AsAtDate, ref this._asAtDate, value);
            }
        }

        private bool _isZeroStockValue;

        public bool IsZeroStockValue
        {
            get
            {
                return this._isZeroStockValue;
            }
            set
            {
                Set(() => IsZeroStockValue, ref this._isZeroStockValue, value);
            }
        }

        /// <summary>
        /// IsPDF and IsWord choose the non-Excel report definition. The output format is then
        /// chosen in the order PDF, Excel, Word.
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
        #endregion

        #region Commands

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand
                    ?? (_printCommand = new RelayCommand(Print));
            }
        }
        #endregion

        #region Protected Methods

        protected override void Initialise()
        {
            AddValidationRule();
            IsExcel = true;
            AsAtDate = DateTime.Now;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            base.Initialise();
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Reads the preview view model's own AccountingCompanyId. RaiseCommandChanges lets bound
        /// commands re-query their state after the id changes.
        /// </summary>
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            AccountingCompanyId = accountingCompany != null ? accountingCompany.AccountingCompanyId : null;
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// The as-at rule returns an empty string when valid, and the company rule returns null.
        /// </summary>
        private void AddValidationRule()
        {
            this.AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                return string.IsNullOrWhiteSpace(this.AccountingCompanyId) ? "Entity name is missing." : null;
            });
            this.AddPropertyValidation(() => AsAtDate, () => {
                var result = string.Empty;
                if (AsAtDate == null)
                {
                    result = "As at date is missing.";
                }
                return result;
            });

        }

        /// <summary>
        /// Only a fully validated view starts a print. The task is discarded, so this method
        /// returns before the request completes.
        /// </summary>
        private void Print()
        {
            if (this.Validate())
            {
                _ = this.PrintAsync();
            }
        }
        private async Task PrintAsync()
        {

            // Declared outside the try so the second phase can use it. If the fetch is cancelled
            // it stays null and "No details found" is shown.
            EvraTo.Contracts.DtoClasses.ReportLight reportRequest = null;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            try
            {
                // For example, with IsPDF false and IsWord false the Excel definition
                // (PURENTInventoryValueExl) is fetched.
                if (IsPDF||IsWord)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PURENTInventoryValue), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PURENTInventoryValueExl), token);
                }
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            if (reportRequest != null)
            {
                // Trace of the format choice: IsPDF true gives PDF; IsPDF false with IsExcel true
                // gives Excel, even if IsWord is also set; only with both false is WORD used.
                reportRequest.ReportFormat = IsPDF ? EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF : IsExcel ? EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel : EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.WORD;
                // Substring match on each name. Each matching parameter receives a one-element
                // list, and names that match no token are left as they are.
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@sCoyId"))
                    {
                        reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { this.AccountingCompanyId };
                    }
                    if (reportParameter.ParameterName.Contains("@dToDate"))
                    {
                        reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { this.AsAtDate };
                    }
                    if (reportParameter.ParameterName.Contains("@ShowZeroStock"))
                    {
                        reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { this.IsZeroStockValue };
                    }

                }
                // The second phase takes its own busy mark and a new token, because the first
                // phase has already released both.
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                CancellationToken token1 = this.CreateCurrentCancelationToken();
                // Cleared first, so a cancelled or failed queue call leaves it empty and the
                // failure message is shown.
                _reportRequestId = null;
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token1);
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }

                // Only a non-blank id is broadcast. Listeners then handle the queued request that
                // carries it.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    this.SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "No details found");
            }
        }

        /// <summary>
        /// The parameter shares the field's name but receives the field's value from PrintAsync.
        /// The request asks for the downloaded file to be opened, a downloaded message to be shown,
        /// and the given success text to be used.
        /// </summary>
        void SendRequestMessenger(string _reportRequestId)
        {
            EvraTo.Framework.Common.Model.CustomQueueRequest _selectionChangeMessage = new EvraTo.Framework.Common.Model.CustomQueueRequest();
            _selectionChangeMessage.RequestId = _reportRequestId;
            _selectionChangeMessage.OpenDownloadedFile = true;
            _selectionChangeMessage.ShowFileDownloadedMessage = true;
            _selectionChangeMessage.SuccessMessage = "Report generated successfully.";
            // Sent as a Change with this view's NavigationContext.ID as the third argument,
            // through the MVVM Light default messenger.
            EvraTo.Framework.Common.Messaging.EntityChangedMessage<EvraTo.Framework.Common.Model.CustomQueueRequest> message = new EntityChangedMessage<EvraTo.Framework.Common.Model.CustomQueueRequest>(_selectionChangeMessage, EvraTo.Framework.Common.Messaging.ChangeTypes.Change, this.NavigationContext.ID);
            Messenger.Default.Send(message);
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Drops the command and releases the lookup before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this._printCommand != null)
            {
                this._printCommand = null;
            }
            if (this._accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
