/*
 * Holds the current received-document search collection and the selected result for a list view.
 * Refresh throws away the existing collection, builds a new one carrying the given search request
 * and starts loading it. Selection changes are forwarded to the OnSelectedInvoiceChanged callback.
 * IsInitial starts true and turns false on the first Refresh after construction, because the
 * constructor always creates a list for Refresh to replace.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceSearch
{
    public class EntityOcrSearchListViewModel : BaseViewModel
    {
        /// <summary>
        /// Public callback field invoked only when SelectedInvoice actually changes; Cleanup clears
        /// it.
        /// </summary>
        public Action<BaseScrollItem<SearchReceivedDocumentsResponseViewModel>> OnSelectedInvoiceChanged;

        public EntityOcrSearchCollectionViewModel InvoiceList
        {
            get { return _invoiceList; }
            set { Set(() => InvoiceList, ref _invoiceList, value); }
        }

        private EntityOcrSearchCollectionViewModel _invoiceList;

        public BaseScrollItem<SearchReceivedDocumentsResponseViewModel> SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                if (Set(() => SelectedInvoice, ref _selectedInvoice, value))
                {
                    OnSelectedInvoiceChanged?.Invoke(SelectedInvoice);
                }
            }
        }

        private BaseScrollItem<SearchReceivedDocumentsResponseViewModel> _selectedInvoice;

        public bool IsInitial
        {
            get { return _isInitial; }
            set { Set(() => IsInitial, ref _isInitial, value); }
        }

        private bool _isInitial = true;

        public EntityOcrSearchListViewModel()
        {
            Initialise();

            // In the designer, sample data is loaded with a hard-coded request.
            if (IsInDesignMode)
            {
                var test = new SearchReceivedDocumentsRequest();
                test.CustomerId = "3488";
                test.ReferenceId = 2864;
                Refresh(test);
            }
        }

        private void Initialise()
        {
            InvoiceList = new EntityOcrSearchCollectionViewModel();
        }

        /// <summary>
        /// The parameter is cast with "as", so anything other than a SearchReceivedDocumentsRequest
        /// leaves SearchRequest null, and the new collection then returns an empty result. The old
        /// collection is cleaned up before it is replaced.
        /// </summary>
        public void Refresh(object parameter)
        {
            AddIsBusy();
            if (InvoiceList is not null)
            {
                InvoiceList.Cleanup();
                InvoiceList = null;
                // Reached whenever a list already exists, which after construction is every call.
                IsInitial = false; // show 'clear filters' button
            }

            InvoiceList = new EntityOcrSearchCollectionViewModel();
            InvoiceList.SearchRequest = parameter as SearchReceivedDocumentsRequest;
            InvoiceList.Refresh();
            RemoveIsBusy();
        }

        /// <summary>
        /// Fields are cleared directly rather than through the properties, so no change
        /// notification or selection callback fires during cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectedInvoiceChanged is not null)
            {
                OnSelectedInvoiceChanged = null;
            }

            if (_invoiceList is not null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (_selectedInvoice is not null)
            {
                _selectedInvoice.Cleanup();
                _selectedInvoice = null;
            }

            base.Cleanup();
        }
    }
}
