/*
 * Shows the remarks-and-findings history of one work order and lets the user copy a single entry
 * back to whoever opened it. RefreshAsync reads the work order id and a messaging token from a
 * dictionary parameter, then fetches the last NumberOfRecords entries, 5 by default. Changing
 * NumberOfRecords triggers a new fetch without awaiting it. Each fetch applies its result through
 * OnFechWorkOrderHistory only if its token was not cancelled. Copying sends the chosen entry
 * through the MvvmLight default Messenger under that token and then closes the view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Localisation;
using EvraTo.Framework.Resource.Properties;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class ViewHistoryOfRemarksAndFindingsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by RefreshAsync and reused by every fetch that a NumberOfRecords change triggers.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Messenger token for copies. CopyRemarksAndFindings does nothing while it is null or
        /// whitespace.
        /// </summary>
        private string _uniqueId;

        private SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> _remarksAndFindingsHistories;
        public SpecialisedObservableCollection<WorkOrderHistoryLogViewModel> RemarksAndFindingsHistories
        {
            get => _remarksAndFindingsHistories;
            set => Set(nameof(RemarksAndFindingsHistories), ref _remarksAndFindingsHistories, value);
        }

        /// <summary>
        /// Maps the display labels to record counts: 5, 10, and null for ViewAll. The null is
        /// passed through unchanged as NumOfRecordsRequired.
        /// </summary>
        private Dictionary<string, int?> _lastHistoryRecordsNumbers;
        public Dictionary<string, int?> LastHistoryRecordsNumbers
        {
            get => _lastHistoryRecordsNumbers;
            set => Set(nameof(LastHistoryRecordsNumbers), ref _lastHistoryRecordsNumbers, value);
        }

        /// <summary>
        /// The default of 5 matches the first lookup entry and is used by the fetch in
        /// RefreshAsync.
        /// </summary>
        private int? _numberOfRecords = 5;

        public int? NumberOfRecords
        {
            get => _numberOfRecords;
            set
            {
                // Set returns true only when the value actually changes, so picking the same count
                // again does not refetch. The fetch is started without being awaited.
                if (Set(nameof(NumberOfRecords), ref _numberOfRecords, value))
                {
                    var token = CreateCurrentCancelationToken();
                    var t = FechWorkOrderHistoryAsync(_workOrderId, value, token, OnFechWorkOrderHistory);
                }
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<WorkOrderHistoryLogViewModel> _copyRemarksAndFindingsCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand<WorkOrderHistoryLogViewModel> CopyRemarksAndFindingsCommand
        {
            get { return _copyRemarksAndFindingsCommand ?? (_copyRemarksAndFindingsCommand = new RelayCommand<WorkOrderHistoryLogViewModel>(CopyRemarksAndFindings)); }
        }

        /// <summary>
        /// In design mode, a design-time navigation context is hooked so the view can render
        /// without real services.
        /// </summary>
        public ViewHistoryOfRemarksAndFindingsViewModel() :
            base(
                Resources.LabelViewHistory,
                Message.LabelViewHistoryOfRemarksAndFindings,
                 new ResourceIcon(null))
        {
            if (IsInDesignMode)
            {
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The lookup dictionary is rebuilt on every refresh.
            InitLookups();

            // The previous token is released before the new one is created. This fetch's result is
            // applied only if the new token is still uncancelled when the call returns.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var parameters = parameter as Dictionary<string, object>;
            // A parameter that is not a non-empty dictionary leaves the ids and the list untouched
            // and makes no fetch. A missing key yields null, and a value that is not a string
            // makes the cast throw.
            if (parameters != null && parameters.Any())
            {
                _workOrderId = parameters.ContainsKey("WorkOrderId") ? (string)parameters["WorkOrderId"] : null;
                _uniqueId = parameters.ContainsKey("UniqueId") ? (string)parameters["UniqueId"] : null;
                await FechWorkOrderHistoryAsync(_workOrderId, NumberOfRecords, token, OnFechWorkOrderHistory);
            }
        }

        private void InitLookups()
        {
            LastHistoryRecordsNumbers = new Dictionary<string, int?>
            {
                { Resources.Last5, 5 } ,
                { Resources.Last10, 10 } ,
                { Resources.ViewAll, null }
            };
        }

        private void CopyRemarksAndFindings(WorkOrderHistoryLogViewModel workOrderhHistoryEntity)
        {
            if (workOrderhHistoryEntity != null && !string.IsNullOrWhiteSpace(_uniqueId))
            {
                // Only recipients registered for WorkOrderHistoryLogViewModel under the same token
                // receive the entry. The view closes only when a message was sent.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<WorkOrderHistoryLogViewModel>(workOrderhHistoryEntity, _uniqueId);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Cancellation is swallowed, and onCompleted is skipped once the token is cancelled, so
        /// the list is left as it is.
        /// </summary>
        private async Task FechWorkOrderHistoryAsync(string workOrderId, int? numberOfRecordRequired, CancellationToken token, Action<List<WorkOrderHistoryLog>> onCompleted)
        {
            List<WorkOrderHistoryLog> response = null;

            // The busy counter is incremented here and decremented in finally, so it stays
            // balanced when the call fails. Exceptions other than cancellation propagate after
            // RemoveIsBusy.
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHistory(new GetWorkOrderHistoryRequest {WorkOrderId = workOrderId, NumOfRecordsRequired = numberOfRecordRequired }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Even when no exception was thrown, a token cancelled during the call skips
            // onCompleted.
            if (!token.IsCancellationRequested)
            {
                onCompleted?.Invoke(response);
            }
        }

        private void OnFechWorkOrderHistory(List<WorkOrderHistoryLog> response)
        {
            // The collection is created on the first completed fetch.
            if (RemarksAndFindingsHistories == null)
            {
                RemarksAndFindingsHistories = new SpecialisedObservableCollection<WorkOrderHistoryLogViewModel>(NavigationContext);
            }
            // Old items are cleaned up before removal. A null or empty response leaves the list
            // empty.
            RemarksAndFindingsHistories.CleanupItems();
            RemarksAndFindingsHistories.Clear();

            if (response != null && response.Any())
            {
                RemarksAndFindingsHistories.AddRange(
                    response
                        .Select(entity => new WorkOrderHistoryLogViewModel(entity, NavigationContext))
                        .ToList());
            }
        }

        public override void Cleanup()
        {
            _copyRemarksAndFindingsCommand = null;

            // The lookup and history collections are emptied and nulled before the base cleanup.
            if(LastHistoryRecordsNumbers != null)
            {
                LastHistoryRecordsNumbers.Clear();
                LastHistoryRecordsNumbers = null;
            }

            if (RemarksAndFindingsHistories != null)
            {
                RemarksAndFindingsHistories.Cleanup();
                RemarksAndFindingsHistories = null;
            }
            

            base.Cleanup();
        }
    }
}
