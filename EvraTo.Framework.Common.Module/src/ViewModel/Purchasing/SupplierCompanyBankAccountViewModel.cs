/*
 * Wraps a company bank detail record for display, giving a trimmed read-only address, an editable
 * address that writes straight back to the wrapped entity, the entity's IBAN mask flag and the
 * row's expanded state.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Purchasing
{
    public class SupplierCompanyBankAccountViewModel : BaseWrapper<AccountingCompanyBankDetail>
    {
        /// <summary>
        /// A bank account of a supplier company.
        /// </summary>
        public SupplierCompanyBankAccountViewModel(AccountingCompanyBankDetail entity) : base(entity)
        {
        }

        private bool _isExpanded;
        public string BankAddress
        {
            get
            {
                // A missing entity or empty address gives "", otherwise trimmed text, e.g. "  Main
                // St " becomes "Main St".
                if (Entity != null && !string.IsNullOrEmpty(Entity.BankAddress))
                    return Entity.BankAddress.Trim();
                return "";
            }
        }

        public bool IsHideIbanDetailsButton
        {
            get
            {
                return Entity.IsMaskIbanDetail;
            }
        }

        public string BankAddressText
        {
            get
            {
                if (Entity != null && Entity.BankAddress != null)
                    return Entity.BankAddress.Trim();
                return "";
            }
            set
            {
                if (Entity != null)
                {
                    // Compares with the stored untrimmed address, so writing back the trimmed text
                    // of a padded address stores the trimmed form.
                    if (this.Entity.BankAddress != value)
                    {
                        this.Entity.BankAddress = value;
                        // Only BankAddressText is notified, so views bound to BankAddress do not
                        // refresh on edits.
                        RaisePropertyChanged(() => BankAddressText);
                    }
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { this.Set(ref _isExpanded, value, "IsExpanded"); }
        }
    }
}
