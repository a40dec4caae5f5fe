/*
 * Loads the recovery lines for a ledger entry, raises change notifications for sort order and
 * recharge code, and releases the view model's child objects and callbacks. GetRecoveryLines
 * clears the current collection, takes a fresh cancellation token, marks the model busy, awaits
 * the accounts service, and then always copies RecoveryDetails onto Entity. Cleanup works in a
 * fixed order: it cleans up each child lookup or flag and nulls it, clears the delegate fields,
 * and calls base.Cleanup last.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
    {

        /// <summary>
        /// The existing collection is cleared in place before the new load, so anything bound to it
        /// empties at once. If the call is cancelled, RecoveryDetails keeps that cleared
        /// collection, or stays null if there was none.
        /// </summary>
        async Task GetRecoveryLines(string gltId)
        {
            if (RecoveryDetails != null)
            {
                RecoveryDetails.Clear();
            }

            ReleaseCurrentCancelationToken();
            // The old token is released and a new one is created before the awaited call, so the
            // token handed to the service belongs to this load.
            var token = this.CreateCurrentCancelationToken();

            this.AddIsBusy();
            try
            {
                // Cancellation is swallowed and the method completes normally. Any other exception
                // still runs the finally block and then reaches the caller.
                RecoveryDetails = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityLedgerRecoveryLines(gltId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
                // This runs on success, cancellation and failure alike. Entity therefore always
                // ends up with the current RecoveryDetails, whether that is the loaded lines, the
                // cleared collection or null.
                Entity.RecoveryDetails = RecoveryDetails;
            }
        }

        #region Property overrides

        public override void OnSortOrderNumberChanged()
        {
            // A null sort order raises nothing, so LineNumber is only refreshed when a number is
            // present.
            if (this.SortOrderNumber.HasValue)
            {
                this.RaisePropertyChanged(() => LineNumber);
            }
        }

        protected override void OnRechargeCodeChanged()
        {
            this.RaisePropertyChanged(() => Entity.RechargeCode);
            base.OnRechargeCodeChanged();
        }   


        #endregion

        /// <summary>
        /// Cleans up the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and then set to null, so a second call to Cleanup skips the
            // ones already released.
            if (this._debitAccountFlag != null)
            {
                this._debitAccountFlag.Cleanup();
                this._debitAccountFlag = null;
            }

            if (this._creditAccountFlag != null)
            {
                this._creditAccountFlag.Cleanup();
                this._creditAccountFlag = null;
            }

            if (CreditAccountLookup != null)
            {
                CreditAccountLookup.Cleanup();
                CreditAccountLookup = null;
            }
            if (DebitAccountLookup != null)
            {
                DebitAccountLookup.Cleanup();
                DebitAccountLookup = null;
            }


            if (DebitAuxiliaryLookups != null)
            {
                DebitAuxiliaryLookups.Cleanup();
                DebitAuxiliaryLookups = null;
            }

            if (CreditAuxiliaryLookups != null)
            {
                CreditAuxiliaryLookups.Cleanup();
                CreditAuxiliaryLookups = null;
            }

            if (DebitAuxiliaryReadOnly != null)
            {
                DebitAuxiliaryReadOnly.Cleanup();
                DebitAuxiliaryReadOnly = null;
            }

            if (CreditAuxiliaryReadOnly != null)
            {
                CreditAuxiliaryReadOnly.Cleanup();
                CreditAuxiliaryReadOnly = null;
            }

            // These two fields are only set to null; unlike the lookups above, no Cleanup call is
            // made on them.
            if (this._accountingCompanyDetails != null)
            {
                _accountingCompanyDetails = null;
            }

            if(this._setRecoveryTotalAmount != null)
            {
                _setRecoveryTotalAmount = null;
            }
            // The callbacks are cleared without null checks, because assigning null is harmless
            // whatever they held.
            this._onLinkVoucher = null;
            this._onChecked = null;
            this.onAmountChanged = null;
            this._onAccountCodeChangedCheckCurrency = null;
            this.SetHfmDetails = null;
            this.Cleandirty = null;
            // The base cleanup runs only after every member of this class has been released.
            base.Cleanup();
        }
    }
}
