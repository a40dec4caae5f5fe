/*
 * Collects the parameters for an agent ledger export covering all offices, writes them into a
 * report definition fetched by filename, and queues that report on the server. Initialise builds
 * the Offices collection and the ExportRequest view model, applies its defaults and validation
 * rules, then loads the current user's id into _userId, which ExportAsync later sends as a report
 * parameter. ShowAllOffices loads the office list under its own cancellation source, separate from
 * the base token that the export and the user lookup share. When the server returns a request id,
 * a messenger broadcast passes it on so the queued file can be downloaded and opened.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class AgentAllOfficesExportNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the id returned when a report request is queued. It is cleared at the start of
        /// each export, so an id left over from an earlier export cannot trigger the queued notice
        /// in this run's finally block.
        /// </summary>
        private string _reportRequestId;
        public string _userId;
        private PurchaseLedgerSearchRequestViewModel _exportRequest;
        private SpecialisedObservableCollection<UserMenuItem> _offices;
        /// <summary>
        /// This cancellation source is used only by the office lookup. A new ShowAllOffices call
        /// can therefore cancel a lookup that is still running without touching the base token used
        /// by exports.
        /// </summary>
        private CancellationTokenSource _officesCancellation;
        #region Properties

        public PurchaseLedgerSearchRequestViewModel ExportRequest
        {
            get { return _exportRequest; }
            set { Set(() => ExportRequest, ref _exportRequest, value); }
        }
        public SpecialisedObservableCollection<UserMenuItem> Offices
        {
            get { return _offices; }
            set { Set(() => Offices, ref _offices, value); }
        }

        #endregion
        #region Commands
        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                // The command is created on first access and cached. Cleanup nulls the field, so
                // any access after cleanup builds a new command.
                return _exportCommand ?? (_exportCommand = new RelayCommand(Export));
            }
        }
        private RelayCommand _showAllOfficesCommand;
        public RelayCommand ShowAllOfficesCommand
        {
            get
            {
                return _showAllOfficesCommand ?? (_showAllOfficesCommand = new RelayCommand(ShowAllOffices));
            }
        }
        #endregion
        #region Constructor

        public AgentAllOfficesExportNavigationViewModel() : base("Agent Ledger All Offices Export", "Agent Ledger All Offices Export")
        {
        }
        /// <summary>
        /// Because this override is async void, it returns to its caller at the first await.
        /// _userId is set only after GetCurrentUser completes.
        /// </summary>
        protected override async void Initialise()
        {
            Offices = new SpecialisedObservableCollection<UserMenuItem>(NavigationContext);
            ExportRequest = new PurchaseLedgerSearchRequestViewModel(NavigationContext);
            ExportRequest.SetDefaultParameters();
            ExportRequest.AddValidationRules();
            await GetCurrentUser();
        }
        #endregion
        #region Commands Methods
        /// <summary>
        /// Cancels any office lookup still in flight and starts a new one, so only the latest
        /// call's token is live. A cancelled lookup ends in the empty catch with item still null.
        /// </summary>
        private async void ShowAllOffices()
        {
            if (_officesCancellation != null)
            {
                _officesCancellation.Cancel();
            }
            _officesCancellation = new CancellationTokenSource();
            CancellationToken officesToken = _officesCancellation.Token;
            UserMenuItem item = null;
            Offices.AddIsBusy();
            try
            {
                // Requests the navigation tree level under a UserMenuItemType.COY item with
                // vessels excluded. The returned item's Children become the office list.
                item = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(new Common.Model.VesselSharedService.GetNavigationTreeLevelRequest()
                {
                    Item = new UserMenuItem()
                    {
                        UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.COY,
                    },
                    ShowVessels = false
                },officesToken);
            }
            catch (OperationCanceledException) { }
            // A null item (for example after cancellation) or null Children leaves the existing
            // Offices collection in place. Otherwise a new collection replaces it through the
            // property setter.
            if (item != null)
            {
                if (item.Children != null)
                {
                    Offices = new SpecialisedObservableCollection<UserMenuItem>(NavigationContext, item.Children);
                }
            }
            Offices.RemoveIsBusy();
        }
        /// <summary>
        /// Runs only when ExportRequest passes validation. The returned task is held in a local and
        /// not awaited, so Export returns at once while ExportAsync carries on.
        /// </summary>
        private void Export()
        {
            if (ExportRequest.Validate())
            {
                var export = ExportAsync();
            }
        }
        /// <summary>
        /// Replaces the shared base cancellation token with a fresh one, then fetches the report
        /// definition by its filename key. It fills each recognised parameter from ExportRequest
        /// and queues the request.
        /// </summary>
        private async Task ExportAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            AddIsBusy();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.AgentAccountLedgerOfficesExport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    // Parameters are matched by substring (Contains), so any name containing one
                    // of the keys receives that value. A parameter matching no key keeps whatever
                    // ValueToSet it already had.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sDescription"))
                        {
                            // @sDescription receives the key value of the selected invoice status.
                            // @sStatusNum receives the same status converted to a 16-bit integer.
                            reportParameter.ValueToSet = new List<object>() { ExportRequest.SelectedAgentInvoiceStatus.Value.GetKeyValue() };
                        }
                        if (reportParameter.ParameterName.Contains("@sStatusNum"))
                        {
                            var statusnum = Convert.ToInt16(ExportRequest.SelectedAgentInvoiceStatus);
                            reportParameter.ValueToSet = new List<object>() { statusnum };
                        }
                        if (reportParameter.ParameterName.Contains("@sUserId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _userId };
                        }
                        if (reportParameter.ParameterName.Contains("@dtAsAtDate"))
                        {
                            // A date is sent as null when its field is hidden. Otherwise only the
                            // date part is kept and rebuilt with DateTimeKind.Unspecified: a value
                            // of 14:30 on some day is sent as midnight of that day with no kind
                            // attached.
                            reportParameter.ValueToSet = new List<object>() { !ExportRequest.IsAtDateVisible ? (DateTime?)null : new DateTime(ExportRequest.AsAtDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@dtFromDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { !ExportRequest.AreFromToDatesVisible ? (DateTime?)null : new DateTime(ExportRequest.FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@dtToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { !ExportRequest.AreFromToDatesVisible ? (DateTime?)null : new DateTime(ExportRequest.ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                    }
                    // A non-blank id returned here is what later triggers the info alert and the
                    // messenger send in the finally block.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // No report definition matched the filename key, so nothing is queued and
                    // _reportRequestId stays null.
                    VMService.DialogService.AlertOnUI(MessageType.Warn, "No details found");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The finally block also runs after cancellation. Busy state is cleared first, and
                // the notice and message go out only if an id was returned.
                RemoveIsBusy();
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Report print request has been queued for processing.");
                    SendRequestMessenger();
                }
            }
        }
        /// <summary>
        /// Sends a message so that the queued report request is downloaded and opened.
        /// </summary>
        private void SendRequestMessenger()
        {
            // Sent through the MvvmLight default Messenger with ChangeTypes.Updated and this
            // view's NavigationContext.ID. The flags ask the receiver to open the downloaded file
            // and show SuccessMessage.
            var requestQueued = new CustomQueueRequest();
            requestQueued.RequestId = _reportRequestId;
            requestQueued.OpenDownloadedFile = true;
            requestQueued.ShowFileDownloadedMessage = true;
            requestQueued.SuccessMessage = "Agent Ledger All offices export downloaded successfully.";
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(requestQueued, ChangeTypes.Updated, NavigationContext.ID));
        }
        #endregion
        #region Methods
        /// <summary>
        /// Replaces the same base cancellation token that ExportAsync uses, after adding busy
        /// state; RemoveIsBusy runs in finally. _userId changes only when a user comes back, so a
        /// cancelled lookup leaves its earlier value.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            User user = null;
            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (user != null)
            {
                _userId = user.UserId;
            }
        }
        /// <summary>
        /// Cancels any office lookup still running and releases the export request, the offices and
        /// the cached commands before the base cleanup runs. Fields are cleared directly, so no
        /// property-change notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_exportRequest != null)
            {
                _exportRequest.Cleanup();
                _exportRequest = null;
            }
            if (_offices != null)
            {
                _offices.Clear();
                _offices = null;
            }
            if (_officesCancellation != null)
            {
                _officesCancellation.Cancel();
                _officesCancellation = null;
            }
            _showAllOfficesCommand = null;
            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
