/*
 * Keeps the result list for an invoice search screen and the invoice currently selected in it. The
 * constructor creates an empty list. Refresh throws that list away and builds a new one from the
 * search request it is given. It then asks the list to load, unless the request searches paid
 * invoices with no narrowing criteria, in which case it alerts the user instead. A change of
 * selection is passed to the OnSelectedInvoiceChanged callback, and the details command opens the
 * invoice dialog for a chosen row.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using System;

#endregion Using Directives

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceSearch
{
    public class EntityHeaderSearchListViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Callback invoked with the new selection whenever SelectedInvoice actually changes; it is
        /// cleared in Cleanup.
        /// </summary>
        public Action<BaseScrollItem<Framework.Common.Module.ViewModelBase.EntityInvoiceSearchResponseViewModel>> OnSelectedInvoiceChanged;

        private Framework.Invoicing.ViewModel.Data.EntityInvoiceSearchCollectionViewModel _invoiceList;
        public Framework.Invoicing.ViewModel.Data.EntityInvoiceSearchCollectionViewModel InvoiceList
        {
            get { return _invoiceList; }
            set { Set(() => InvoiceList, ref _invoiceList, value); }
        }

        private BaseScrollItem<Framework.Common.Module.ViewModelBase.EntityInvoiceSearchResponseViewModel> _selectedInvoice;
        public BaseScrollItem<Framework.Common.Module.ViewModelBase.EntityInvoiceSearchResponseViewModel> SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                // Set returns true only when the value differs, so re-assigning the same item does
                // not fire the callback.
                if (Set(() => SelectedInvoice, ref _selectedInvoice, value))
                {
                    if (OnSelectedInvoiceChanged != null)
                        OnSelectedInvoiceChanged(SelectedInvoice);
                }
            }
        }

        /// <summary>
        /// Starts true and is only turned false by Refresh when it replaces an existing list; since
        /// the constructor already creates one, the first Refresh after construction flips it.
        /// </summary>
        private bool _isInitial = true;
        public bool IsInitial
        {
            get { return _isInitial; }
            set { Set(() => IsInitial, ref _isInitial, value); }
        }
        #endregion

        #region Constructor

        public EntityHeaderSearchListViewModel(INavigationContext context)
            : base(context)
        {
            this.Initialise();
        }

        #endregion

        #region Commands

        private RelayCommand<object> _showInvoiceDetailsCommand;
        public RelayCommand<object> ShowInvoiceDetailsCommand
        {
            get
            {
                // Created on first access and cached; Cleanup clears the cache, so a later access
                // builds a fresh command.
                return _showInvoiceDetailsCommand = _showInvoiceDetailsCommand ??
                    new RelayCommand<object>(this.ShowInvoiceDetails);
            }
        }
        #endregion

        #region Actions

        private void ShowInvoiceDetails(object selectedItem)
        {

            String _accountingCompanyId = null;
            string _invoiceId = null;

            // Any argument of another type, or a row without an entity, leaves both ids null and
            // the method does nothing.
            if (selectedItem is BaseScrollItem<Framework.Common.Module.ViewModelBase.EntityInvoiceSearchResponseViewModel>)
            {
                var pair = (BaseScrollItem<Framework.Common.Module.ViewModelBase.EntityInvoiceSearchResponseViewModel>)selectedItem;

                if (pair != null && pair.Entity != null && pair.Entity.Entity != null)
                {
                    _invoiceId = pair.Entity.Entity.VoucherNumber;
                    _accountingCompanyId = pair.Entity.Entity.AccountingCompanyId;
                }
            }

            // Both the accounting company and the voucher number must be non-blank, e.g. company
            // set but voucher number empty opens nothing; the voucher number is passed as the
            // invoice id.
            if (!String.IsNullOrWhiteSpace(_accountingCompanyId) && !String.IsNullOrWhiteSpace(_invoiceId))
            {
                VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, _accountingCompanyId, _invoiceId, null);
            }
        }


        #endregion

        #region Functions

        /// <summary>
        /// This routine is the main initialiser for the View Model.  It is invoked by the
        /// constructor to initiate the View Model.
        /// </summary>
        private void Initialise()
        {
            this.InvoiceList = new Framework.Invoicing.ViewModel.Data.EntityInvoiceSearchCollectionViewModel();
        }

        #endregion

        #region Public Functions
        public void Refresh(object parameter)
        {
            // The busy counter is raised here and lowered in the finally block, so it is balanced
            // even when the validity check throws.
            this.AddIsBusy();
            try
            {

            if (this.InvoiceList != null)
            {
                // The old list is cleaned up before being replaced, so its resources are released
                // rather than left behind the new instance.
                this.InvoiceList.Cleanup();
                this.InvoiceList = null;
                this.IsInitial = false;
            }

            this.InvoiceList = new Framework.Invoicing.ViewModel.Data.EntityInvoiceSearchCollectionViewModel();
            // If the parameter is not an EntityInvoiceSearchRequest, SearchRequest becomes null
            // and the status check below throws; RemoveIsBusy still runs in the finally block.
            this.InvoiceList.SearchRequest = parameter as EntityInvoiceSearchRequest;

            if (this.InvoiceList != null)
            {

                #region ------------------validity checking before refresh
                // Blocks an unfiltered paid-invoice search: if the status matches Paid and vessel,
                // supplier, supplier reference, accounting company, order and voucher number are
                // all blank, only an alert is shown; setting any one of them, e.g. VesselId, lets
                // the load run.
                if ((this.InvoiceList.SearchRequest.InvoiceStatusCodeId.ToString() == EnumsHelper.GetKeyValue(InvoiceStatus.Paid))

                   && (string.IsNullOrWhiteSpace(this.InvoiceList.SearchRequest.VesselId))
                   && (string.IsNullOrWhiteSpace(this.InvoiceList.SearchRequest.SupplierId))
                   && (string.IsNullOrWhiteSpace(this.InvoiceList.SearchRequest.SupplierReferenceNumber))
                   && (string.IsNullOrWhiteSpace(this.InvoiceList.SearchRequest.AccountingCompanyId))
                   && (string.IsNullOrWhiteSpace(this.InvoiceList.SearchRequest.OrderNumber))
                   && (string.IsNullOrWhiteSpace(this.InvoiceList.SearchRequest.VoucherNumber)))
                {
                    VMService.DialogService.Alert("Please select the vessel or supplier to search on \"invoice paid\"");

                }
                else
                {
                    this.InvoiceList.Refresh();

                }

                #endregion



            }


            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Works on the backing fields directly so no change notification or selection callback
        /// fires while the object is being torn down.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceList != null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (_selectedInvoice != null)
            {
                _selectedInvoice.Cleanup();
                _selectedInvoice = null;
            }

            if (OnSelectedInvoiceChanged != null)
                OnSelectedInvoiceChanged = null;

            _showInvoiceDetailsCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
