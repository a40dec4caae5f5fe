/*
 * Shows the lines of one sales order in an editable grid and acts on the selected lines. SetData
 * stores the accounting company and order number. RefreshItems then loads the lines from the sales
 * order service and fills in product, reference, unit, stock and category values from purchasing
 * lookups. Commands export the grid to an xlsx file, delete one line, open the add-lines dialog,
 * send the selected lines to the purchase basket, or validate them and open requisition creation.
 * Selection changes, SetData and refresh call RaiseCommandChanges so the commands re-check whether
 * they can run. Every service call is wrapped in AddIsBusy/RemoveIsBusy.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.OrderLines
{
    /// <summary>
    /// Overrides the refresh, selection, validation and delete hooks of BaseEditableCollection for
    /// SalesOrderLineDetailsViewModel rows.
    /// </summary>
    public class EntSalesOrderLineEditableCollectionViewModel : BaseEditableCollection<SalesOrderLineDetailsViewModel>
    {
        #region Parameters
        /// <summary>
        /// Set by the constructor. It is passed to the add-lines dialog under the key
        /// "OnRefreshComplete" and is called after every delete attempt, whether or not the delete
        /// succeeded.
        /// </summary>
        public Action RefreshOnAddOrderLine;
        /// <summary>
        /// Called only after a refresh that returned at least one line. It is not called when the
        /// service returns null or an empty list.
        /// </summary>
        public Action OnRefreshComplete;
        /// <summary>
        /// These four context fields are written only by SetData. RefreshItems and ExportExcel do
        /// nothing until both the company id and the order number are non-empty.
        /// </summary>
        private string _accountingCompanyId;
        private string _accountingCompanyName;
        private string _orderNumber;
        private string _currencyId;
        /// <summary>
        /// Passed into each line view model that RefreshItems creates.
        /// </summary>
        public string ChhId;
        /// <summary>
        /// Passed to the add-order-lines dialog under the key "CoyCurrId".
        /// </summary>
        private string _coyCurrId;
        public string CoyCurrId
        {
            get => _coyCurrId;
            set => Set(() => CoyCurrId, ref _coyCurrId, value);
        }

        /// <summary>
        /// The same list instance is handed to every line view model, so clearing it in Cleanup
        /// empties it for those lines as well.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _orderLineStatus;
        public List<PurchasingAttributeLookupCodeDetail> OrderLineStatus
        {
            get => _orderLineStatus;
            set => Set(() => OrderLineStatus, ref _orderLineStatus, value);
        }

        /// <summary>
        /// The command fields stay null until their property is first read, which is why
        /// RaiseCommandChanges checks each one for null.
        /// </summary>
        private RelayCommand _addOrderLinesCommand;
        private RelayCommand<VGridView> _exportExcelCommand;
        private RelayCommand _addToPurchaseBasketCommand;
        private RelayCommand _createRequisitionCommand;

        #endregion Parameters

        #region Commands
        public RelayCommand AddOrderLinesCommand
        {
            // Always enabled, because CanAddOrderLines returns true.
            get => _addOrderLinesCommand ?? (_addOrderLinesCommand = new RelayCommand(AddOrderLines, CanAddOrderLines));
        }

        public RelayCommand<VGridView> ExportExcelCommand
        {
            // The grid is the command parameter, so the command is enabled only while that grid
            // has at least one row.
            get => _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExport));
        }
        #region AddToPurchase
        public RelayCommand AddToPurchaseBasketCommand
        {
            get => _addToPurchaseBasketCommand ?? (_addToPurchaseBasketCommand = new RelayCommand(NavigateAddToPurchaseDialog, CanNavigateAddToPurchaseDialog));
        }

        public RelayCommand CreateRequisitionCommand
        {
            get => _createRequisitionCommand ?? (_createRequisitionCommand = new RelayCommand(CreateRequisition, CanCreateRequisition));
        }

        #endregion AddToPurchase
        #endregion Commands

        /// <summary>
        /// refreshAction defaults to null when no callback is supplied.
        /// </summary>
        public EntSalesOrderLineEditableCollectionViewModel(INavigationContext navigationContext, Action refreshAction = null) : base(navigationContext)
        {
            RefreshOnAddOrderLine = refreshAction;
        }

        #region Methods

        #region Common

        /// <summary>
        /// The service call uses the token passed in, but the three lookups below use
        /// GetCurrentCancellationToken instead.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            if (!string.IsNullOrEmpty(_accountingCompanyId) && !string.IsNullOrEmpty(_orderNumber))
            {
                List<SalesOrderLineDetails> response = null;
                AddIsBusy();
                try
                {
                    // A cancellation is swallowed and leaves response null, so the existing items
                    // stay as they were.
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSaleOrderLineDetails(new SalesOrderRequest
                    {
                        AccountingCompanyId = _accountingCompanyId,
                        OrderNumber = _orderNumber
                    }, token);
                }
                catch (OperationCanceledException) { } // Do nothing here.
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    // Each lookup receives distinct ids only. A lookup returns null when
                    // cancelled, and then the matching below sets nothing from it.
                    var sparePartDetails = await GetSparePartDetails(response.Select(x => x.EpiId).Distinct().ToList(), GetCurrentCancellationToken());
                    var entCategoryDetails = await GetEntCategoryDetails(response.Select(x => x.EppId).Distinct().ToList(), GetCurrentCancellationToken());
                    // Only the CoyId of the first line is sent, so every account code is looked up
                    // under that one company.
                    var accCodeDescriptionList = await GetAccountDescriptionOfAcc(response.Select(x => x.CoyId).FirstOrDefault(), response.Select(x => x.AccId).Distinct().ToList(), GetCurrentCancellationToken());
                    if (Items != null)
                    {
                        // The old rows are cleaned up and removed before the new set is added, so
                        // a refresh replaces the list rather than appending to it.
                        CleanupItems();
                        Clear();
                    }
                    // Rows are sorted by SorLineNo before they are added. For example, service
                    // lines numbered 3, 1, 2 are shown as 1, 2, 3.
                    this.AddRange(response.Select(y => new SalesOrderLineDetailsViewModel(y, NavigationContext, ChhId, OrderLineStatus)).OrderBy(x => x.SorLineNo));
                    foreach (var item in Items.ToList())
                    {
                        // Matching is by EpiId, and the first match wins. A line with no match
                        // keeps the values its view model was built with.
                        var sparePart = sparePartDetails != null && sparePartDetails.Any() ? sparePartDetails.FirstOrDefault(s => s.EpiId == item.EpiId) : null;
                        if (sparePart != null)
                        {
                            item.ProductName = sparePart.EppName;
                            item.ReferenceNumber = sparePart.EpiMakersRef;
                            item.UnitId = sparePart.UnitId;
                            item.RemainingOnBoard = sparePart.RemainingOnBoard;
                        }
                        // Matching is by EppId. The product category shown is the category's
                        // EppName.
                        var category = entCategoryDetails != null && entCategoryDetails.Any() ? entCategoryDetails.FirstOrDefault(c => c.EppId == item.EppId) : null;
                        if (category != null)
                        {
                            item.ProductCategory = category.EppName;
                        }
                        var accDesc = accCodeDescriptionList != null && accCodeDescriptionList.Any() ? accCodeDescriptionList.FirstOrDefault(z => z.Identifier == item.AccId) : null;
                    }
                    if (OnRefreshComplete != null)
                    {
                        OnRefreshComplete();
                    }
                }
                // Runs whenever both ids are set, even if the service returned nothing.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Re-evaluates command availability before the base class handles the new selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Delegates to the row's own Validate. A null row counts as invalid.
        /// </summary>
        protected override bool ValidateItem(SalesOrderLineDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
                return item.Validate();
            return false;
        }

        /// <summary>
        /// Notifies each command that has already been created, then lets the base class notify its
        /// own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_addOrderLinesCommand != null)
            {
                _addOrderLinesCommand.RaiseCanExecuteChanged();
            }
            if (_exportExcelCommand != null)
            {
                _exportExcelCommand.RaiseCanExecuteChanged();
            }
            if (_addToPurchaseBasketCommand != null)
            {
                _addToPurchaseBasketCommand.RaiseCanExecuteChanged();
            }
            if (_createRequisitionCommand != null)
            {
                _createRequisitionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Deletes SelectedItem by its SorId. CanDelete ensures exactly one row is selected. A
        /// cancelled call leaves result false, so the failure alert is shown in that case too.
        /// </summary>
        protected override async void ExecuteDelete()
        {
            bool result = false;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SalesOrderServiceCoreAPI.DeleteSalesOrderLine(SelectedItem.SorId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { } // Do nothing here.
            finally
            {
                RemoveIsBusy();
            }
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} deleted successfully", "Order line"));
                // On success, sends true with the "RefreshList" token through the default
                // messenger so that listeners can reload.
                Messenger.Default.Send(true, "RefreshList");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failed, string.Format("{0} delete failed", "Order line"));
            }
            RefreshOnAddOrderLine();
        }

        protected override bool CanDelete()
        {
            // Exactly one row must be selected. Selecting several rows disables delete.
            return SelectedItem != null && SelectedItems != null && SelectedItems.Count() == 1;
        }

        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        private async void ExportExcel(VGridView dataGrid)
        {
            // CanExport only checks that the grid has rows. The order context is checked here, and
            // without it the click does nothing.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                await ExportAsync(dataGrid);
            }
        }

        /// <summary>
        /// Builds the workbook from the grid in memory, then hands the stream to the document
        /// service, which saves it and returns a local path.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid)
        {
            var header = string.Format("{0} ({1}-{2})", "Order lines", _accountingCompanyId, _orderNumber);
            // Slashes and backslashes in the short date become dashes, so the date cannot add
            // folder separators to the file name. For example, a date shown as d/M/yyyy becomes
            // d-M-yyyy after "Order lines (company-order) ".
            var fileName = string.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // Only bound columns are passed to the workbook helper, so unbound columns are left
            // out of the export.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after Export writes to it, so the download reads from the
            // first byte. The file name gets the first extension the xlsx provider supports.
            stream.Seek(0, SeekOrigin.Begin);

            //Save file to local PC
            var response = new ShipSureDocumentDownloadResponse
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First()
            };

            // RemoveIsBusy is not in a finally block. Because the catch below swallows every
            // exception, it is still reached.
            AddIsBusy();
            string path = null;
            try
            {
                // Any failure leaves path null, so neither the success alert nor the file opening
                // happens.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest
                {
                    HideDownloadedDocumentOnUI = false
                });
            }
            catch (Exception) { } // Do nothing here.

            RemoveIsBusy();

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                // Opens the saved file with the shell's default program for its extension.
                Process.Start(path);
            }
        }

        /// <summary>
        /// Returns null if the call is cancelled. RefreshItems treats null the same as no matches.
        /// </summary>
        private async Task<List<SparePartDetails>> GetSparePartDetails(List<string> epiIds, CancellationToken cancelToken)
        {
            List<SparePartDetails> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.PurchasingDataserviceAPI.GetSparePartDetails(new GetEntityInventoryLocationsRequest { EpiIds = epiIds }, cancelToken);
            }
            catch (OperationCanceledException) { } // Do nothing here.
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Same pattern as GetSparePartDetails, keyed by EppId. Returns null on cancellation.
        /// </summary>
        private async Task<List<EntCategoryDetails>> GetEntCategoryDetails(List<string> eppIds, CancellationToken cancelToken)
        {
            List<EntCategoryDetails> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.PurchasingDataserviceAPI.GetEntCategoryDetails(new EntCategoryRequest { EppIds = eppIds }, cancelToken);
            }
            catch (OperationCanceledException) { } // Do nothing here.
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Sends one company id together with all account codes in a single request. Returns null
        /// on cancellation.
        /// </summary>
        private async Task<List<Lookup>> GetAccountDescriptionOfAcc(string coyId, List<string> accountCodes, CancellationToken token)
        {
            List<Lookup> response = null;
            AccountCodeDescriptionRequest req = new AccountCodeDescriptionRequest();
            req.CoyId = coyId;
            req.AccountCodes = accountCodes;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetAccountDescription(req, token);
            }
            catch (OperationCanceledException) { } // Do nothing here.
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }
        #endregion Common

        #region Orderlines

        /// <summary>
        /// Only stores the context and refreshes command state. It does not load lines, so
        /// RefreshItems must be called afterwards.
        /// </summary>
        public void SetData(string accountingCompanyId, string orderNumber, string accountingCompanyName = null, string currencyId = null)
        {
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
            _accountingCompanyName = accountingCompanyName;
            _currencyId = currencyId;
            RaiseCommandChanges();
        }

        private bool CanAddOrderLines()
        {
            return true;
        }

        /// <summary>
        /// Blank or whitespace-only company id, name and order number are sent to the dialog as
        /// null. CurrencyId and CoyCurrId are passed as they are.
        /// </summary>
        private void AddOrderLines()
        {
            Dictionary<string, object> args = null;
            args = new Dictionary<string, object>
            {
                { "AccountingCompanyId", !string.IsNullOrWhiteSpace(_accountingCompanyId) ? _accountingCompanyId : null},
                { "AccountingCompanyName", !string.IsNullOrWhiteSpace(_accountingCompanyName) ? _accountingCompanyName : null },
                { "OrderNumber", !string.IsNullOrWhiteSpace(_orderNumber) ? _orderNumber : null },
                { "OnRefreshComplete", RefreshOnAddOrderLine },
                { "CurrencyId", _currencyId},
                { "CoyCurrId", CoyCurrId },
            };
            // PartList is added only when rows exist. Each entry carries EpiId as Identifier and
            // EppId as Description.
            if (Items != null && Items.Any())
            {
                args.Add("PartList", Items.Select(x => new Lookup { Identifier = x.EpiId, Description = x.EppId }).ToList());
            }

            VMService.ModuleNavigationService.SalesInvoicing.NavigateStatusChangeSummaryDialogView(NavigationContext, args);
        }


        #endregion Orderlines

        #region Add To Purchase basket
        /// <summary>
        /// Enabled when at least one row is selected.
        /// </summary>
        private bool CanNavigateAddToPurchaseDialog()
        {
            return SelectedItem != null && SelectedItems != null && SelectedItems.Any();
        }

        /// <summary>
        /// Sends the EppId of every selected row, duplicates included, with the company id. Returns
        /// null if cancelled.
        /// </summary>
        private async Task<ValidateCreateRequisitionResponse> ValidateCreateRequisitionAPI()
        {
            ValidateCreateRequisitionResponse result = null;

            List<string> EppIds = new List<string>();

            EppIds = SelectedItems.Select(x => x.EppId).ToList();

            var req = new ValidateCreateRequisitionRequest
            {
                CoyId = _accountingCompanyId,
                EppIds = EppIds
            };

            AddIsBusy();
            try
            {
                result = await VMService.DataService.SalesOrderServiceCoreAPI.ValidateCreateRequisition(req, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { } // Do nothing here.
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }
        private void NavigateAddToPurchaseDialog()
        {
            // The unit check ignores case, and a single service row blocks the whole selection.
            if (SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.UnitId) && x.UnitId.ToLower() == "serv"))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot add service product(s) to the purchase basket.");
            }
            else
            {
                // The accounting company name is placed in EppName, so the basket dialog shows it
                // as the component name.
                var selectedComponent = new EntityComponentTreeResponse
                {
                    AccountingCompayId = _accountingCompanyId,
                    EppName = _accountingCompanyName
                };

                var selectedSparepartList = new List<SearchEntitySparePartResponse>();

                // Each selected row is copied into a spare-part record, with the row's category
                // used as the component name.
                foreach (var item in SelectedItems)
                {
                    selectedSparepartList.Add(new SearchEntitySparePartResponse
                    {
                        ComponentName = item.ProductCategory,
                        CoyId = item.CoyId,
                        EntityInventoryName = item.ProductName,
                        EpiId = item.EpiId,
                        EppId = item.EppId,
                        MakerReferenceNumber = item.ReferenceNumber,
                        MeasurementUnit = item.UnitId,
                        RemainingOnBoard = item.RemainingOnBoard,
                    });
                }
                var args = new Dictionary<string, object>
                {
                    { "SelectedList", selectedSparepartList },
                    { "SelectedComponent", selectedComponent}
                };
                // The selected list and component are passed to the shared add-to-purchase-basket
                // dialog.
                VMService.ModuleNavigationService.Common.NavigateEntStockAddToPurchaseBasket(NavigationContext, args);
            }
        }

        private bool CanCreateRequisition()
        {
            return SelectedItem != null && SelectedItems != null && SelectedItems.Any();
        }
        /// <summary>
        /// Re-checks CanCreateRequisition before calling the validation service. A null result, as
        /// after a cancellation, leads to the same warning as an invalid result.
        /// </summary>
        private async void CreateRequisition()
        {
            if (CanCreateRequisition())
            {
                ValidateCreateRequisitionResponse result = await ValidateCreateRequisitionAPI();
                if (result != null && result != null && result.IsValid)
                {
                    var para = new Dictionary<string, object>();
                    // Unlike AddOrderLines, blank ids are omitted here rather than sent as null.
                    if (!string.IsNullOrWhiteSpace(_accountingCompanyId))
                    {
                        para.Add("AccountingCompanyId", _accountingCompanyId);
                    }
                    if (!string.IsNullOrWhiteSpace(_orderNumber))
                    {
                        para.Add("OrderNo", _orderNumber);
                    }
                    para.Add("IsFromSalesQuoteAndOrders", true);
                    // ParentId is this view model's ID.
                    para.Add("ParentId", ID);

                    // SelectedItem is already non-null after CanCreateRequisition, so the category
                    // from the validation response is always added.
                    if (SelectedItem != null)
                    {
                        var selectedMainProduct = new EntPurchaseBasketMainProductResponse
                        {
                            ProductId = result.CategoryId,
                            ProductName = result.CategoryName
                        };
                        para.Add("SelectedCategory", selectedMainProduct);
                    }

                    var selectedItems = new List<EntPurchaseBasketProductResponseViewModel>();

                    // Each selected row becomes a basket product. EppId is mapped to ProductId and
                    // RequestedQty to RequestedQuantity.
                    foreach (var item in SelectedItems)
                    {
                        selectedItems.Add(
                        new EntPurchaseBasketProductResponseViewModel(new EntPurchaseBasketProductResponse
                        {
                            CoyId = item.CoyId,
                            ProductName = item.ProductName,
                            EpiId = item.EpiId,
                            ProductId = item.EppId,
                            MakerReferenceNumber = item.ReferenceNumber,
                            MeasurementUnit = item.UnitId,
                            RequestedQuantity = item.RequestedQty,
                        }, NavigationContext));
                    }
                    para.Add("SelectedProducts", selectedItems);

                    // The parameters are passed to the purchasing module's create-requisition
                    // view.
                    VMService.ModuleNavigationService.Purchasing.NavigateCreateEntityRequisition(NavigationContext, para);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot create requisition for orderlines linked to multiple categories.");
                }
            }
        }

        #endregion Add To Purchase basket

        /// <summary>
        /// Empties and drops the status list, removes both callbacks and nulls the commands. A
        /// later RaiseCommandChanges skips those commands, and reading a command property again
        /// would create a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderLineStatus != null)
            {
                _orderLineStatus.Clear();
                _orderLineStatus = null;
            }
            _addOrderLinesCommand = null;
            RefreshOnAddOrderLine = null;
            OnRefreshComplete = null;
            _exportExcelCommand = null;
            _addToPurchaseBasketCommand = null;
            _createRequisitionCommand = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}
