/*
 * Supplies a page-by-page scrolling list of pending-certificate order lines for one purchase order
 * type. Nothing is fetched until RefreshWithMenuItem stores a menu item and triggers the base
 * Refresh. The base then calls GetItems for each page request. GetItems chooses the services or
 * the spares endpoint by the stored type and wraps every returned line in a view model.
 * Cancellation, a missing menu item or an empty response all produce an empty page instead of an
 * error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PendingCertificate
{
    /// <summary>
    /// To be used as universal category of pending certificate. As long as with same structure.
    /// </summary>
    public partial class PendingCertificateBaseScrollCollection : BaseScrollCollection<PendingCertificateOrderLineViewModel>
    {
        /// <summary>
        /// Set once by the main constructor and never changed; the design-time constructor leaves
        /// it at the enum default.
        /// </summary>
        private PurchaseOrderType _type;
        /// <summary>
        /// Null until RefreshWithMenuItem runs, and GetItems returns nothing while it stays null.
        /// </summary>
        private UserMenuItem _menuItem;

        public PendingCertificateBaseScrollCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // The parameterless constructor exists for the designer, and only in design mode does
            // it add one sample row; at runtime it stays empty.
            if (IsInDesignMode)
            {
                Add(new PendingCertificateOrderLineViewModel(
                new PendingCertificateOrderLine { CoyId = "3236", OrderNo = "00567", IsCritical = true, DrawingPosition = "P90201-0220", PartName = "ABC Fire Extinguisher", 
                    MakerRefNo = "16276", PlateSheetNo = "11014-0500", Unit = "PC", 
                    Status = PurchaseOrderStatus.Approved, Priority = PurchaseOrderPriority.Urgent, QuantityOrdered = 5, ReceivedQty = 5 }, NavigationContext));
            }
        }

        /// <summary>
        /// A list of the pending certificates of one order type: services or spare parts.
        /// </summary>
        public PendingCertificateBaseScrollCollection(INavigationContext navigationContext, PurchaseOrderType type) : base(navigationContext, true)
        {
            _type = type;
        }

        /// <summary>
        /// Loads the pending certificates of the fleet or vessel the menu item stands for.
        /// </summary>
        public void RefreshWithMenuItem(UserMenuItem menuItem)
        {
            // The item must be stored before Refresh, because GetItems reads _menuItem when the
            // base asks for a page.
            _menuItem = menuItem;
            Refresh();
        }

        protected override async Task<ScrollResult<List<PendingCertificateOrderLineViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // Without a menu item there is no fleet or vessel to query, so control falls through
            // to the empty result.
            if (_menuItem != null)
            {
                EvraTo.DataServices.Shared.PagedResponse<List<PendingCertificateOrderLine>> result = null;
                AddIsBusy();
                try
                {
                    // Only ServicesOrder uses the services endpoint; every other type value,
                    // including the design-time default, goes to the spares endpoint.
                    if (_type == PurchaseOrderType.ServicesOrder)
                    {
                        var pagedRequestParameter = new CorePagedRequest<UserMenuItem>(request, _menuItem);
                        result = await VMService.DataService.PurchasingDataserviceAPI.GetPendingCertServicesForUserMenuItem(pagedRequestParameter, token);
                    }
                    else
                    {
                        var pagedRequestParameter = new CorePagedRequest<UserMenuItem>(request, _menuItem);
                        result = await VMService.DataService.PurchasingDataserviceAPI.GetPendingCertSparesForUserMenuItem(pagedRequestParameter, token);
                    }
                }
                catch (System.OperationCanceledException) { /* Ignore */ }
                finally
                {
                    // Runs on success, on cancellation and on any other exception, so each
                    // AddIsBusy is balanced.
                    RemoveIsBusy();
                }

                // A cancelled request leaves result null and lands here as an empty page. Other
                // exceptions have already propagated past the finally block.
                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new PendingCertificateOrderLineViewModel(x,NavigationContext)).ToList();
                    // Paging figures are copied from the response unchanged, so the base sees the
                    // server's totals, page size and page number.
                    return new ScrollResult<List<PendingCertificateOrderLineViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            // Reached when there is no menu item, the request was cancelled, or the response or
            // its Result list was null.
            return ScrollResult<List<PendingCertificateOrderLineViewModel>>.EmptyResult();
        }
    }
}
