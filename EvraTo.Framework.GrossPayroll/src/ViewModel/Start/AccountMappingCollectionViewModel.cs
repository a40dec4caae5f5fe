/*
 * Keeps an editable list of pay-scale account mappings for one client, wrapping each mapping in a
 * wrapper view model and tracking how many entries are not cancelled. RefreshItems loads the
 * mappings from the gross payroll service and then starts loading the pay scale list.
 * GetAdjustmentListAsync matches each loaded wrapper to an entry in that list by PayScaleItemId.
 * Create, delete, cancel and collection changes each recompute MappingListCount. Command-state
 * changes are forwarded to the action supplied by the owner before the base handling runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class AccountMappingCollectionViewModel : BaseEditableCollection<PayScaleAccountMappingWrapperViewModel>
    {
        /// <summary>
        /// Owner's callback, invoked on each RaiseCommandChanges; Cleanup sets it to null so the
        /// owner is no longer called.
        /// </summary>
        Action _raiseCommandChangeAction;
        List<ManualAdjustmentResponse> payscaleItemList;
        /// <summary>
        /// Count of items not marked cancelled; for example, three mappings with one deleted gives
        /// 2.
        /// </summary>
        int _mappingListCount;

        public List<ManualAdjustmentResponse> PayscaleItemList
        {
            get { return payscaleItemList; }
            set { Set(() => PayscaleItemList, ref payscaleItemList, value); }
        }

        public int MappingListCount
        {
            get { return _mappingListCount; }
            set { Set(() => MappingListCount, ref _mappingListCount, value); }
        }

        string _clientId;
        string _chartHeaderId;
        public AccountMappingCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChangeAction, string clientId, string chartHeaderId) : base(navigationContext)
        {
            _chartHeaderId = chartHeaderId;
            _clientId = clientId;
            _raiseCommandChangeAction = raiseCommandChangeAction;
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // With a blank client id nothing is loaded, but GetAdjustmentList still runs and
            // returns at once on the same check.
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                try
                {
                    AddIsBusy();
                    // Releases the previous token and takes a fresh one for this call; the token
                    // parameter passed in is not used.
                    ReleaseCurrentCancelationToken();
                    var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayscaleAccountMapping(_clientId, GetCurrentCancellationToken());
                    if (result != null && result.Any())
                    {
                        AddRange(result.Select(x => new PayScaleAccountMappingWrapperViewModel(NavigationContext, x, _chartHeaderId, RaiseCommandChanges)));
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Not awaited, so RefreshItems can finish before the pay scales are fetched and
            // matched to the items.
            GetAdjustmentList();
        }

        public override object Create()
        {
            var res = new PayScaleAccountMappingDetail();
            res.ClientIdentifier = _clientId;
            var newWrapperVM = new PayScaleAccountMappingWrapperViewModel(NavigationContext, res, _chartHeaderId, RaiseCommandChanges);
            // The new wrapper starts out dirty and is made the selection so it can be edited
            // straight away.
            newWrapperVM.SetStartMarkDirty();
            MarkSelectedItems(new ObservableCollection<PayScaleAccountMappingWrapperViewModel>() { newWrapperVM });
            MappingListCount = Items.ToList().Where(x => !x.IsCancelled).Count();
            return newWrapperVM;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
            MappingListCount = Items.ToList().Where(x => !x.Entity.IsCancelled).Count();
            base.OnCollectionChanged(e);
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var selectedElements = SelectedItems.ToList();
                // Delete only flags items as cancelled and leaves them in Items, so
                // MappingListCount drops while the collection keeps its size.
                selectedElements.ForEach(x => x.IsCancelled = true);
                MappingListCount = Items.ToList().Where(x => !x.Entity.IsCancelled).Count();
                SelectedItem = null;
            }

        }
        protected override void Cancel(PayScaleAccountMappingWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // The wrapper is cleaned up and removed from the selection before the base class
            // handles the cancel with the old values.
            item.Cleanup();
            if (SelectedItems != null && SelectedItems.Any())
            {
                SelectedItems.Remove(item);
            }
            MappingListCount = Items.ToList().Where(x => !x.IsCancelled).Count();
            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(PayScaleAccountMappingWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // Sets the wrapper's uniqueness flag as a side effect; the return value comes only
            // from the null check and item.Validate().
            ValidatePayscaleItemForUniqueness(item);
            return item != null && item.Validate();
        }

        protected override void RaiseCommandChanges()
        {
            // The owner's action runs first, then the base class updates its own commands.
            _raiseCommandChangeAction?.Invoke();
            base.RaiseCommandChanges();
        }

        void ValidatePayscaleItemForUniqueness(PayScaleAccountMappingWrapperViewModel item)
        {
            if (Items != null && Items.Any() && item != null)
            {
                // The count includes the item itself when it is in Items, so more than 1 means
                // another active wrapper has the same id. For example, two non-cancelled wrappers
                // with PayScaleItemId 7 give a count of 2.
                item.IsItemInValidForPayscaleUniqueness = Items.Where(x => x.PayScaleItemId == item.PayScaleItemId && !x.IsCancelled).Count() > 1;
            }
        }

        public async Task GetAdjustmentList()
        {
            await GetAdjustmentListAsync();
        }
        async Task GetAdjustmentListAsync()
        {
            if (!string.IsNullOrWhiteSpace(_clientId))
            {
                // Shares the current cancellation token with RefreshItems, so starting here
                // releases whichever token was held before.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    PayscaleItemList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayScalesForAccountMapping(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // If the fetch was cancelled, PayscaleItemList keeps its earlier value, and
                // matching uses that list when it is not null.
                if (Items != null && Items.Any() && PayscaleItemList != null)
                {
                    Items.ToList().ForEach(x =>
                    {
                        // FirstOrDefault leaves SelectedPayscaleItem null when no pay scale has
                        // the wrapper's id.
                        x.SelectedPayscaleItem = PayscaleItemList.Where(z => z.PayScaleItemId == x.PayScaleItemId).FirstOrDefault();
                        x.SetStartMarkDirty();
                    });
                }
            }

        }

        public override void Cleanup()
        {
            // Empties the list before dropping the reference and detaches the owner callback, then
            // lets the base class clean up.
            if (payscaleItemList != null)
            {
                payscaleItemList.Clear();
                payscaleItemList = null;
            }
            _raiseCommandChangeAction = null;
            base.Cleanup();
        }
    }
}
