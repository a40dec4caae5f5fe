/*
 * Shows the bank-file rows for one allotment header and offers Generate and Download actions
 * through commands and a context menu. Refresh reads the header, the request and an optional
 * dashboard status from a dictionary, sets one of three filter flags, and then calls GetData,
 * which rebuilds BankFileDetails from the cached rows and reapplies the active filter. The filter
 * properties, the grid's selection changes and each reload call RaiseCommandChanges, so both
 * commands re-query whether they can run. A notification-service subscription is added in the
 * constructor and removed in Cleanup; it reloads the data when a queued response whose id matches
 * _response succeeds.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using CommonServiceLocator;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Utilities.Json;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class GenerateBankFileSubTabViewModel_MV : TabItemViewModel
    {
        //Variables
        private CrewAllotmentDetailsResponse _header;
        private AllotmentSummaryRequest _fetchHeaderRequest;
        /// <summary>
        /// Cached source rows that every filter and grouping step reads; created empty on the first
        /// load if null, and cleared and dropped in Cleanup.
        /// </summary>
        private List<ProcSsftpPrlGetPendingBankFileForNonApsProjectionRow> _localBankFileDetailsList;
        private List<MenuItem> _contextMenuActions;
        /// <summary>
        /// Filter flags; SetAllotmentFilter writes these backing fields directly, so no change
        /// notification or refiltering fires while Refresh is still setting up.
        /// </summary>
        private bool _allCrewSelected;
        private bool _isPendingSelected;
        private bool _isGenerated;
        private string _headerCurrency;
        private SpecialisedObservableCollection<BankFileDetailViewModel> _bankFileDetails;
        /// <summary>
        /// Id of the queued request this view waits on; RefreshAfterQueuingProcessCompleted
        /// compares incoming responses to it, and GenerateBankFileAsync reports failure while it is
        /// null or empty.
        /// </summary>
        private string _response = null;

        //Properties
        public List<MenuItem> ContextMenuActions
        {
            // Builds a new list on every read and overwrites the field, so Cleanup only clears the
            // most recently built list.
            get { return _contextMenuActions = GetContextMenuActions(); }
        }

        public bool AllCrewSelected
        {
            get { return _allCrewSelected; }
            set
            {
                // Set returns true only on a real change; a flag turned on refilters the grid,
                // while a flag turned off leaves the rows as they are and only refreshes command
                // state.
                if (Set<bool>(() => this.AllCrewSelected, ref _allCrewSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(BankFileStatusFilter.AllCrew);
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsPendingSelected
        {
            get { return _isPendingSelected; }
            set
            {
                if (Set<bool>(() => this.IsPendingSelected, ref _isPendingSelected, value))
                {
                    if (value)
                    {
                        GetFilteredList(BankFileStatusFilter.Pending);
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsGenerated
        {
            get { return _isGenerated; }
            set
            {
                if (Set<bool>(() => this.IsGenerated, ref _isGenerated, value))
                {
                    if (value)
                    {
                        GetFilteredList(BankFileStatusFilter.Successfull);
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public string HeaderCurrency
        {
            get { return _headerCurrency; }
            set { Set(() => HeaderCurrency, ref _headerCurrency, value); }
        }

        public SpecialisedObservableCollection<BankFileDetailViewModel> BankFileDetails
        {
            get { return _bankFileDetails; }
            set { Set(() => BankFileDetails, ref _bankFileDetails, value); }
        }

        //Commands

        private RelayCommand _generateBankFileCommand;
        public RelayCommand GenerateBankFileCommand
        {
            get { return _generateBankFileCommand ?? (_generateBankFileCommand = new RelayCommand(GenerateBankFile, CanGenerateBankFile)); }
        }

        private RelayCommand _viewBankFileCommand;
        public RelayCommand ViewBankFileCommand
        {
            get { return _viewBankFileCommand ?? (_viewBankFileCommand = new RelayCommand(ViewBankFile, CanViewBankFile)); }
        }

        private RelayCommand _refreshBankFileCommand;
        public RelayCommand RefreshBankFileCommand
        {
            get { return _refreshBankFileCommand ?? (_refreshBankFileCommand = new RelayCommand(RefreshBankFile)); }
        }

        /// <summary>
        /// The tab title comes from mapping AllotmentTab.BankFile's key value back to its enum
        /// name; the notification subscription added here keeps this instance referenced by the
        /// service until Cleanup removes it.
        /// </summary>
        public GenerateBankFileSubTabViewModel_MV(INavigationContext navigationContext)
            : base(navigationContext, EnumsHelper.GetEnumNameFromKeyValue(typeof(AllotmentTab), EnumsHelper.GetKeyValue<AllotmentTab>(AllotmentTab.BankFile).ToString()), true, false)
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and an empty title, and
        /// makes no service subscription.
        /// </summary>
        public GenerateBankFileSubTabViewModel_MV() : base(NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;; any other parameter is ignored and leaves
        /// the current state untouched.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> vals = parameter as Dictionary<string, object>;
                // The indexer throws KeyNotFoundException if "CrewDetail" or "AllotmentHeader" is
                // absent; only "DashboardAllotmentStatus" is optional.
                _header = vals["CrewDetail"] as CrewAllotmentDetailsResponse;
                _fetchHeaderRequest = vals["AllotmentHeader"] as AllotmentSummaryRequest;
                // A missing status key gives null, which SetAllotmentFilter treats as All Crew.
                DashboardAllotmentStatusTracker? allotmentStatusTracker = vals.ContainsKey("DashboardAllotmentStatus") ? (DashboardAllotmentStatusTracker?)vals["DashboardAllotmentStatus"] : null;

                // Set before loading, so the filter step at the end of GetBankFileDetails uses the
                // dashboard's choice.
                SetAllotmentFilter(allotmentStatusTracker);

                if (_header != null)
                {
                    HeaderCurrency = _header.ClientCurr;

                    // Without a PayId no load happens and BankFileDetails keeps whatever it showed
                    // before.
                    if (!string.IsNullOrWhiteSpace(_header.PayId))
                    {
                        GetData();

                        RaiseCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Reuses the _header from the last Refresh, so it does nothing before the first Refresh;
        /// unlike Refresh, it keeps the current filter.
        /// </summary>
        private void RefreshBankFile()
        {
            if (_header != null)
            {
                if (!string.IsNullOrWhiteSpace(_header.PayId))
                {
                    GetData();
                }
            }
        }

        #region Filter

        /// <summary>
        /// Example: BankFilePending sets _isPendingSelected true and clears the other two flags;
        /// null sets only _allCrewSelected and leaves the others at their earlier values; any
        /// status without a case changes nothing.
        /// </summary>
        private void SetAllotmentFilter(DashboardAllotmentStatusTracker? allotmentStatusTracker)
        {
            if (allotmentStatusTracker != null)
            {
                switch (allotmentStatusTracker)
                {
                    case DashboardAllotmentStatusTracker.AllCrew: { _allCrewSelected = true; _isPendingSelected = false; _isGenerated = false; break; }
                    case DashboardAllotmentStatusTracker.BankFilePending: { _isPendingSelected = true; _allCrewSelected = false; _isGenerated = false; break; }
                    case DashboardAllotmentStatusTracker.BankFileGenerated: { _isGenerated = true; _allCrewSelected = false; _isPendingSelected = false; break; }
                }
            }
            else
            {
                _allCrewSelected = true;
            }
        }

        #endregion Filter

        #region Context Menu

        /// <summary>
        /// Both items carry the commands themselves, so their enabled state follows
        /// CanGenerateBankFile and CanViewBankFile.
        /// </summary>
        private List<MenuItem> GetContextMenuActions()
        {
            _contextMenuActions = new List<MenuItem>();

            _contextMenuActions.Add(new MenuItem
            {
                Command = GenerateBankFileCommand,
                Label = $"Generate",
                Icon = "IssueInvoiceGeometry",
            });

            _contextMenuActions.Add(new MenuItem
            {
                Command = ViewBankFileCommand,
                Label = $"Download",
                Icon = "DownloadGeometry",
            });

            return _contextMenuActions;
        }

        #endregion Context Menu

        #region Events Handler

        /// <summary>
        /// Acts only on a successful response whose ResponseId equals _response, so responses for
        /// other requests are ignored.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null)
            {
                if (string.Equals(response.ResponseId, _response) && response.IsSuccess)
                {
                    if (_header != null && !string.IsNullOrWhiteSpace(_header.PayId))
                    {
                        // Messenger delivers the PayId only to recipients registered with this
                        // navigation context's ID as token, then the grid is reloaded.
                        Messenger.Default.Send(_header.PayId, NavigationContext.ID);//Send Pay Id to Header
                        GetData();
                    }
                }
            }
        }

        #endregion Events Handler

        #region View Bank File

        private bool CanViewBankFile()
        {
            return false;
        }

        private void ViewBankFile()
        {
            // Fire-and-forget: the returned task is discarded, so the command returns at once and
            // exceptions after the first await are not observed here.
            _ = ViewBankFileAsync();
        }

        /// <summary>
        /// Searches the BankFiles category for push-succeeded documents matching the PbfId of each
        /// selected row, then starts a download for each match.
        /// </summary>
        private async Task ViewBankFileAsync()
        {
            var cloudRequest = new CloudDocumentSearchRequest
            {
                DocumentCategories = new List<DocumentCategory> { DocumentCategory.BankFiles },
                MatchedIdentifiers = BankFileDetails.SelectedItems.Select(x => x.PbfId).ToList(),
                Status = CloudUploadStatus.PushSucceeded
            };

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<CloudDocumentSearchResponse> cloudResult = null;
            AddIsBusy();
            try
            {
                cloudResult = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(cloudRequest, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy count is decremented in finally so every AddIsBusy is matched even when the
                // call throws.
                RemoveIsBusy();
            }

            if (cloudResult != null && cloudResult.Any())
            {
                foreach (CloudDocumentSearchResponse entity in cloudResult)
                {
                    // Downloads are started without awaiting, so they run side by side and this
                    // method returns once all of them have been started.
                    _ = DownloadDocument(entity.CloudDocumentIdentifier);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warn, "File not found.");
            }
        }

        /// <summary>
        /// Downloads one stored document by its identifier and opens the local copy; any exception
        /// is shown as an alert and leaves path null, so nothing is opened.
        /// </summary>
        private async Task DownloadDocument(string eTTId)
        {
            string path = null;

            DownloadDocumentRequest request = new DownloadDocumentRequest
            {
                EtxId = "GLAS00000130",
                EttId = eTTId
            };

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, cancelToken);
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert(string.Format("An error occurred opening the file. {0}", ex.Message));
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                if (File.Exists(path))
                {
                    // Hands the downloaded file path to the operating system to open.
                    System.Diagnostics.Process.Start(path);
                }
                else
                {
                    // The service returned a path, but no file exists there.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
                }
            }
        }

        #endregion View Bank File

        #region Generate Bank File

        private void GenerateBankFile()
        {

        }

        /// <summary>
        /// The outcome shown to the user depends only on _response after the call: null or empty
        /// gives the error alert, any other value gives the info alert.
        /// </summary>
        private async Task GenerateBankFileAsync(List<GenerateBankFileRequest> request)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (string.IsNullOrEmpty(_response))
            {
                RemoveIsBusy();

                VMService.DialogService.AlertOnUI(MessageType.Error, "Bank file generation request initialization failed.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Bank file generation request initialized successfully.");
            }
        }

        private bool CanGenerateBankFile()
        {
            return false;
        }

        #endregion Generate Bank File

        #region Helper Methods

        /// <summary>
        /// Only commands already created are notified; the refresh command has no CanExecute, so it
        /// is not included.
        /// </summary>
        private void RaiseCommandChanges()
        {
            _generateBankFileCommand?.RaiseCanExecuteChanged();
            _viewBankFileCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// async void lets synchronous callers start a load; an exception from GetBankFileDetails
        /// is raised on the synchronization context, not back to the caller.
        /// </summary>
        private async void GetData()
        {
            await GetBankFileDetails();
        }

        /// <summary>
        /// Ensures the cache and the collection exist, empties the grid, groups the cached rows
        /// and, when there are groups, adds them and reapplies the active filter.
        /// </summary>
        private async Task GetBankFileDetails()
        {
            if (_localBankFileDetailsList == null)
            {
                _localBankFileDetailsList = new List<ProcSsftpPrlGetPendingBankFileForNonApsProjectionRow>();
            }

            AddIsBusy();
            try
            {
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (BankFileDetails == null)
            {
                BankFileDetails = new SpecialisedObservableCollection<BankFileDetailViewModel>();
            }

            // Cleared before grouping, so an empty or null grouping leaves the grid empty instead
            // of showing stale rows.
            BankFileDetails.Clear();

            List<BankFileDetailViewModel> groupedDetails = GroupAllotmentsBankWise();

            if (groupedDetails != null && groupedDetails.Any() && _localBankFileDetailsList != null)
            {
                ClearBankDetailsList();

                foreach (var bankFile in groupedDetails)
                {
                }

                BankFileDetails.AddRange(groupedDetails);
                // Hooks grid selection changes so command enablement tracks the selected rows;
                // Cleanup unhooks it.
                BankFileDetails.OnSelectedItemsChanged += SelectedItemsChanged;

                // AllCrewSelected is checked first, so if several flags are true, All Crew wins,
                // then Pending.
                if (AllCrewSelected)
                {
                    // GetFilteredList clears and refills the grid, so the rows added just above
                    // are replaced by the filter's result.
                    GetFilteredList(BankFileStatusFilter.AllCrew);
                }
                else if (IsPendingSelected)
                {
                    GetFilteredList(BankFileStatusFilter.Pending);
                }
                else if (IsGenerated)
                {
                    GetFilteredList(BankFileStatusFilter.Successfull);
                }
            }
        }

        private void SelectedItemsChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns null for a null or empty cache and a list otherwise; callers check both null and
        /// Any before using it.
        /// </summary>
        private List<BankFileDetailViewModel> GroupAllotmentsBankWise()
        {
            if (_localBankFileDetailsList != null && _localBankFileDetailsList.Any())
            {
                var allotmentDetails = new List<BankFileDetailViewModel>();
                return allotmentDetails;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when the collection is null or already empty.
        /// </summary>
        private void ClearBankDetailsList()
        {
            if (BankFileDetails != null && BankFileDetails.Any())
            {
                BankFileDetails.Clear();
            }
        }

        /// <summary>
        /// Empties the grid and refills it from the cached rows for the chosen stage; All Crew adds
        /// every grouped entry.
        /// </summary>
        private void GetFilteredList(BankFileStatusFilter stage)
        {
            //As we are getting entire list for all the stages in single go we can use the same list for filtering the combinations as well
            ClearBankDetailsList();

            if (stage == BankFileStatusFilter.AllCrew)
            {
                if (_localBankFileDetailsList != null && _localBankFileDetailsList.Any())
                {
                    var addExtraViewModels = GroupAllotmentsBankWise();

                    if (addExtraViewModels != null && addExtraViewModels.Any())
                    {
                        BankFileDetails.AddRange(addExtraViewModels);
                    }
                }
            }
            else if (stage == BankFileStatusFilter.Pending)
            {
                if (_localBankFileDetailsList != null && _localBankFileDetailsList.Any())
                {
                    var filteredList = GroupAllotmentsBankWise();

                    if (filteredList != null && filteredList.Any())
                    {
                    }
                }
            }
            else if (stage == BankFileStatusFilter.Successfull)
            {
                if (_localBankFileDetailsList != null && _localBankFileDetailsList.Any())
                {
                    var filteredList = GroupAllotmentsBankWise();
                    if (filteredList != null && filteredList.Any())
                    {
                    }
                }
            }

            // Raised at the end of every call, because the rows in the grid, and with them the
            // selection the commands read, may have changed.
            RaiseCommandChanges();
        }

        #endregion Helper Methods

        #region Cleanup

        /// <summary>
        /// Unhooks the notification service first, so no late queue response triggers a reload
        /// during teardown.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;

            // Clearing the fields means a later read of a command property builds a new command.
            _generateBankFileCommand = null;
            _viewBankFileCommand = null;
            _refreshBankFileCommand = null;
            
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
            }

            if (_header != null)
                _header = null;

            if (_fetchHeaderRequest != null)
                _fetchHeaderRequest = null;

            if (BankFileDetails != null)
            {
                // Unhooked before the collection's own Cleanup so the handler no longer points
                // back at this view model.
                BankFileDetails.OnSelectedItemsChanged -= SelectedItemsChanged;
                BankFileDetails.Cleanup();
                BankFileDetails = null;
            }

            if (_localBankFileDetailsList != null)
            {
                _localBankFileDetailsList.Clear();
                _localBankFileDetailsList = null;
            }

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
