/*
 * Wraps a VAT general-ledger transaction detail for display, deriving flag and label strings from
 * the entity. It can also hold a nested list of child view models built from the same entity type.
 * The show and hide commands set IsSelected on whatever item is passed to them, then call
 * RaiseCommandChanges. The constructor hands its callback to every child it creates, and Cleanup
 * tears down the children and commands before the base.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VatGlTransactionListDetailViewModel : BaseEntityWrapper<VatGlTransactionListDetail>
    {
        private Action _raiseCommandChanges;
        private bool _isSelected;
        private bool _isExcludeTransaction;
        private SpecialisedObservableCollection<VatGlTransactionListDetailViewModel> _transactionList;
        private RelayCommand<VatGlTransactionListDetailViewModel> _showAccIdTranListCommand;
        private RelayCommand<VatGlTransactionListDetailViewModel> _hideAccIdTranListCommand;

        public string IsDocumentId
        {
            get {
                // Returns "Y" for a non-empty DocId, and an empty string otherwise, including when
                // there is no entity.
                if (Entity != null && !string.IsNullOrEmpty(Entity.DocId))
                {
                    return "Y";
                }
                else
                {
                    return "";
                }
            }
        }

        public bool IsOpen
        {
            get
            {
                // Only a positive GltOpen counts as open: null, 0 and negative values all give
                // false, while 1 gives true.
                if (this.Entity != null && Entity.GltOpen.HasValue && Entity.GltOpen.Value > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public string AccWithDesc
        {
            get
            {
                if (Entity != null && !string.IsNullOrEmpty(Entity.AccountId))
                {
                    // With AccountId "4000" and AccountIdDesc "Sales" this yields "4000 - Sales";
                    // a null description still leaves the trailing " - ", because string
                    // concatenation treats null as empty.
                    return Entity.AccountId + " - " + Entity.AccountIdDesc;
                }
                else
                    return "";
            }
        }

        public string IsExcludeTransactionFilter
        {
            get
            {
                if (_isExcludeTransaction)
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        /// <summary>
        /// Each child gets a null list, so nesting stops at one level, and receives the base's
        /// NavigationContext rather than the context argument. A null or empty list leaves
        /// TransactionList null.
        /// </summary>
        public VatGlTransactionListDetailViewModel(VatGlTransactionListDetail entity, INavigationContext context, List<VatGlTransactionListDetail> transactionList, Action RaiseCommandChanges) : base(entity, context, false, true)
        {
            if(transactionList != null && transactionList.Any())
            {
                TransactionList = new SpecialisedObservableCollection<VatGlTransactionListDetailViewModel>(transactionList.Select(y => new VatGlTransactionListDetailViewModel(y, NavigationContext, null, RaiseCommandChanges)));
            }

            _raiseCommandChanges = RaiseCommandChanges;
        }

        public RelayCommand<VatGlTransactionListDetailViewModel> ShowAccIdTranListCommand
        {
            get
            {
                // Created on first access and then cached, so RaiseShowAccountCommandChanges finds
                // this field null until a binding has asked for the command.
                return _showAccIdTranListCommand ?? (_showAccIdTranListCommand = new RelayCommand<VatGlTransactionListDetailViewModel>(ShowAccIdTranList));
            }
        }

        public RelayCommand<VatGlTransactionListDetailViewModel> HideAccIdTranListCommand
        {
            get
            {
                return _hideAccIdTranListCommand ?? (_hideAccIdTranListCommand = new RelayCommand<VatGlTransactionListDetailViewModel>(HideAccIdTranList));
            }
        }

        private void HideAccIdTranList(VatGlTransactionListDetailViewModel selectedAccount)
        {
            // Acts on the argument rather than on this instance, and still calls
            // RaiseCommandChanges when the argument is null.
            if (selectedAccount != null)
            {
                selectedAccount.IsSelected = false;
            }
            this.RaiseCommandChanges();
        }

        private void ShowAccIdTranList(VatGlTransactionListDetailViewModel selectedAccount)
        {
            if (selectedAccount != null)
            {
                selectedAccount.IsSelected = true;
            }

            this.RaiseCommandChanges();
        }

        public void RaiseShowAccountCommandChanges()
        {
            // Skipped when the command was never requested, which also avoids creating it just to
            // notify.
            if (_showAccIdTranListCommand != null)
            {
                _showAccIdTranListCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            if (_transactionList != null)
            {
                // The children are cleaned before base.Cleanup runs, and nulling the field makes a
                // repeated Cleanup skip this step.
                _transactionList.Cleanup();
                _transactionList = null;
            }

            _showAccIdTranListCommand = null;
            _hideAccIdTranListCommand = null;
            _raiseCommandChanges = null;

            base.Cleanup();
        }

        public SpecialisedObservableCollection<VatGlTransactionListDetailViewModel> TransactionList
        {
            get { return _transactionList; }
            // Raises a notification on every assignment, with no equality check and no dirty-hook
            // call, because the list is a field of this class and not part of the entity.
            set
            {
                _transactionList = value;
                RaisePropertyChanged(() => TransactionList);
            }
        }
    }
}
