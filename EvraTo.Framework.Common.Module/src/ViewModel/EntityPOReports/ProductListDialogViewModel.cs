/*
 * Collects an accounting company and an output format for the purchasing product list report, then
 * queues that report on the server. Picking a company in the lookup stores its id, which the
 * single validation rule requires. Print validates and then starts PrintAsync, which loads the
 * report definition, fills its company parameter, submits it and announces the returned request id
 * through the MVVM Light messenger. Excel is the format selected on start, and Cleanup tears down
 * the lookup and the command.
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

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class ProductListDialogViewModel : BaseNavigationViewModel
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
        /// Holds the selected company's id; the validation rule reports a missing entity when it is
        /// null or whitespace.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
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
            // The lookup calls back with the chosen preview, or with null when the selection is
            // cleared.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            base.Initialise();
        }

        #endregion

        #region Commands
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            // Clearing the selection nulls the id, which makes validation fail again; the command
            // state is then refreshed.
            AccountingCompanyId = accountingCompany != null ? accountingCompany.AccountingCompanyId : null;
            RaiseCommandChanges();
        }

        #endregion

        #region Validation Rule

        private void AddValidationRule()
        {
            AddPropertyValidation(() => AccountingCompanyId,
                () => string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Entity name is missing." : null);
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
            // Each stage gets a new token from the base class after the previous one is released.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // PDF and Word share one report definition, and every other choice uses the Excel
                // one. With the default of IsExcel true and the others false, the Excel definition
                // is loaded and the format is Excel. With only IsWord true, the shared definition
                // is loaded and the format is WordOpenXml.
                if (IsPDF || IsWord)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PURENTProductList.GetKeyValue(), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PURENTProductListExl.GetKeyValue(), token);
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
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    // Matches by substring, so every parameter whose name contains this marker
                    // receives the company id as a one-item list.
                    if (reportParameter.ParameterName.Contains("@sCoy_Id"))
                    {
                        reportParameter.ValueToSet = new List<object> { AccountingCompanyId };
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
        #endregion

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
