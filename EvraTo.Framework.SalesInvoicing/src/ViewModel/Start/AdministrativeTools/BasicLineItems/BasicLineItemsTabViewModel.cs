/*
 * Backs a tab that lists the basic service line items of one accounting company and lets the user
 * add, edit, copy, delete and export them. Refresh is the entry point: it builds a new collection
 * view model from the company in the parameter and wires its refresh and selection events to
 * re-evaluate command availability. Add, edit and copy open a shared dialog with a mode string,
 * while delete confirms first and then calls the accounts service with the selected row
 * identifiers. A messenger subscription reloads the list whenever an entity-changed message for
 * these items arrives, and Cleanup undoes the subscriptions.
 */
using CefSharp;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System.Diagnostics;
using EvraTo.Contracts.Custom.Document;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AdministrativeTools.BasicLineItems
{
  public class BasicLineItemsTabViewModel : TabItemViewModel<SalesInvoicingAccountingCompanyPreviewViewModel>
  {
    #region Fields

    private InvoiceBasicLinesCollectionViewModel _basicServiceItems;
    private List<MenuItem> _contextMenu;
    /// <summary>
    /// Copied from the parameter in Refresh and used only to name and title the exported workbook.
    /// </summary>
    private string _accountingCompanyId;

    private RelayCommand _addBasicLineItemCommand;
    private RelayCommand _editBasicLineItemCommand;
    private RelayCommand _deleteBasicLineItemCommand;
    private RelayCommand _copyBasicLineItemCommand;
    private RelayCommand<VGridView> _exportCommand;

    #endregion Fields

    #region Properties

    public InvoiceBasicLinesCollectionViewModel BasicServiceItems
    {
      get
      {
        return _basicServiceItems;
      }
      set
      {
        Set(() => BasicServiceItems, ref _basicServiceItems, value);
      }
    }

    public List<MenuItem> ContextMenu
    {
      get
      {
        return _contextMenu;
      }
      set
      {
        Set(() => ContextMenu, ref _contextMenu, value);
      }
    }

    /// <summary>
    /// Read again on every get, so the toolbar shows if either of the two security keys grants
    /// permission. The context menu, by contrast, is built once in the constructor.
    /// </summary>
    public bool IsToolBarVisible
    {
      get
      {
        return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "91224952-88D9-4563-8E0A-A77B4BD8956C").Permission
          || VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1E9C3B1F-4615-47C5-BCE8-F9E6F5468C58").Permission;
      }
    }
    #endregion Properties

    #region Commands

    /// <summary>
    /// Each command is created lazily on first read and cached, so its field stays null until the
    /// view or the constructor's menu reads the property.
    /// </summary>
    public RelayCommand AddBasicLineItemCommand
    {
      get
      {
        return _addBasicLineItemCommand
            ?? (_addBasicLineItemCommand = new RelayCommand(AddBasicLineItem));
      }
    }

    public RelayCommand EditBasicLineItemCommand
    {
      get
      {
        return _editBasicLineItemCommand
            ?? (_editBasicLineItemCommand = new RelayCommand(
                EditBasicLineItem, CanEditBasicLineItem));
      }
    }

    public RelayCommand DeleteBasicLineItemCommand
    {
      get
      {
        return _deleteBasicLineItemCommand
            ?? (_deleteBasicLineItemCommand = new RelayCommand(
                DeleteBasicLineItem, CanDeleteBasicLineItem));
      }
    }

    public RelayCommand CopyBasicLineItemCommand
    {
      get
      {
        return _copyBasicLineItemCommand
            ?? (_copyBasicLineItemCommand = new RelayCommand(
                CopyBasicLineItem, CanCopyBasicLineItem));
      }
    }
    public RelayCommand<VGridView> ExportCommand
    {
      get
      {
        return _exportCommand
            ?? (_exportCommand = new RelayCommand<VGridView>(
                Export, CanExport));
      }
    }

    #endregion Commands

    #region Constructors

    public BasicLineItemsTabViewModel(INavigationContext context)
        : base(context, "BASIC LINE ITEMS", ignoreIsBusy: true, isMessageBoxVisible: false)
    {
      // Any change message for this entity type triggers a full reload, whatever the changed item
      // was.
      Messenger.Default.Register<EntityChangedMessage<InvoiceBasicServiceItemMain>>(this, RefreshList);

      ContextMenu = new List<MenuItem>();

      // The first key gates Add, Edit and Copy, the second gates Delete; with neither key granted,
      // the menu stays empty.
      if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "91224952-88D9-4563-8E0A-A77B4BD8956C").Permission)
      {
        ContextMenu.Add(new MenuItem { Label = "Add", Command = AddBasicLineItemCommand, Icon = "PlusGeometry" });
        ContextMenu.Add(new MenuItem { Label = "Edit", Command = EditBasicLineItemCommand, Icon = "EditGeometry" });
        ContextMenu.Add(new MenuItem { Label = "Copy", Command = CopyBasicLineItemCommand, Icon = "CopyGeometry" });
      }

      if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1E9C3B1F-4615-47C5-BCE8-F9E6F5468C58").Permission)
      {
        ContextMenu.Add(new MenuItem { Label = "Delete", Command = DeleteBasicLineItemCommand, Icon = "DeleteGeometry" });
      }
    }

    public BasicLineItemsTabViewModel() : base(NavigationContext.DesignContext(), "BASIC LINE ITEMS", false)
    {
      // Outside the designer this constructor leaves the collection null.
      if (IsInDesignMode)
      {
        BasicServiceItems = new InvoiceBasicLinesCollectionViewModel(NavigationContext, new BasicLineItemSearchRequest());
      }
    }
    #endregion Constructors

    #region Methods

    /// <summary>
    /// The parameter must not be null, since its AccountingCompanyId is read. The previous
    /// collection is cleaned up and replaced by a new one rather than reloaded in place.
    /// </summary>
    public override void Refresh(SalesInvoicingAccountingCompanyPreviewViewModel parameter)
    {
      if (BasicServiceItems != null)
      {
        BasicServiceItems.Cleanup();
        BasicServiceItems = null;
      }
      var searchRequest = new BasicLineItemSearchRequest()
      {
        AccountingCompanyId = parameter.AccountingCompanyId,
      };
      
      _accountingCompanyId = parameter.AccountingCompanyId;
      BasicServiceItems = new InvoiceBasicLinesCollectionViewModel(NavigationContext, searchRequest);

      // Export availability depends on the grid's rows, so it is re-evaluated when loading
      // finishes; edit, copy and delete depend on the selection.
      BasicServiceItems.OnRefreshComplete += RaiseExportCommandChanges;
      BasicServiceItems.OnSelectedItemsChanged += RaiseCommandChanges;
      BasicServiceItems.Refresh();

      // Raised right away because the new collection has no selection yet, so row commands should
      // go disabled.
      RaiseCommandChanges();
    }

    /// <summary>
    /// The message argument is ignored; the list reloads with the tab's current Parameter.
    /// </summary>
    public void RefreshList(EntityChangedMessage<InvoiceBasicServiceItemMain> item = null)
    {
      Refresh(Parameter);
    }

    /// <summary>
    /// Null checks are needed because the command fields stay null until first read and are reset
    /// to null by Cleanup.
    /// </summary>
    private void RaiseCommandChanges()
    {
      if (_editBasicLineItemCommand != null)
      {
        _editBasicLineItemCommand.RaiseCanExecuteChanged();
      }

      if (_deleteBasicLineItemCommand != null)
      {
        _deleteBasicLineItemCommand.RaiseCanExecuteChanged();
      }
      if (_copyBasicLineItemCommand != null)
      {
        _copyBasicLineItemCommand.RaiseCanExecuteChanged();
      }
    }

    private void AddBasicLineItem()
    {
      VMService.ModuleNavigationService.SalesInvoicing.AddEditCopyBasicLineItemsDialog(NavigationContext, null, Parameter.AccountingCompanyId, "Add ", Parameter.ChartHeaderId, Parameter.BaseCurrency);
    }

    private void EditBasicLineItem()
    {
      // Rechecked here because the command can be executed without its CanExecute guard.
      if (CanEditBasicLineItem())
      {
        VMService.ModuleNavigationService.SalesInvoicing.AddEditCopyBasicLineItemsDialog(NavigationContext, BasicServiceItems.SelectedItems.First().RowIdentifier, Parameter.AccountingCompanyId, "Edit ", Parameter.ChartHeaderId,Parameter.BaseCurrency);
      }
    }

    /// <summary>
    /// Needs exactly one selected row; with two rows selected, Edit stays disabled.
    /// </summary>
    private bool CanEditBasicLineItem()
    {
      return BasicServiceItems != null
          && BasicServiceItems.SelectedItems != null
          && BasicServiceItems.SelectedItems.Any()
          && BasicServiceItems.SelectedItemCount == 1;
    }

    private void DeleteBasicLineItem()
    {
      if (CanDeleteBasicLineItem())
      {
        VMService.DialogService.Confirm(new DialogParameters()
        {
          CancelButtonContent = "No",
          OkButtonContent = "Yes",
          Content = Messages.DeleteBasicLineMessage,
          Closed = DeleteSelectedBasicLine,
        });
      }
    }

    /// <summary>
    /// Runs as the confirmation dialog's Closed callback; a null response (dialog dismissed) or
    /// false leaves everything unchanged.
    /// </summary>
    private async void DeleteSelectedBasicLine(bool? userResponse)
    {
      if (userResponse.HasValue && userResponse.Value)
      {
        // Any previous request's token is released before a new one is created for this delete.
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        // Selected rows without a RowIdentifier are skipped, so the request may hold fewer ids
        // than rows selected.
        var lineRowIdentifierIds = BasicServiceItems.SelectedItems.Where(y => y.RowIdentifier.HasValue).Select(x => x.RowIdentifier.GetValueOrDefault()).ToList();
        
        bool response = false;
        AddIsBusy();

        try
        {
         
          response = await VMService.DataService.AccountsServiceCoreAPI.DeleteBasicServiceItem(new DeleteBasicServiceItemRequest() 
          {
            AccountingCompanyId = Parameter.AccountingCompanyId,
            BasicServiceItemRowIdentifiers = lineRowIdentifierIds
          }, token);
        }
        catch (OperationCanceledException) { }
        finally
        {
          RemoveIsBusy();
        }

        if (response)
        {
          VMService.DialogService.AlertOnUI(MessageType.Success, "Basic service line item(s) deleted successfully.");
          // On success the whole list is reloaded from the server rather than having rows removed
          // locally.
          RefreshList();
        }
        else
        {
          VMService.DialogService.AlertOnUI(MessageType.Error, "Could not delete basic service line item(s).");
        }
      }
    }

    /// <summary>
    /// Unlike edit and copy, delete accepts any number of selected rows.
    /// </summary>
    private bool CanDeleteBasicLineItem()
    {
      return BasicServiceItems != null
          && BasicServiceItems.SelectedItems != null
          && BasicServiceItems.SelectedItems.Any();
    }

    private void CopyBasicLineItem()
    {
      // Reads the first selected row without its own guard, relying on the command's
      // CanCopyBasicLineItem check.
      VMService.ModuleNavigationService.SalesInvoicing.AddEditCopyBasicLineItemsDialog(NavigationContext, BasicServiceItems.SelectedItems.First().RowIdentifier, Parameter.AccountingCompanyId, "Copy ", Parameter.ChartHeaderId,Parameter.BaseCurrency);
    }

    private bool CanCopyBasicLineItem()
    {
      return BasicServiceItems != null
          && BasicServiceItems.SelectedItems != null
          && BasicServiceItems.SelectedItems.Any()
          && BasicServiceItems.SelectedItemCount == 1;
    }

    /// <summary>
    /// Export needs a grid holding at least one row.
    /// </summary>
    private bool CanExport(VGridView dataGrid)
    {
      return dataGrid != null
          && dataGrid.Items != null
          && dataGrid.Items.Count > 0;
    }

    /// <summary>
    /// async void wrapper so the RelayCommand can start the export.
    /// </summary>
    private async void Export(VGridView dataGrid)
    {
      await ExportAsync(dataGrid);
    }

    private async Task ExportAsync(VGridView dataGrid)
    {
      // The name is company id, the short date with slashes and backslashes turned into hyphens,
      // then hour, minute and second joined without padding, so 14:05:09 gives "1459".
      var fileName = string.Format("{0} {1} {2}{3}{4}", _accountingCompanyId,
          DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
          DateTime.Now.Hour,
          DateTime.Now.Minute,
          DateTime.Now.Second);

      var header = string.Format("{0} - {1}", Title, _accountingCompanyId);

      IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
      Stream stream = new MemoryStream();

      // The workbook is built from the grid's current rows, under a header made of the tab title
      // and company id.
      Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);

      formatProvider.Export(workbook, stream);
      // The stream is rewound so the download service reads the workbook from its first byte.
      stream.Seek(0, SeekOrigin.Begin);

      var response = new ShipSureDocumentDownloadResponse();
      response.ByteStream = stream;
      // The extension comes from the XLSX provider's first supported extension.
      response.Identifier = fileName + formatProvider.SupportedExtensions.First();

      string path = null;
      AddIsBusy();
      try
      {
        path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response,
            new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
      }
      catch (Exception)
      {
        VMService.DialogService.AlertOnUI(MessageType.Error, "Could not export.");
      }
      finally
      {
        RemoveIsBusy();
      }

      if (!string.IsNullOrWhiteSpace(path))
      {
        VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");
        // Opens the saved file with whatever application the system associates with it.
        Process.Start(path);
      }
    }

    /// <summary>
    /// Called when the collection finishes loading, since the grid's row count decides CanExport.
    /// </summary>
    private void RaiseExportCommandChanges()
    {
      if (_exportCommand != null)
      {
        _exportCommand.RaiseCanExecuteChanged();
      }
    }

    public override void Cleanup()
    {
      // Nulling the command fields makes later RaiseCommandChanges and RaiseExportCommandChanges
      // calls skip them.
      _addBasicLineItemCommand = null;
      _editBasicLineItemCommand = null;
      _deleteBasicLineItemCommand = null;
      _exportCommand = null;
      _copyBasicLineItemCommand = null;
      if (_basicServiceItems != null)
      {
        // Handlers are detached before the collection is cleaned up, so a late event cannot reach
        // this disposed tab.
        _basicServiceItems.OnSelectedItemsChanged -= RaiseCommandChanges;
        _basicServiceItems.OnRefreshComplete -= RaiseExportCommandChanges;
        _basicServiceItems.Cleanup();
        _basicServiceItems = null;
      }

      if (_contextMenu != null)
      {
        _contextMenu.Clear();
        _contextMenu = null;
      }
      // Unregistered so later change messages no longer trigger a reload on this instance; base
      // cleanup runs last.
      Messenger.Default.Unregister<EntityChangedMessage<InvoiceBasicServiceItemMain>>(this, RefreshList);

      base.Cleanup();
    }

    #endregion Methods
  }
}
