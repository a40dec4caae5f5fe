/*
 * Start page view model for the invoicing module. The base constructor receives a title, a
 * description and a resource icon. Five lazily created relay commands each call one navigation
 * method on the shared module navigation service. Two of them hand over the page's
 * NavigationContext, and the others pass only nulls or flags. The view model keeps no state beyond
 * the cached commands.
 */
#region Using Directives

using System.Collections.Generic;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ModuleNavigation.Invoicing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

#endregion

namespace EvraTo.Framework.Invoicing.ViewModel
{
  public class InvoicingMainViewModel : BaseNavigationViewModel
  {

    #region Constructor

    /// <summary>
    /// All setup happens in BaseNavigationViewModel: it receives the module title, the description
    /// text and the icon resource key, and this constructor adds nothing.
    /// </summary>
    public InvoicingMainViewModel()
    : base("Invoicing", "All things invoicing", new ResourceIcon("InvoiceGeometry"))
    {
    }

    #endregion

    #region Command

    private RelayCommand _invoiceComparatorCommand;
    public RelayCommand InvoiceComparatorCommand
    {
      get
      {
        // Each command is built on the first read of its property and cached in the backing field,
        // so every binding that reads the property gets the same instance; the other four commands
        // follow the same pattern.
        return _invoiceComparatorCommand
          ?? (_invoiceComparatorCommand = new RelayCommand(InvoiceComparator));
      }
    }

    private RelayCommand _invoiceSearchCommand;
    public RelayCommand InvoiceSearchCommand
    {
      get
      {
        return _invoiceSearchCommand
          ?? (_invoiceSearchCommand = new RelayCommand(InvoiceSearch));
      }
    }

    private RelayCommand _createInvoiceCommand;
    public RelayCommand CreateInvoiceCommand
    {
      get
      {
        return _createInvoiceCommand
          ?? (_createInvoiceCommand = new RelayCommand(CreateInvoice));
      }
    }

    private RelayCommand _invoiceManagementCommand;
    public RelayCommand InvoiceManagementCommand
    {
      get
      {
        return _invoiceManagementCommand
          ?? (_invoiceManagementCommand = new RelayCommand(InvoiceManagement));
      }
    }

    private RelayCommand _createNonPOInvoiceCommand;
    public RelayCommand CreateNonPOInvoiceCommand
    {
      get
      {
        return _createNonPOInvoiceCommand
          ?? (_createNonPOInvoiceCommand = new RelayCommand(CreateNonPOInvoice));
      }
    }

    #endregion

    #region Methods

    private void InvoiceComparator()
    {
      // Unlike CreateInvoice and CreateNonPOInvoice, this passes no NavigationContext; its only
      // argument is null.
      VMService.ModuleNavigationService.Common.NavigateInvoiceComparator(null);
    }

    private void InvoiceSearch()
    {
      VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
    }

    private void CreateInvoice()
    {
      // Every identifying value is null, so the manual invoice screen receives no company, order,
      // supplier reference, date, document, amount or voucher; only IsFromFinanceModule and
      // JournalTypeIsCreditInvoice are set to true. Dictionary lookups match exact strings, so
      // keep the key spellings as they stand, SuuplierReferenceNumber included.
      var arguments = new Dictionary<string, object>
                            {
                              { "CoyId", null },
                              { "OrderNumber", null },
                              {"IsFromFinanceModule", true },
                              {"JournalTypeIsCreditInvoice", true},
                              { "SuuplierReferenceNumber", null},
                              {"InvoiceDate", null },
                              { "DocumentId", null },
                              { "Amount", null},
                              { "InvoiceVoucher", null}
                            };

      VMService.ModuleNavigationService.Common.VesselOrderCreateInvoiceManually(NavigationContext, arguments);
    }

    private void InvoiceManagement()
    {
      // All three leading arguments are null and both booleans are false, so nothing from this
      // page is handed to the management screen.
      VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceManagement(null, null, null, false, false);
    }

    private void CreateNonPOInvoice()
    {
      // Passes the current NavigationContext and the heading text for the register screen; the
      // remaining arguments are false or null.
      VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(NavigationContext, "Register Vessel Invoice / Credit Note", false, null, false);
    }

    #endregion
  }
}
