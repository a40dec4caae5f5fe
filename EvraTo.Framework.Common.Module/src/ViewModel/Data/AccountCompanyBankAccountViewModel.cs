/*
 * Extends the bank detail entity view model with an IsExpanded flag whose setter raises a change
 * notification named "IsExpanded", so bound views can track expansion.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class AccountCompanyBankAccountViewModel : BankDetailEntityViewModel
    {

        #region Properties

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(ref _isExpanded, value, "IsExpanded"); }
        }

        #endregion
    }
}
