/*
 * Handles cancelling data entry, deciding whether saving is allowed, toggling the summary panel
 * and building auxiliary flags from a ledger transaction. Cancel asks for confirmation and hands
 * the answer to CancelConfirmed. On a yes, CancelConfirmed releases the voucher document list and
 * vessel lookup, empties DataEntry, clears the dirty and busy flags, then reloads from the current
 * Parameter. CanSave combines the voucher's type and status, the draft-save flag and the entity's
 * edit and view flags.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.View.Start.DataEntry;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Each flag is true when the matching transaction field is non-null. For example, with
        /// only GltClaims set, only AuxClaims comes back true. A null transaction yields a default
        /// instance.
        /// </summary>
        private ApplicableAccountAuxiliaries FillAuxFlags(DataServices.ShipSure.DAL.EntityClasses.GeneralLedgerTransactionEntity GlTransaction)
        {
            if (GlTransaction != null)
            {

                return new ApplicableAccountAuxiliaries
                {
                    AuxClaims = (GlTransaction.GltClaims == null ? false : true),
                    AuxSeasonal = (GlTransaction.GltSeasonal == null ? false : true),
                    AuxNationality = (GlTransaction.GltNationality == null ? false : true),
                    AuxRank = (GlTransaction.GltRank == null ? false : true),
                    AuxVessel = (GlTransaction.GltAuxVessel == null ? false : true),
                    AuxGeneral1 = (GlTransaction.GltAuxGen1 == null ? false : true),
                    AuxGeneral3 = (GlTransaction.GltAuxgen3 == null ? false : true),
                };
            }
            return new ApplicableAccountAuxiliaries();

        }

       
        private void UpdateSummaryVisibility()
        {
            // Flips the current value, so two calls restore the original visibility.
            SummaryVisible = !SummaryVisible;
        }
        private void ClearNavigationContext()
        {
            // When there is no navigation context, nothing is cleared, including this tab's own
            // dirty flag.
            if (NavigationContext != null)
            {
                ClearIsDirty();
                NavigationContext.ClearIsDirty();
                NavigationContext.ClearIsBusy();
            }
        }
        public void Cancel()
        {
            // The && short-circuits, so NavigationContext is read only after CanCancel passes. A
            // clean context gets no dialog and no reset.
            if (CanCancel() && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", CancelConfirmed);
            }
        }
        private void CancelConfirmed(bool? isConfirm)
        {
            // The answer is a nullable bool, so both null and false count as declining, and
            // nothing changes.
            if(isConfirm == true)
            {
                // In edit mode the reset runs only once the cutoff has been refreshed; otherwise a
                // confirmed cancel leaves everything as it is.
                if (!DataEntry.IsInEditMode || _cutoffIsRefreshed)
                {
                    if (_newVoucherDocList != null)
                    {
                        // Each helper is cleaned up and then set to null, so the null checks skip
                        // it on a later cancel.
                        _newVoucherDocList.Cleanup();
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
                    ClearNavigationContext();
                    // Refresh runs last, after the data and dirty state are cleared, so the tab
                    // reloads from the same Parameter.
                    Refresh(Parameter);
                }
            }
        }
        public bool CanSave()
        {
            // This branch is for a general journal voucher that can be edited and is not open, or
            // that is being saved as a draft. It needs unsaved changes and an entity that is not
            // view-only.
            if (_voucher != null && _voucher.VoucherType == JournalType.GeneralJournalVoucher && Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && (_voucher.Status != GLVoucherStatus.Open || _isDraftSave))
            {
                return NavigationContext != null && NavigationContext.IsDirty && Parameter != null && Parameter.Entity != null && !Parameter.Entity.IsView;
            }
            else if(_voucher != null && _voucher.VoucherType == JournalType.GeneralJournalVoucher && Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && _voucher.Status == GLVoucherStatus.Open)
            {
                return NavigationContext != null  && (NavigationContext.IsDirty || !NavigationContext.IsDirty) && Parameter != null && Parameter.Entity != null  && !Parameter.Entity.IsView;
            }
            else if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && _voucher != null && _voucher.Status != GLVoucherStatus.Open)
            {
                return NavigationContext != null && NavigationContext.IsDirty &&  DataEntry != null && !DataEntry.IsAddnew && _voucher != null && Parameter != null && Parameter.Entity != null && !Parameter.Entity.IsView && DataEntry != null  && !DataEntry.IsAddnew && DataEntry.Any();
            }
            else if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && _voucher != null && _voucher.Status == GLVoucherStatus.Open)
            {
                
                return NavigationContext != null  && (NavigationContext.IsDirty || !NavigationContext.IsDirty) &&  DataEntry != null && !DataEntry.IsAddnew && _voucher != null  && Parameter != null && Parameter.Entity != null && !Parameter.Entity.IsView && DataEntry != null &&  !DataEntry.IsAddnew && DataEntry.Any();
            }
            else
            {
                // Reached when there is no voucher or entity, or editing is disabled.
                return false;
            }
        }
       
    }
}
