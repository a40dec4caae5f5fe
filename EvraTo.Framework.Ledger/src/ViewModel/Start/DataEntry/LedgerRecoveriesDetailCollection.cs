/*
 * Holds the editable recovery-detail rows of a ledger transaction, each a wrapper view model
 * around a GeneralLedgerTransactionDetailRecoveryMain entity. The constructor stores the
 * transaction's ids and callbacks, builds the company type list, and wraps every supplied entity
 * with that shared context. New rows come from Create with preset defaults. Deleting rows collects
 * their entities, removes the wrappers, passes the entities to the owner's callback and marks the
 * collection dirty. Command-change notifications are forwarded to the owning dialog, and Cleanup
 * releases the lists, command and callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public class LedgerRecoveriesDetailCollection : BaseEditableCollection<LedgerRecoveryDetailWrapperViewModel>
    {
        /// <summary>
        /// Company types handed to every wrapper this collection builds, both existing and newly
        /// created rows.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;
        /// <summary>
        /// The three ids are kept so that rows made later in Create get the same context as the
        /// rows wrapped in the constructor.
        /// </summary>
        private string _chhId;
        private string _coyId;
        private string _curId;
        /// <summary>
        /// Owner callback run on every command-change notification, so the surrounding dialog can
        /// re-evaluate its own commands.
        /// </summary>
        private Action _raiseDialogCommandChanges;
        private LedgerRecoveryDetailWrapperViewModel _lastValidatedEntity;
        private RelayCommand<LedgerRecoveryDetailWrapperViewModel> _getAuxiliariesCommand;
        /// <summary>
        /// Owner callback that receives the entities of rows removed by ExecuteDelete.
        /// </summary>
        private Action<List<GeneralLedgerTransactionDetailRecoveryMain>> _itemsDeleted;
        private string customerCompany;
        public List<CompanyTypeEnum> CompanyTypeList { get { return _companyTypeList; } set { Set(() => CompanyTypeList, ref _companyTypeList, value); } }
        /// <summary>
        /// Built on first access; Cleanup clears the field, so a later access builds a new command.
        /// </summary>
        public RelayCommand<LedgerRecoveryDetailWrapperViewModel> GetAuxiliariesCommand => _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand<LedgerRecoveryDetailWrapperViewModel>(GetAuxiliaryDescriptions));
        public bool ShowAddButton
        {
            get
            {
                // The add button is hidden while a row is in edit mode.
                return !IsInEditMode;
            }
        }
        public LedgerRecoveriesDetailCollection(INavigationContext context, List<GeneralLedgerTransactionDetailRecoveryMain> items, string chhId, string coyId, Action raiseDialogCommandChanges,
            string curId, Action<List<GeneralLedgerTransactionDetailRecoveryMain>> itemsDeleted, string customerCompany)
            : base(context)
        {
            _chhId = chhId;
            _coyId = coyId;
            _curId = curId;
            this.customerCompany = customerCompany;
            _raiseDialogCommandChanges = raiseDialogCommandChanges;
            _itemsDeleted = itemsDeleted;
            // Must run before wrapping, otherwise CompanyTypeList would still be null when it is
            // passed to each wrapper.
            BindData();
            // Existing entities are wrapped with false as the seventh argument, where Create
            // passes true.
            this.AddRange(new SpecialisedObservableCollection<LedgerRecoveryDetailWrapperViewModel>(items.Select(vm => new LedgerRecoveryDetailWrapperViewModel(vm, NavigationContext, chhId, coyId, CompanyTypeList, _curId, false, this.customerCompany))));
        }
        public LedgerRecoveriesDetailCollection() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }
        public async override Task RefreshItems(CancellationToken token)
        {
        }
        public override void Refresh()
        {

            base.Refresh();
        }
        public override object Create()
        {
            // A new row gets a fresh entity plus the collection's currency, PoAccountType "R" and
            // AuxVatable 0.
            LedgerRecoveryDetailWrapperViewModel newLedRecovery = new LedgerRecoveryDetailWrapperViewModel(new GeneralLedgerTransactionDetailRecoveryMain(), NavigationContext, _chhId, _coyId, CompanyTypeList, _curId, true, customerCompany)
            {
                CurrencyId = _curId,
                PoAccountType = "R",
                AuxVatable = 0
            };
            return newLedRecovery;
        }

        protected override bool ValidateItem(LedgerRecoveryDetailWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item fails; otherwise the item's own Validate decides.
            return item != null && item.Validate();
        }
        void BindData()
        {
            CompanyTypeList = new List<CompanyTypeEnum>()
            {
                CompanyTypeEnum.ShippingCompany,
                CompanyTypeEnum.Management2nd,
                CompanyTypeEnum.Finance,
            };
        }
        protected override void RaiseCommandChanges()
        {
            // The dialog callback runs before the base notification; it is skipped when the owner
            // passed null.
            _raiseDialogCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }
        private async void GetAuxiliaryDescriptions(LedgerRecoveryDetailWrapperViewModel detailLevelViewModel)
        {

            // Nothing is fetched when the row or its lookups are null.
            if (detailLevelViewModel != null && detailLevelViewModel.AuxiliaryLookups != null)
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
        }
        protected override bool CanDelete()
        {
            // Delete is enabled only when at least one selected entry is a recovery wrapper.
            return SelectedItems != null && SelectedItems.OfType<LedgerRecoveryDetailWrapperViewModel>().Any();
        }
        protected override void ExecuteDelete()
        {
            List<GeneralLedgerTransactionDetailRecoveryMain> deletedItems = new List<GeneralLedgerTransactionDetailRecoveryMain>();
            if (this != null && this.Any() && SelectedItems != null && SelectedItems.Any())
            {
                // The selection is copied first, so removals that change the selection do not
                // disturb the loop.
                List<LedgerRecoveryDetailWrapperViewModel> itemsToRemove = SelectedItems.ToList();
                foreach (LedgerRecoveryDetailWrapperViewModel item in itemsToRemove)
                {
                    deletedItems.Add(item.Entity);
                    this.Remove(item);
                }
            }
            // For example, deleting two selected rows passes both of their entities to the owner
            // in one call. The collection is then marked dirty if it was not already.
            if (_itemsDeleted != null && deletedItems != null && deletedItems.Any())
            {
                _itemsDeleted(deletedItems);
                if (!IsDirty)
                    AddIsDirty();
            }
            this.RemoveRange(SelectedItems.OfType<LedgerRecoveryDetailWrapperViewModel>());
        }
        protected override void Cancel(LedgerRecoveryDetailWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // The row's own dirty flag is cleared before the base cancel handling runs.
            item.RemoveIsDirty();
            base.Cancel(item, oldValues);
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }
        public override void Cleanup()
        {
            // The list is emptied and then released.
            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            _getAuxiliariesCommand = null;
            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges = null;
            }
            if (_lastValidatedEntity != null)
            {
                // The entity is cleaned up before its reference is dropped.
                _lastValidatedEntity.Cleanup();
                _lastValidatedEntity = null;
            }
            if (_itemsDeleted != null)
            {
                _itemsDeleted = null;
            }
            // Base cleanup runs last, after this collection's own references are released.
            base.Cleanup();
        }
    }
}
