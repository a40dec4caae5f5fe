/*
 * Filters an in-memory list of bank details that the caller supplies, with no service call. Each
 * fetch runs an account-code prefix match and an account-name substring match, both
 * case-insensitive, over that list and wraps the matches as BankLookupWrapper items. The result is
 * returned as a single page. Entries with a blank BankId are placed last. The search properties
 * are plain fields with no notification, so GetItems only picks up new values on the next fetch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class BankLookupPreviewModel : BaseScrollCollection<BankLookupWrapper>
    {
        #region Fields
        public Action OnSelectedItemChange;

        #endregion

        #region Properties


        /// <summary>
        /// Account-code criterion: "%" selects every entry; any other non-empty value is matched as
        /// a case-insensitive prefix of ChartDetailAccountNo.
        /// </summary>
        private string _searchAccountCode;
        public string SearchAccountCode
        {
            get { return _searchAccountCode; }
            set { _searchAccountCode = value; }
        }

        /// <summary>
        /// Account-name criterion: "%" selects every entry; any other non-empty value is matched as
        /// a case-insensitive substring of AccountDesc.
        /// </summary>
        private string _searchAccountName;
        public string SearchAccountName
        {
            get { return _searchAccountName; }
            set { _searchAccountName = value; }
        }
        private List<AccountingCompanyBankDetail> _selectedList;
        public List<AccountingCompanyBankDetail> SelectedList
        {
            get { return _selectedList; }
            private set { _selectedList = value; }
        }
        private BankAccountLookupViewModel _bankAccountLookupVM;
        public BankAccountLookupViewModel BankAccountLookupVM
        {
            get { return _bankAccountLookupVM; }
            private set { _bankAccountLookupVM = value; }
        }
        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            private set { _searchText = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the caller's list reference as the only data source; later changes to that list
        /// show up on the next fetch.
        /// </summary>
        public BankLookupPreviewModel(INavigationContext context, List<AccountingCompanyBankDetail> searchedItems):base(context)
        {
            SelectedList = searchedItems;
        }

        /// <summary>
        /// Design-time constructor; SelectedList stays null, so GetItems returns an empty result.
        /// </summary>
        public BankLookupPreviewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// With no criteria, the whole list is returned. A code filter runs first. A name filter
        /// then narrows the code matches, but if the code filter matched nothing it searches the
        /// full list instead. So code "99" matching nothing plus name "main" returns every entry
        /// whose description contains "MAIN".
        /// </summary>
        protected async override Task<ScrollResult<List<BankLookupWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (SelectedList != null && SelectedList.Any())
            {
                var returnResult = new List<BankLookupWrapper>();
                if (!string.IsNullOrEmpty(SearchAccountCode))
                {
                    List<AccountingCompanyBankDetail> entityCollection;
                    if (SearchAccountCode == "%")
                    {
                        entityCollection = SelectedList.ToList();
                    }
                    else
                    {
                        entityCollection = SelectedList.Where(item => item.ChartDetailAccountNo.ToUpper().StartsWith(SearchAccountCode.ToUpper()))
                        .ToList();
                    }
                    // Each match is wrapped in a new BankLookupWrapper sharing this collection's
                    // navigation context.
                    returnResult.AddRange(entityCollection.Select(entity => new BankLookupWrapper(entity, NavigationContext)).ToList());
                }
                if (!string.IsNullOrEmpty(SearchAccountName))
                {
                    if (returnResult.Any())
                    {
                        List<BankLookupWrapper> entityCollection;
                        if (SearchAccountName == "%")
                        {
                            entityCollection = new List<BankLookupWrapper>(returnResult.ToList());
                        }
                        else
                        {
                            entityCollection = new List<BankLookupWrapper>(returnResult.Where(item => item.Entity.AccountDesc.ToUpper().Contains(SearchAccountName.ToUpper())));
                        }
                        // entityCollection is a separate copy, so clearing returnResult before
                        // refilling it keeps the filtered items.
                        returnResult.Clear();
                        returnResult.AddRange(entityCollection);
                    }
                    else
                    {
                        List<AccountingCompanyBankDetail> entityCollection;
                        if (SearchAccountName == "%")
                        {
                            entityCollection = SelectedList.ToList();
                        }
                        else
                        {
                            entityCollection = SelectedList.Where(item => item.AccountDesc.ToUpper().Contains(SearchAccountName.ToUpper()))
                        .ToList();
                        }
                        returnResult.AddRange(entityCollection.Select(entity => new BankLookupWrapper(entity, NavigationContext)).ToList());

                    }
                }
                // OrderBy is stable: entries with a BankId keep their list order ahead of those
                // without. The result reports page 1 of 1, page size 100, with the total count
                // taken before sorting.
                if (!string.IsNullOrEmpty(SearchAccountCode) || !string.IsNullOrEmpty(SearchAccountName))
                {
                    return new ScrollResult<List<BankLookupWrapper>>(
                                             returnResult.OrderBy(x => string.IsNullOrWhiteSpace(x.Entity.BankId) ? 1 : 0).ToList(), 1, returnResult.Count(),
                                             100, 1);
                }
                // No search criteria: every entry is wrapped and returned, with blank-BankId
                // entries last.
                return new ScrollResult<List<BankLookupWrapper>>(
                SelectedList
                    .Select(entity => new BankLookupWrapper(entity, NavigationContext)).OrderBy(x => string.IsNullOrWhiteSpace(x.Entity.BankId) ? 1 : 0).ToList(), 1, SelectedList.Count(),
                100, 1);
            }
            // Reached when SelectedList is null or empty, regardless of the search criteria.
            return ScrollResult<List<BankLookupWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Cleans up the nested bank account lookup and drops the reference before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (BankAccountLookupVM != null)
            {
                BankAccountLookupVM.Cleanup();
                BankAccountLookupVM = null;
            }
            base.Cleanup();
        }

        #endregion
    }

    public partial class BankLookupWrapper : BaseScrollItem<AccountingCompanyBankDetail>
    {
        public BankLookupWrapper(AccountingCompanyBankDetail entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        #region Properties

        [ExcludeFromCodeCoverage]
        public string DisplayAccountingBankDetail
        {
            // Shows "AccountNo - AccountDesc", e.g. "1200 - Current Account"; gives "" without an
            // entity.
            get { return Entity != null ? Entity.ChartDetailAccountNo + " - " + Entity.AccountDesc : ""; }
        }
        #endregion
    }
}
