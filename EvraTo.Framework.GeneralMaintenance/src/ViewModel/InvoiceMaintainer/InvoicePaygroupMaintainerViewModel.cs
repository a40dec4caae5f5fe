/*
 * Hosts a master-detail screen of account payable groups and their sub-groups. Initialise creates
 * both lists and hooks the group list's selection callback, which copies the selected group's id
 * and name into the sub-group list and reloads it. RefreshCommand reloads the groups and detaches
 * the sub-group list from any parent.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.InvoiceMaintainer
{

    public class InvoicePaygroupMaintainerViewModel : BaseNavigationViewModel{
        #region fields
        private AccountPayableGroupCollectionViewModel  _accountPayableGroupCollection;
        private AccountPayableSubGroupCollectionViewModel _accountPayableSubGroupCollection;
        #endregion

        #region properties
        public AccountPayableGroupCollectionViewModel  AccountPayableGroupCollection
        {
            get { return _accountPayableGroupCollection; }
            set
            {
                Set(() => AccountPayableGroupCollection, ref _accountPayableGroupCollection, value);
            }
        }
        public AccountPayableSubGroupCollectionViewModel AccountPayableSubGroupCollection
        {
            get { return _accountPayableSubGroupCollection; }
            set
            {
                Set(() => AccountPayableSubGroupCollection, ref _accountPayableSubGroupCollection, value);
            }
        }
        #endregion

        #region commands
        private RelayCommand _refreshComand;


        public RelayCommand RefreshCommand
        {
            get { return _refreshComand ?? (_refreshComand = new RelayCommand(RefreshRibbon)); }
        }

     

        #endregion

        public InvoicePaygroupMaintainerViewModel()
            : base("Invoice Paygroup","Invoice Paygroup Maintainer",new ResourceIcon("ElectonicPaymentAdministrationGeometry"))
        {

        }

        protected override void Initialise()
        {
            // The callback is set in the initializer so each selection change in the group list
            // reaches OnAccountPayableGroupItemChanged.
            AccountPayableGroupCollection = new AccountPayableGroupCollectionViewModel(NavigationContext) { OnSelectedItemChangeRequested = OnAccountPayableGroupItemChanged };
            AccountPayableSubGroupCollection = new AccountPayableSubGroupCollectionViewModel(NavigationContext);
            base.Initialise();
        }


        /// <summary>
        /// Reloads only the group list; the sub-group list keeps its current parent.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (AccountPayableGroupCollection != null) AccountPayableGroupCollection.Refresh();
            base.Refresh(parameter);
        }

        private void RefreshRibbon()
        {
            Refresh(null);
            if (AccountPayableSubGroupCollection != null)
            {
                // With the parent cleared, the sub-group reload queries with a null id, and Add
                // stays disabled until a group is selected again.
                AccountPayableSubGroupCollection.ParentAccountPayableGroupId = null;
                AccountPayableSubGroupCollection.ParentAccountGroupName = null;
                AccountPayableSubGroupCollection.Refresh();
            }
        }

        /// <summary>
        /// Example: selecting a group with id P1 and name Fuel makes the sub-group list load P1's
        /// sub-groups and pass Fuel on to the add/edit form. Clearing the selection, or a group
        /// without an entity, sets both values to empty strings, which CanAdd treats as blank.
        /// </summary>
        public void OnAccountPayableGroupItemChanged(AccountPayableGroupViewModel item)
        {
            if (item != null && item.Entity != null)
            {
                AccountPayableSubGroupCollection.ParentAccountPayableGroupId = item.Entity.AccountPayableGroupId;
                AccountPayableSubGroupCollection.ParentAccountGroupName = item.Entity.Name;
                AccountPayableSubGroupCollection.Refresh();
            }
            else
            {
                AccountPayableSubGroupCollection.ParentAccountPayableGroupId = string.Empty;
                AccountPayableSubGroupCollection.ParentAccountGroupName = string.Empty;
                AccountPayableSubGroupCollection.Refresh();
            }

        }
    }
}
