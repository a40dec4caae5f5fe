/*
 * Holds the result list of an invoice comparator search and turns a chosen row into navigation to
 * its purchase order. Refresh discards the current collection and builds a new one for each search
 * request. Selection changes are forwarded to the OnSelectedInvoiceChanged callback. NavigateOrder
 * starts an async lookup that fetches the order by company and order number, then either opens it
 * in purchasing or shows an alert.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
  public class ComparatorSearchListViewModel : BaseViewModel
  {
    /// <summary>
    /// Starts as true, and the first Refresh sets it to false because the constructor's Initialise
    /// always leaves a list to replace; nothing here sets it back to true.
    /// </summary>
    private bool _isInitial = true;

    #region Event handlers

    /// <summary>
    /// Public callback field that the SelectedInvoice setter invokes only when the value changes;
    /// Cleanup sets it to null.
    /// </summary>
    public Action<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>> OnSelectedInvoiceChanged;

    #endregion

    #region Member Variables

    private ComparatorSearchCollectionViewModel _invoiceList = null;
    public ComparatorSearchCollectionViewModel InvoiceList
    {
      get
      {
        return _invoiceList;
      }
      set
      {
        Set(() => InvoiceList, ref _invoiceList, value);
      }
    }

    private BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> _selectedInvoice = null;

    public BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> SelectedInvoice
    {
      get
      {
        return _selectedInvoice;
      }
      set
      {
        // Set returns true only when the new value differs from the stored one, so assigning the
        // same item again does not raise the callback.
        if (Set(() => SelectedInvoice, ref _selectedInvoice, value))
        {
          if (OnSelectedInvoiceChanged != null)
            OnSelectedInvoiceChanged(SelectedInvoice);
        }
      }
    }

    public bool IsInitial
    {
      get
      {
        return _isInitial;
      }
      set
      {
        Set(() => IsInitial, ref _isInitial, value);
      }
    }

    #endregion

    #region Command

    private RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>> _navigateOrderCommand;
    public RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>> NavigateOrderCommand
    {
      get
      {
        return _navigateOrderCommand
          ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>(NavigateOrder));
      }
    }

    #endregion

    #region Constructor

    public ComparatorSearchListViewModel()
    {
      Initialise();

      if (IsInDesignMode)
      {
        // In design mode only, a request with fixed sample values is built and run through Refresh
        // so the designer shows a populated list.
        InvoiceSearchRequestViewModel invoiceSearchRequest = new InvoiceSearchRequestViewModel()
        {
          Entity = new InvoiceSearchRequest()
          {
          }
        };

        invoiceSearchRequest.AccountingCompanyId = "3488";
        invoiceSearchRequest.OrderNumber = "00630";
        invoiceSearchRequest.SupplierReferenceNumber = "01 April to 30 June 2009";
        invoiceSearchRequest.VoucherNumber = "090200GL";

        // Passes the Entity rather than the wrapper, because Refresh casts its parameter to
        // InvoiceSearchRequest.
        Refresh(invoiceSearchRequest.Entity);
      }
    }

    #endregion

    #region Methods
    private void NavigateOrder(BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails)
    {
      // The returned task goes into an unused local and is not awaited, so the command returns at
      // once while the busy counter tracks the lookup.
      var f = NavigateOrderAsync(selectedPurchaseOrderDetails);
    }

    private async Task NavigateOrderAsync(BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails)
    {
      AddIsBusy();
      try
      {
        // The current cancellation token is released and a new one is created, so each click runs
        // its request under its own token.
        ReleaseCurrentCancelationToken();
        CancellationToken cancelToken = CreateCurrentCancelationToken();

        PurchOrderDetails order = null;

        // A null row or entity does nothing and shows no alert. A blank company id or order number
        // leaves order null, which leads to the "Order not found." alert. A cancelled request also
        // leaves order null, so it shows the same alert.
        if (selectedPurchaseOrderDetails != null && selectedPurchaseOrderDetails.Entity != null)
        {
          if (!string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.AccountingCompanyId)
            && !string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.OrderNumber))
          {
            PurchOrderDetails req = new PurchOrderDetails()
            {
              CoyId = selectedPurchaseOrderDetails.Entity.AccountingCompanyId,
              OrdOrderNo = selectedPurchaseOrderDetails.Entity.OrderNumber
            };

            try
            {
              order = await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderDetails(req, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
          }

          if (order != null)
          {
            // Navigates with the order number and company id returned by the service, not the
            // values taken from the row.
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(order.OrdOrderNo, order.CoyId);
          }
          else
          {
            VMService.DialogService.Alert("Order not found.");
          }
        }
      }
      finally
      {
        // The finally block lowers the busy counter even if the lookup throws an exception other
        // than cancellation.
        RemoveIsBusy();
      }
    }

    private void Initialise()
    {
      InvoiceList = new ComparatorSearchCollectionViewModel();
    }

    public void Refresh(object parameter)
    {
      // Any existing list is cleaned up before it is replaced. The parameter is cast with "as", so
      // an argument that is not an InvoiceSearchRequest leaves SearchRequest null.
      AddIsBusy();

      if (InvoiceList != null)
      {
        InvoiceList.Cleanup();
        InvoiceList = null;
        IsInitial = false;
      }

      InvoiceList = new ComparatorSearchCollectionViewModel();
      InvoiceList.SearchRequest = parameter as InvoiceSearchRequest;
      InvoiceList.Refresh();

      RemoveIsBusy();
    }

    public override void Cleanup()
    {
      // The callback is cleared before SelectedInvoice is set to null below; otherwise that
      // assignment would invoke it one last time.
      if (OnSelectedInvoiceChanged != null)
      {
        OnSelectedInvoiceChanged = null;
      }

      if (InvoiceList != null)
      {
        InvoiceList.Cleanup();
        InvoiceList = null;
      }

      if (SelectedInvoice != null)
      {
        SelectedInvoice.Cleanup();
        SelectedInvoice = null;
      }

      base.Cleanup();
    }

    #endregion
  }
}
