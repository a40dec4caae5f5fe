/*
 * Requests the entity invoice comparator report for one accounting company and reports its
 * outcome. Initialise chooses Excel as the default and sets up a company lookup whose selection
 * fills AccountingCompanyId, which a validation rule requires. PrintCommand validates and then
 * runs PrintReportAsync. That method loads the report definition, fills in the format and company
 * parameter, queues the request and keeps the returned request id. The constructor subscribes to
 * the notification service's queue responses, and ReportCreated shows the final result only for
 * the response whose id matches the stored request. Cleanup unsubscribes from those responses.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.Reports
{
    public class EntityInvoiceComparatorReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Id returned by the last request that produced one. ReportCreated compares incoming
        /// response ids against it.
        /// </summary>
        private string _reportRequestId;

        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private string _accountingCompanyId;
        private bool _isPDF;
        private bool _isExcel;
        private bool _isWord;

        private RelayCommand _printCommand;

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }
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
        public bool IsWord
        {
            get { return _isWord; }
            set { Set(() => IsWord, ref _isWord, value); }
        }
        public EntityInvoiceComparatorReportViewModel() : base("Entity Invoice Comparator Report", "Entity Invoice Comparator Report", null)
        {
            // In the designer, the lookup gets a sample company so the view has data to render.
            if (IsInDesignMode)
            {
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                AccountingCompanyLookup.SelectedItem = new Framework.Common.Module.ViewModelBase.AccountingCompanyPreviewViewModel() { Entity = new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview() { AccountingCompanyId = "ANK0" } };
            }

            // Subscribing in the constructor keeps this instance attached to the service until
            // Cleanup removes the handler.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        protected override void Initialise()
        {
            // Excel is the default format. IsPDF and IsWord start false.
            IsExcel = true;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            CreateValidationRules();
        }

        private void AccountingCompany_SelectionChanged(Common.Module.ViewModelBase.AccountingCompanyPreviewViewModel selectedItem)
        {
            // Clearing the selection, or selecting an item without an Entity, sets an empty id,
            // which the validation rule then rejects.
            AccountingCompanyId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Responses meant for other requests are ignored. Only the id stored by
            // PrintReportAsync triggers an alert.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The invoice comparator report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "The invoice comparator report has failed.");
                }
            }
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                // Treats null, empty and whitespace-only ids as missing.
                if (string.IsNullOrWhiteSpace(AccountingCompanyId))
                {
                    return "Select company.";
                }

                return null;
            });
        }

        private void Print()
        {
            if (Validate())
            {
                // The task is not awaited, so Print returns at once, and PrintReportAsync shows
                // its own alerts.
                Task printTask = PrintReportAsync();
            }
        }

        public async Task PrintReportAsync()
        {
            AddIsBusy();
            // The previous token is released and a new one is created. Both service calls below
            // use the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The Excel definition is used when IsExcel is set. Otherwise the PDF definition
                // is used, including when Word is chosen.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(this.IsExcel ? ReportMaster.EntityInvoiceComparator_Excel.GetKeyValue() : ReportMaster.EntityInvoiceComparator_PDF.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    // Excel takes precedence, then PDF, then Word. For example, IsExcel false and
                    // IsPDF false gives WORD, applied to the PDF report definition.
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.EXCEL : IsPDF ? ReportExportTypes.PDF : ReportExportTypes.WORD;

                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // Matches any parameter whose name contains "@coyId" and sets it to a
                        // single-item list with the selected company id.
                        if (reportParameter.ParameterName.Contains("@coyId"))
                        {
                            reportParameter.ValueToSet = new List<object> { AccountingCompanyId };
                        }
                    }

                    // The returned id is stored so the later queue response can be matched in
                    // ReportCreated.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {
            }

            finally
            {
                RemoveIsBusy();
            }

            // This check uses the field, so after a cancellation or a missing definition it still
            // reflects any id kept from an earlier request.
            if (string.IsNullOrWhiteSpace(_reportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while generating report, please try again later.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
            }
        }

        public override void Cleanup()
        {
            // Removes the handler added in the constructor. Without this, the notification service
            // would keep calling ReportCreated on this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }

            _printCommand = null;

            base.Cleanup();
        }
    }
}
