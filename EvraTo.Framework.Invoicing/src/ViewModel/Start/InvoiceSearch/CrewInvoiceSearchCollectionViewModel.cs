/*
 * Paged collection for crew invoice search results that loads one page at a time from the accounts
 * service for the current SearchRequest. Refresh first loads the invoice status code list and only
 * then lets the base class start paging. Each page's rows receive supplier names from a company
 * details lookup and status descriptions from that list, and are then wrapped as scroll items. A
 * command clears every column filter on a grid. Cleanup drops the request, the status list and the
 * command, and switches auto paging off.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
  public class CrewInvoiceSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<CrewInvoiceSearchResponseViewModel>>
  {
    #region Member Variables

    /// <summary>
    /// Filled by Refresh before paging starts; a status is matched when its string Identifier
    /// equals the row's InvoiceStatusCodeId converted to a string.
    /// </summary>
    private List<Lookup> _invoiceStatusList;

    private InvoiceSearchRequest _searchRequest = null;
    public InvoiceSearchRequest SearchRequest
    {
      get
      {
        return _searchRequest;
      }
      set
      {
        Set(() => SearchRequest, ref _searchRequest, value);
      }
    }

    #endregion

    #region Commands

    private RelayCommand<VGridView> _clearFilterCommand;
    public RelayCommand<VGridView> ClearFilterCommand
    {
      get
      {
        return _clearFilterCommand
          ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
      }
    }

    #endregion
    
    #region Constructor
    public CrewInvoiceSearchCollectionViewModel()
      : base(false)
    {
      // Auto paging is turned on here and turned off again in Cleanup.
      AutoPage = true;
    }

    #endregion

    #region Methods

    protected async override Task<ScrollResult<List<BaseScrollItem<CrewInvoiceSearchResponseViewModel>>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
    {
      // If either the paging request or SearchRequest is null, the service is not called and an
      // empty result is returned.
      if (request != null && SearchRequest != null)
      {
        PagedResponse<List<CrewInvoiceSearchResponse>> data = null;

        AddIsBusy();

        try
        {
          data = await VMService.DataService.AccountsServiceCoreAPI.GetCrewInvoiceSearchList(new CorePagedRequest<InvoiceSearchRequest>(request, SearchRequest), token);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
          RemoveIsBusy();
        }

        // data stays null when the call is cancelled, and that case falls through to the empty
        // result further down.
        if (data != null && data.Result != null)
        {
          // Attempt to make a link between the supplier ID from the companies
          // list and supplier name in this list.
          var companyIds = data.Result.Select(x => x.SupplierId).Distinct().ToList();
          // Duplicate ids are removed here, and GetCompanyDetailsAsync also drops blank ones; for
          // example, ids "A", "A" and "" become a request for ["A"] only.
          var companyList = await GetCompanyDetailsAsync(companyIds, token);

          if (companyList != null && companyList.Any())
          {
            foreach (var item in data.Result)
            {
              // The first matching company wins. A row with no match keeps whatever SupplierName
              // the service returned.
              var supplier = companyList.FirstOrDefault(y => y.CmpId == item.SupplierId);
              if (supplier != null)
              {
                item.SupplierName = supplier.Name;
              }
            }
          }

          if (_invoiceStatusList != null && _invoiceStatusList.Any())
          {
            foreach (var item in data.Result)
            {
              // For example, a row whose InvoiceStatusCodeId is 3 takes the Description of the
              // status whose Identifier is "3"; a row with no match keeps its own
              // InvoiceStatusCodeName.
              var invoiceStatus = _invoiceStatusList.FirstOrDefault(y => y.Identifier == item.InvoiceStatusCodeId.ToString());
              if (invoiceStatus != null)
              {
                item.InvoiceStatusCodeName = invoiceStatus.Description;
              }
            }
          }

          List<BaseScrollItem<CrewInvoiceSearchResponseViewModel>> vms =
            data.Result.Select(x => new BaseScrollItem<CrewInvoiceSearchResponseViewModel>(new CrewInvoiceSearchResponseViewModel(x, NavigationContext))).ToList();

          // The page figures (total pages, total records, page size and page number) are copied
          // from the service response unchanged.
          return new ScrollResult<List<BaseScrollItem<CrewInvoiceSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
        }

        return ScrollResult<List<BaseScrollItem<CrewInvoiceSearchResponseViewModel>>>.EmptyResult();
      }
      else
      {
        return ScrollResult<List<BaseScrollItem<CrewInvoiceSearchResponseViewModel>>>.EmptyResult();
      }
    }

    #region Auxillary Data

    /// <summary>
    /// base.Refresh runs only after the status load finishes, so the first page can already use the
    /// descriptions. If that load is cancelled, _invoiceStatusList keeps its previous value, which
    /// may be null, and base.Refresh still runs.
    /// </summary>
    public override async void Refresh()
    {
      await GetInvoiceStatusCodeListAsync();

      base.Refresh();
    }

    private async Task GetInvoiceStatusCodeListAsync()
    {
      AddIsBusy();

      try
      {
        // Uses the collection's current cancellation token rather than a per-page token, because
        // no page request exists yet at this point.
        _invoiceStatusList = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceStatusCodeList(GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        RemoveIsBusy();
      }
    }

    private async Task<List<CompanyDetailsResponse>> GetCompanyDetailsAsync(List<string> cmpIds, System.Threading.CancellationToken token)
    {
      List<CompanyDetailsResponse> response = null;

      // A null or empty id list returns null without any call. Otherwise a null response becomes
      // an empty list. If every id is blank, the call is still made with an empty CompanyIDs list.
      if (cmpIds != null && cmpIds.Any())
      {
        AddIsBusy();

        CompanyDetailsRequest request = new CompanyDetailsRequest
        {
          CompanyIDs = cmpIds.Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToList()
        };

        try
        {
          response = await VMService.DataService.CompanyAPI.GetCompanyDetails(request, token);
        }
        catch (OperationCanceledException)
        {

        }
        finally
        {
          RemoveIsBusy();
        }

        if (response == null)
        {
          response = new List<CompanyDetailsResponse>();
        }
      }

      return response;
    }

    #endregion

    #region Commands

    private bool CanClearFilters(VGridView arg)
    {
      // The command is enabled only when a grid is passed as its parameter.
      return (arg != null);
    }

    private void ClearFilters(VGridView dataGrid)
    {
      if (dataGrid != null && dataGrid.FilterDescriptors != null)
      {
        // Notifications are suspended while every column's filters are cleared and resumed
        // afterwards, so the changes are reported together rather than column by column.
        dataGrid.FilterDescriptors.SuspendNotifications();
        foreach (var col in dataGrid.Columns)
        {
          col.ClearFilters();
        }
        dataGrid.FilterDescriptors.ResumeNotifications();
      }
    }

    #endregion

    #endregion

    public override void Cleanup()
    {
      if (SearchRequest != null)
      {
        SearchRequest = null;
      }

      if (_invoiceStatusList != null)
      {
        _invoiceStatusList.Clear();
        _invoiceStatusList = null;
      }

      // Auto paging is switched off and the cached command is dropped before base cleanup, so a
      // later read of ClearFilterCommand creates a new command.
      AutoPage = false;
      _clearFilterCommand = null;
      base.Cleanup();
    }
  }
}
