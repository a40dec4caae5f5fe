/*
 * Hosts the received-document search list and forwards row selection to whatever handler is set in
 * OnSelectedInvoiceChanged. Each Refresh cleans and discards the previous collection, then builds
 * a new one for the given request, so no paging state carries over between searches. IsInitial
 * starts true and becomes false once a refresh replaces an existing collection. In design mode the
 * constructor runs one refresh with a sample request.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using System;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using System.Transactions;
using EvraTo.Framework.Common.Module;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
    public class OcrSearchListViewModel : BaseViewModel
    {
        /// <summary>
        /// This handler is called only when SelectedInvoice actually changes value.
        /// </summary>
        public Action<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>> OnSelectedInvoiceChanged;

        private OcrSearchCollectionViewModel _invoiceList;
        public OcrSearchCollectionViewModel InvoiceList
        {
            get => _invoiceList;
            set { Set(() => InvoiceList, ref _invoiceList, value); }
        }

        private bool _isInitial = true;

        private BaseScrollItem<SearchReceivedDocumentsResponseViewModel> _selectedInvoice;
        public BaseScrollItem<SearchReceivedDocumentsResponseViewModel> SelectedInvoice
        {
            get => _selectedInvoice;
            set
            {
                // Set returns false when the new value equals the current one, so reselecting the
                // same item does not raise the callback.
                bool result = Set(() => SelectedInvoice, ref _selectedInvoice, value);
                if (result)
                {
                    OnSelectedInvoiceChanged?.Invoke(SelectedInvoice);
                }
            }
        }

        public bool IsInitial
        {
            get => _isInitial;
            set { Set(() => IsInitial, ref _isInitial, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OcrSearchListViewModel()
        {
            Initialise();
            if (IsInDesignMode)
            {
                var searchRequest = new SearchReceivedDocumentsRequest { CustomerId = "3488", ReferenceId = 2864 };
                Refresh(searchRequest);
            }
        }

        private void Initialise()
        {   
            InvoiceList = new OcrSearchCollectionViewModel();
        }

        /// <summary>
        /// The parameter is cast with as, so any object that is not a
        /// SearchReceivedDocumentsRequest leaves SearchRequest null, and the new collection then
        /// yields only empty results.
        /// </summary>
        public void Refresh(object parameter)
        {
            AddIsBusy();
            if(InvoiceList != null)
            {
                InvoiceList.Cleanup();
                InvoiceList = null;
                // The constructor always creates a collection, so the very first Refresh already
                // finds one and sets IsInitial to false.
                IsInitial = false;
            }
           
            InvoiceList = new OcrSearchCollectionViewModel();
            InvoiceList.SearchRequest = parameter as SearchReceivedDocumentsRequest;
            InvoiceList.Refresh();

            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // The handler is cleared first so this view model no longer holds a reference to its
            // subscriber.
            if(OnSelectedInvoiceChanged != null) OnSelectedInvoiceChanged = null;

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

            base.Cleanup();
        }
    }
}
