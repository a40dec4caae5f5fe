/*
 * Drives one dialog that serves two Excel-only reports, orders received not invoiced and open
 * purchase orders, chosen by IsOrdRevNotInv. RefreshAsync reads that mode from a JSON parameter
 * and then calls InitialiseLookups. InitialiseLookups sets the title, default date, validation
 * rules and company lookup, so the mode must be known before setup runs. Choosing a company
 * fetches its record from the accounts service. Printing validates the inputs, fetches the report
 * definition for the mode, truncates the as-at date to midnight, queues the request and broadcasts
 * the request id through the default messenger.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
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
    public class OdrRecdNotInvAndOpenPurOdrDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Cleared before each queue call and then set from that call's result.
        /// </summary>
        private string _reportRequestId;

        #region AccountingCompanyLookup
        /// <summary>
        /// Public backing field. Cleanup clears it directly without raising a change notification.
        /// </summary>
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set
            {
                Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
            }
        }
        #endregion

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

        /// <summary>
        /// True selects the orders-received-not-invoiced title and report. False selects the open
        /// purchase order ones. It is set only from the RefreshAsync parameter.
        /// </summary>
        private bool _isOrdRevNotInv;

        public bool IsOrdRevNotInv
        {
            get
            {
                return this._isOrdRevNotInv;
            }
            set
            {
                Set(() => IsOrdRevNotInv, ref this._isOrdRevNotInv, value);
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

        #region Public Functions

        /// <summary>
        /// Setup happens here only when a parameter is given. With a null parameter, no lookup,
        /// default date or validation rules are created, and only the base Refresh runs.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // The parameter is parsed as a JSON object into a dictionary. A missing key leaves
                // IsOrdRevNotInv at its current value.
                var input = SharedFunctions.ConvertJsonToObject<Dictionary<string, object>>(parameter.ToString());
                if (input != null && input.ContainsKey("IsCalledForNotInv"))
                {
                    // This must come before InitialiseLookups, because both the title and the
                    // later report choice read the flag.
                    IsOrdRevNotInv = (bool)input["IsCalledForNotInv"];
                }
                InitialiseLookups();
            }
            // The same parameter is passed on to the base Refresh in both branches.
            base.Refresh(parameter);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Each call registers the validation rules and creates a new company lookup. The title is
        /// chosen from IsOrdRevNotInv as it stands at that moment.
        /// </summary>
        public void InitialiseLookups()
        {
            if (IsOrdRevNotInv)
            {
                base.Title = "Orders Received Not Invoiced";
            }
            else
            {
                base.Title = "Open Purchasing Order";
            }
            // Defaults to the current date and time. PrintExport later drops the time part.
            AsAtDate = DateTime.Now;
            AddValidationRule();
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            base.Initialise();
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Async void, so the lookup does not wait for it. AccountingCompanyId is set before any
        /// await, so validation sees the new selection at once.
        /// </summary>
        private async void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            AccountingCompanyId = accountingCompany != null ? accountingCompany.AccountingCompanyId : null;
            // The accounts service is queried only when a company with an Entity is selected. A
            // cleared selection skips straight to RaiseCommandChanges.
            if (accountingCompany != null && accountingCompany.Entity != null)
            {
                // Uses the same base-class token slot as PrintExport, so each flow replaces the
                // token the other created.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview entity = null;
                this.AddIsBusy();
                try
                {
                    // Looks the company up by the Entity's id, with IsCalledFromAP set to false.
                    entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(new GetAccountingCompanyByCoyIdRequest()
                    {
                        AccountingCompanyId = accountingCompany.Entity.AccountingCompanyId,
                        IsCalledFromAP = false
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }
            }
            // Runs after the fetch completes or is cancelled, or immediately when nothing was
            // fetched.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// The as-at rule flags only a null date, and the company rule flags a blank id.
        /// </summary>
        private void AddValidationRule()
        {
            this.AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                return string.IsNullOrWhiteSpace(this.AccountingCompanyId) ? "Entity name is missing." : null;
            });
            this.AddPropertyValidation(() => AsAtDate, () => {
                var result = string.Empty;
                if (AsAtDate == null && AsAtDate == null)
                {
                    result = "As at date is missing.";
                }
                return result;
            });

        }

        /// <summary>
        /// Validate runs first, which ensures AsAtDate has a value before PrintExport reads
        /// AsAtDate.Value.
        /// </summary>
        private void Print()
        {
            if (this.Validate())
            {
                _ = this.PrintExport();
            }
        }

        /// <summary>
        /// Mirrors the two-phase flow: it fetches the definition under one busy mark, then fills
        /// the parameters and queues the request under a second busy mark and token.
        /// </summary>
        private async Task PrintExport()
        {

            EvraTo.Contracts.DtoClasses.ReportLight reportRequest = null;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            try
            {
                // True fetches PURENTOrderRecvNotInvExl and false fetches
                // PURENTOpenPurchOrdersExl.
                if (IsOrdRevNotInv)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PURENTOrderRecvNotInvExl), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PURENTOpenPurchOrdersExl), token);
                }
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            if (reportRequest != null)
            {
                // Both reports are always exported as Excel. No format flag exists here.
                reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel;
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@coyId"))
                    {
                        reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { this.AccountingCompanyId };
                    }
                    if (reportParameter.ParameterName.Contains("@asAtDate"))
                    {
                        // The date is rebuilt from its year, month and day, so a 15:30 value
                        // becomes 00:00 of that same day, with an unspecified DateTimeKind.
                        reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { new DateTime(this.AsAtDate.Value.Year, this.AsAtDate.Value.Month, this.AsAtDate.Value.Day) };
                    }
                }
                // The second phase takes its own busy mark and a new token, and clears the id so
                // that a cancelled call ends in the failure message.
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                CancellationToken token1 = this.CreateCurrentCancelationToken();
                _reportRequestId = null;
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token1);
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }

                // Only a non-blank id is announced and broadcast to listeners.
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
        /// Builds a CustomQueueRequest asking for the file to be opened and a downloaded message to
        /// be shown. It is sent as a Change with this view's NavigationContext.ID.
        /// </summary>
        void SendRequestMessenger(string _reportRequestId)
        {
            EvraTo.Framework.Common.Model.CustomQueueRequest _selectionChangeMessage = new CustomQueueRequest();
            _selectionChangeMessage.RequestId = _reportRequestId;
            _selectionChangeMessage.OpenDownloadedFile = true;
            _selectionChangeMessage.ShowFileDownloadedMessage = true;
            _selectionChangeMessage.SuccessMessage = "Report generated successfully.";
            EvraTo.Framework.Common.Messaging.EntityChangedMessage<EvraTo.Framework.Common.Model.CustomQueueRequest> message = new EntityChangedMessage<CustomQueueRequest>(_selectionChangeMessage, EvraTo.Framework.Common.Messaging.ChangeTypes.Change, this.NavigationContext.ID);
            Messenger.Default.Send(message);
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Besides dropping the command and releasing the lookup, this also clears the company id
        /// field directly, without a change notification.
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
            this._accountingCompanyId = null;
            base.Cleanup();
        }
        #endregion
    }
}
