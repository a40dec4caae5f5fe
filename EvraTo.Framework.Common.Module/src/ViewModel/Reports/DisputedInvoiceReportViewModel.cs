/*
 * Lets a user pick an office and queue the disputed invoice report for it as PDF or Excel. The
 * constructor subscribes to the notification service's queue responses, and Cleanup unsubscribes.
 * PrintCommand is enabled only while an office is selected. Print starts PrintReportAsync without
 * awaiting it; that method loads the report definition, sets the office parameter, submits the
 * request and keeps the returned request id. ReportCreated later matches incoming responses
 * against that id to report the outcome, and GetOfficeList fills the office choices from the
 * shared API.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public partial class DisputedInvoiceReportViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Id of the latest submitted request, which ReportCreated matches queue responses against.
        /// It is null while a print is starting or after one produced no id.
        /// </summary>
        private string _reportRequestId;
        private List<LookupViewModel> _officeList;
        private LookupViewModel _selectedOffice;
        /// <summary>
        /// PDF is the default. The format sent is chosen from IsExcel, so a PDF is requested
        /// whenever IsExcel is false.
        /// </summary>
        private bool _isPDF = true;
        private bool _isExcel;
        #endregion

        #region Public Properties

        public List<LookupViewModel> OfficeList
        {
            get { return _officeList; }
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }

        public LookupViewModel SelectedOffice
        {
            get { return _selectedOffice; }
            set
            {
                // Set returns true only on a real change. The command then re-evaluates CanPrint
                // so its enabled state follows the selection. Before the command is first read,
                // there is nothing to notify.
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    if (_printCommand != null)
                    {
                        _printCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public bool IsPDF
        {
            get { return _isPDF; }

            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }
        }

        public bool IsExcel
        {
            get { return _isExcel; }

            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }
        #endregion

        #region Constructor
        public DisputedInvoiceReportViewModel() : base("Disputed Invoice Report", "Disputed Invoice Report", null)
        {
            // Subscribed here and removed in Cleanup; until then the service holds a delegate
            // referencing this view model.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }
        #endregion

        public override bool CanClose()
        {
            // Closing is blocked while an office lookup or print call holds the busy mark.
            return !IsBusy;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // The service raises this event for every queued response. Only the one whose id
            // matches this screen's last request is handled here. PrintReportAsync has already
            // released its busy mark.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The disputed invoice report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The disputed invoice report has failed.");
                }
            }
        }

        private async Task GetOfficeList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<Lookup> officeList = null;
            try
            {
                // Cancellation leaves officeList null, so OfficeList keeps its previous value.
                officeList = await VMService.DataService.SSSharedAPI.GetAllOfficeSites(token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (officeList != null)
            {
                // Each Lookup is wrapped in a LookupViewModel that shares this screen's navigation
                // context.
                OfficeList = officeList.Select(x => new LookupViewModel(x,NavigationContext)).ToList();
            }
        }

        #region Command Methods
        /// <summary>
        /// Can-execute check for PrintCommand; the SelectedOffice setter keeps it current.
        /// </summary>
        private bool CanPrint() => SelectedOffice != null;
        /// <summary>
        /// Requests the report for the selected office; the result arrives through the report queue.
        /// </summary>
        private void Print()
        {
            var task = PrintReportAsync();
        }

        public async Task PrintReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                // Uses the Excel report key when IsExcel is set, otherwise the PDF key.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel? ReportMaster.PurchasingDisputedInvoicesExcelReport.GetKeyValue() : ReportMaster.PurchasingDisputedInvoicesReport.GetKeyValue(), token);
                if (reportRequest != null)
                {                    
                    reportRequest.ReportFormat = IsExcel? ReportExportTypes.Excel: ReportExportTypes.Pdf;
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // Only the office parameter is filled. When the print is started through
                        // PrintCommand, CanPrint ensures SelectedOffice is non-null here.
                        if (reportParameter.ParameterName.Contains("@sOffice"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedOffice.Identifier };
                        }
                    }
                    // ReportCreated matches later queue responses against this returned id.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // After this alert, the finally block also shows the generic error, because no
                    // request id was set.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                //Do Nothing Here...
            }
            finally
            {
                RemoveIsBusy();
                // An empty id covers a missing definition, cancellation and an empty reply from
                // the API; for example, a cancelled run also shows this error.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }
            }
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // Unsubscribing first means no queue response reaches ReportCreated during teardown.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            if (OfficeList != null)
            {
                OfficeList.ForEach(x => x.Cleanup());
                OfficeList.Clear();
                OfficeList = null;
            }
            if (SelectedOffice != null)
            {
                SelectedOffice.Cleanup();
                // Clearing through the setter raises CanExecuteChanged on the command, which is
                // only dropped after this step.
                SelectedOffice = null;
            }
            if (_printCommand != null)
            {
                _printCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
