/*
 * Wraps an in-progress batch sales-invoice response as a selectable grid row that can hold child
 * rows, one per batch, and unlocks the chosen batches through the accounts service. The
 * constructor builds the child view models from the supplied list and hooks each child's
 * SetAllBatchSelected callback to the parent, so ticking a child recomputes the parent's
 * select-all flag. The check command does the reverse: it pushes the parent's flag down to every
 * child without firing those callbacks. The unlock command is enabled only while a child is
 * ticked; it asks for confirmation, sends the chosen batch numbers, reports the outcome and then
 * awaits the parent's refresh callback.
 */
using GalaSoft.MvvmLight;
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
    public partial class VesselInprogressBatchSalesInvResponseViewModel : BaseEntityWrapper<VesselConsInprogressBatchSalesInvResponse>
    {
        #region Declarations

        /// <summary>
        /// Callback a child row invokes after its IsSelectBatch setter runs; the parent constructor
        /// assigns it so the parent can recompute IsSelectAllBatch.
        /// </summary>
        public delegate void SetAllBatchSelectChanged();
        public SetAllBatchSelectChanged SetAllBatchSelected;

        /// <summary>
        /// Asynchronous callback awaited after a successful unlock, supplied by the creator of a
        /// parent row so it can reload its data.
        /// </summary>
        public delegate Task RefreshAfterBatchUnlocked();
        public RefreshAfterBatchUnlocked RefreshAfterBatchIsUnlocked;

        bool _isSelected = false, _isSelectAllBatch = false, _isSelectBatch = false;

        /// <summary>
        /// Shows successful over total invoice count, with missing counts read as 0:
        /// SuccessInvCount 3 and InvCount 5 give "3/5", and both null give "0/0"; with no entity
        /// the result is an empty string.
        /// </summary>
        public string InvSuccessRatio => Entity != null ? Entity.SuccessInvCount.GetValueOrDefault().ToString() + "/" + Entity.InvCount.GetValueOrDefault().ToString() : "";

        int _invBatchCnt;
        SpecialisedObservableCollection<VesselInprogressBatchSalesInvResponseViewModel> _batchList = null;

        RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> _unlockIssuBatchInvCommand;
        RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> _showCoyLockedInvListCommand;
        RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> _hideCoyLockedInvListCommand;
        RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> _checkIssuBatchInvCommand;
        #endregion

        #region Commands

        /// <summary>
        /// Built lazily with CanUnlockIssueBatchInv as its CanExecute test, so RaiseCommandChanges
        /// must raise CanExecuteChanged whenever a child's tick changes for the button state to
        /// follow.
        /// </summary>
        public RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> UnlockIssuBatchInvCommand { get { return _unlockIssuBatchInvCommand ?? (_unlockIssuBatchInvCommand = new RelayCommand<VesselInprogressBatchSalesInvResponseViewModel>(UnlockIssueBatchInv, CanUnlockIssueBatchInv)); } }
        public RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> ShowCoyLockedInvListCommand { get { return _showCoyLockedInvListCommand ?? (_showCoyLockedInvListCommand = new RelayCommand<VesselInprogressBatchSalesInvResponseViewModel>(ShowCoyLockedInvList)); } }
        public RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> HideCoyLockedInvListCommand { get { return _hideCoyLockedInvListCommand ?? (_hideCoyLockedInvListCommand = new RelayCommand<VesselInprogressBatchSalesInvResponseViewModel>(HideCoyLockedInvList)); } }
        /// <summary>
        /// Runs with the parent row as parameter after its select-all box changes, and copies that
        /// row's IsSelectAllBatch to every child.
        /// </summary>
        public RelayCommand<VesselInprogressBatchSalesInvResponseViewModel> CheckIssuBatchInvCommand { get { return _checkIssuBatchInvCommand ?? (_checkIssuBatchInvCommand = new RelayCommand<VesselInprogressBatchSalesInvResponseViewModel>(CheckIssuBatchInv)); } }
        #endregion

        #region Constructor

        /// <summary>
        /// Children are built with a null list and a null refresh callback, so they never own
        /// children and never refresh; the refresh callback is attached only when the list is
        /// non-empty, so a parent with no batches gets none.
        /// </summary>
        public VesselInprogressBatchSalesInvResponseViewModel(VesselConsInprogressBatchSalesInvResponse entity, INavigationContext context, List<VesselConsInprogressBatchSalesInvResponse> batchList, RefreshAfterBatchUnlocked refreshAfterBatchIsUnlocked, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            if (batchList != null && batchList.Any())
            {
                BatchList = new SpecialisedObservableCollection<VesselInprogressBatchSalesInvResponseViewModel>(batchList.Select(y => new VesselInprogressBatchSalesInvResponseViewModel(y, NavigationContext, null, null, false)));
                if (BatchList != null)
                {
                    foreach (VesselInprogressBatchSalesInvResponseViewModel item in BatchList)
                    {
                        // Each child reports back here whenever its tick is set through
                        // IsSelectBatch.
                        item.SetAllBatchSelected += new SetAllBatchSelectChanged(SetAllBatchSelectedOnSIngleBatchSelection);
                    }
                }
                RefreshAfterBatchIsUnlocked += refreshAfterBatchIsUnlocked;
            }
        }

        /// <summary>
        /// Select-all is true only when every child is ticked: with three children, two ticked
        /// gives false and ticking the third gives true; a null or empty list always gives false.
        /// </summary>
        private void SetAllBatchSelectedOnSIngleBatchSelection()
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
            // Re-evaluates the unlock command because the set of ticked children may have changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Pushes the parent row's select-all state down; a null row or one without children is
        /// ignored and no command refresh happens.
        /// </summary>
        private void CheckIssuBatchInv(VesselInprogressBatchSalesInvResponseViewModel selectedCoy)
        {
            if (selectedCoy != null && selectedCoy.BatchList != null && selectedCoy.BatchList.Any())
            {
                foreach (VesselInprogressBatchSalesInvResponseViewModel batch in selectedCoy.BatchList)
                {
                    // SetBatchSelected bypasses the IsSelectBatch setter, so the parent's
                    // recompute callback is not fired once per child while the loop is still
                    // changing them.
                    batch.SetBatchSelected(selectedCoy.IsSelectAllBatch);
                }
                RaiseCommandChanges();
            }
        }

        private void SetBatchSelected(bool setBtachSelectValue)
        {
            _isSelectBatch = setBtachSelectValue;
            RaisePropertyChanged(() => IsSelectBatch);
            RaiseCommandChanges();
        }
        /// <summary>
        /// The unlock command is enabled only for a row that has at least one ticked child.
        /// </summary>
        private bool CanUnlockIssueBatchInv(VesselInprogressBatchSalesInvResponseViewModel selectedCoy)
        {
            return selectedCoy != null && selectedCoy.BatchList != null && selectedCoy.BatchList.Any(x => x.IsSelectBatch);
        }

        private void UnlockIssueBatchInv(VesselInprogressBatchSalesInvResponseViewModel selectedCoy)
        {
            // The request starts only when the dialog closes with the boolean true; the returned
            // task is not awaited, so Closed returns before the request finishes.
            var dialogParameters = new DialogParameters { Content = "Are you sure you want to unlock the selected batch(es)?", CancelButtonContent = "No", OkButtonContent = "Yes", Closed = async (returnValue) => { if (Equals(returnValue, true)) { Task task = UnlockIssueBatchInvRequest(selectedCoy); } } };
            VMService.DialogService.Confirm(dialogParameters);
        }

        private async Task UnlockIssueBatchInvRequest(VesselInprogressBatchSalesInvResponseViewModel selectedCoy)
        {
            // Re-checks the selection, as ticks may have changed while the dialog was open.
            if (CanUnlockIssueBatchInv(selectedCoy))
            {
                bool result = false;
                // The busy counter is raised before the call and lowered in finally, whatever the
                // call does.
                AddIsBusy();
                try
                {
                    // Sends the batch number of each ticked child that has an entity, with a fresh
                    // cancellation token.
                    result = await VMService.DataService.AccountsServiceCoreAPI.UnlockVesselConsInvoicesByBatchId(selectedCoy.BatchList.Where(x => x.Entity != null && x.IsSelectBatch).Select(x => x.Entity.BatchNo).ToList(), CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                catch (Exception) { result = false; }
                finally { RemoveIsBusy(); }

                // A cancellation or any exception leaves result false, so both end in the error
                // alert.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, $"Batch unlocked successfully.");
                    if (RefreshAfterBatchIsUnlocked != null)
                    {
                        // Awaited only after success, and only when a callback was supplied to a
                        // parent that had batches.
                        await RefreshAfterBatchIsUnlocked();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Batch unlocked failed.");
                }
            }
        }


        /// <summary>
        /// Only the unlock command has a CanExecute test, so it is the only one refreshed here; it
        /// is skipped if the command was never created.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_unlockIssuBatchInvCommand != null) { _unlockIssuBatchInvCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans up the children before dropping them, clears both callbacks and drops the lazily
        /// built commands so they would be rebuilt on next access; base cleanup runs last.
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
            _showCoyLockedInvListCommand = null;
            _hideCoyLockedInvListCommand = null;
            _checkIssuBatchInvCommand = null;
            base.Cleanup();
        }
        #endregion

        public SpecialisedObservableCollection<VesselInprogressBatchSalesInvResponseViewModel> BatchList
        {
            get { return _batchList; }
            set
            {
                _batchList = value;
                RaisePropertyChanged(() => BatchList);
            }
        }

        /// <summary>
        /// Setting this only records and announces the value; CheckIssuBatchInvCommand is what
        /// copies it to the children.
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
        /// A user tick goes through this setter: it notifies the view, tells the parent to
        /// recompute select-all, and refreshes the unlock command's enabled state.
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

        /// <summary>
        /// Expands the company row passed in to show its locked invoices; a null argument is ignored.
        /// </summary>
        private void ShowCoyLockedInvList(VesselInprogressBatchSalesInvResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Collapses the company row passed in; a null argument is ignored.
        /// </summary>
        private void HideCoyLockedInvList(VesselInprogressBatchSalesInvResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
        }
    }
}
