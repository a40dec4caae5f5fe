/*
 * Lets the user pick an office and a file format, then queues the exception invoice report for
 * that office. Initialise sets Excel as the starting format and starts loading offices, with an
 * "All Office" entry placed ahead of the host and technical offices the maintainer service
 * returns. PrintCommand stays disabled until SelectedOffice is set. Print fetches the report
 * definition, fills the office parameters, starts the report request and keeps the returned id in
 * _reportRequestId. When an id comes back, a CustomQueueRequest carrying it is broadcast on the
 * default messenger and the user is told the request is queued.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using System.Windows;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using Lookup = EvraTo.DataServices.Shared.Contracts.Common.Lookup;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.Reports
{
    /// <summary>
    /// The three format flags are independent booleans, and PrintReportAsync reads them in a fixed
    /// priority: PDF before Excel before Word.
    /// </summary>
    public class ExceptionInvoiceReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The OfficeList.
        /// </summary>
        private List<LookupViewModel> _officeList;

        /// <summary>
        /// The Selected Office.
        /// </summary>
        private LookupViewModel _selectedOffice;

        /// <summary>
        /// The IsPDF.
        /// </summary>
        private bool _isPDF;

        /// <summary>
        /// The IsExcel.
        /// </summary>
        private bool _isExcel;

        /// <summary>
        /// The IsWord.
        /// </summary>
        private bool _isWord;

        /// <summary>
        /// The report request identifier.
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// The Print Command.
        /// </summary>
        private RelayCommand _printCommand;

        /// <summary>
        /// Gets set list.
        /// </summary>
        public List<LookupViewModel> OfficeList
        {
            get
            {
                return _officeList;
            }
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }

        /// <summary>
        /// Gets or sets SelectedOffice.
        /// </summary>
        public LookupViewModel SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }
            set
            {
                // Set returns true only when the value actually changed, and only then is the
                // command told to re-query CanPrint. This way the Print button enables once an
                // office is chosen and disables when the selection goes back to null.
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    // PrintCommand creates the command lazily, so until the view first reads it
                    // there is nothing to notify.
                    if (_printCommand != null)
                    {
                        _printCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets IsPDF.
        /// </summary>
        public bool IsPDF
        {
            get
            {
                return _isPDF;
            }
            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }
        }

        /// <summary>
        /// Gets or sets IsWord.
        /// </summary>
        public bool IsWord
        {
            get
            {
                return _isWord;
            }
            set
            {
                Set(() => IsWord, ref _isWord, value);
            }
        }

        /// <summary>
        /// Gets or sets IsExcel.
        /// </summary>
        public bool IsExcel
        {
            get
            {
                return _isExcel;
            }
            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionInvoiceReportViewModel" /> class.
        /// </summary>
        public ExceptionInvoiceReportViewModel() : base("Exception Invoice Report", "Exception Invoice Report", null)
        {
        }

        #region Commands

        /// <summary>
        /// Gets or sets PrintCommand.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // The command is built on first read and reused after that. Cleanup nulls the
                // field, so a later read would build a fresh one.
                return this._printCommand ?? (_printCommand = new RelayCommand(this.Print, this.CanPrint));
            }
        }

        #endregion

        #region Protected Method

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Excel is the starting format. With PDF and Word both false, PrintReportAsync picks
            // the Excel report definition and the EXCEL format.
            IsExcel = true;

            // The office load is not awaited, so Initialise returns at once and OfficeList is
            // filled later. The busy mark covers the wait.
            _ = GetOfficeList();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Event Handler for ReportCreated.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="reportResponse">CustomQueueResponse.</param>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null)
            {
                if (string.Equals(reportResponse.ResponseId, _reportRequestId))
                {
                    RemoveIsBusy();
                    if (reportResponse.IsSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "The exception invoice report has been downloaded successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.ERROR, "The exception invoice report has failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Method GetOfficeList.
        /// </summary>
        private async Task GetOfficeList()
        {
            // Both catch clauses swallow their exceptions, so every path below reaches the
            // matching RemoveIsBusy.
            AddIsBusy();

            // PrintReportAsync uses the same release-then-create pair, so the office load and a
            // print share the view model's current-token slot.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            List<Lookup> officeList = new List<Lookup>();
            // The "All Office" entry is added first so it heads the list even when the service
            // call fails or is cancelled. It sets only a Description, so its Identifier is
            // whatever Lookup leaves by default.
            officeList.Add(new Lookup() { Description = "All Office" });
            try
            {
                officeList.AddRange(await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { CompanyTypeEnum.HOST, CompanyTypeEnum.TECH }, token));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Other failures show an alert but still fall through, so OfficeList then holds
                // just the "All Office" entry.
                VMService.DialogService.AlertOnUI(MessageType.ERROR, "Error occurred while loading offices, please try again later.");
            }

            if (officeList != null)
            {
                // Each lookup is wrapped in a LookupViewModel bound to this screen's navigation
                // context. The whole list is replaced at once, which raises a single change
                // notification.
                OfficeList = new List<LookupViewModel>(officeList.Select(x => new LookupViewModel(x, this.NavigationContext)));
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Method CanPrint.
        /// </summary>
        /// <returns>bool value.</returns>
        private bool CanPrint()
        {
            // Any selected entry, including "All Office", enables printing; only an empty
            // selection blocks it.
            return SelectedOffice != null;
        }

        /// <summary>
        /// Method Print.
        /// </summary>
        private void Print()
        {
            _ = this.PrintReportAsync();
        }

        /// <summary>
        /// Method PrintReport.
        /// </summary>
        private async Task PrintReportAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            // The id is cleared before the request so the finally block can tell from it alone
            // whether this attempt got an id.
            _reportRequestId = null;
            try
            {
                ReportLight reportRequest;

                // PDF and Word share one report definition and Excel has its own. With only
                // IsExcel set, as after Initialise, the Excel definition is fetched.
                if (IsPDF || IsWord)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.EXCEPTION_INVOICE_REPORT.GetKeyValue(), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.EXCEPTION_INVOICE_EXCEL_REPORT.GetKeyValue(), token);
                }

                if (reportRequest != null)
                {
                    // IsPDF true gives PDF whatever the other flags are. IsPDF false with IsExcel
                    // true gives EXCEL, and only when both are false does the format become WORD.
                    reportRequest.ReportFormat = IsPDF ? ReportExportTypes.PDF : (IsExcel ? ReportExportTypes.EXCEL : ReportExportTypes.WORD);

                    foreach (var parameters in reportRequest.ReportParameters)
                    {
                        // Matching is by case-sensitive substring, so any parameter whose name
                        // contains "@officeId" gets the identifier. The two checks are
                        // independent, so a name matching both ends with the description.
                        if (parameters.ParameterName.Contains("@officeId"))
                        {
                            parameters.ValueToSet = new List<object>() { SelectedOffice.Identifier };
                        }
                        if (parameters.ParameterName.Contains("OfficeName"))
                        {
                            parameters.ValueToSet = new List<object>() { SelectedOffice.Description };
                        }
                    }

                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.ERROR, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Because the id was nulled at the start, cancellation, a missing report
                // definition and an empty id all end here. The missing-definition path shows its
                // own alert before this one.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.ERROR, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    // The queue message is sent before the success alert, and only when a
                    // non-blank id came back.
                    SendRequestMessenger();

                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }

        /// <summary>
        /// The Method theq SendRequestMessenger.
        /// </summary>
        private void SendRequestMessenger()
        {
            CustomQueueRequest request = new CustomQueueRequest();
            request.RequestId = _reportRequestId;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "The exception invoice report has been downloaded successfully.";
            request.FailureMessage = "The exception invoice report has failed.";

            // The message goes out on MvvmLight's default messenger as an Add change tagged with
            // this screen's navigation context id. Receivers registered for
            // EntityChangedMessage<CustomQueueRequest> get the request id and the texts it
            // carries.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Add, NavigationContext.ID));
        }

        /// <summary>
        /// On Cleanup the viewmodel.
        /// </summary>
        public override void Cleanup()
        {
            if (this.OfficeList != null)
            {
                // Each office view model is cleaned up before the list is emptied and dropped.
                this.OfficeList.ForEach(x => x.Cleanup());
                this.OfficeList.Clear();
                this.OfficeList = null;
            }

            if (this.SelectedOffice != null)
            {
                // SelectedOffice is cleared through its setter while _printCommand still exists,
                // so the command gets one last CanExecuteChanged before it is dropped.
                this.SelectedOffice.Cleanup();
                this.SelectedOffice = null;
            }

            this._printCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
