/*
 * Holds a set of search criteria as bindable properties: company, account code, an effective date
 * range, an as-at date, a status category, a menu item and two flags. Each setter goes through
 * MvvmLight's Set, which stores the value and raises change notification only when it differs from
 * the current one. Nothing here checks the values or how they relate to each other.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class AgentLedgerDummyInvoiceSearchRequest : BaseViewModel
    {

        #region Constructor

        /// <summary>
        /// Does nothing, so every field starts at its default: null strings, dates and menu item,
        /// false flags and the zero value of the status enum.
        /// </summary>
        public AgentLedgerDummyInvoiceSearchRequest()
        {

        }
        #endregion

        private UserMenuItem _menuItem;
        public UserMenuItem MenuItem
        {
            get => _menuItem;
            set => Set(() => MenuItem, ref _menuItem, value);
        }

        private string _accountingCompanyId;

        public string AccountingCompanyId
        {
            get => _accountingCompanyId;
            set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
        }

        private System.DateTime? _fromEffectiveDate;

        /// <summary>
        /// Nullable, so either end of the range can be left empty. Nothing here checks that the
        /// from date comes before the to date.
        /// </summary>
        public System.DateTime? FromEffectiveDate
        {
            get => _fromEffectiveDate;
            set => Set(() => FromEffectiveDate, ref _fromEffectiveDate, value);
        }

        private System.DateTime? _toEffectiveDate;

        public System.DateTime? ToEffectiveDate
        {
            get => _toEffectiveDate;
            set => Set(() => ToEffectiveDate, ref _toEffectiveDate, value);
        }

        private string _accountCode;

        public string AccountCode
        {
            get => _accountCode;
            set => Set(() => AccountCode, ref _accountCode, value);
        }

        private AgentsStatusViewCategory _statusCategory;

        /// <summary>
        /// Starts at the enum's zero value until it is assigned.
        /// </summary>
        public AgentsStatusViewCategory StatusCategory
        {
            get => _statusCategory;
            set => Set(() => StatusCategory, ref _statusCategory, value);
        }


        private System.DateTime? _asAtDate;

        public System.DateTime? AsAtDate
        {
            get => _asAtDate;
            set => Set(() => AsAtDate, ref _asAtDate, value);
        }

        private bool _isFetchAccount;

        public bool IsFetchAccount
        {
            get => _isFetchAccount;
            set => Set(() => IsFetchAccount, ref _isFetchAccount, value);
        }


        private bool _isForEntityAccountingCompany;

        public bool IsForEntityAccountingCompany
        {
            get => _isForEntityAccountingCompany;
            set => Set(() => IsForEntityAccountingCompany, ref _isForEntityAccountingCompany, value);
        }
    }
}
