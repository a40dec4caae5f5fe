/*
 * Maintains an editable list of recovery detail rows, each wrapping a
 * GeneralLedgerTransactionDetailRecoveryMain together with the ids, company type list and
 * view-mode flag given to the constructor. The constructor stores those values and fills the
 * company type list before it wraps the incoming items, so every row is built with the populated
 * list. Rows added through Create get the stored currency, a fixed account type, and the default
 * amount and text. Deleting selected rows passes their entities to the itemsDeleted callback and
 * marks the collection dirty. Command-state refreshes are also forwarded to the owning dialog
 * through a separate callback, and Cleanup releases the list and both callbacks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry.EntityRecovery
{
    public class EntityLedgerRecoveriesDetailCollection : BaseEditableCollection<EntityLedgerRecoveryDetailWrapperViewModel>
    {

        #region Private Fields
        private List<CompanyTypeEnum> _companyTypeList;
        private string _chhId;
        private string _coyId;
        private string _curId;
         
        /// <summary>
        /// Callback from the owning dialog, run before the base refresh in RaiseCommandChanges; it
        /// may be null.
        /// </summary>
        Action _raiseDialogCommandChanges;

        private RelayCommand<EntityLedgerRecoveryDetailWrapperViewModel> _getAuxiliariesCommand;

        /// <summary>
        /// Receives the entities of rows removed by ExecuteDelete; the callback is skipped when it
        /// is null or when nothing was removed.
        /// </summary>
        private Action<List<GeneralLedgerTransactionDetailRecoveryMain>> _itemsDeleted;
        #endregion

        #region Public Properties
        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set { Set(() => CompanyTypeList, ref _companyTypeList, value); }
        }


        public RelayCommand<EntityLedgerRecoveryDetailWrapperViewModel> GetAuxiliariesCommand
        {
            get
            {
                // The command is built on first read and reused afterwards; Cleanup nulls the
                // field, so a later read builds a new one.
                return _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand<EntityLedgerRecoveryDetailWrapperViewModel>(GetAuxiliaryDescriptions));
            }
        }

        private string _customerCompany;
        private string _coyCurrId;

        private bool _isInViewMode = false;
        #endregion

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityLedgerRecoveriesDetailCollection"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="items">The items.</param>
        public EntityLedgerRecoveriesDetailCollection(INavigationContext context, List<GeneralLedgerTransactionDetailRecoveryMain> items, string chhId, string coyId, Action raiseDialogCommandChanges,
            string curId, Action<List<GeneralLedgerTransactionDetailRecoveryMain>> itemsDeleted, string customerCompany, string coyCurrId, bool notValidForRecovery, bool isInViewMode,decimal? defaultAmount,string defaultText)
            : base(context)
        {
            _chhId = chhId;
            _coyId = coyId;
            _curId = curId;
            _coyCurrId = coyCurrId;
            _customerCompany = customerCompany;
            _raiseDialogCommandChanges = raiseDialogCommandChanges;
            _itemsDeleted = itemsDeleted;
            _isInViewMode = isInViewMode;
            _defaultAmount = defaultAmount;
            _defaultText = defaultText;

            //bind data to UI
            BindData();

            // Existing rows pass false where Create passes true, and they pass the caller's
            // notValidForRecovery value, whereas new rows always get false for it. A null items
            // list makes Select throw here.
            AddRange(new SpecialisedObservableCollection<EntityLedgerRecoveryDetailWrapperViewModel>(items.Select(vm => new EntityLedgerRecoveryDetailWrapperViewModel(vm, NavigationContext, chhId, coyId, CompanyTypeList, _curId, false, _customerCompany, _coyCurrId, notValidForRecovery, isInViewMode))));
        }
        private decimal? _defaultAmount;
        private string _defaultText;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityLedgerRecoveriesDetailCollection"/> class.
        /// </summary>
        public EntityLedgerRecoveriesDetailCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The body is empty, so rows come only from the constructor and Create; the returned task
        /// completes at once.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {

        }

        public override void Refresh()
        {
            base.Refresh();

        }
        public override object Create()
        {
            var newItem = new EntityLedgerRecoveryDetailWrapperViewModel(new GeneralLedgerTransactionDetailRecoveryMain(), NavigationContext, _chhId, _coyId, CompanyTypeList, _curId, true, _customerCompany, _coyCurrId, false, _isInViewMode)
            {
                CurrencyId = _curId,
                PoAccountType = "R",
                AuxVatable = 0,
                AmountCurrency = _defaultAmount.HasValue ? _defaultAmount.Value : 0,
                RecoveryText = _defaultText
                
                
            };
            return newItem;
        }

        protected override bool ValidateItem(EntityLedgerRecoveryDetailWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // A null row counts as invalid; otherwise the row's own Validate decides the result.
            return item != null && item.Validate();
        }
        #endregion

        #region Private Methods
        private void BindData()
        {

            // This must run before the constructor wraps the items, because each row receives this
            // list when it is created.
            CompanyTypeList = new List<CompanyTypeEnum>() { CompanyTypeEnum.Charterer, CompanyTypeEnum.AgentVendor, CompanyTypeEnum.AgentCustomer };

        }

        protected override void RaiseCommandChanges()
        {
            // The dialog's own command state is refreshed first; a null callback is skipped and
            // the base refresh still runs.
            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges();
            }
            base.RaiseCommandChanges();
        }

        private async void GetAuxiliaryDescriptions(EntityLedgerRecoveryDetailWrapperViewModel detailLevelViewModel)
        {
            // Rows without lookups are ignored. Because the method is async void, the command
            // returns to its caller before the lookup finishes.
            if (detailLevelViewModel != null && detailLevelViewModel.AuxiliaryLookups != null)
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
        }

        #endregion

        #region Delete

        protected override bool CanDelete()
        {
            // Delete is enabled only when at least one selected entry is a row of this
            // collection's type.
            return SelectedItems != null && SelectedItems.OfType<EntityLedgerRecoveryDetailWrapperViewModel>().Any();
        }

        protected override void ExecuteDelete()
        {
            var itemsDeleted = new List<GeneralLedgerTransactionDetailRecoveryMain>();
            if (this != null && this.Any() && SelectedItems != null && SelectedItems.Any())
            {
                // The loop works over a copy of the selection, so removing rows does not change
                // the sequence being enumerated.
                var items = SelectedItems.ToList();
                foreach (var item in items)
                {
                    itemsDeleted.Add(item.Entity);
                    Remove(item);
                }
            }

            //then update modified items
            if (_itemsDeleted != null && itemsDeleted != null && itemsDeleted.Any())
            {
                _itemsDeleted(itemsDeleted);

                // The dirty flag is added only when the collection is not already dirty, and only
                // after the callback has received the removed entities.
                if (!IsDirty)
                {
                    AddIsDirty();
                }
            }

            this.RemoveRange(SelectedItems.OfType<EntityLedgerRecoveryDetailWrapperViewModel>());
        }
        #endregion

        #region Overrides
        protected override void Cancel(EntityLedgerRecoveryDetailWrapperViewModel item, IDictionary<string, object> oldValues)
        {
            // Clears the row's own dirty flag before handing over to the base cancel logic.
            item.RemoveIsDirty();
           
            base.Cancel(item, oldValues);

        }

        public override string GetDeleteConfirmationMessage()
        {
            // This fixed text is shown whatever the number of selected rows.
            return "Are you sure you want to remove selected item?";
        }
        #endregion

        public override void Cleanup()
        {
            if (_companyTypeList != null)
            {
                // Empties the list before dropping the reference; the same list instance was
                // handed to every row when it was built.
                _companyTypeList.Clear();
                _companyTypeList = null;
            }
            _getAuxiliariesCommand = null;
            // Dropping both callbacks leaves the collection with no reference back to the owning
            // dialog; the base cleanup runs last.
            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges = null;
            }
            if (_itemsDeleted != null)
            {
                _itemsDeleted = null;

            }
            base.Cleanup();
        }
    }
}
