/*
 * Wraps a locked vessel invoice that has no batch as a selectable grid row; a parent row holds
 * child rows, one per invoice, and unlocks the ticked ones through the accounts service by invoice
 * id. The parent subscribes to each child's SetAllBatchSelected callback so a child tick
 * recomputes the parent's select-all flag. The check command copies that flag back to all children
 * without re-triggering the callback. Unlocking is enabled while at least one child is ticked; it
 * asks for confirmation, sends the invoice ids, shows the result and awaits the refresh callback
 * given to the parent.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class VesselLockedInvResponseViewModel : BaseEntityWrapper<VesselConsLockedInvWithoutBatchResponse>
    {

        #region Declarations
        /// <summary>
        /// Invoked by a child after its tick changes through IsSelectBatch; the parent constructor
        /// sets it to its own recompute method.
        /// </summary>
        public delegate void SetAllBatchSelectChanged();
        public SetAllBatchSelectChanged SetAllBatchSelected;

        /// <summary>
        /// Awaited after a successful unlock so the owner of the parent row can reload its lists.
        /// </summary>
        public delegate Task RefreshAfterBatchUnlocked();
        public RefreshAfterBatchUnlocked RefreshAfterBatchIsUnlocked;
        bool _isSelected = false, _isSelectAllBatch = false, _isSelectBatch = false;
        SpecialisedObservableCollection<VesselLockedInvResponseViewModel> _batchList = null;
        int _reqInvCount;
        RelayCommand<VesselLockedInvResponseViewModel> _showLockedInvListCommand;
        RelayCommand<VesselLockedInvResponseViewModel> _hideLockedInvListCommand;
        RelayCommand<VesselLockedInvResponseViewModel> _checkLockedBatchInvCommand;

        RelayCommand<VesselLockedInvResponseViewModel> _unlockIssuBatchInvCommand;
        #endregion

        #region Commands

        public RelayCommand<VesselLockedInvResponseViewModel> ShowLockedInvListCommand { get { return _showLockedInvListCommand ?? (_showLockedInvListCommand = new RelayCommand<VesselLockedInvResponseViewModel>(ShowCoyLockedInvList)); } }
        public RelayCommand<VesselLockedInvResponseViewModel> HideLockedInvListCommand { get { return _hideLockedInvListCommand ?? (_hideLockedInvListCommand = new RelayCommand<VesselLockedInvResponseViewModel>(HideCoyLockedInvList)); } }
        /// <summary>
        /// Expects the parent row as parameter and copies its IsSelectAllBatch to each child
        /// invoice row.
        /// </summary>
        public RelayCommand<VesselLockedInvResponseViewModel> CheckLockedBatchInvCommand { get { return _checkLockedBatchInvCommand ?? (_checkLockedBatchInvCommand = new RelayCommand<VesselLockedInvResponseViewModel>(CheckIssuBatchInv)); } }
        /// <summary>
        /// Its CanExecute test is CanUnlockIssueBatchInv, which RaiseCommandChanges re-runs after
        /// every tick change.
        /// </summary>
        public RelayCommand<VesselLockedInvResponseViewModel> UnlockIssuBatchInvCommand { get { return _unlockIssuBatchInvCommand ?? (_unlockIssuBatchInvCommand = new RelayCommand<VesselLockedInvResponseViewModel>(UnlockIssueBatchInv, CanUnlockIssueBatchInv)); } }

        #endregion

        #region Constructor

        /// <summary>
        /// Child rows receive no list and no refresh callback, so nesting stops at one level; the
        /// parent keeps refreshAfterBatchIsUnlocked only when the list has entries.
        /// </summary>
        public VesselLockedInvResponseViewModel(VesselConsLockedInvWithoutBatchResponse entity, INavigationContext context, List<VesselConsLockedInvWithoutBatchResponse> batchList, RefreshAfterBatchUnlocked refreshAfterBatchIsUnlocked, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            if (batchList != null && batchList.Any())
            {
                BatchList = new SpecialisedObservableCollection<VesselLockedInvResponseViewModel>(batchList.Select(y => new VesselLockedInvResponseViewModel(y, NavigationContext, null, null, false)));
                if (BatchList != null)
                {
                    foreach (VesselLockedInvResponseViewModel item in BatchList)
                    {
                        // Wires each child's tick notification to the parent's select-all
                        // recompute.
                        item.SetAllBatchSelected += new SetAllBatchSelectChanged(SetAllInvoiceSelectedOnSingleInvoiceSelection);
                    }
                }
                RefreshAfterBatchIsUnlocked += refreshAfterBatchIsUnlocked;
            }
        }

        /// <summary>
        /// Expands the company row passed in to show its locked invoices; a null argument is ignored.
        /// </summary>
        private void ShowCoyLockedInvList(VesselLockedInvResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Collapses the company row passed in; a null argument is ignored.
        /// </summary>
        private void HideCoyLockedInvList(VesselLockedInvResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
        }

        /// <summary>
        /// Select-all follows the children and is true only when all are ticked: four invoices with
        /// four ticked give true, while one unticked gives false; no children gives false.
        /// </summary>
        private void SetAllInvoiceSelectedOnSingleInvoiceSelection()
        {
            if (BatchList != null && BatchList.Any())
            {
                if (BatchList.All(x => x.IsSelectBatch))
                {
                    IsSelectAllBatch = true;
                }
                else
                {
                    IsSelectAllBatch = false;
                }
            }
            else
            {
                IsSelectAllBatch = false;
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Ignored for a null row or one without children; otherwise each child is set without
        /// raising its parent callback, and the commands are refreshed once afterwards.
        /// </summary>
        private void CheckIssuBatchInv(VesselLockedInvResponseViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.BatchList != null && selectedItem.BatchList.Any())
            {
                foreach (VesselLockedInvResponseViewModel batch in selectedItem.BatchList)
                {
                    batch.SetBatchSelected(selectedItem.IsSelectAllBatch);
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Writes the field directly rather than through IsSelectBatch, so the parent's callback is
        /// not fired during a bulk update, while the view and this row's command state still
        /// update.
        /// </summary>
        private void SetBatchSelected(bool setBtachSelectValue)
        {
            _isSelectBatch = setBtachSelectValue;
            RaisePropertyChanged(() => IsSelectBatch);
            RaiseCommandChanges();
        }
        /// <summary>
        /// True only when the row has a child whose tick is set.
        /// </summary>
        private bool CanUnlockIssueBatchInv(VesselLockedInvResponseViewModel selectedItem)
        {
            return selectedItem != null && selectedItem.BatchList != null && selectedItem.BatchList.Any(x => x.IsSelectBatch);
        }

        private void UnlockIssueBatchInv(VesselLockedInvResponseViewModel selectedItem)
        {
            // Only a boolean true result from the dialog starts the request, which runs without
            // being awaited by the Closed handler.
            var dialogParameters = new DialogParameters { Content = "Are you sure you want to unlock the selected invoice(s) and/or credit note(s) ?", CancelButtonContent = "No", OkButtonContent = "Yes", Closed = async (returnValue) => { if (Equals(returnValue, true)) { Task task = UnlockIssueBatchInvRequest(selectedItem); } } };
            VMService.DialogService.Confirm(dialogParameters);
        }

        private async Task UnlockIssueBatchInvRequest(VesselLockedInvResponseViewModel selectedItem)
        {
            // The selection is checked again because it may have changed while the dialog was
            // shown.
            if (CanUnlockIssueBatchInv(selectedItem))
            {
                bool result = false;
                AddIsBusy();
                try
                {
                    // Collects the InvoiceId of every ticked child that has an entity and sends
                    // the list with a new cancellation token; the busy indicator is cleared in
                    // finally even if the call throws.
                    result = await VMService.DataService.AccountsServiceCoreAPI.UnlockVesselConsInvWithoutBatchId(selectedItem.BatchList.Where(x => x.Entity != null && x.IsSelectBatch).Select(x => x.Entity.InvoiceId).ToList(), CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                catch (Exception) { result = false; }
                finally { RemoveIsBusy(); }

                // Cancellation and other exceptions leave result false and lead to the error
                // alert.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, $"Invoice(s) unlocked successfully.");
                    if (RefreshAfterBatchIsUnlocked != null)
                    {
                        // Runs only after success, and only if a refresh callback was attached in
                        // the constructor.
                        await RefreshAfterBatchIsUnlocked();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Invoice unlocked failed.");
                }
            }
        }
        /// <summary>
        /// Refreshes the unlock command's enabled state if the command exists, then lets the base
        /// refresh its own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_unlockIssuBatchInvCommand != null) { _unlockIssuBatchInvCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Children are cleaned before the list is released, then callbacks are cleared and the
        /// lazily built commands dropped, ahead of the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (BatchList != null)
            {
                BatchList.Cleanup();
                BatchList = null;
            }
            SetAllBatchSelected = null;
            RefreshAfterBatchIsUnlocked = null;
            _unlockIssuBatchInvCommand = null;
            _showLockedInvListCommand = null;
            _hideLockedInvListCommand = null;
            _checkLockedBatchInvCommand = null;
            base.Cleanup();
        }
        #endregion

        public SpecialisedObservableCollection<VesselLockedInvResponseViewModel> BatchList
        {
            get { return _batchList; }
            set
            {
                _batchList = value;
                RaisePropertyChanged(() => BatchList);
            }
        }

        /// <summary>
        /// Only stores and announces the flag; the children change when CheckLockedBatchInvCommand
        /// runs.
        /// </summary>
        public bool IsSelectAllBatch
        {
            get { return _isSelectAllBatch; }
            set
            {
                _isSelectAllBatch = value;
                RaisePropertyChanged(() => IsSelectAllBatch);
            }
        }

        /// <summary>
        /// This is the path a user tick takes: a view notification, then the parent's select-all
        /// recompute through the callback if one is set, then a command refresh.
        /// </summary>
        public bool IsSelectBatch
        {
            get { return _isSelectBatch; }
            set
            {
                _isSelectBatch = value;
                RaisePropertyChanged(() => IsSelectBatch);
                if (SetAllBatchSelected != null)
                {
                    SetAllBatchSelected();
                }
                RaiseCommandChanges();
            }
        }
    }
}
