/*
 * Provides the cancel and save-permission logic of the consolidated data entry tab. Cancel asks
 * for confirmation only when the navigation context is dirty, and the confirmation callback
 * releases the voucher document list and vessel lookup, clears the entry data and dirty/busy
 * flags, then calls Refresh with the current Parameter. CanSave picks one of four rule sets from
 * the voucher type and draft status. FillAuxFlags turns a transaction's filled auxiliary fields
 * into flags.
 */
using System;
using System.Linq;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Each flag is true exactly when the matching transaction field is non-null; a null
        /// transaction yields a default instance.
        /// </summary>
        private ApplicableAccountAuxiliaries FillAuxFlags(GeneralLedgerTransactionEntity GlTransaction)
        {
            if (GlTransaction != null)
            {
                return new ApplicableAccountAuxiliaries()
                {
                    AuxClaims = GlTransaction.GltClaims != null,
                    AuxSeasonal = GlTransaction.GltSeasonal != null,
                    AuxNationality = GlTransaction.GltNationality != null,
                    AuxRank = GlTransaction.GltRank != null,
                    AuxVessel = GlTransaction.GltAuxVessel != null,
                    AuxGeneral1 = GlTransaction.GltAuxGen1 != null,
                    AuxGeneral3 = GlTransaction.GltAuxgen3 != null
                };
            }
            else
                return new ApplicableAccountAuxiliaries();
        }

        private void UpdateSummaryVisibility()
        {
            // Flips the current value, so two calls restore the original visibility.
            SummaryVisible = (SummaryVisible == true ? false : true);
        }
       
        private void ClearNavigationContext()
        {
            // With no context nothing is cleared, not even this view model's own dirty flag.
            if (NavigationContext != null)
            {
                ClearIsDirty();
                NavigationContext.ClearIsDirty();
                NavigationContext.ClearIsBusy();
            }
        }

        public void Cancel()
        {
            Action<bool?> cancelConfirmedCallback = CancelConfirmed;

            // A clean context skips the dialog entirely, so cancelling unchanged data does
            // nothing.
            if (CanCancel())
            {
                if (NavigationContext.IsDirty)
                {
                    VMService.DialogService
                        .Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.",
                            cancelConfirmedCallback);
                }
            }
        }

        private void CancelConfirmed(bool? isConfirm)
        {
            // Only an explicit true proceeds; false or null from the dialog leaves everything as
            // is.
            if (isConfirm == true)
            {
                // In edit mode the reset runs only after the cutoff has been refreshed.
                if (!DataEntry.IsInEditMode || _cutoffIsRefreshed)
                {
                    if (_newVoucherDocList != null)
                    {
                        _newVoucherDocList.Cleanup();
                        // Cleanup is followed by nulling the field, so the same instance is never
                        // cleaned up twice.
                        _newVoucherDocList = null;
                    }

                    if (_vesselLookup != null)
                    {
                        _vesselLookup.Cleanup();
                        _vesselLookup = null;
                    }

                    _isInterVesselCoyChanges = false;

                    DataEntry.Cleanup();
                    DataEntry.Clear();

                    // Dirty and busy flags are cleared before Refresh, so the refreshed tab does
                    // not start as dirty.
                    ClearNavigationContext();
                    Refresh(Parameter);
                }
            }
        }

        public bool CanSave()
        {
            bool result;

            // Cash-bank summary voucher that is editable and either not a draft or being saved as
            // a draft: saving needs unsaved changes.
            if (_voucher != null && _voucher.VoucherType == JournalType.CashBankSummary && Parameter != null
                && Parameter.Entity != null && Parameter.Entity.EnableEdit &&
                ((_voucher.Status != GLVoucherStatus.Draft) || _isDraftSave))
            {
                result = (NavigationContext != null && NavigationContext.IsDirty &&
                         Parameter != null && Parameter.Entity != null && !Parameter.Entity.IsView);
            }

            else if (_voucher != null && _voucher.VoucherType == JournalType.CashBankSummary && Parameter != null
                 && Parameter.Entity != null && Parameter.Entity.EnableEdit &&
                 _voucher.Status == GLVoucherStatus.Draft)
            {
                // Cash-bank summary draft without a draft save: allowed whether or not the context
                // is dirty, provided a context exists and the entity is not view-only. For
                // example, an untouched draft summary in edit mode returns true.
                result = (NavigationContext != null &&
                         ((NavigationContext.IsDirty) || (!NavigationContext.IsDirty)) &&
                         Parameter != null && Parameter.Entity != null && !Parameter.Entity.IsView);

            }

            else if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && _voucher != null && _voucher.Status != GLVoucherStatus.Draft)
            {
                // Other non-draft vouchers additionally need entry data that is not in add-new
                // mode and holds at least one item.
                result = (NavigationContext != null &&
                    (NavigationContext.IsDirty && DataEntry != null && DataEntry.IsAddnew == false && _voucher != null && Parameter != null &&
                     Parameter.Entity != null && !Parameter.Entity.IsView && DataEntry != null && DataEntry.IsAddnew == false && DataEntry.Any()));
            }

            else if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit &&
                     _voucher != null && _voucher.Status == GLVoucherStatus.Draft)
            {
                // Other drafts keep those entry-data rules, but dirtiness does not affect the
                // result.
                if (NavigationContext != null)
                    result = ((NavigationContext.IsDirty || !NavigationContext.IsDirty) &&
                               DataEntry != null && DataEntry.IsAddnew == false && _voucher != null
                               && Parameter != null && Parameter.Entity != null && !Parameter.Entity.IsView
                               && DataEntry != null && DataEntry.IsAddnew == false && DataEntry.Any());
                else
                    result = false;
            }

            else
            {
                // Reached when there is no voucher, no parameter entity, or editing is not
                // enabled.
                result = false;
            }
            return result;
        }
    }
}
