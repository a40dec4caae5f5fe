/*
 * Detail view model for the account group maintainer, hosting a customer tab and a logs tab in a
 * tab collection. Refresh takes the accounting company id from an
 * AccountingCompanyPreviewWrapperViewModel parameter, keeps it, and passes it to the customer tab
 * if that tab already exists. InitialiseItems builds both tabs, using their design-time
 * constructors in design mode, and marks the customer tab as selected. Cleanup disposes the child
 * tabs before the base class.
 */
using System.Windows;
using EvraTo.Framework.Common;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AccountGroupMaintainerItemViewModel : DetailViewModel
    {
        #region PRIVATE FIELDS

        private AccountGroupMaintainerLogsTabViewModel _logsTabViewModel;
        private AccountGroupMaintainerCustTabViewModel _customerTabViewModel;

        private string _selectedAccountingCompany;


        #endregion

        #region CONSTRUCTORS

        public AccountGroupMaintainerItemViewModel(INavigationContext context)
            : base(context)
        {
        }

        public AccountGroupMaintainerItemViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.InitialiseItems();
            }


        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Other parameter types leave the stored company id unchanged but are still passed to
        /// base.Refresh.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is AccountingCompanyPreviewWrapperViewModel)
            {
                this._selectedAccountingCompany = ((AccountingCompanyPreviewWrapperViewModel)parameter).AccountingCompanyId;
                if (_customerTabViewModel != null)
                {
                    // Only the customer tab's id is updated here; its list is reloaded only when
                    // that tab's own Refresh runs with a parameter.
                    _customerTabViewModel.SelectedCoyId = this._selectedAccountingCompany;
                }
            }
            base.Refresh(parameter);
        }

        public override async void Initialise()
        {
            base.Initialise();
        }
        protected override EvraTo.Framework.Common.Module.Patterns.INavigationChildCollection InitialiseItems()
        {

            if (this.IsInDesignMode)
            {
                this._customerTabViewModel = new AccountGroupMaintainerCustTabViewModel
                {
                    IsSelected = true,
                };
                this._logsTabViewModel = new AccountGroupMaintainerLogsTabViewModel();

                return new TabCollectionViewModel(this.NavigationContext, _customerTabViewModel, this._logsTabViewModel);
            }
            else
            {
                // Gets whatever company id has been stored so far, which is null if Refresh has
                // not yet received a wrapper parameter.
                this._customerTabViewModel = new AccountGroupMaintainerCustTabViewModel(this.NavigationContext, this._selectedAccountingCompany)
                {
                    IsSelected = true,
                };
                this._logsTabViewModel = new AccountGroupMaintainerLogsTabViewModel(this.NavigationContext);
                return new TabCollectionViewModel(this.NavigationContext, _customerTabViewModel, this._logsTabViewModel);
            }
        }

        #endregion

        #region CLEANUP

        /// <summary>
        /// Child tabs are cleaned up and released before base.Cleanup, and the stored company id is
        /// cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (this._customerTabViewModel != null)
            {
                this._customerTabViewModel.Cleanup();
                this._customerTabViewModel = null;
            }
            if (this._logsTabViewModel != null)
            {
                this._logsTabViewModel.Cleanup();
                this._logsTabViewModel = null;
            }

            this._selectedAccountingCompany = null;

            base.Cleanup();
        }
        #endregion
    }

}
