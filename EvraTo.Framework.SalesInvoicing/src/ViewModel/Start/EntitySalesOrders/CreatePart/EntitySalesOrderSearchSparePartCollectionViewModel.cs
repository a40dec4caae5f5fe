/*
 * A paged, scrolling list of inventory items filtered by part name or maker reference. The Search
 * command calls Refresh, and the base collection then pulls each page through GetItems using the
 * filter held in Request. Each selection change is forwarded to the owning view model through the
 * RaiseParentCommandChanges delegate, and edits to Request re-query whether searching is allowed.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System;
using System.Threading;
using System.Linq;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.CreatePart
{
    public class EntitySalesOrderSearchSparePartCollectionViewModel : BaseScrollCollection<EntityInventoryResponseViewModel>
    {
        /// <summary>
        /// Assigned by the owner and called on each selection change before the base handler runs.
        /// Cleanup sets it to null.
        /// </summary>
        public Action RaiseParentCommandChanges;
        private EntityInventoryRequestViewModel _request;
        public EntityInventoryRequestViewModel Request
        {
            get { return _request; }
            set { Set(() => Request, ref _request, value); }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
           get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        /// <summary>
        /// Subscribes to Request so that typing a name or maker reference toggles the Search
        /// command.
        /// </summary>
        public EntitySalesOrderSearchSparePartCollectionViewModel() : base(false)
        {
            AutoPage = true;
            Request = new EntityInventoryRequestViewModel(NavigationContext);
            Request.PropertyChanged += Request_PropertyChanged;


        }

        /// <summary>
        /// No server call is made unless the name or maker reference is non-blank. For example,
        /// with both blank the method returns EmptyResult directly. Otherwise it wraps the paging
        /// request together with the filter entity.
        /// </summary>
        protected override async Task<ScrollResult<List<EntityInventoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<EntityInventoryResponse>> result = null;

            AddIsBusy();
            try
            {
                if (Request != null &&
                    (!string.IsNullOrWhiteSpace(Request.PartName) ||
                     !string.IsNullOrWhiteSpace(Request.MakerReferenceNumber)))
                {
                    var temp = new CorePagedRequest<EntityInventoryRequest>(request, Request.Entity);
                    result = await VMService.DataService.PurchasingDataserviceAPI.SearchEntitySparePartDetail(temp, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null, cancelled or zero-row response all end in EmptyResult rather than a page
            // with no items.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var partList = result.Result.Select(x => new EntityInventoryResponseViewModel(x, NavigationContext, false)).ToList();
                return new ScrollResult<List<EntityInventoryResponseViewModel>>(partList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<EntityInventoryResponseViewModel>>.EmptyResult();

        }

        protected override void OnSelectedItemChanged()
        {
            if (RaiseParentCommandChanges != null)
                RaiseParentCommandChanges();

            base.OnSelectedItemChanged();
        }

        private void Request_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_searchCommand != null)
                _searchCommand.RaiseCanExecuteChanged();
        }

        private void Search()
        {
            Refresh();
        }

        /// <summary>
        /// Uses the same rule GetItems applies before it queries the server, so an enabled Search
        /// always sends a request.
        /// </summary>
        private bool CanSearch()
        {
            return (Request != null && (!string.IsNullOrWhiteSpace(Request.MakerReferenceNumber) || !string.IsNullOrWhiteSpace(Request.PartName)));
        }

        /// <summary>
        /// Dropping the request and the parent delegate stops further selection changes from
        /// reaching the owner.
        /// </summary>
        public override void Cleanup()
        {
            if (_request != null)
                _request = null;

            RaiseParentCommandChanges = null;

            base.Cleanup();
        }
    }
}
