/*
 * Rejects the voucher loaded in the data entry tab and saves it through the tab's Save, but only
 * when the entry lines have no pending edits or deletions and the voucher is not new; otherwise it
 * shows a save-changes warning and leaves the voucher unchanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Command Implementations

        #region Common Methods

        public async Task Reject()
        {
            // A null or empty entry list makes Reject do nothing, without any warning.
            if (DataEntry != null && DataEntry.Any())
            {
                #region Does not have items neither changed nor deleted
                // Changed or deleted lines warn, and a new voucher always warns.
                if (DataEntry.Where(item => item.IsEntityChanged).Any() || DataEntry.DeletedList.Any() || DataEntry.IsAddnew)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.SaveVoucherChangesMessage); return;
                }
                #endregion
                #region Inter Vessel CoyChanges does not have voucher object      
                // A missing voucher, or a cash journal with inter-vessel company changes pending,
                // gets the same warning as unsaved edits.
                if (_voucher == null || (_voucher.VoucherType == DataServices.Shared.Enumerations.Accounts.JournalType.Cash && _isInterVesselCoyChanges))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.SaveVoucherChangesMessage); return;
                }
                #endregion
                // The status is set on the entity before saving, so the Save that follows stores
                // Rejected.
                _voucher.Entity.Status = DataServices.Shared.Enumerations.Accounts.GLVoucherStatus.Rejected;
                // The flag is set before Save is awaited, so Save can see that this save is a
                // rejection.
                _savingAsRejected = true;
                await Save();
            }
        } 
        #endregion
        #endregion
    }
}
