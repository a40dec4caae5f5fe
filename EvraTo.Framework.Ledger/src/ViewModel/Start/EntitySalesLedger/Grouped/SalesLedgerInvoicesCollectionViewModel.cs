/*
 * Loads the grouped sales-ledger invoices for one search request into an auto-paging scroll list,
 * and opens an invoice dialog for a chosen row. The base collection calls GetItems for each page.
 * Each returned invoice detail is wrapped in a SalesLedgerDetailsViewModel that receives
 * RaiseCommandChanges as a callback, so both rows and selection changes re-evaluate the View
 * command. Refresh rebuilds the context menu before the base reload runs. Cleanup releases the
 * menu, the search request and the cached commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped
{
    public class SalesLedgerInvoicesCollectionViewModel : BaseScrollCollection<SalesLedgerDetailsViewModel>
    {
        /// <summary>
        /// Filter sent with every page request; it also supplies the company id that
        /// ShowInvoiceDetail uses.
        /// </summary>
        private SalesLedgerInvoiceSearchRequest _searchRequest;

        #region Properties

        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        private RelayCommand _displayInvoiceDetailCommand;
        /// <summary>
        /// Created on first read and then cached. Cleanup nulls the field, so a later read builds a
        /// new command. It is enabled only while a row is selected.
        /// </summary>
        public RelayCommand DisplayInvoiceDetailCommand => _displayInvoiceDetailCommand = _displayInvoiceDetailCommand ?? (new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));

        private RelayCommand<object> _showInvoiceDetailByVoucherCommand;
        /// <summary>
        /// Takes the row as its parameter instead of reading SelectedItem, so it can open a row
        /// that is not selected.
        /// </summary>
        public RelayCommand<object> ShowInvoiceDetailByVoucherCommand => _showInvoiceDetailByVoucherCommand = _showInvoiceDetailByVoucherCommand ?? (new RelayCommand<object>(ShowInvoiceDetailsByVoucher));

        #endregion

        public SalesLedgerInvoicesCollectionViewModel(INavigationContext context, SalesLedgerInvoiceSearchRequest salesLedgerInvoiceSearchRequest)
            : base(context, false)
        {
            AutoPage = true;
            _searchRequest = salesLedgerInvoiceSearchRequest;

            IsFilteringEnabled = true;
        }

        #region ScrollContainer

        protected override async Task<ScrollResult<List<SalesLedgerDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (IsInDesignMode)
            {
                List<SalesLedgerDetailsViewModel> invoices = Randomizer.GetEntitySalesLedgerInvoiceList();
                return new ScrollResult<List<SalesLedgerDetailsViewModel>>(invoices, 1, 1, 100, 1);
            }

            // Whatever page size the caller asked for, the server is asked for 3000 rows. A null
            // request is passed on unchanged.
            if (request != null) // Unlimited row
            {
                request.PageSize = 3000;
            }

            SalesLedgerInvPagedRequest pagedRequest = new SalesLedgerInvPagedRequest()
            {
                PagedRequest = request,
                SalesLedgerInvSearchRequest = _searchRequest,
            };

            PagedResponse<List<SalesLedgerInvoiceDetail>> data = await VMService.DataService.SSFinanceAPI.GetEntitySalesLedgerGroupInvoices(pagedRequest, token);

            if (data != null && data.Result != null && data.Result.Any())
            {
                // Each row gets RaiseCommandChanges so it can re-evaluate whether the View command
                // is enabled.
                List<SalesLedgerDetailsViewModel> vms = data.Result.Select(x => new SalesLedgerDetailsViewModel(NavigationContext, x, RaiseCommandChanges)).ToList();

                return new ScrollResult<List<SalesLedgerDetailsViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            // A null response, a null result and an empty result all become an empty page rather
            // than an error.
            return ScrollResult<List<SalesLedgerDetailsViewModel>>.EmptyResult();
        }

        #endregion

        public override void Refresh()
        {
            // A new menu is built on every refresh. Reading DisplayInvoiceDetailCommand here also
            // creates the command, which RaiseCommandChanges needs before it can notify anything.
            ContextMenu = new List<MenuItem>();
            ContextMenu.Add(new MenuItem { Label = "View", Command = DisplayInvoiceDetailCommand, Icon = "ViewGeometry", });

            base.Refresh();
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Does nothing until the command has been created.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_displayInvoiceDetailCommand != null)
                _displayInvoiceDetailCommand.RaiseCanExecuteChanged();
        }

        public void ShowInvoiceDetail()
        {
            if (SelectedItem != null)
            {
                // The company id comes from the search request, not from the row;
                // ShowInvoiceDetailsByVoucher takes it from the row.
                VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, _searchRequest.AccountingCompanyId, SelectedItem.Entity.VoucherNumber, SelectedItem.Entity.InvoiceHeaderId);
            }
        }
        public bool CanShowInvoiceDetail()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Opens the dialog only when the parameter is a row with an entity whose voucher number
        /// and company id are both non-blank. Any other parameter is ignored without a message.
        /// </summary>
        private void ShowInvoiceDetailsByVoucher(object selectedItem)
        {
            if (selectedItem is SalesLedgerDetailsViewModel)
            {
                SalesLedgerDetailsViewModel entityARInvoiceMain = (SalesLedgerDetailsViewModel)selectedItem;
                if (entityARInvoiceMain != null && entityARInvoiceMain.Entity != null)
                {
                    if (!string.IsNullOrWhiteSpace(entityARInvoiceMain.Entity.VoucherNumber) && !string.IsNullOrWhiteSpace(entityARInvoiceMain.Entity.AccountingCompanyId))
                    {
                        VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, entityARInvoiceMain.Entity.AccountingCompanyId, entityARInvoiceMain.Entity.VoucherNumber, entityARInvoiceMain.Entity.InvoiceHeaderId);
                    }
                }
            }
        }

        #region Cleanup
        public override void Cleanup()
        {
            // Turns off auto paging before the menu and the request are released.
            AutoPage = false;
            if (ContextMenu != null)
            {
                ContextMenu.Clear();
                ContextMenu = null;
            }

            if (_searchRequest != null)
            {
                _searchRequest = null;
            }

            _displayInvoiceDetailCommand = null;
            _showInvoiceDetailByVoucherCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
