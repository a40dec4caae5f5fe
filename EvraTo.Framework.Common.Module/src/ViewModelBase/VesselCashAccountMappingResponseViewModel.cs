/*
 * Wraps a VesselCashAccountMappingResponse row that pairs a transaction type with a chart account,
 * adding an account lookup, validation and owner-supplied text resolution. Both constructors hand
 * the entity to BaseEntityWrapper and then register the validation rules. InitializeLookup builds
 * the account picker, whose selection callback writes AccId, ChdId and the display text back into
 * this row. Transaction and AccountType are filled by asking the owner through the two request
 * events, keyed on TransactionType and SelectedTransactionAccountTypeId, and written straight to
 * the entity. Cleanup releases the lookup and every event subscriber before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using GalaSoft.MvvmLight;

using EvraTo.Framework.Common.Model.VesselOnboardCrew;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.ModelContracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCashAccountMappingResponseViewModel : BaseEntityWrapper<VesselCashAccountMappingResponse>
    {
        /// <summary>
        /// Starts from a new, empty entity; it differs from the next constructor only in that
        /// entity and in passing true rather than false as the base's third argument.
        /// </summary>
        public VesselCashAccountMappingResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new VesselCashAccountMappingResponse(), context, true, isStartMarkingDirty, true) { OnInitialised(); }

        public VesselCashAccountMappingResponseViewModel(VesselCashAccountMappingResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { OnInitialised(); }

        List<OBAccountTransactionMapping> _transactionTypeList;

        /// <summary>
        /// Gets or sets the transaction types offered for the row's account type.
        /// </summary>
        public List<OBAccountTransactionMapping> TransactionTypeList
        {
            get => _transactionTypeList;
            // Set raises PropertyChanged only when a different list instance is assigned; changing
            // the contents of the same list raises nothing.
            set => Set(() => TransactionTypeList, ref _transactionTypeList, value);
        }
        #region Properties
        string _selectedTransactionTypeId;
        public Action SelectedTransactionAccountTypeIdChanged;

        #region ModifiableProperties
        public string OtaId { get { return Entity == null ? default(string) : Entity.OtaId; } set { if (Entity != null) { if (!object.Equals(Entity.OtaId, value)) { Entity.OtaId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OtaId); } } }
        public string ChdId { get { return Entity == null ? default(string) : Entity.ChdId; } set { if (Entity != null) { if (!object.Equals(Entity.ChdId, value)) { Entity.ChdId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdId); } } }
        public string AccId { get { return Entity == null ? default(string) : Entity.AccId; } set { if (Entity != null) { if (!object.Equals(Entity.AccId, value)) { Entity.AccId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccId); } } }
        public string ChdDesc { get { return Entity == null ? default(string) : Entity.ChdDesc; } set { if (Entity != null) { if (!object.Equals(Entity.ChdDesc, value)) { Entity.ChdDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChdDesc); } } }
        public string PsnId { get { return Entity == null ? default(string) : Entity.PsnId; } set { if (Entity != null) { if (!object.Equals(Entity.PsnId, value)) { Entity.PsnId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PsnId); } } }
        /// <summary>
        /// A real change also runs the OnTransactionTypeChanged hook, after the dirty mark and
        /// before the notification.
        /// </summary>
        public string TransactionType { get { return Entity == null ? default(string) : Entity.TransactionType; } set { if (Entity != null) { if (!object.Equals(Entity.TransactionType, value)) { Entity.TransactionType = value; AddConditionalIsDirty(); OnTransactionTypeChanged(); } RaisePropertyChanged(() => TransactionType); } } }
        public string Transaction { get { return Entity == null ? default(string) : Entity.Transaction; } set { if (Entity != null) { if (!object.Equals(Entity.Transaction, value)) { Entity.Transaction = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Transaction); } } }
        public string AccountType { get { return Entity == null ? default(string) : Entity.AccountType; } set { if (Entity != null) { if (!object.Equals(Entity.AccountType, value)) { Entity.AccountType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountType); } } }
        public bool IsSplitTransaction { get { return Entity == null ? default(bool) : Entity.IsSplitTransaction; } set { if (Entity != null) { if (!object.Equals(Entity.IsSplitTransaction, value)) { Entity.IsSplitTransaction = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsSplitTransaction); } } }
        public string OblId { get { return Entity == null ? default(string) : Entity.OblId; } set { if (Entity != null) { if (!object.Equals(Entity.OblId, value)) { Entity.OblId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OblId); } } }
        public bool IsDeleted { get { return Entity == null ? default(bool) : Entity.IsDeleted; } set { if (Entity != null) { if (!object.Equals(Entity.IsDeleted, value)) { Entity.IsDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsDeleted); } } }
        public string TransactionAccountTypeId { get { return Entity == null ? default(string) : Entity.TransactionAccountTypeId; } set { if (Entity != null) { if (!object.Equals(Entity.TransactionAccountTypeId, value)) { Entity.TransactionAccountTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TransactionAccountTypeId); } } }
        public string TransactionAccountTypeDesc { get { return Entity == null ? default(string) : Entity.TransactionAccountTypeDesc; } set { if (Entity != null) { if (!object.Equals(Entity.TransactionAccountTypeDesc, value)) { Entity.TransactionAccountTypeDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TransactionAccountTypeDesc); } } }
        #endregion

        #region non-ModifiableProperties
        EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel _accountLookup;
        string _chartAccIdAndDescription;
        bool _isTransactionTypeDuplicate;
        string _selectedTransactionAccountTypeId;
        string _transactionAccountType;
        #endregion
        #region Events
        /// <summary>
        /// Called with (TransactionType, SelectedTransactionAccountTypeId) and expected to return
        /// display text; with several subscribers, invoking the delegate returns only the last
        /// one's result.
        /// </summary>
        public event Func<string, string, string> TransactionTypeDescriptionByIdRequested;
        public event Func<string, string, string> AccountTypeByIdRequested;
        #endregion Events

        #endregion
        #region Private Methods
        public string TransactionTypeDescriptionById
        {
            get
            {
                // Each read invokes the handler anew; with no subscriber the result is an empty
                // string, not null.
                return TransactionTypeDescriptionByIdRequested != null ? TransactionTypeDescriptionByIdRequested(TransactionType, SelectedTransactionAccountTypeId) : string.Empty;
            }
        }
        public string AccountTypeById
        {
            get
            {
                return AccountTypeByIdRequested != null ? AccountTypeByIdRequested(TransactionType, SelectedTransactionAccountTypeId) : string.Empty;
            }
        }
        /// <summary>
        /// Replaces AccountLookup with a new lookup for active accounts of the given chart header.
        /// When an account is picked, AccId and ChdId go through their setters, so the row becomes
        /// dirty, and the display text is built as AccountId + " - " + ChartDescription, e.g. 1001
        /// and Cash give "1001 - Cash".
        /// </summary>
        public void InitializeLookup(string chartHeaderId)
        {
            Action<ChartAccountDetailResponseViewModel> chartAccountDetailAction = selectedAccount =>
            {
                if (selectedAccount != null)
                {
                    AccId = selectedAccount.AccountId;
                    ChdId = selectedAccount.ChartDetailId;
                    ChartAccIdAndDescription = selectedAccount.AccountId + " - " + selectedAccount.ChartDescription;
                }
                else
                {
                    // The chained assignment runs right to left: ChdId, then AccId, then
                    // ChartAccIdAndDescription become null, which makes the account-code rule
                    // report a blank value.
                    ChartAccIdAndDescription = AccId = ChdId = null;
                }
            };
            AccountLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel(this.NavigationContext, chartAccountDetailAction);
            // ChdPosting filters on the key EnumsHelper returns for AccountType.Transaction.
            AccountLookup.Filter = new ChartAccountDetailRequest() { ChartHeaderId = chartHeaderId, ChdPosting = EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Accounts.AccountType>(EvraTo.DataServices.Shared.Enumerations.Accounts.AccountType.Transaction), FetchOnlyActiveAccounts = true };
        }
        /// <summary>
        /// Writes the resolved description to the entity directly instead of through the
        /// Transaction setter, so the row is not marked dirty, while the explicit notification
        /// still refreshes bindings. Does nothing without an entity.
        /// </summary>
        public void UpdateTransactionTypeDescInternally()
        {
            if (Entity != null)
            {
                Entity.Transaction = TransactionTypeDescriptionById;
                RaisePropertyChanged(() => Transaction);
            }
        }
        /// <summary>
        /// Same as the method above, for AccountType: it bypasses the dirty mark and returns
        /// silently when Entity is null.
        /// </summary>
        public void UpdateAccountTypeInternally()
        {
            if (Entity != null)
            {
                Entity.AccountType = AccountTypeById;
                RaisePropertyChanged(() => AccountType);
            }
        }
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        /// <summary>
        /// The ContainsKey checks keep each rule from being registered twice for the same property
        /// name if this runs on an instance that already has it.
        /// </summary>
        void CreateValidationRules()
        {
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => ChartAccIdAndDescription)))
            {
                AddPropertyValidation(() => ChartAccIdAndDescription, () =>
                {
                    return string.IsNullOrWhiteSpace(ChartAccIdAndDescription) ? "Account code cannot be blank." : null;
                });
            }
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => SelectedTransactionTypeId)))
            {
                // Blank is checked before the duplicate flag, so an empty selection reports
                // "cannot be blank" even when IsTransactionTypeDuplicate is true. The rule watches
                // SelectedTransactionTypeId, not TransactionType.
                AddPropertyValidation(() => SelectedTransactionTypeId, () =>
                {
                    if (string.IsNullOrWhiteSpace(SelectedTransactionTypeId))
                    {
                        return "Transaction Type cannot be blank";
                    }
                    else if (IsTransactionTypeDuplicate)
                    {
                        return "Transaction Type already exist in list.";
                    }
                    else
                    {
                        return null;
                    }
                });
            }
        }
        /// <summary>
        /// Cleans up and drops the lookup, then removes each handler from both request events and
        /// nulls them so this view model holds no references to its subscribers. base.Cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (AccountLookup != null)
            {
                AccountLookup.Cleanup();
                AccountLookup = null;
            }
            if (TransactionTypeDescriptionByIdRequested != null)
            {
                // GetInvocationList returns a snapshot array, so removing handlers inside the loop
                // does not disturb the iteration.
                foreach (var subscriber in TransactionTypeDescriptionByIdRequested.GetInvocationList())
                {
                    TransactionTypeDescriptionByIdRequested -= (Func<string, string, string>)subscriber;
                }
                TransactionTypeDescriptionByIdRequested = null;
            }
            if (AccountTypeByIdRequested != null)
            {
                foreach (var subscriber in AccountTypeByIdRequested.GetInvocationList())
                {
                    AccountTypeByIdRequested -= (Func<string, string, string>)subscriber;
                }
                AccountTypeByIdRequested = null;
            }
            base.Cleanup();
        }
        #endregion Private Methods
        /// <summary>
        /// Hook called from the TransactionType setter only when the stored value actually changes.
        /// </summary>
        partial void OnTransactionTypeChanged();

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set { Set(() => AccountLookup, ref _accountLookup, value); }
        }

        /// <summary>
        /// Display text for the chosen account, held in this view model rather than in the entity,
        /// so setting it never marks the row dirty; the account-code validation reads it.
        /// </summary>
        public string ChartAccIdAndDescription
        {
            get { return _chartAccIdAndDescription; }
            set { Set(() => ChartAccIdAndDescription, ref _chartAccIdAndDescription, value); }
        }

        /// <summary>
        /// Nothing in this class sets it; the SelectedTransactionTypeId rule reports the "already
        /// exist" message while it is true and the selection is not blank.
        /// </summary>
        public bool IsTransactionTypeDuplicate
        {
            get { return _isTransactionTypeDuplicate; }
            set { Set(() => IsTransactionTypeDuplicate, ref _isTransactionTypeDuplicate, value); }
        }

        /// <summary>
        /// Second argument to both request events; assigning it does not refresh Transaction or
        /// AccountType until one of the Update...Internally methods is called.
        /// </summary>
        public string SelectedTransactionAccountTypeId
        {
            get { return _selectedTransactionAccountTypeId; }
            set { Set(() => SelectedTransactionAccountTypeId, ref _selectedTransactionAccountTypeId, value); }
        }

        public string SelectedTransactionTypeId
        {
            get { return _selectedTransactionTypeId; }
            set { Set(() => SelectedTransactionTypeId, ref _selectedTransactionTypeId, value); }
        }
    }
}
