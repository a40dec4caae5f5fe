/*
 * Builds and queues a purchase-order report request in a received or a not-received variant,
 * chosen by an IsPoReceived flag in the navigation parameter. Refresh reads that flag. When a
 * parameter is supplied, it also sets the title, the validation rules, Excel output, a one-month
 * date range and the company lookup, whose selection callback fills AccountingCompanyId. Print
 * validates and starts PrintExport without awaiting it. PrintExport fetches the report definition
 * that matches the flag and the format, copies the company, dates and summary choice into its
 * parameters, and queues it. On success it broadcasts the request id so the finished file can be
 * downloaded and opened.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class EntityPOReceivedNotReceivedReportViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Set from the queue call in PrintExport and passed on in the broadcast message; a null or
        /// blank value means no request was queued.
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// Decides both the title and which report definitions are fetched. It keeps its previous
        /// value when a later parameter lacks the key, and is false until some parameter sets it.
        /// </summary>
        private bool _isPoReceived = false;

        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private string _accountingCompanyId;

        private DateTime? _toDate;

        private DateTime? _fromDate;

        private bool _isSummaryReport;

        /// <summary>
        /// PrintExport reads these in the order PDF, then Excel, then Word, so the first true one
        /// decides the output format.
        /// </summary>
        private bool _isPDF;
        private bool _isExcel;
        private bool _isWord;
        #endregion

        #region Properties   
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup { get => _accountingCompanyLookup; set => Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        public string AccountingCompanyId { get => _accountingCompanyId; set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        public DateTime? ToDate { get => _toDate; set => Set(() => ToDate, ref _toDate, value); }
        public DateTime? FromDate { get => _fromDate; set => Set(() => FromDate, ref _fromDate, value); }
        public bool IsSummaryReport { get => _isSummaryReport; set => Set(() => IsSummaryReport, ref _isSummaryReport, value); }
        public bool IsPDF { get => _isPDF; set => Set(() => IsPDF, ref _isPDF, value); }
        public bool IsExcel { get => _isExcel; set => Set(() => IsExcel, ref _isExcel, value); }
        public bool IsWord { get => _isWord; set => Set(() => IsWord, ref _isWord, value); }
        #endregion

        #region Commands     
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));
        #endregion

        #region Methods
        /// <summary>
        /// Accepts the parameter either as a ready dictionary or as JSON text converted to one; a
        /// null parameter skips all setup and goes straight to the base refresh.
        /// </summary>
        protected override void Refresh(object parameter)
        {

            if (parameter != null)
            {
                var parameterVessle = "IsPoReceived";
                Dictionary<string, object> parameters;

                if (parameter is Dictionary<string, object>)
                    parameters = parameter as Dictionary<string, object>;
                else
                    parameters = SharedFunctions.ConvertJsonToObject<Dictionary<string, object>>(parameter.ToString());

                // The cast needs the stored value to be a boxed bool; a value of any other type
                // throws InvalidCastException.
                if (parameters != null && parameters.ContainsKey(parameterVessle))
                {
                    _isPoReceived = (bool)parameters[parameterVessle];
                }

                // Runs on every non-null refresh, so each one rebuilds the lookup and resets the
                // format and dates to their defaults.
                InitialiseLookups();
            }

            base.Refresh(parameter);
        }

        private void InitialiseLookups()
        {
            if (_isPoReceived)
            {
                Title = "PO Received";
            }
            else
            {
                Title = "PO Not Received";
            }

            CreateValidationRules();
            IsExcel = true;
            IsSummaryReport = true;

            var today = DateTime.Now;

            // Dates are rebuilt from year, month and day to drop the time of day. For example, at
            // 14:30 on the 15th, ToDate is midnight on the 15th and FromDate is midnight on the
            // 15th of the previous month.
            ToDate = new DateTime(today.Year, today.Month, today.Day);
            // AddMonths clamps to the last valid day, so on the 31st after a 30-day month FromDate
            // lands on the 30th.
            FromDate = new DateTime(today.Year, today.Month, today.Day).AddMonths(-1);

            // AccountingCompany_SelectionChanged is passed as the selection callback, and it is
            // the only code here that sets AccountingCompanyId.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A cleared selection, or one without an entity, gives an empty id, which the company
            // rule reports as missing.
            AccountingCompanyId = selectedItem?.Entity != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                return string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Entity name is missing." : string.Empty;
            });

            AddPropertyValidation(() => FromDate, () =>
            {
                return !FromDate.HasValue ? "From date is missing." : string.Empty;
            });

            // ToDate is checked for presence and then against FromDate as full DateTime values;
            // the defaults carry no time part, so equal days pass.
            AddPropertyValidation(() => ToDate, () =>
            {
                string errorMessage = string.Empty;
                if (!ToDate.HasValue)
                {
                    errorMessage = "To date is missing.";
                }
                else if (FromDate.HasValue && ToDate.HasValue && ToDate.GetValueOrDefault() < FromDate.GetValueOrDefault())
                {
                    errorMessage = "To Date should be greater than or equal to From Date.";
                }
                return errorMessage;              
            });
        }

        /// <summary>
        /// The task is discarded, so PrintExport reports its own outcome through dialogs rather
        /// than to the caller.
        /// </summary>
        public void Print()
        {
            if (Validate())
            {
                _ = PrintExport();
            }
        }

        /// <summary>
        /// Runs in two phases, fetching the definition and then queuing it. Each phase takes its
        /// own busy mark and a new cancellation token that replaces the previous one.
        /// </summary>
        private async Task PrintExport()
        {
            ReportLight reportRequest = null;

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (IsPDF || IsWord)
                {
                    if (_isPoReceived)
                    {
                        reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PurchasingOrderReceivedReport), token);
                    }
                    else
                    {
                        reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PurchasingOrderNotReceivedReport), token);
                    }

                }
                else
                {
                    if (_isPoReceived)
                    {
                        reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PurchasingOrderReceivedExcelReport), token);
                    }
                    else
                    {
                        reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PurchasingOrderNotReceivedExcelReport), token);
                    }
                }              
            }
            catch (OperationCanceledException)
            {
                //The download has been cancelled by the user. 
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty fetch leaves reportRequest null and ends in the No details
            // found alert.
            if (reportRequest != null)
            {
                // With the defaults, IsPDF is false and IsExcel is true, which gives EXCELOPENXML.
                reportRequest.ReportFormat = IsPDF ? ReportExportTypes.PDF : IsExcel ? ReportExportTypes.EXCELOPENXML : ReportExportTypes.WORDOPENXML;

                foreach (ReportParameter parameter in reportRequest.ReportParameters)
                {
                    // Names are matched with Contains, so any name that includes the tag is
                    // filled. A parameter that matches no tag keeps whatever value it already had.
                    if (parameter.ParameterName.Contains("@CoyId"))
                    {
                        parameter.ValueToSet = new List<object>() { AccountingCompanyId };

                    }

                    if (parameter.ParameterName.Contains("@FromDate"))
                    {
                        // FromDate.Value relies on Print having passed validation; the date is
                        // rebuilt without its time part before it is sent.
                        parameter.ValueToSet = new List<object>() { new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day) };
                    }

                    if (parameter.ParameterName.Contains("@ToDate"))
                    {
                        parameter.ValueToSet = new List<object>() { new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day) };
                    }

                    if (parameter.ParameterName.Contains("@IsSummaryReport"))
                    {
                        parameter.ValueToSet = new List<object>() { IsSummaryReport };
                    }
                }                

                // The busy mark and the token are taken again because the first pair was released
                // after the fetch.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token1 = CreateCurrentCancelationToken();
                _reportRequestId = null;

                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token1);
                }
                catch (OperationCanceledException)
                {
                    //The download has been cancelled by the user. 
                }
                finally
                {
                    RemoveIsBusy();
                }              

                // The id field is cleared before the call, so after a cancellation no id from an
                // earlier request counts as success here.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Report print request has been queued for processing.");
                    // Only a non-blank id is broadcast, so listeners never receive a request that
                    // was not queued.
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
            }
        }      

        /// <summary>
        /// Builds a queue request that asks for the downloaded file to be opened and a success
        /// message shown. It publishes the request on the default MvvmLight messenger as an Insert
        /// change tagged with this screen's navigation context id.
        /// </summary>
        private void SendRequestMessenger(string _reportRequestId)
        {
            CustomQueueRequest queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = _reportRequestId;
            queueRequest.OpenDownloadedFile = true;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "Report generated successfully.";
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EvraTo.Framework.Common.Messaging.EntityChangedMessage<CustomQueueRequest>(queueRequest, EvraTo.Framework.Common.Messaging.ChangeTypes.Insert, NavigationContext.ID));
        }
        #endregion
        /// <summary>
        /// Cleans up the lookup before dropping it, and drops the cached command so a later
        /// PrintCommand read would create a new one.
        /// </summary>
        public override void Cleanup()
        {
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
