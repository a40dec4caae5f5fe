/*
 * Rejects the voucher open in the tab: if there are lines and no unsaved edits, it marks the
 * voucher entity Rejected, sets a flag and saves through the tab's Save method.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        public async Task Reject()
        {
            // A null or empty line list does nothing, so a voucher without lines cannot be
            // rejected here.
            if (this.DataEntry != null && this.DataEntry.Any())
            {
                // Any changed or deleted line alerts, and a new voucher alerts whether or not lines
                // have changes or deletions.
                if (this.DataEntry.Where(item => item.IsEntityChanged).Any() || this.DataEntry.DeletedList.Any() || this.DataEntry.IsAddnew)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, Messages.SaveVoucherChangesMessage);
                    return;
                }

                // Inter-vessel company vouchers are also blocked while _isInterVesselCoyChanges is
                // set, with the same alert.
                if (_voucher != null && _voucher.VoucherType == JournalType.InterVesselCoy && _isInterVesselCoyChanges)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, Messages.SaveVoucherChangesMessage);
                    return;
                }

                _voucher.Entity.Status = GLVoucherStatus.Rejected;
                // Set before awaiting Save, so the flag is already in place while Save runs.
                _savingAsRejected = true;
                await Save();
            }
        }
    }
}
