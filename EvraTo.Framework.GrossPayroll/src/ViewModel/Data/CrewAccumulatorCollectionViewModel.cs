/*
 * Edits the accumulator history of one crew record for a pay period. RefreshItems fetches history
 * for the set id, start date and pay period given at construction and appends wrapped rows. Create
 * builds a new row stamped with that pay period and start date and marks it selected. DeleteItem
 * asks the user to confirm before removing a row. Command state goes to the owner through
 * RaiseCommandChanged and to DeleteItemCommand whenever the selection changes, an item is updated
 * or command changes are raised.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Messages.Back.GrossPayroll;
using EvraTo.Framework.Resource.Messages.System;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class CrewAccumulatorCollectionViewModel : BaseEditableCollection<AccumulatorHistoryResponseViewModel>
    {
        /// <summary>
        /// Owner callback run ahead of the delete command's CanExecute refresh in both
        /// RaiseCommandChanges and UpdateItem; it is public so the owner can attach it after
        /// construction, and Cleanup sets it to null.
        /// </summary>
        public Action RaiseCommandChanged;
        private string _setId;
        private DateTime _startDate;
        private string _ppcId;
        private string _payPeriodId;
        private List<ClientAccumulatorMappingDetail> _accumulatorPayScaleList;

        /// <summary>
        /// Mapping list passed in by the owner; this class only stores and exposes it, and clears
        /// it in Cleanup.
        /// </summary>
        public List<ClientAccumulatorMappingDetail> AccumulatorPayScaleList
        {
            get { return _accumulatorPayScaleList; }
            set { Set(() => AccumulatorPayScaleList, ref _accumulatorPayScaleList, value); }
        }
        private RelayCommand<AccumulatorHistoryResponseViewModel> _deleteItemCommand;
        public RelayCommand<AccumulatorHistoryResponseViewModel> DeleteItemCommand
        {
            // Created lazily on first read, so reading the property in RaiseCommandChanges or
            // UpdateItem builds the command if needed; CanDeleteItem decides when it is enabled.
            get { return _deleteItemCommand ?? (_deleteItemCommand = new RelayCommand<AccumulatorHistoryResponseViewModel>(DeleteItem, CanDeleteItem)); }
        }
        #region [Constructors]

        /// <summary>
        /// Constructor to initialise the Collection view model.
        /// </summary>
        /// <param name="navigationContext">The context for this view model.</param>
        public CrewAccumulatorCollectionViewModel(INavigationContext navigationContext, string ppcId, string setId, DateTime startDate,string payPeriodId,List<ClientAccumulatorMappingDetail> accumulatorPayScaleList)
            : base(navigationContext)
        {
            _ppcId = ppcId;
            _setId = setId;
            _startDate = startDate;
            AccumulatorPayScaleList = accumulatorPayScaleList;
            _payPeriodId = payPeriodId;

        }
        #endregion
        public override object Create()
        {
            // The new entity carries only the pay period id, and the third constructor argument is
            // true here, whereas rows loaded in RefreshItems use the two-argument constructor.
            var newItem = new AccumulatorHistoryResponseViewModel(new AccumulatorHistoryResponse() { PayPeriodId = _payPeriodId }, NavigationContext, true);

            newItem.CreatedOn = DateTime.Now;
            // New rows are never initial-balance entries, take the period start date supplied at
            // construction, and are stamped with the local clock time.
            newItem.IsInitialBalanceAccumulatorValue = false;
            newItem.PeriodStartDate = _startDate;

            // The new row is handed to MarkSelectedItems in a one-item collection before it is
            // returned.
            this.MarkSelectedItems(new ObservableCollection<AccumulatorHistoryResponseViewModel>() { newItem });

            return newItem;
        }


        #region [Method overrides]
        /// <summary>
        /// Method to refresh the crew accumulator history list.
        /// </summary>
        /// <param name="token">The CancellationToken for this Task.</param>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Both the set id and the pay period id are required; if either is blank nothing is
            // fetched and the current rows stay as they are.
            if (!string.IsNullOrWhiteSpace(_setId) && !String.IsNullOrWhiteSpace(_payPeriodId))
            {
                List<AccumulatorHistoryResponse> accumulatorList = new List<AccumulatorHistoryResponse>();
                // If the call is cancelled, the exception is swallowed and the list stays the
                // empty one created above, so nothing is added; other exceptions propagate after
                // RemoveIsBusy.
                AddIsBusy();
                try
                {
                    accumulatorList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAccumulatorHistoryForCrew(
                                                                    new AccumulationHistoryRequest()
                                                                    {
                                                                        ServiceId = _setId,
                                                                        PayrollStartDate = _startDate,
                                                                        FetchForCurrentPeriod = true,
                                                                        CurrentPayPeriodId = _payPeriodId
                                                                    }, token);
                }
                catch (OperationCanceledException)
                {
                    //silent catch
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (accumulatorList != null && accumulatorList.Any())
                {
                    // Fetched rows are appended with AddRange, each wrapped with the two-argument
                    // view model constructor.
                    AddRange(accumulatorList.Select(x => new AccumulatorHistoryResponseViewModel(x, NavigationContext)));
                }
            }
        }
        #endregion

        /// <summary>
        /// Validates if any deletion operation is diallowed or not before confirming from the user.
        /// </summary>
        /// <param name="item">The current item to be checked for the deletion logic.</param>
        protected override void DeleteItem(AccumulatorHistoryResponseViewModel item)
        {
            // This repeats the command's CanExecute check, so a direct call while busy or with a
            // null item does nothing.
            if (CanDeleteItem(item))
            {
                // The Closed callback removes SelectedItem rather than the item passed in, so the
                // item is made the selection before the dialog opens.
                SelectedItem = item;
                DialogParameters deleteItemConfirmationParameters = new DialogParameters
                {
                    Content = GetDeleteConfirmationMessage(),
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Only a boolean true from the dialog removes the row; any other value,
                        // including null, leaves the collection unchanged.
                        if (Equals(value, true))
                        {
                            AddIsBusy();
                            // The row is cleaned up and its own dirty flag cleared before removal,
                            // then the collection itself is marked dirty; busy state wraps all
                            // four steps.
                            SelectedItem.Cleanup();
                            SelectedItem.ClearIsDirty();
                            Remove(SelectedItem);
                            AddIsDirty();
                            RemoveIsBusy();
                        }
                    }
                };
                VMService.DialogService.Confirm(deleteItemConfirmationParameters);
            }
        }

        /// <summary>
        /// Function to check the possibility of item delete, based on the busy state and the item passed.
        /// </summary>
        /// <param name="item">The item against which checks are to be made.</param>
        /// <returns>Returns true if the item can be deleted else returns false.</returns>
        private bool CanDeleteItem(AccumulatorHistoryResponseViewModel item)
        {
            // Deletion needs a non-null item and a collection that is not busy, so the command is
            // disabled while RefreshItems waits on the service.
            return !IsBusy && item != null;
        }
        protected override void RaiseCommandChanges()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
            if (DeleteItemCommand != null)
            {
                DeleteItemCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// A selection change only triggers RaiseCommandChanges; the base implementation of this
        /// method is not called.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Sends the same owner and delete-command notifications as RaiseCommandChanges but skips
        /// base.RaiseCommandChanges, then passes the item on to the base update.
        /// </summary>
        protected override void UpdateItem(AccumulatorHistoryResponseViewModel item)
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
            if (DeleteItemCommand != null)
            {
                DeleteItemCommand.RaiseCanExecuteChanged();
            }
            base.UpdateItem(item);
        }
        public override void Cleanup()
        {
            if (AccumulatorPayScaleList != null)
            {
                AccumulatorPayScaleList = null;
            }
            // Dropping the cached command means a later read of DeleteItemCommand builds a new
            // one.
            RaiseCommandChanged = null;
            _deleteItemCommand = null;
            base.Cleanup();
        }

    }
}
