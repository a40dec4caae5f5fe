using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Model.CommonDTO;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.VesselOnboardCrew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.ObjectModel;
using System.Threading;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping
{
    /// <summary>
    /// Grid collection of cash account mapping rows for one accounting company. Rows are
    /// soft-deleted through IsDeleted, so ListCount and the duplicate check count only rows where
    /// IsDeleted is false.
    /// </summary>
    public class VesselCashAccountMappingCollection : BaseEditableCollection< VesselCashAccountMappingResponseViewModel>
    {
        #region Variables

        private Action _onCollectionChanged = null;
        private Action _onSelectedItemsChanged = null;
        private List<VesselCashAccountMappingResponse> _accountMappingList; //Original list which is returned from the service for VesselCashAccountMappingResponse
        private List<AccountDetailsResponse> _chartDetailList; // Original list which is returned from the service for chart detail IDs
        /// <summary>
        /// When set, the next mapping fetch asks only for these OTA IDs. Null asks for every
        /// mapping of the company.
        /// </summary>
        private List<string> _recordsToRefresh; // List of OTA IDs to refresh after save
        private AccountingCompanyPreviewWrapperViewModel _refreshParameter; // Refresh parameter required to fetch the Details.
        #endregion

        #region Properties

        private int _listCount;
        /// <summary>
        /// ListCount
        /// </summary>
        public int ListCount
        {
            get
            {
                return _listCount;
            }
            set
            {
                Set(() => ListCount, ref _listCount, value);
            }
        }

        /// <summary>
        /// Cached after the first successful load for the five account types below and never
        /// refetched while it holds entries. Lookups match on both transaction type ID and account
        /// type ID.
        /// </summary>
        List<OBAccountTransactionMapping> _allTransactionTypeList;

        private List<OnboardAttributeDetail> _accountTypes;
        public List<OnboardAttributeDetail> AccountTypes
        {
            get
            {
                return this._accountTypes;
            }
            set
            {
                this.Set(() => this.AccountTypes, ref this._accountTypes, value);
            }
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="refreshParameter"></param>
        /// <param name="onCollectionChanged"></param>
        /// <param name="onSelectedItemsChanged"></param>
        public VesselCashAccountMappingCollection(INavigationContext navigationContext, AccountingCompanyPreviewWrapperViewModel refreshParameter, Action onCollectionChanged,Action onSelectedItemsChanged) : base(navigationContext)
        {
            _refreshParameter = refreshParameter;
            _onCollectionChanged = onCollectionChanged;
            _onSelectedItemsChanged = onSelectedItemsChanged; 

        }

        #endregion

        #region Overridden/New Methods

        public override async Task RefreshItems(CancellationToken token)
        {
            await FetchDetails(token);
        }

        /// <summary>
        /// RefreshAfterSave
        /// </summary>
        /// <param name="otaIds"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task RefreshAfterSave(List<string> otaIds)
        {
            _recordsToRefresh = otaIds;
            // Releases the previous token before a new one is created, so this reload does not
            // share cancellation with an earlier fetch.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                await FetchDetails(token);
            }
            finally
            {
                _recordsToRefresh = null;
            }
        }

        /// <summary>
        /// Fetch the transaction type mapping and chart Details and fill the Collection
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task FetchDetails(CancellationToken token)
        {
            //Fetch the transaction type mapping
            var taskTransactionTypeList = GetAccountTransactionMappingForSummary(token);

            // Fetch the transaction details from the transaction API
            var taskAccountMapping = GetVesselCashAccountMappingDetails(token);

            // Get account types
            var taskAccountType = GetAccoutTypesAsync(token);

            // The three loads run in parallel. FillCollection needs all of them, because wrappers
            // read the transaction type list and account types while they are initialised.
            await Task.WhenAll(taskTransactionTypeList, taskAccountMapping, taskAccountType);

            // Once all data is available, fill the collection.
            FillCollection();
        }


        /// <summary>
        /// OnCollectionChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Notify the owner about the collection change.
            if (_onCollectionChanged != null)
            {
                // The owner is notified before ListCount is recomputed, so the owner's handler
                // still sees the old count.
                _onCollectionChanged();
            }

            // Total row count on collection change.
            ListCount = Items.ToList().Where(item => item.IsDeleted == false).Count();

            // Call base for other uses.
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override object Create()
        {

            // New item to be added in grid
            VesselCashAccountMappingResponseViewModel item = new VesselCashAccountMappingResponseViewModel(NavigationContext, false);

            // attach event to totalize properties on set.
            InitialiseWrapper(item);

            // Mark all as selected.
            MarkSelectedItems(new ObservableCollection<VesselCashAccountMappingResponseViewModel>() { item });

            // Total row count on collection change.
            ListCount = Items.ToList().Where(x => x.IsDeleted == false).Count();

            return item;
        }

        /// <summary>
        /// GetDeleteConfirmationMessage
        /// </summary>
        /// <returns></returns>
        public override string GetDeleteConfirmationMessage()
        {
            // With zero or one selected row the base message is used. Only two or more rows get
            // the plural text.
            return SelectedItemCount <= 1 ? base.GetDeleteConfirmationMessage() : "Are you sure you want to delete the selected items?";
        }

        /// <summary>
        /// Execute delete on selected items.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if ((SelectedItems != null) && (SelectedItems.Any()))
            {
                // Rows are only flagged as deleted and stay in Items, which leaves the later save
                // to act on the flag.
                SelectedItems.ToList().ForEach(x => x.IsDeleted = true);
                ListCount = Items.ToList().Where(x => x.IsDeleted == false).Count();
                SelectedItem = null;
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        protected override void Cancel(VesselCashAccountMappingResponseViewModel item, IDictionary<string, object> oldValues)
        {
            //Remove new item from collection.
            if ((item != null) && (!Contains(item)))
            {
                item.Cleanup();
            }

            // Remove from selection.
            if ((SelectedItems != null) && (SelectedItems.Any()))
            {
                SelectedItems.Remove(item);
            }

            // Total row count on collection change.
            ListCount = Items.ToList().Where(x => x.IsDeleted == false).Count();

            // Call base for other uses.
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Validate wrapper.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        /// <returns></returns>
        protected override bool ValidateItem(VesselCashAccountMappingResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Runs before item.Validate() so the IsTransactionTypeDuplicate flag is current when
            // the item's own rules read it. For a null item nothing is flagged and false is
            // returned.
            ValidateForUniqueTransactionType(item);
            return (item != null) && (item.Validate());
        }
        protected override void OnSelectedItemsChanged(System.Collections.IEnumerable items)
        {
            // Notify the owner about the selection change.
            if (_onSelectedItemsChanged != null)
            {
                _onSelectedItemsChanged();
            }
            base.OnSelectedItemsChanged(items);
        }

        private async Task GetAccountTransactionMappingForSummary(CancellationToken token)
        {
            // An empty list also counts as not loaded, so a fetch that returned nothing is retried
            // on the next refresh.
            if (_allTransactionTypeList == null || !_allTransactionTypeList.Any())
            {
                var request = new OBAccountTransactionMappingRequest
                {
                    AccountTypeIds = new List<string>
                    {
                        EnumsHelper.GetKeyValue(OBAccountType.Donation),
                        EnumsHelper.GetKeyValue(OBAccountType.Transfers),
                        EnumsHelper.GetKeyValue(OBAccountType.Payroll),
                        EnumsHelper.GetKeyValue(OBAccountType.GLTransfers),
                        EnumsHelper.GetKeyValue(OBAccountType.AccountPayable)
                    },
                    FetchNullSortOrders = true
                };

                AddIsBusy();

                // A cancelled fetch is swallowed and leaves the field unchanged (null on a first
                // load). The finally block keeps AddIsBusy and RemoveIsBusy paired.
                try
                {
                    _allTransactionTypeList = await VMService.DataService.VesselOnboardCrewService.GetAccountTransactionMappingForSummary(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                
                // Entries with a PsnId show PsnName as their description. PsnName is then cleared,
                // so running this a second time on the same entry would find it null. The cache
                // check above keeps it to one run per load.
                if (_allTransactionTypeList!=null && _allTransactionTypeList.Any(txn => !string.IsNullOrWhiteSpace(txn.PsnId)))
                {
                    foreach(var txn in _allTransactionTypeList.Where(txn=>!string.IsNullOrWhiteSpace(txn.PsnId)) )
                    {
                        txn.TransactionTypDescription = txn.PsnName;
                        txn.PsnName = null;
                    }
                }
            }
        }

        /// <summary>
        /// Get details from the service.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVesselCashAccountMappingDetails(CancellationToken token)
        {
            // Without a company ID no request is made. _accountMappingList then keeps its previous
            // contents, and the code below and FillCollection work on that older list.
            if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_refreshParameter.AccountingCompanyId))
            {
                var request = new VesselCashAccountMappingRequest
                {
                    CoyId = _refreshParameter.AccountingCompanyId,
                    AccountType = new List<string>
                    {
                        EnumsHelper.GetKeyValue(OBAccountType.Donation),
                        EnumsHelper.GetKeyValue(OBAccountType.Transfers),
                        EnumsHelper.GetKeyValue(OBAccountType.Payroll)
                    },
                    OtaIds = _recordsToRefresh
                };

                AddIsBusy();

                try
                {
                    _accountMappingList = await VMService.DataService.VesselOnboardCrewService.GetVesselCashAccountMappingDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                
            }
            if (_accountMappingList != null && _accountMappingList.Any())
            {
                // Blank IDs are dropped and duplicates removed, so each chart detail is requested
                // once. For example, ChdIds "A", "A" and "" produce a request for ["A"].
                List<string> chdIds = _accountMappingList.Where(mapping => !String.IsNullOrWhiteSpace(mapping.ChdId)).Select(mapping => mapping.ChdId).Distinct().ToList();

                // Get the account Details
                await GetAccountDetails(token, chdIds);
            }
        }

        /// <summary>
        /// Get account Details based on the chart detail IDs
        /// </summary>
        /// <param name="token"></param>
        /// <param name="chartDetailIds"></param>
        /// <returns></returns>
        private async Task GetAccountDetails(CancellationToken token, List<string> chartDetailIds)
        {
            // An empty ID list makes no request and keeps the previous _chartDetailList.
            if (chartDetailIds != null && chartDetailIds.Any())
            {
                // Prepare the request and perform a call to fetch account details based on the chart detail IDs.
                var request = new AccountDetailsRequest
                {
                    CHD_IDs = chartDetailIds
                };

                AddIsBusy();

                try
                {
                    _chartDetailList = await VMService.DataService.AccountingChartAPI.GetAccountDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                
            }
        }

        /// <summary>
        /// Fill the collection based on the Details from the server.
        /// </summary>
        private void FillCollection()
        {
            if (_accountMappingList != null && _accountMappingList.Any())
            {
                List<VesselCashAccountMappingResponseViewModel> WrappersToAdd = new List<VesselCashAccountMappingResponseViewModel>();

                foreach (VesselCashAccountMappingResponse entity in _accountMappingList)
                {

                    // Incoming wrapper.
                    VesselCashAccountMappingResponseViewModel wrapper = new VesselCashAccountMappingResponseViewModel(entity, NavigationContext, false);

                    // Item in existing collection.
                    VesselCashAccountMappingResponseViewModel item = Items.FirstOrDefault(x => x.OtaId == wrapper.OtaId);

                    if (item != null)
                    {
                        // Wrapper already present, replace it.
                        int wrapperIndex = Items.IndexOf(item);
                        Items[wrapperIndex] = wrapper;
                    }
                    else
                    {
                        // New item, add.
                        WrappersToAdd.Add(wrapper);
                    }

                    // Chart details, the transaction type list and the change callback are set
                    // here only for rows that have a ChdId and loaded chart details.
                    // InitialiseWrapper below sets the callback again for every row.
                    if (!string.IsNullOrWhiteSpace(entity.ChdId) && _chartDetailList != null && _chartDetailList.Any())
                    {
                        AccountDetailsResponse response = _chartDetailList.FirstOrDefault(chd => entity.ChdId == chd.CHD_ID);
                        if (response != null)
                        {
                            wrapper.AccId = response.ACC_ID;
                            wrapper.ChdDesc = response.CHD_Desc;
                            // For example, ACC_ID "1000" and CHD_Desc "Cash" give "1000 - Cash".
                            wrapper.ChartAccIdAndDescription = response.ACC_ID + " - " + response.CHD_Desc;
                        }
                        wrapper.TransactionTypeList = _allTransactionTypeList != null ? _allTransactionTypeList.Where(x => x.AccountTypeId == wrapper.TransactionAccountTypeId).ToList() : null;
                        wrapper.SelectedTransactionAccountTypeIdChanged = () => { TransactionAccoutTypeIdChanged(wrapper); };
                    }
                    InitialiseWrapper(wrapper);
                }
                //Add all new items.
                if ((WrappersToAdd != null) && (WrappersToAdd.Any()))
                {
                    // New rows are added in one batch rather than one at a time.
                    AddRange(WrappersToAdd);
                }
            }

            // Remove the items without an ID.
            RemoveRange(Items.Where(item => String.IsNullOrWhiteSpace(item.OtaId)).ToList());
        }

        private void TransactionAccoutTypeIdChanged(VesselCashAccountMappingResponseViewModel wrapper)
        {
            // An account type ID not found in AccountTypes, or AccountTypes being null, gives an
            // empty description.
            wrapper.TransactionAccountTypeDesc = AccountTypes != null && AccountTypes.Any(x=>x.OblId == wrapper.SelectedTransactionAccountTypeId)? AccountTypes.FirstOrDefault(x => x.OblId == wrapper.SelectedTransactionAccountTypeId).OblName : string.Empty;
            // The chosen transaction type is cleared because it belongs to the previous account
            // type. The list is then rebuilt for the new one.
            wrapper.SelectedTransactionTypeId = null;
            wrapper.TransactionTypeList = _allTransactionTypeList != null ? _allTransactionTypeList.Where(x => x.AccountTypeId == wrapper.TransactionAccountTypeId).ToList() : null;
        }

        /// <summary>
        /// Initialise the wrapper.
        /// </summary>
        /// <param name="wrapper"></param>
        private void InitialiseWrapper(VesselCashAccountMappingResponseViewModel wrapper)
        {
            if (wrapper != null)
            {
                //Initialize the lookup (GLTransfer cash account lookup uses the account chart Header ID)

                wrapper.InitializeLookup(_refreshParameter!=null? _refreshParameter.ChartHeaderId : null);

                // These handlers are added every time a wrapper is initialised. A wrapper is new
                // each time it is created or filled, so each one is subscribed once.
                wrapper.TransactionTypeDescriptionByIdRequested += OnTransactionTypeDescriptionByIdRequested;
                wrapper.AccountTypeByIdRequested += OnAccountTypeByIdRequested;
                // The description and account type updates run after the handlers are attached
                // because they call those handlers.
                wrapper.UpdateTransactionTypeDescInternally();
                wrapper.SelectedTransactionAccountTypeIdChanged = () => { TransactionAccoutTypeIdChanged(wrapper); };
                wrapper.UpdateAccountTypeInternally();

                // Called last, so the values set during initialisation do not mark the row as
                // edited.
                wrapper.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Get the transaction type description from the transaction type given the ID
        /// </summary>
        /// <param name="transactionTypeId"></param>
        /// <param name="accounttypeId"></param>
        /// <returns></returns>
        private string OnTransactionTypeDescriptionByIdRequested(string transactionTypeId, string accounttypeId)
        {
            var trancationType = GetTransactionTypeById(transactionTypeId, accounttypeId);
            return trancationType != null ? trancationType.TransactionTypDescription : string.Empty;
        }

        /// <summary>
        /// Get the account type description from the transaction type given the ID
        /// </summary>
        /// <param name="transactionTypeId"></param>
        /// <param name="accounttypeId"></param>
        /// <returns></returns>
        private string OnAccountTypeByIdRequested(string transactionTypeId, string accounttypeId)
        {
            var mapping = GetTransactionTypeById(transactionTypeId, accounttypeId);
            // IsReceipt true shows "DR" and false shows "CR". A missing mapping or a null
            // IsReceipt shows an empty string.
            return (mapping != null && mapping.IsReceipt!=null) ? mapping.IsReceipt.Value ? "DR" : "CR" : string.Empty ;
        }

        /// <summary>
        /// Get the transaction Type object by Transaction type Id
        /// </summary>
        /// <param name="transactionTypeId"></param>
        /// <param name="accounttypeId"></param>
        /// <returns></returns>
        private OBAccountTransactionMapping GetTransactionTypeById(string transactionTypeId, string accounttypeId)
        {
            // If several entries match, the first one is used.
            return (_allTransactionTypeList != null && _allTransactionTypeList.Any(type => type.TransactionTypeId == transactionTypeId && type.AccountTypeId==accounttypeId))
                                                         ? _allTransactionTypeList.First(type => type.TransactionTypeId == transactionTypeId && type.AccountTypeId == accounttypeId)
                                                         : null;
        }

        /// <summary>
        /// Check that the Transaction type needs to be unique for each account type.
        /// </summary>
        /// <param name="item"></param>
        private void ValidateForUniqueTransactionType(VesselCashAccountMappingResponseViewModel item)
        {
            if (item != null)
            {
                if (Items != null && Items.Any())
                {
                    // The count includes the item itself, so more than one match means another
                    // live row has the same transaction type under the same account type. Only the
                    // item being validated gets the flag, not the row it collides with.
                    item.IsTransactionTypeDuplicate = Items.Where(x => x.IsDeleted == false && x.TransactionType == item.TransactionType && x.TransactionAccountTypeId == item.TransactionAccountTypeId).Count() > 1;
                }
            }
        }

        /// <summary>
        /// Fatch the account types
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetAccoutTypesAsync(CancellationToken token)
        {
            // Account types load once. A later non-empty list is never refetched.
            if (AccountTypes != null && AccountTypes.Any())
                return;
            AddIsBusy();
            try
            {
                AccountTypes = await VMService.DataService.VesselOnboardCrewService.GetOnboardAttributeDetail(new List<OnboardAttributeLookupCode> { OnboardAttributeLookupCode.AccountType }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally { RemoveIsBusy(); }
            if (AccountTypes != null && AccountTypes.Any())
            {
                List<string> types = new List<string>
                {
                    EnumsHelper.GetKeyValue(OBAccountType.Donation),
                        EnumsHelper.GetKeyValue(OBAccountType.Transfers),
                        EnumsHelper.GetKeyValue(OBAccountType.Payroll),
                        EnumsHelper.GetKeyValue(OBAccountType.GLTransfers),
                        EnumsHelper.GetKeyValue(OBAccountType.AccountPayable)
                };
                // Filters the list in place down to the five supported account types. An empty
                // result is fetched again on the next refresh.
                AccountTypes.RemoveAll(x => !types.Contains(x.OblId));
            }
        }
        #endregion

        #region Cleanup Wrapper.

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Clear the original list of mapping records.
            if (_accountMappingList != null)
            {
                _accountMappingList.Clear();
                _accountMappingList = null;
            }

            // Clear the original list of chart detail IDs.
            if (_chartDetailList != null)
            {
                _chartDetailList.Clear();
                _chartDetailList = null;
            }

            // Clear the record to refresh.
            if (_recordsToRefresh != null)
            {
                _recordsToRefresh.Clear();
                _recordsToRefresh = null;
            }

            // Clear the refresh parameter
            if (_refreshParameter != null)
            {
                // The refresh parameter passed in through the constructor is cleaned up here as
                // well, so the caller must not reuse it after this collection is cleaned up.
                _refreshParameter.Cleanup();
                _refreshParameter = null;
            }

            if (_allTransactionTypeList != null)
            {
                _allTransactionTypeList.Clear();
                _allTransactionTypeList = null;
            }
            // The owner callbacks are dropped before base.Cleanup, so any collection or selection
            // changes raised during base cleanup no longer reach the owner.
            _onCollectionChanged = null;
            _onSelectedItemsChanged = null;
            if (this._accountTypes != null)
            {
                this._accountTypes.Clear();
                this._accountTypes = null;
            }
            // In end clean base.
            base.Cleanup();
        }
        #endregion
    }
}
