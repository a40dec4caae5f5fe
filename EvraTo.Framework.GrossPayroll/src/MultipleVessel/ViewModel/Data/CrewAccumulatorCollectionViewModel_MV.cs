/*
 * An editable collection view model holds one crew member's accumulator history entries for a
 * single pay period. The constructor stores the crew, pph and pay period ids and a start date.
 * RefreshItems uses them to fetch history from the gross payroll service and wrap each record, and
 * Create uses them to seed new entries. Deletion goes through a Yes/No confirmation dialog and
 * marks the collection dirty afterwards, while selection changes and item updates re-evaluate
 * command state through RaiseCommandChanged and DeleteItemCommand.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewAccumulatorCollectionViewModel_MV : BaseEditableCollection<AccumulatorHistoryResponseViewModel>
    {
        /// <summary>
        /// Outside callback run whenever command availability is re-evaluated here; Cleanup sets it
        /// to null.
        /// </summary>
        public Action RaiseCommandChanged;

        #region Private Variables
        /// <summary>
        /// Set only in the constructor; they drive both the history request and the defaults of new
        /// entries.
        /// </summary>
        private DateTime _startDate;
        private string _crewId;
        private string _payId;
        private string _pphId;
        #endregion

        #region Public Variables
        
        private List<ClientAccumulatorMappingDetail> _accumulatorPayScaleList;
        public List<ClientAccumulatorMappingDetail> AccumulatorPayScaleList
        {
            get => _accumulatorPayScaleList;
            set => Set(() => AccumulatorPayScaleList, ref _accumulatorPayScaleList, value);
        }
        
        #endregion

        #region Commands

        RelayCommand<AccumulatorHistoryResponseViewModel> _deleteItemCommand;
        public RelayCommand<AccumulatorHistoryResponseViewModel> DeleteItemCommand =>
            _deleteItemCommand ?? (_deleteItemCommand = new RelayCommand<AccumulatorHistoryResponseViewModel>(DeleteItem, CanDeleteItem));

        #endregion

        #region initialize viewmodel

        /// <summary>
        /// payPeriodId is kept as _payId; if it or crewId is blank, RefreshItems does nothing.
        /// </summary>
        public CrewAccumulatorCollectionViewModel_MV(INavigationContext navigationContext, string crewId, string pphId, DateTime startDate,string payPeriodId,
            List<ClientAccumulatorMappingDetail> accumulatorPayScaleList) : base(navigationContext)
        {
            _startDate = startDate;
            AccumulatorPayScaleList = accumulatorPayScaleList;
            _crewId = crewId;
            _pphId = pphId;
            _payId = payPeriodId;
        }

        public override object Create()
        {
            // A new entry carries the stored pay period id on its response and the stored start
            // date and pph id, and CreatedOn takes local time.
            var newItem = new AccumulatorHistoryResponseViewModel(new AccumulatorHistoryResponse() { PayPeriodId = _payId }, this.NavigationContext, true)
            {
                CreatedOn = DateTime.Now,
                IsInitialBalanceAccumulatorValue = false,
                PeriodStartDate = _startDate,
                PphId = _pphId
            };

            // The new item is handed to MarkSelectedItems in a fresh single-element collection.
            MarkSelectedItems(new ObservableCollection<AccumulatorHistoryResponseViewModel>() { newItem });
            return newItem;
        }

        public override async Task RefreshItems(CancellationToken token)
        {  
            // Both ids must be non-blank; otherwise no request is made, the busy counter is
            // untouched and the collection stays as it is.
            if (!string.IsNullOrWhiteSpace(_crewId) && !string.IsNullOrWhiteSpace(_payId))
            {
                var accumulatorList=new List<AccumulatorHistoryResponse>();
                base.AddIsBusy();

                // Cancellation is swallowed, which leaves accumulatorList as the empty list so
                // nothing is added. The busy counter is released in finally whether the call
                // succeeds, is cancelled or throws, and any other exception still propagates.
                try
                {
                    accumulatorList = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetAccumulatorHistoryForCrew_MV(new AccumulationHistoryRequest()
                    {
                        CrewId = _crewId,
                        PayrollStartDate = _startDate,
                        FetchForCurrentPeriod = true,
                        CurrentPayPeriodId=_payId
                    }, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    base.RemoveIsBusy();
                }

                // A null result is tolerated. Items are appended through AddRange, and existing
                // items are not cleared here.
                if (accumulatorList != null && accumulatorList.Any())
                {
                    this.AddRange(accumulatorList.Select(x => new AccumulatorHistoryResponseViewModel(x, this.NavigationContext)));
                }
            }
        }

        #endregion

        #region Events

        protected override void DeleteItem(AccumulatorHistoryResponseViewModel item)
        {

            // Re-checks the same condition the command uses, since the method can be reached
            // without the command.
            if (CanDeleteItem(item))
            {
                // The dialog callback reads SelectedItem when the dialog closes, so the item is
                // selected first.
                this.SelectedItem = item;

                var parameters = new DialogParameters()
                {
                    Content = GetDeleteConfirmationMessage(),
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Only an explicit true result deletes; false or null keeps the item. The
                        // item is cleaned up and its dirty flag cleared before removal, and then
                        // the collection itself is flagged dirty.
                        if (Equals(value, true))
                        {
                            base.AddIsBusy();
                            this.SelectedItem.Cleanup();
                            this.SelectedItem.ClearIsDirty();
                            base.Remove(this.SelectedItem);
                            base.AddIsDirty();
                            base.RemoveIsBusy();
                        };
                    }
                };

                base.VMService.DialogService.Confirm(parameters);
            }

        }
        private bool CanDeleteItem(AccumulatorHistoryResponseViewModel item)
        {
            // Disabled while busy, so no deletion starts during a refresh or another deletion.
            return !this.IsBusy && item != null;
        }
        protected override void RaiseCommandChanges()
        {
            RaiseCommandChanged?.Invoke();
            DeleteItemCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        protected override void OnSelectedItemChanged()
        {
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// Notifies the callback and the delete command before the base update runs.
        /// </summary>
        protected override void UpdateItem(AccumulatorHistoryResponseViewModel item)
        {
            RaiseCommandChanged?.Invoke();
            DeleteItemCommand?.RaiseCanExecuteChanged();
            base.UpdateItem(item);
        }
        #endregion

        /// <summary>
        /// Reading DeleteItemCommand after this builds a new command, because the cached one is set
        /// to null.
        /// </summary>
        public override void Cleanup()
        {
            if (AccumulatorPayScaleList != null)
                AccumulatorPayScaleList = null;

            RaiseCommandChanged = null;
            _deleteItemCommand = null;

            base.Cleanup();
        }
    }
}
